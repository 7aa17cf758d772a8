/*
 * Builds a header/detail form in code. The header container dataH sits on the first tab, with
 * input boxes bound to demo_h columns. The detail container dataD holds the grid grdD on the
 * second tab. On Load, dataH moves to its first row, and its LoadBlock handler supplies all of
 * demo_h. Each header move reloads the detail rows for the current doc_no. Both containers save
 * through Db.SaveRow. Deletes run their SQL first and cancel the container's delete when nothing
 * was removed. New detail rows take the header's doc_no. Body buttons switch to the detail tab,
 * and all three menus show the clicked key and text.
 */
using System;
using System.Windows.Forms;
using ObdaLin.ClientLibrary;
using ObdaLin.Controls;
using ObdaLin.Framework;

namespace ObdaLin.Example
{
	/// <summary>
	/// 表头表身 (DEMO01): header demo_h on the first page, detail demo_d in a grid on the second.
	/// </summary>
	public class frmDemo : BaseForm
	{
		public FunButtons funButtons1;
		public TabTControl tabControl1;
		public TabPage pgHead;
		public TabPage pgBody;
		public DataContainer dataH;
		public DataContainer dataD;
		public InputDataGrid grdD;

		public frmDemo()
		{
			this.funButtons1 = new FunButtons();
			this.tabControl1 = new TabTControl();
			this.pgHead = new TabPage();
			this.pgBody = new TabPage();
			this.dataH = new DataContainer();
			this.dataD = new DataContainer();
			this.grdD = new InputDataGrid();
			this.SuspendLayout();
			this.funButtons1.Name = "funButtons1";
			this.funButtons1.EditFunButton = new FunbarRange("表头表身", "111111111111111111111",
				"A1,暂存,True;A2,复制,True;", "P1,列印单据,True;", "Q1,依客户查询,True;");
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.Location = new System.Drawing.Point(0, 62);
			this.tabControl1.Size = new System.Drawing.Size(792, 510);
			this.tabControl1.Controls.Add(this.pgHead);
			this.tabControl1.Controls.Add(this.pgBody);
			this.pgHead.Name = "pgHead";
			this.pgHead.Text = "表头";
			this.pgHead.Controls.Add(this.dataH);
			this.pgBody.Name = "pgBody";
			this.pgBody.Text = "表身";
			this.pgBody.Controls.Add(this.dataD);
			this.dataH.Name = "dataH";
			this.dataH.Dock = DockStyle.Fill;
			// The Box arguments are, in order: control name, bound column, caption, data type, x,
			// y and tab index.
			this.dataH.Controls.Add(Box("txtDocNo", "doc_no", "单号", tagDataType.Text, 10, 10, 1));
			this.dataH.Controls.Add(Box("txtDocName", "doc_name", "名称", tagDataType.Text, 10, 40, 2));
			this.dataH.Controls.Add(Box("txtDocDate", "doc_date", "日期", tagDataType.Date, 10, 70, 3));
			this.dataH.Controls.Add(Box("txtDocYm", "doc_ym", "年月", tagDataType.Month, 10, 100, 4));
			this.dataH.Controls.Add(Box("txtDocTime", "doc_time", "时间", tagDataType.Time, 10, 130, 5));
			this.dataH.Controls.Add(Box("txtAmt", "amt", "金额", tagDataType.Decimal, 10, 160, 6));
			this.dataH.Controls.Add(Box("txtYn", "yn_flag", "急件", tagDataType.YesNo, 10, 190, 7));
			// The customer box offers a selection window over demo_cust. WinTitle and
			// WinColumnWidth are comma lists paired by position with the two selected columns,
			// cust_no and cust_name.
			InputTextBox cust = Box("txtCustNo", "cust_no", "客户", tagDataType.Text, 300, 10, 8);
			cust.SelectMode = tagSelectMode.OnlyText;
			cust.WinSelectSource = "select cust_no,cust_name from demo_cust";
			cust.WinOrderKey = "cust_no";
			cust.WinTitle = "代号,名称";
			cust.WinColumnWidth = "80,160";
			cust.DisplayColumnName = "cust_name";
			cust.WinCmdBtn = true;
			// DEMO02 is the program number the host also uses for the browse form.
			cust.WinCmdProg = "DEMO02";
			this.dataH.Controls.Add(cust);
			InputTextBox pay = Box("txtPayType", "pay_type", "付款", tagDataType.Enmu, 300, 40, 9);
			pay.SelectMode = tagSelectMode.OnlyText;
			pay.WinOrderKey = "paytype";
			pay.DisplayColumnName = "pay_name";
			this.dataH.Controls.Add(pay);
			// These boxes are bound to the three columns that Clientlib.DoSure writes.
			this.dataH.Controls.Add(Box("txtSureYn", "sure_yn", "确认", tagDataType.Text, 300, 100, 20));
			this.dataH.Controls.Add(Box("txtSureUser", "sure_user", "确认人", tagDataType.Text, 300, 130, 21));
			this.dataH.Controls.Add(Box("txtSureDate", "sure_date", "确认日", tagDataType.Text, 300, 160, 22));
			this.dataD.Name = "dataD";
			this.dataD.Dock = DockStyle.Fill;
			// Multipul makes the detail container one that holds a grid, unlike Single.
			this.dataD.ContainerType = tagContainerType.Multipul;
			this.dataD.Controls.Add(this.grdD);
			this.grdD.Name = "grdD";
			this.ClientSize = new System.Drawing.Size(792, 573);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.funButtons1);
			this.Name = "frmDemo";
			this.Text = "表头表身";
			this.ResumeLayout(false);

			this.SelectDataConH = dataH;
			this.SelectDataConD = dataD;
			// Each handler is attached after ResumeLayout, so building the controls raises none of
			// them.
			this.dataH.LoadBlock += new LoadBlockEventHandler(dataH_LoadBlock);
			this.dataH.BrowerChange += new BrowerChangeEventHandler(dataH_BrowerChange);
			this.dataH.SaveRow += new SaveRowEventHandler(data_SaveRow);
			this.dataH.BeforeDataDelete += new BeforeDataDeleteEventHandler(dataH_BeforeDataDelete);
			this.dataD.LoadBlock += new LoadBlockEventHandler(dataD_LoadBlock);
			this.dataD.BeforeAction += new BeforeActionEventHandler(dataD_BeforeAction);
			this.dataD.SaveRow += new SaveRowEventHandler(data_SaveRow);
			this.dataD.BeforeDataDelete += new BeforeDataDeleteEventHandler(dataD_BeforeDataDelete);
			this.funButtons1.ButtonClick += new FunButtonsEventHandler(funButtons1_ButtonClick);
			this.funButtons1.MenuOtherClick += new FunMenusEventHandler(funButtons1_MenuClick);
			this.funButtons1.MenuPrintClick += new FunMenusEventHandler(funButtons1_MenuClick);
			this.funButtons1.MenuQueryClick += new FunMenusEventHandler(funButtons1_MenuClick);
			this.Load += new EventHandler(frmDemo_Load);
		}

		/// <summary>
		/// Every box gets the same 260 by 24 size. The grid column declarations pass 0,0 as their
		/// position.
		/// </summary>
		private static InputTextBox Box(string name, string column, string caption, tagDataType type, int x, int y, int tab)
		{
			InputTextBox box = new InputTextBox();
			box.Name = name;
			box.DataColumnName = column;
			box.DataCaption = caption;
			box.DataType = type;
			box.Location = new System.Drawing.Point(x, y);
			box.Size = new System.Drawing.Size(260, 24);
			box.TabIndex = tab;
			return box;
		}

		/// <summary>
		/// The detail grid's columns, as a form author declares them to register the grid.
		/// </summary>
		public static DataContainer GridColumns()
		{
			// This container is never shown. It only carries the column declarations that
			// Program.Register passes with grdD to Client.WriteFormControls.
			DataContainer dc = new DataContainer();
			dc.Controls.Add(Box("colLineNo", "line_no", "项次", tagDataType.Integer, 0, 0, 1));
			InputTextBox item = Box("colItemNo", "item_no", "料号", tagDataType.Text, 0, 0, 2);
			// Only the item column is allowed to be blank.
			item.DataAllowBlank = true;
			item.Width = 100;
			dc.Controls.Add(item);
			dc.Controls.Add(Box("colQty", "qty", "数量", tagDataType.Decimal, 0, 0, 3));
			dc.Controls.Add(Box("colRemark", "remark", "备注", tagDataType.Text, 0, 0, 4));
			return dc;
		}

		private void frmDemo_Load(object sender, EventArgs e)
		{
			dataH.DBMove(tagDBMoveMethod.First);
		}

		private void dataH_LoadBlock(object sender, LoadBlockEventArgs e)
		{
			ExchTable et = new ExchTable();
			et.TableName = "demo_h";
			// doc_no is declared as the header's key, and the whole of demo_h is loaded in doc_no
			// order.
			et.KeyList = "doc_no";
			et.DataTable = Clientlib.ExecuteQuery("select * from demo_h order by doc_no");
			dataH.ExchTable = et;
		}

		//** 表头移动后, 表身随之重读
		private void dataH_BrowerChange(object sender, BrowerChangeEventArgs e)
		{
			// ReLoad reruns dataD's LoadBlock, so the grid follows the header's new current row.
			dataD.DBMove(tagDBMoveMethod.ReLoad);
		}

		private void dataD_LoadBlock(object sender, LoadBlockEventArgs e)
		{
			ExchTable et = new ExchTable();
			et.TableName = "demo_d";
			// The detail key is the pair doc_no and line_no. Rows are read for one document, bound
			// as :p0, in line order.
			et.KeyList = "doc_no,line_no";
			et.DataTable = Db.Query("select * from demo_d where doc_no=:p0 order by line_no", dataH["doc_no"]);
			dataD.ExchTable = et;
		}

		//** 新表身行属于当前表头
		private void dataD_BeforeAction(object sender, BeforeActionEventArgs e)
		{
			// Only appended rows are stamped; an edited row keeps its doc_no.
			if (dataD.DataEditMode == tagEditMode.Append)
			{
				dataD["doc_no"] = dataH["doc_no"];
			}
		}

		private void data_SaveRow(object sender, SaveRowEventArgs e)
		{
			// One handler serves both containers, so the sender says which row to write.
			Db.SaveRow((DataContainer)sender);
		}

		private void dataH_BeforeDataDelete(object sender, BeforeDataDeleteEventArgs e)
		{
			// The detail rows are deleted first, by doc_no. After that, only the header delete's
			// row count decides: 0 rows sets CalcelDelete.
			Db.Exec("delete from demo_d where doc_no=:p0", dataH["doc_no"]);
			e.CalcelDelete = Db.Exec("delete from demo_h where guid=:p0", dataH["guid"]) == 0;
		}

		private void dataD_BeforeDataDelete(object sender, BeforeDataDeleteEventArgs e)
		{
			// If the detail row's guid matches no database row, CalcelDelete is set.
			e.CalcelDelete = Db.Exec("delete from demo_d where guid=:p0", dataD["guid"]) == 0;
		}

		//** 表身作业在表身页上进行
		private void funButtons1_ButtonClick(object sender, FunButtonsEventArgs e)
		{
			// Any of the three body actions brings pgBody forward so the grid is visible.
			if (e.EventType == FunButtonsEventType.BodyInsert || e.EventType == FunButtonsEventType.BodyUpdate
				|| e.EventType == FunButtonsEventType.BodyDelete)
			{
				tabControl1.SelectedTab = pgBody;
			}
		}

		private void funButtons1_MenuClick(object sender, FunMenusEventArgs e)
		{
			// The other, print and query menus all come here; for example, Q1 shows "Q1 依客户查询".
			MessageBox.Show(e.MenuKey + " " + e.MenuText, this.Text);
		}
	}
}
