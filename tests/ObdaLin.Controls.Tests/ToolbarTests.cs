/*
 * Tests the FunButtons toolbar on a plain Form, the drawing and mouse events of its Button, the
 * help button on the demo form and design-time editing of a FunbarRange. FunbarRange carries the
 * caption, a string of 0/1 visibility flags (one per button) and the "key,text,enabled;" entries
 * that fill the Other and Print drop-down menus. The editor test goes through TypeDescriptor the
 * way a designer would. The private Designer class supplies the context and editor service, and it
 * drives the editor's modal form through a delegate when that form loads.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using ObdaLin.Example;
using Xunit;

namespace ObdaLin.Controls.Tests
{
	/// <summary>The FunButtons surface and design-time editing of EditFunButton.</summary>
	public class ToolbarTests
	{
		private static bool Shown(FunButtons fb, string name)
		{
			return Ui.Find<Control>(fb, name).Visible;
		}

		[Fact]
		public void EditFunButtonShapesTheToolbarAndMenusRaiseTheirEvents()
		{
			Ui.Run(delegate
			{
				Form form = new Form();
				FunButtons fb = new FunButtons();
				// The caption, the flag string and the entry lists for the Other and Print menus,
				// in constructor order.
				fb.EditFunButton = new FunbarRange("单据", "011111111111111111111", "A1,暂存,True;A2,复制,True;", "P1,列印,True;", "");
				form.Controls.Add(fb);
				string menus = "";
				fb.MenuOtherClick += delegate (object s, FunMenusEventArgs e) { menus += "O:" + e.MenuKey + e.MenuText; };
				fb.MenuPrintClick += delegate (object s, FunMenusEventArgs e) { menus += "P:" + e.MenuKey; };
				form.Show();
				fb.Refresh();
				// Pumps messages after Show so that the toolbar has laid out and set the
				// visibility of its buttons before the checks.
				Ui.Pump();
				try
				{
					Assert.Equal("单据", Ui.Find<Labels>(fb, "pnlCaption").Text);
					Assert.False(Shown(fb, "btnHInsert"));
					Assert.True(Shown(fb, "btnHUpdate"));
					Assert.True(Shown(fb, "btnOther"));
					Assert.False(Shown(fb, "btnQuery"));
					// The flag string read back differs from the one given at index 7, and
					// btnQuery above is hidden.
					Assert.Equal("011111101111111111111", fb.EditFunButton.FunVisibleStr);
					ContextMenu other = Ui.Find<Button>(fb, "btnOther").DropDownMenu;
					Assert.Equal(2, other.MenuItems.Count);
					// The event reports the key and text of the clicked entry, here the second
					// Other entry, A2.
					other.MenuItems[1].PerformClick();
					Ui.Find<Button>(fb, "btnPrint").DropDownMenu.MenuItems[0].PerformClick();
					Assert.Equal("O:A2复制P:P1", menus);
					// The menu key "a1" finds the entry A1, so keys match regardless of case.
					fb.MenuOtherEnabled("a1", false);
					fb.MenuOtherVisible("A2", false);
					Assert.False(other.MenuItems[0].Enabled);
					Assert.False(other.MenuItems[1].Visible);

					fb.ButtonEnabled(FunButtonsEventType.Sure, false);
					fb.ButtonVisible("language", false);
					Assert.False(Ui.Find<Control>(fb, "btnSure").Enabled);
					Assert.False(Shown(fb, "btnLanguage"));
					fb.IsEdit = true;
					Assert.False(Ui.Find<Control>(fb, "btnHUpdate").Enabled);
					Assert.True(Ui.Find<Control>(fb, "btnSave").Enabled);
					Assert.True(Ui.Find<Control>(fb, "btnUndo").Enabled);
					// Leaving edit mode restores the buttons as they were before it, so Sure,
					// which the host disabled, stays disabled.
					fb.IsEdit = false;
					Assert.True(Ui.Find<Control>(fb, "btnHUpdate").Enabled);
					Assert.False(Ui.Find<Control>(fb, "btnSure").Enabled);
					// The next edit keeps what the host changed in between.
					fb.ButtonEnabled(FunButtonsEventType.Sure, true);
					fb.IsEdit = true;
					fb.IsEdit = false;
					Assert.True(Ui.Find<Control>(fb, "btnSure").Enabled);

					string clicked = "";
					fb.ButtonClick += delegate (object s, FunButtonsEventArgs e) { clicked += e.EventType + ","; };
					// On a form that is not a BaseForm nothing but the event follows a click.
					Ui.Click(fb, "btnMFirst");
					Ui.Click(fb, "btnFailed");
					Ui.Click(fb, "btnLanguage");
					Ui.Click(fb, "btnReInsert");
					Assert.Equal("MoveFirst,Failed,Language,ReInsert,", clicked);
					FunBrowes fbr = new FunBrowes();
					form.Controls.Add(fbr);
					// Inserting through a FunBrowes on the same form disables the FunButtons'
					// update button.
					Ui.Click(fbr, "btnHInsert");
					Assert.False(Ui.Find<Control>(fb, "btnHUpdate").Enabled);
					// Exit disposes the form, so the finally block disposes an already disposed
					// form.
					Ui.Click(fb, "btnExit");
					Assert.True(form.IsDisposed);
					// A toolbar left at its default shows every button but the empty menus.
					form = new Form();
					form.Controls.Add(new FunButtons());
					form.Show();
					form.Refresh();
					Ui.Pump();
					Assert.True(Shown((FunButtons)form.Controls[0], "btnSave"));
					Assert.False(Shown((FunButtons)form.Controls[0], "btnOther"));
					Assert.Empty(Ui.Messages);
				}
				finally { form.Dispose(); }
			});
		}

		[Fact]
		public void AButtonRaisesItsMouseEventsAndIsDrawnWholeAfterAResize()
		{
			Ui.Run(delegate
			{
				Form form = new Form();
				// This is the library's Button, not the System.Windows.Forms one, since BtnText is
				// set on it.
				Button b = new Button();
				b.BtnText = "存";
				form.Controls.Add(b);
				form.Show();
				try
				{
					string seen = "";
					b.MouseDown += delegate { seen += "down,"; };
					b.MouseUp += delegate { seen += "up,"; };
					MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
					Ui.Call(b, "OnMouseDown", e);
					Ui.Call(b, "OnMouseUp", e);
					Assert.Equal("down,up,", seen);
					// Paints the button onto a bitmap filled with magenta first, so any pixel
					// still magenta is one the button did not draw.
					Func<Bitmap> paint = delegate
					{
						Bitmap bmp = new Bitmap(b.Width, b.Height);
						using (Graphics g = Graphics.FromImage(bmp))
						{
							g.Clear(Color.Magenta);
							Ui.Call(b, "OnPaint", new PaintEventArgs(g, b.ClientRectangle));
						}
						return bmp;
					};
					// The first paint happens at the old size; the next checks that a point beyond
					// it, at x 50, is drawn after widening to 60.
					paint().Dispose();
					b.Width = 60;
					using (Bitmap wide = paint())
						Assert.NotEqual(Color.Magenta.ToArgb(), wide.GetPixel(50, 14).ToArgb());
				}
				finally { form.Dispose(); }
			});
		}

		[Fact]
		public void HelpPageIsNamedByTheFormsProgram()
		{
			Ui.Run(delegate
			{
				// The program row for frmDemo supplies the program number and the help page name.
				ObdaLin.ClientLibrary.ProgMenu pm = ObdaLin.ClientLibrary.Clientlib.GetProgMenuST("frmDemo");
				Assert.Equal("DEMO01", pm.prog_no);
				Assert.Equal("DEMO", pm.prog_ph);
				frmMain main;
				frmDemo f = HeaderTests.OpenDemo(out main);
				// Closing main in finally closes the demo form as well, even when the help click
				// throws.
				try { Ui.Click(f.funButtons1, "btnHelp"); }
				finally { main.Close(); }
			});
		}

		/// <summary>
		/// Stands in for the designer's context and services. GetService returns itself only for
		/// IWindowsFormsEditorService and null for anything else.
		/// </summary>
		private class Designer : ITypeDescriptorContext, IServiceProvider, IWindowsFormsEditorService
		{
			public object Instance;
			public Action<Form> Dialog;
			public IContainer Container { get { return null; } }
			object ITypeDescriptorContext.Instance { get { return Instance; } }
			public PropertyDescriptor PropertyDescriptor { get { return null; } }
			public bool OnComponentChanging() { return true; }
			public void OnComponentChanged() { }
			public object GetService(Type serviceType) { return serviceType == typeof(IWindowsFormsEditorService) ? this : null; }
			public void CloseDropDown() { }
			public void DropDownControl(Control control) { }
			public DialogResult ShowDialog(Form dialog)
			{
				// The Load handler runs the test's delegate on the editor's own form, which then
				// closes it through OK while ShowDialog is still waiting.
				dialog.Load += delegate { Dialog(dialog); };
				return dialog.ShowDialog();
			}
		}

		[Fact]
		public void FunButtonEditReturnsTheEditedRangeWrittenAsConstructorCall()
		{
			Ui.Run(delegate
			{
				FunButtons fb = new FunButtons();
				fb.EditFunButton = new FunbarRange("旧", "111111111111111111111", "A1,暂存,True;", "", "");
				Designer d = new Designer();
				d.Instance = fb;
				d.Dialog = delegate (Form dlg)
				{
					// Unchecking item 2 clears index 2 of the flag string, which gives "110111…".
					Ui.Find<CheckedListBox>(dlg, "clbButtons").SetItemChecked(2, false);
					Ui.Find<TextBox>(dlg, "txbPrjCaption").Text = "新";
					Ui.Find<TextBox>(dlg, "txbKey").Text = "A2";
					Ui.Find<TextBox>(dlg, "txbMnCaption").Text = "复制";
					Ui.Click(dlg, "btnAppend");
					// A caption with the entries' separator is not taken.
					Ui.Find<TextBox>(dlg, "txbKey").Text = "A3";
					// An entry text that contains a comma would break the "key,text,enabled;"
					// format, so this append must add nothing.
					Ui.Find<TextBox>(dlg, "txbMnCaption").Text = "复,制";
					Ui.Click(dlg, "btnAppend");
					System.Windows.Forms.Button ok = Ui.Find<System.Windows.Forms.Button>(dlg, "btnOK");
					Assert.Equal("OK", ok.Text);
					ok.PerformClick();
				};
				UITypeEditor editor = (UITypeEditor)TypeDescriptor.GetEditor(typeof(FunbarRange), typeof(UITypeEditor));
				Assert.Equal(UITypeEditorEditStyle.Modal, editor.GetEditStyle(d));
				// EditValue returns the range built from the dialog after OK.
				FunbarRange r = (FunbarRange)editor.EditValue(d, d, fb.EditFunButton);
				Assert.Equal("新", r.Caption);
				Assert.Equal("110111111111111111111", r.FunVisibleStr);
				Assert.Equal("A1,暂存,True;A2,复制,True;", r.MenuOther);
				TypeConverter tc = TypeDescriptor.GetConverter(typeof(FunbarRange));
				// The converter gives an InstanceDescriptor for the five-argument constructor. Its
				// arguments come in constructor order, and empty strings stand for the empty Print
				// and third lists.
				InstanceDescriptor id = (InstanceDescriptor)tc.ConvertTo(r, typeof(InstanceDescriptor));
				Assert.Equal(new object[] { "新", "110111111111111111111", "A1,暂存,True;A2,复制,True;", "", "" }, new ArrayList(id.Arguments).ToArray());
				// Invoking the descriptor builds an equal range from those arguments.
				FunbarRange copy = (FunbarRange)id.Invoke();
				Assert.Equal(r.FunVisibleStr, copy.FunVisibleStr);
			});
		}
	}
}
