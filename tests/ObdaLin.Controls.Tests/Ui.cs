using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ObdaLin.Example;

namespace ObdaLin.Controls.Tests
{
	/// <summary>
	/// Runs each test's WinForms work on one UI thread with a message loop, and answers the modal
	/// dialogs it reaches from a Forms timer: message boxes take the queued answers (OK when none
	/// is queued) and their texts are kept in Messages; other dialogs go to OnDialog.
	/// </summary>
	public static class Ui
	{
		private static Control invoker;
		public static readonly List<string> Messages = new List<string>();
		public static readonly Queue<DialogResult> Answers = new Queue<DialogResult>();
		public static Action<Form> OnDialog;
		private static readonly HashSet<Form> seen = new HashSet<Form>();

		private static void Start()
		{
			ManualResetEvent ready = new ManualResetEvent(false);
			Thread t = new Thread(delegate ()
			{
				invoker = new Control();
				invoker.CreateControl();
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
				timer.Interval = 50;
				timer.Tick += delegate { AnswerDialogs(); };
				timer.Start();
				ready.Set();
				Application.Run();
			});
			t.IsBackground = true;
			t.SetApartmentState(ApartmentState.STA);
			t.Start();
			ready.WaitOne();
			AppDomain.CurrentDomain.DomainUnload += delegate { invoker.Invoke((MethodInvoker)Application.ExitThread); };
			Program.SignIn();
			Run(delegate { Program.Register(); });
		}

		private static readonly object startLock = new object();

		/// <summary>Runs the action on the UI thread; fails after 60 s.</summary>
		public static void Run(Action action)
		{
			lock (startLock)
			{
				if (invoker == null)
					Start();
			}
			Exception error = null;
			IAsyncResult ar = invoker.BeginInvoke((MethodInvoker)delegate
			{
				Messages.Clear();
				Answers.Clear();
				OnDialog = null;
				try { action(); } catch (Exception ex) { error = ex; }
			});
			if (!ar.AsyncWaitHandle.WaitOne(60000))
				throw new TimeoutException("UI action did not finish");
			if (error != null)
				throw new Exception(error.Message, error);
		}

		private static void AnswerDialogs()
		{
			foreach (Form f in new List<Form>(GetOpenForms()))
			{
				if (!f.Visible || !f.Modal || seen.Contains(f))
					continue;
				seen.Add(f);
				if (f.GetType().Name == "MessageBoxForm")
				{
					Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
					f.DialogResult = Answers.Count > 0 ? Answers.Dequeue() : DialogResult.OK;
				}
				else if (OnDialog != null)
				{
					OnDialog(f);
				}
			}
		}

		private static IEnumerable<Form> GetOpenForms()
		{
			foreach (Form f in Application.OpenForms)
				yield return f;
		}

		/// <summary>Lets the message loop run for a moment.</summary>
		public static void Pump()
		{
			for (int i = 0; i < 5; i++)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		/// <summary>Clicks a control as the mouse does.</summary>
		public static void Click(Control parent, string name)
		{
			Call(Find<Control>(parent, name), "OnClick", EventArgs.Empty);
		}

		public static object Call(object target, string method, params object[] args)
		{
			Type t = target.GetType();
			while (t != null)
			{
				MethodInfo m = t.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (m != null)
					return m.Invoke(target, args);
				t = t.BaseType;
			}
			throw new MissingMethodException(target.GetType().Name, method);
		}

		/// <summary>Presses a key on a control through its ProcessCmdKey.</summary>
		public static bool Key(Control control, Keys key)
		{
			Message msg = Message.Create(control.Handle, 0x100, (IntPtr)(int)key, IntPtr.Zero);
			return (bool)Call(control, "ProcessCmdKey", msg, key);
		}

		/// <summary>Types text into an InputTextBox and hands it to its binding, as leaving the box does.</summary>
		public static void Type(InputTextBox box, string text)
		{
			TextBox tb = Find<TextBox>(box, "textBox");
			tb.Text = text;
			foreach (Binding b in tb.DataBindings)
				b.WriteValue();
		}
	}
}
