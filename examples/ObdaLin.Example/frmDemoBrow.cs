/*
 * Fills BaseBrow's dataBrow with chosen demo_h columns. The base's SqlWhere is added as a where
 * clause when it is not empty, and rows are ordered by doc_no. Saves go through Db.SaveRow, and
 * deletes by guid cancel when no row was removed.
 */
using System;
using ObdaLin.ClientLibrary;
using ObdaLin.Controls;
using ObdaLin.Framework;

namespace ObdaLin.Example
{
	/// <summary>
	/// 资料浏览 (DEMO02): demo_h in the browse grid, filtered by the Query button's conditions.
	/// </summary>
	public class frmDemoBrow : BaseBrow
	{
		public frmDemoBrow()
		{
			this.Name = "frmDemoBrow";
			this.Text = "资料浏览";
			this.funBrowes.Caption = "资料浏览";
			this.dataBrow.LoadBlock += new LoadBlockEventHandler(dataBrow_LoadBlock);
			this.dataBrow.SaveRow += new SaveRowEventHandler(dataBrow_SaveRow);
			this.dataBrow.BeforeDataDelete += new BeforeDataDeleteEventHandler(dataBrow_BeforeDataDelete);
		}

		private void dataBrow_LoadBlock(object sender, LoadBlockEventArgs e)
		{
			ExchTable et = new ExchTable();
			et.TableName = "demo_h";
			et.KeyList = "doc_no";
			et.SQLSplit.SQL_Select = "select guid,doc_no,doc_name,doc_date,cust_no,amt from demo_h";
			// With SqlWhere "amt>100", this gives "select ... from demo_h where amt>100 order by
			// doc_no"; an empty SqlWhere adds no where clause.
			string sql = et.SQLSplit.SQL_Select + (SqlWhere.Length > 0 ? " where " + SqlWhere : "") + " order by doc_no";
			et.DataTable = Clientlib.ExecuteQuery(sql);
			dataBrow.ExchTable = et;
			//** 一页即全部资料: 末页停在最后一笔
			if (e.LoadMethod == tagDBMoveMethod.Last)
			{
				// The whole result is one table, so Last moves to index Count-1. For example, 5
				// rows give position 4.
				this.BindingContext[et.DataTable].Position = et.Count - 1;
			}
		}

		private void dataBrow_SaveRow(object sender, SaveRowEventArgs e)
		{
			Db.SaveRow(dataBrow);
		}

		private void dataBrow_BeforeDataDelete(object sender, BeforeDataDeleteEventArgs e)
		{
			e.CalcelDelete = Db.Exec("delete from demo_h where guid=:p0", dataBrow["guid"]) == 0;
		}
	}
}
