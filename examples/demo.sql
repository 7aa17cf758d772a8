-- The example's demo tables and rows (Oracle dialect), and its rows in the program table,
-- the data dictionary and the enumerations.
create table demo_h (
  guid      varchar2(40),
  doc_no    varchar2(10),
  doc_name  varchar2(20),
  doc_date  varchar2(10),
  doc_ym    varchar2(7),
  doc_time  varchar2(5),
  amt       number(12,2),
  yn_flag   varchar2(1),
  cust_no   varchar2(10),
  cust_name varchar2(30),
  pay_type  varchar2(2),
  pay_name  varchar2(20),
  wk_sure   varchar2(1),
  sure_yn   varchar2(1),
  sure_user varchar2(20),
  sure_date date
);

create table demo_d (
  guid    varchar2(40),
  doc_no  varchar2(10),
  line_no number(4),
  item_no varchar2(10),
  qty     number(10,2),
  remark  varchar2(30)
);

create table demo_cust (
  cust_no   varchar2(10),
  cust_name varchar2(30)
);

insert into demo_h values ('g-d001','D001','办公用品','2026/01/05','2026/01','09:30',120.50,'Y','C001','东方贸易','01','现金','N','N',null,null);
insert into demo_h values ('g-d002','D002','电脑设备','2026/02/10','2026/02','14:00',8800,'N','C002','南方电子','02','支票','N','N',null,null);
insert into demo_h values ('g-d003','D003','年度合约','2026/03/15','2026/03','10:15',50000,'Y','C003','西部物流','03','月结','Y','N',null,null);
insert into demo_d values ('g-d001-1','D001',1,'P100',10,'笔');
insert into demo_d values ('g-d001-2','D001',2,'P200',5,'纸');
insert into demo_d values ('g-d002-1','D002',1,'E300',2,'主机');
insert into demo_cust values ('C001','东方贸易');
insert into demo_cust values ('C002','南方电子');
insert into demo_cust values ('C003','西部物流');
insert into demo_cust values ('C004','北方机械');

insert into messys01h values ('DEMO01','表头表身','DEMO','ObdaLin.Example','frmDemo');
insert into messys01h values ('DEMO02','资料浏览','DEMO','ObdaLin.Example','frmDemoBrow');
insert into messys01h values ('DEMO03','列印','DEMO','ObdaLin.Example','frmDemoPrnt');

insert into messys02h values ('demo_h',1,'doc_no','单号');
insert into messys02h values ('demo_h',2,'doc_name','名称');
insert into messys02h values ('demo_h',3,'doc_date','日期');
insert into messys02h values ('demo_h',4,'cust_no','客户');
insert into messys02h values ('demo_h',5,'amt','金额');

insert into messys17h values ('paytype','01','现金');
insert into messys17h values ('paytype','02','支票');
insert into messys17h values ('paytype','03','月结');
