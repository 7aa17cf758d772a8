/*
 * Tests the typed input box. It covers which key presses each data type refuses, and how DataUtil
 * pads and cuts text into each type's mask. It covers normalising on Enter, the length limit with
 * the F10 editor, and the checks made when a box is left: required value, duplicate key, look-up,
 * and the CheckIn and CheckOut events. The last test follows a failed check that is reported once
 * and keeps the typed code, whether focus moves away or the main window is activated again, and
 * when the box is left by the Select call a click makes.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using ObdaLin.Example;
using ObdaLin.Framework;
using Xunit;

namespace ObdaLin.Controls.Tests
{
	/// <summary>Typed input and validation on leave.</summary>
	public class InputTests
	{
		/// <summary>
		/// Calls the KeyPress handler directly on a box that is never shown, with its inner text
		/// box already holding text. It returns e.Handled: true means the key was refused.
		/// </summary>
		private static bool Refused(tagDataType type, string text, char key)
		{
			InputTextBox box = new InputTextBox();
			box.DataType = type;
			Ui.Find<TextBox>(box, "textBox").Text = text;
			KeyPressEventArgs e = new KeyPressEventArgs(key);
			Ui.Call(box, "textBox_KeyPress", Ui.Find<TextBox>(box, "textBox"), e);
			return e.Handled;
		}

		[Fact]
		public void MasksFollowTheBoxTypeNames()
		{
			Ui.Run(delegate
			{
				// Date boxes refuse the separator, which the mask places itself, and take digits.
				Assert.True(Refused(tagDataType.Date, "", '/'));
				Assert.False(Refused(tagDataType.Date, "", '7'));
				Assert.True(Refused(tagDataType.Month, "", 'a'));
				Assert.False(Refused(tagDataType.Month, "", '1'));
				Assert.False(Refused(tagDataType.Time, "", '9'));
				Assert.False(Refused(tagDataType.TimeMS, "", '9'));
				Assert.True(Refused(tagDataType.TimeMS, "", ':'));
				Assert.False(Refused(tagDataType.YesNo, "", 'y'));
				Assert.True(Refused(tagDataType.YesNo, "", 'x'));
				// A YesNo box that already holds text refuses another letter.
				Assert.True(Refused(tagDataType.YesNo, "YN", 'Y'));
				Assert.True(Refused(tagDataType.Integer, "", '.'));
				Assert.False(Refused(tagDataType.Decimal, "", '-'));
				// Decimal takes a minus only in an empty box, and takes at most one point.
				Assert.True(Refused(tagDataType.Decimal, "1", '-'));
				Assert.False(Refused(tagDataType.Decimal, "1", '.'));
				Assert.True(Refused(tagDataType.Decimal, "1.5", '.'));
				Assert.False(Refused(tagDataType.Text, "", '\''));
				Assert.True(Refused(tagDataType.Enmu, "", '1'));
				// Each part is padded to its width, so "2024/1/5" gives a month and day each
				// followed by a space.
				Assert.Equal("2024/1 /5 ", DataUtil.DataTextChanged(tagDataType.Date, "2024/1/5"));
				Assert.Equal("24  /3 ", DataUtil.DataTextChanged(tagDataType.Month, "24/3"));
				// Each time part is cut to two characters: "123:4567" gives "12:45".
				Assert.Equal("12:45", DataUtil.DataTextChanged(tagDataType.Time, "123:4567"));
				Assert.Equal("1 :2 :3 ", DataUtil.DataTextChanged(tagDataType.TimeMS, "1:2:3"));
				// Empty date text gives the bare mask.
				Assert.Equal("    /  /  ", DataUtil.DataTextChanged(tagDataType.Date, ""));
				Assert.Equal("abc", DataUtil.DataTextChanged(tagDataType.Text, "abc"));
				// From position 4, the slash, a typed digit moves the caret past it to 5.
				// Backspace leaves it at 4.
				Assert.Equal(5, DataUtil.TextLastStart("2024/  /  ", 4, '1'));
				Assert.Equal(4, DataUtil.TextLastStart("2024/  /  ", 4, '\b'));
			});
		}

		[Fact]
		public void TypedValuesAreFormattedLimitedAndNormalisedOnLeave()
		{
			HeaderTests.Demo(delegate (frmDemo f)
			{
				Ui.Click(f.funButtons1, "btnHUpdate");
				InputTextBox date = HeaderTests.Box(f, "txtDocDate");
				// Four digits in a date box show the rest of the mask at once.
				Ui.Find<TextBox>(date, "textBox").Text = "2026";
				Assert.Equal("2026/  /  ", date.DataText);
				string[,] cases = {
					{ "txtDocDate", "2026/3/4", "2026/03/04" },
					{ "txtDocYm", "2026/3", "2026/03" },
					{ "txtDocTime", "9:05", "09:05" },
					{ "txtYn", "n", "N" } };
				// For each case, Enter turns the typed text into its zero-padded or upper-case
				// form and moves the selected index to the next box.
				for (int i = 0; i < cases.GetLength(0); i++)
				{
					InputTextBox box = HeaderTests.Box(f, cases[i, 0]);
					Ui.Type(box, cases[i, 1]);
					// Enter acts from the selected box, so the index is set to this box first.
					f.dataH.SelectBoxIndex = box.TabIndex;
					Ui.Key(box, Keys.Enter);
					Assert.Equal(cases[i, 2], box.DataText);
					Assert.Equal(box.TabIndex + 1, f.dataH.SelectBoxIndex);
				}
				InputTextBox name = HeaderTests.Box(f, "txtDocName");
				// The name box keeps 20 of the 25 characters set.
				Ui.Find<TextBox>(name, "textBox").Text = new string('x', 25);
				Assert.Equal(20, name.DataText.Length);
				// F10 opens InputTextEdt on the current text. OK puts the dialog's text into the
				// box without a message.
				Ui.OnDialog = delegate (Form dlg)
				{
					InputTextEdt edt = (InputTextEdt)dlg;
					Assert.Equal(new string('x', 20), edt.TxtBox.Text);
					edt.TxtBox.Text = "长文字";
					edt.DialogResult = DialogResult.OK;
				};
				Ui.Call(name, "textBox_KeyDown", null, new KeyEventArgs(Keys.F10));
				Assert.Equal("长文字", name.DataText);
				Assert.Empty(Ui.Messages);
			});
		}

		[Fact]
		public void EnterPastTheLastBoxSavesTheRecord()
		{
			Db.Exec("delete from demo_h where doc_no='T906'");
			HeaderTests.Demo(delegate (frmDemo f)
			{
				Ui.Click(f.funButtons1, "btnHInsert");
				Ui.Type(HeaderTests.Box(f, "txtDocNo"), "T906");
				Ui.Type(HeaderTests.Box(f, "txtDocName"), "回车存档");
				InputTextBox last = HeaderTests.Box(f, "txtSureDate");
				// Enter on the last box, with the index set to it, saves the new record instead of
				// moving on.
				f.dataH.SelectBoxIndex = last.TabIndex;
				Ui.Key(last, Keys.Enter);
				Assert.Equal(tagEditMode.Normal, f.dataH.DataEditMode);
			});
			Assert.Equal("回车存档", Db.Query("select doc_name from demo_h where doc_no='T906'").Rows[0][0]);
			Db.Exec("delete from demo_h where doc_no='T906'");
		}

		/// <summary>
		/// Enters the box, types, then runs its Validating handler directly. It returns e.Cancel:
		/// true means leaving is refused.
		/// </summary>
		private static bool Leave(InputTextBox box, string text)
		{
			Ui.Call(box, "OnEnter", EventArgs.Empty);
			Ui.Type(box, text);
			System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
			Ui.Call(box, "textBox_Validating", box, e);
			return e.Cancel;
		}

		[Fact]
		public void LeavingABoxChecksRequiredKeysLookupsAndEvents()
		{
			HeaderTests.Demo(delegate (frmDemo f)
			{
				Ui.Click(f.funButtons1, "btnHInsert");
				InputTextBox no = HeaderTests.Box(f, "txtDocNo");
				// A blank key and an existing key both refuse leaving, and a new key is accepted.
				Assert.True(Leave(no, ""));
				Assert.True(Leave(no, "D002"));
				Assert.False(Leave(no, "T907"));
				InputTextBox cust = HeaderTests.Box(f, "txtCustNo");
				// An unknown customer is refused. A known one fills cust_name in the row, and
				// WinValue reads that name back as well.
				Assert.True(Leave(cust, "C999"));
				Assert.False(Leave(cust, "C004"));
				Assert.Equal("北方机械", f.dataH["cust_name"]);
				Assert.Equal("北方机械", cust.WinValue("cust_name"));
				// Entered again and left as focus does: the box's bindings must not write the shown text elsewhere.
				Ui.Call(cust, "OnEnter", EventArgs.Empty);
				TextBox tb = Ui.Find<TextBox>(cust, "textBox");
				tb.Text = "C003";
				Ui.Call(tb, "OnValidating", new System.ComponentModel.CancelEventArgs());
				Ui.Call(tb, "OnValidated", EventArgs.Empty);
				// The box now shows the looked-up name, while the row holds the code in cust_no
				// and the name in cust_name.
				Assert.Equal("西部物流", cust.DataText);
				Assert.Equal("C003", f.dataH["cust_no"]);
				Assert.Equal("西部物流", f.dataH["cust_name"]);
				// Validated while the box keeps the focus (as when a look-up window closes): it stays on the code.
				Ui.Call(cust, "OnEnter", EventArgs.Empty);
				tb.Focus();
				Ui.Call(tb, "OnValidating", new System.ComponentModel.CancelEventArgs());
				Ui.Call(tb, "OnValidated", EventArgs.Empty);
				// With the inner text box focused, the same pair leaves the code showing.
				Assert.Equal("C003", cust.DataText);
				InputTextBox pay = HeaderTests.Box(f, "txtPayType");
				// The payment look-up fills pay_name.
				Assert.False(Leave(pay, "02"));
				Assert.Equal("支票", f.dataH["pay_name"]);
				// One message per refused leave, in order. The existing key is reported as a
				// duplicate.
				Assert.Equal(new[] { "单号 不能为空!!", "单号 不可重复!!", "客户 无此资料!!" }, Ui.Messages);

				InputTextBox name = HeaderTests.Box(f, "txtDocName");
				int checkIns = 0;
				// CheckIn counts each enter. CheckOut upper-cases the value and refuses "NO".
				name.CheckIn += delegate { checkIns++; };
				name.CheckOut += delegate (object s, CheckOutEventArgs e)
				{
					e.NewValue = e.NewValue.ToUpper();
					e.VailDateOK = e.NewValue != "NO";
				};
				Ui.Call(name, "textBox_Enter", null, EventArgs.Empty);
				Assert.Equal(1, checkIns);
				Assert.False(Leave(name, "abc"));
				// The value CheckOut changed is the one the box keeps.
				Assert.Equal("ABC", name.DataText);
				Assert.True(Leave(name, "no"));
				// A refusal from CheckOut adds no message, so the count stays at three.
				Assert.Equal(3, Ui.Messages.Count);
			});
		}

		[Fact]
		public void AFailedCheckIsShownOnceAndKeepsTheTypedText()
		{
			HeaderTests.Demo(delegate (frmDemo f)
			{
				// Enter on an empty key, the message answered: the main window coming back (WM_ACTIVATE) checks no more.
				Ui.Click(f.funButtons1, "btnHInsert");
				InputTextBox no = HeaderTests.Box(f, "txtDocNo");
				Ui.Find<TextBox>(no, "textBox").Focus();
				// Enter on the empty key shows its message once. The activate message then sent to
				// the MDI parent adds none.
				Ui.Key(no, Keys.Enter);
				Ui.Call(f.MdiParent, "WndProc", Message.Create(f.MdiParent.Handle, 0x0006, (IntPtr)1, IntPtr.Zero));
				Assert.Equal(new[] { "单号 不能为空!!" }, Ui.Messages);
				Ui.Key(no, Keys.Escape);
				// A failed look-up left by focus: the box keeps the code that was typed.
				Ui.Click(f.funButtons1, "btnHUpdate");
				InputTextBox cust = HeaderTests.Box(f, "txtCustNo");
				TextBox tb = Ui.Find<TextBox>(cust, "textBox");
				tb.Focus();
				tb.Text = "C999";
				Ui.Find<TextBox>(HeaderTests.Box(f, "txtPayType"), "textBox").Focus();
				for (int i = 0; i < 10; i++)
					Ui.Pump();
				// After focus moves to the payment box and messages are pumped, the customer code
				// is still as typed, and one message was added.
				Assert.Equal("C999", tb.Text);
				Assert.Equal(2, Ui.Messages.Count);
				// Left again by the path a mouse click takes: one more message, the box keeps the focus and the code.
				TextBox name = Ui.Find<TextBox>(HeaderTests.Box(f, "txtDocName"), "textBox");
				// Control.Select(bool, bool) is not public, so it is reached through reflection.
				MethodInfo click = typeof(Control).GetMethod("Select", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(bool), typeof(bool) }, null);
				click.Invoke(name, new object[] { true, true });
				Ui.Pump();
				// The refused code adds exactly one message and keeps the focus in the customer
				// box.
				Assert.Equal(3, Ui.Messages.Count);
				Assert.True(tb.Focused);
				Assert.Equal("C999", tb.Text);
				tb.Text = "C003";
				click.Invoke(name, new object[] { true, true });
				Ui.Pump();
				// With a valid code the same path adds no message and writes cust_no.
				Assert.Equal(3, Ui.Messages.Count);
				Assert.Equal("C003", f.dataH["cust_no"]);
			});
		}
}
}
