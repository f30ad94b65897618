using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using ConfigModule_Pas;

namespace MultiZoneClockDotNet.Tests
{
	/// <summary>
	/// The program as StartApplication joins it (all but the message loop), on a fresh copy of the
	/// pristine Database.mdb next to Application.ExeName; Dispose frees it all, which gives back the
	/// one-copy lock. test.runsettings gives the test host a HOME and TMPDIR of its own (mono reads
	/// them once, at start), so the registry and the one-copy lock are not those of the user's copy.
	/// Dialogs: OnModal answers the modal windows that open (message boxes and ShowModal forms).
	/// </summary>
	public class ProgramFixture : IDisposable
	{
		public static readonly string Db = Path.Combine(Path.GetDirectoryName(Forms.Application.ExeName), "Database.mdb");
		static readonly string Pristine = FindPristine();

		public TConfigModule Module;
		public Form.TMainDisplay Settings;
		public Form.TDisplay Display;
		public AlarmMain.TAlarmsForm AlarmsForm;
		public About.TAboutForm AboutForm;
		/// <summary>The text of each message box that opened, in order.</summary>
		public readonly List<string> Messages = new List<string>();

		readonly TExceptionEvent OldHandler = Forms.Application.OnException;
		readonly Queue<Action<System.Windows.Forms.Form>> Steps = new Queue<Action<System.Windows.Forms.Form>>();
		readonly HashSet<System.Windows.Forms.Form> Seen = new HashSet<System.Windows.Forms.Form>();
		readonly System.Windows.Forms.Timer Watch = new System.Windows.Forms.Timer { Interval = 50 };
		FileStream Lock;

		public ProgramFixture()
		{
			File.Copy(Pristine, Db, true);
			Watch.Tick += (S, E) => Answer();
			Watch.Start();
			try { Start(); }
			catch { Dispose(); throw; }
		}

		static string FindPristine()
		{
			for (DirectoryInfo D = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); ; D = D.Parent)
			{
				string P = Path.Combine(D.FullName, "src", "ConfigModule_Pas", "Database.mdb");
				if (File.Exists(P)) return P;
			}
		}

		/// <summary>
		/// StartApplication's steps before Application.Run. The one-copy lock is taken first (a test
		/// run beside this one may hold it for a moment), so RestoreIfRunning cannot find another copy
		/// and Halt the test host.
		/// </summary>
		public void Start()
		{
			Lock = new FileStream(Path.Combine(Path.GetTempPath(), "MultiZoneClockDotNet." + Environment.UserName + ".lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
			for (int Try = 0; ; Try++)
			{
				try { Lock.Lock(0, 1); break; }
				catch (IOException) { if (Try == 300) throw new InvalidOperationException("Another copy of the program holds the one-copy lock"); Thread.Sleep(100); }
			}
			Forms.Application.Initialize();
			Forms.Application.MainFormOnTaskBar = true;
			Forms.Application.ShowMainForm = false;
			Forms.Application.Title = "Multi Zone Clock";
			ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule = Module = Create<TConfigModule>(TConfigModule.ConfigModuleFactory.Instance);
			Form.Units.Main.MainDisplay = Settings = Create<Form.TMainDisplay>(Form.TMainDisplay.MainDisplayFactory.Instance);
			Form.Units.Display.DisplayForm = Display = Create<Form.TDisplay>(Form.TDisplay.DisplayFactory.Instance);
			Module.MakeClockList(Display.ClockListDisplay);
			if (Module.ConfigShowOnOpen.Value) Module.ShowHide1Click(null);
			AlarmMain.Units.AlarmMain.AlarmsForm = AlarmsForm = Create<AlarmMain.TAlarmsForm>(AlarmMain.TAlarmsForm.AlarmsFormFactory.Instance);
			About.Units.About.AboutForm = AboutForm = Create<About.TAboutForm>(About.TAboutForm.AboutFormFactory.Instance);
		}

		static T Create<T>(Borland.Delphi.ClassMetaType Class)
		{
			object R = null;
			Forms.Application.CreateForm(Class, ref R);
			return (T)R;
		}

		/// <summary>Frees the windows the program opened without an owner, the clock frames, the forms and the module (its ApplicationInstance gives the lock back).</summary>
		public void Stop()
		{
			foreach (object F in OpenForms<TCustomForm>()) if (F is messageDisplay.TMassageDisplay || F is AlarmConfig.TAlarmConfigForm) F.Free();
			for (int I = Module == null ? -1 : Module.ClockList.Count - 1; I >= 0; I--)
			{
				object Clock = Module.ClockList[I];
				Module.ClockList.Delete(I);
				Clock.Free();
			}
			AboutForm.Free();
			AlarmsForm.Free();
			Display.Free();
			Settings.Free();
			Module.Free();
			ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule = null;
			Form.Units.Main.MainDisplay = null;
			Form.Units.Display.DisplayForm = null;
			AlarmMain.Units.AlarmMain.AlarmsForm = null;
			About.Units.About.AboutForm = null;
			Module = null;
			Lock.Dispose();
		}

		public void Restart()
		{
			Stop();
			Start();
		}

		public virtual void Dispose()
		{
			Stop();
			Watch.Dispose();
			Forms.Application.OnException = OldHandler;
			File.Copy(Pristine, Db, true);
		}

		/// <summary>The program's open windows of class T.</summary>
		public static List<T> OpenForms<T>() where T : TCustomForm
		{
			return Application.OpenForms.Cast<System.Windows.Forms.Form>().Select(F => F.Tag as T).Where(F => F != null).ToList();
		}

		/// <summary>A click on the native control, as the user's.</summary>
		public static void NativeClick(TControl C)
		{
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(C.NativeControl, new object[] { EventArgs.Empty });
		}

		/// <summary>A table as the database file holds it now.</summary>
		public static DataTable Table(string Name)
		{
			DataSet D = new DataSet();
			D.ReadXml(Db, XmlReadMode.ReadSchema);
			return D.Tables[Name];
		}

		/// <summary>A stored clock, as the options dialog saves one.</summary>
		public void AddClockRow(string Zone, string Name, int Position, int Mode)
		{
			Module.Clocks.Append();
			Module.ClocksTimeZone.Value = Zone;
			Module.ClocksDisplayName.Value = Name;
			Module.ClocksDateFormat.Value = "dd/mm/yyyy";
			Module.ClocksTimeFormat.Value = "hh:nn:ss";
			Module.ClocksLongDate.Value = false;
			Module.ClocksSystemTime.Value = false;
			Module.ClocksdbDisplayTimeZone.Value = true;
			Module.ClocksdbClockUpdateDelay.Value = 1000;
			Module.ClocksPosition.Value = Position;
			Module.ClocksdbClockMode.Value = Mode;
			Module.Clocks.Post();
		}

		/// <summary>Runs each step, in order, on the next modal window that opens; a window with no step left is cancelled.</summary>
		public void OnModal(params Action<System.Windows.Forms.Form>[] Actions)
		{
			foreach (var A in Actions) Steps.Enqueue(A);
		}

		/// <summary>A step that answers a message box (or any modal window) with R.</summary>
		public static Action<System.Windows.Forms.Form> Reply(DialogResult R) { return F => F.DialogResult = R; }

		/// <summary>A step on the program's modal form of class T.</summary>
		public static Action<System.Windows.Forms.Form> On<T>(Action<T> A) where T : TCustomForm { return F => A((T)F.Tag); }

		void Answer()
		{
			Seen.RemoveWhere(F => F.IsDisposed);
			System.Windows.Forms.Form Modal = Application.OpenForms.Cast<System.Windows.Forms.Form>().FirstOrDefault(F => F.Modal && F.Visible && !Seen.Contains(F));
			if (Modal == null) return;
			Seen.Add(Modal);
			FieldInfo Text = Modal.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
			if (Text != null) Messages.Add((string)Text.GetValue(Modal));
			Action<System.Windows.Forms.Form> Step = Steps.Count > 0 ? Steps.Dequeue() : Reply(DialogResult.Cancel);
			// Posted, so that a step that opens another modal window does not run inside this tick.
			Modal.BeginInvoke((MethodInvoker)(() => Step(Modal)));
		}
	}
}
