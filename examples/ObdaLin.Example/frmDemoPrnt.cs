/*
 * Lists demo_h in a ListBox that fills the form and is brought in front of the base's controls. On
 * Print, the list is cleared and gets one line per row: doc_no, doc_name and amt, two spaces
 * apart, in doc_no order.
 */
using System;
using System.Windows.Forms;
using ObdaLin.ClientLibrary;
using ObdaLin.Controls;

namespace ObdaLin.Example
{
	/// <summary>
	/// 列印 (DEMO03): Print lists demo_h in the form.
	/// </summary>
	public class frmDemoPrnt : BasePrnt
	{
		public ListBox lstOut;

		public frmDemoPrnt()
		{
			this.lstOut = new ListBox();
			this.lstOut.Name = "lstOut";
			this.lstOut.Dock = DockStyle.Fill;
			this.Controls.Add(this.lstOut);
			this.lstOut.BringToFront();
			this.Name = "frmDemoPrnt";
			this.Text = "列印";
			this.ButtonClick += new FunButtonsEventHandler(frmDemoPrnt_ButtonClick);
		}

		private void frmDemoPrnt_ButtonClick(object sender, FunButtonsEventArgs e)
		{
			if (e.EventType == FunButtonsEventType.Print)
			{
				// Clearing first keeps a repeated Print from adding the rows twice.
				lstOut.Items.Clear();
				foreach (System.Data.DataRow dr in Clientlib.ExecuteQuery("select doc_no,doc_name,amt from demo_h order by doc_no").Rows)
				{
					lstOut.Items.Add(dr["doc_no"] + "  " + dr["doc_name"] + "  " + dr["amt"]);
				}
			}
		}
	}
}
