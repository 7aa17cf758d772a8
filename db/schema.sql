-- Tables that Clientlib reads and writes (Oracle dialect; loaded in MariaDB with sql_mode=ORACLE).

-- 程序: each program's form, its assembly and its help folder
create table messys01h (
  prog_no   varchar2(20),
  prog_name varchar2(60),
  prog_ph   varchar2(20),
  dll_name  varchar2(100),
  form_name varchar2(60)
);

-- 资料字典: the fields frmFind offers for a table
create table messys02h (
  tab_name varchar2(30),
  seq_no   number(4),
  fld_name varchar2(30),
  fld_desp varchar2(60)
);

-- 表单控件配置
create table messys03h (
  guid       varchar2(40),
  prog_no    varchar2(100),
  form_no    varchar2(60),
  obj_no     varchar2(60),
  obj_bo     varchar2(100),
  obj_ty     varchar2(2),
  lanauage   varchar2(10),
  caption    varchar2(100),
  width      number(6),
  heigth     number(6),
  x          number(6),
  y          number(6),
  tabindex   number(6),
  cmdbtn     varchar2(1),
  blank      varchar2(1),
  datatype   number(4),
  keyintype  number(4),
  dsp_name   varchar2(60),
  winsource  varchar2(1000),
  wintitle   varchar2(200),
  winwidth   varchar2(100),
  winkey     varchar2(100),
  datadef    varchar2(100),
  selectmode number(4)
);

-- Grid 栏位配置
create table messys03d1 (
  prog_no    varchar2(100),
  form_no    varchar2(60),
  obj_no     varchar2(60),
  map_name   varchar2(60),
  lanauage   varchar2(10),
  caption    varchar2(100),
  width      number(6),
  enable     varchar2(1),
  col_index  number(6),
  cmdbtn     varchar2(1),
  blank      varchar2(1),
  datatype   number(4),
  keyintype  number(4),
  dsp_name   varchar2(60),
  winsource  varchar2(1000),
  wintitle   varchar2(200),
  winwidth   varchar2(100),
  winlist    varchar2(200),
  winkey     varchar2(100),
  datadef    varchar2(100),
  selectmode number(4)
);

-- 角色权限
create table messys06d1 (
  guid      varchar2(40),
  role_no   varchar2(20),
  prog_no   varchar2(100),
  form_no   varchar2(60),
  obj_no    varchar2(60),
  is_browse varchar2(1),
  is_add    varchar2(1),
  is_del    varchar2(1),
  is_edit   varchar2(1),
  is_sure   varchar2(1),
  is_right  varchar2(1),
  is_print  varchar2(1),
  is_field  varchar2(1)
);

-- 枚举值
create table messys17h (
  enmkey   varchar2(30),
  enmcode  varchar2(20),
  enmvalue varchar2(60)
);
