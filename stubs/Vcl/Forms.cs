// Stand-in for VCL.NET's Forms unit (Borland.Vcl.Forms) over Windows Forms: TCustomForm/TForm own
// a System.Windows.Forms.Form, TFrame a Panel, TScrollBox a scrolling Panel; TDataModule is a
// plain component. A form, frame or data module gets its components from its layout when it is
// constructed: the *.nfm resource of the exe whose header `object X: TClassName` names its class,
// read by TReader; a form or data module then fires OnCreate. TApplication (the message loop,
// CreateForm, exceptions) and TScreen. Called members only.
namespace Borland.Vcl
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.ComponentModel;
	using global::System.IO;
	using global::System.Reflection;
	using global::System.Windows.Forms;
	using Borland.Delphi;

	public enum TFormBorderStyle : byte { bsNone, bsSingle, bsSizeable, bsDialog }

	public enum TPosition : byte { poDesigned, poScreenCenter, poDesktopCenter }

	public delegate void TExceptionEvent(object Sender, Exception E);

	/// <summary>Finds and reads the layout of a form, frame or data module class.</summary>
	internal static class TLayouts
	{
		private static readonly Dictionary<Assembly, Dictionary<string, string>> ByClass = new Dictionary<Assembly, Dictionary<string, string>>();

		/// <summary>Reads the layout of Root's class into Root; false when the exe has none for it.</summary>
		public static bool Read(Component Root)
		{
			Assembly A = Root.GetType().Assembly;
			string Resource;
			if (!Layouts(A).TryGetValue(Root.GetType().Name, out Resource)) return false;
			using (Stream S = A.GetManifestResourceStream(Resource))
			{
				TReader Reader = new TReader((TStream)S, 4096);
				try { Reader.ReadRootComponent(Root); }
				finally { Reader.Free(); }
			}
			return true;
		}

		/// <summary>The layout resources of the assembly by the class name in their header line.</summary>
		private static Dictionary<string, string> Layouts(Assembly A)
		{
			lock (ByClass)
			{
				Dictionary<string, string> R;
				if (ByClass.TryGetValue(A, out R)) return R;
				R = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				foreach (string Name in A.GetManifestResourceNames())
				{
					if (!Name.EndsWith(".nfm", StringComparison.OrdinalIgnoreCase)) continue;
					using (StreamReader Text = new StreamReader(A.GetManifestResourceStream(Name)))
					{
						string Header = Text.ReadLine() ?? "";
						int Colon = Header.IndexOf(':');
						if (Colon > 0) R[Header.Substring(Colon + 1).Trim()] = Name;
					}
				}
				ByClass[A] = R;
				return R;
			}
		}
	}

	/// <summary>The native window of a form: closing it from its title bar goes through the form's Close.</summary>
	public class TNativeForm : Form
	{
		private readonly TCustomForm FOwner;

		public TNativeForm(TCustomForm AOwner) { FOwner = AOwner; }

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (FOwner.FModal)
			{
				if (FOwner.FModalResult == TModalResult.mrNone) FOwner.FModalResult = TModalResult.mrCancel;
			}
			else if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				FOwner.Close();
			}
		}
	}

	public class TCustomForm : TWinControl
	{
		public enum CreateNewOption { fsNormal }

		internal bool FModal;
		internal TModalResult FModalResult;
		private bool FAlphaBlend, FTransparentColor;
		private byte FAlphaBlendValue = 255;
		private TColor FTransparentColorValue;

		public TNotifyEvent OnCreate { get; set; }
		public TNotifyEvent OnDestroy { get; set; }
		public TNotifyEvent OnShow { get; set; }
		public TNotifyEvent OnHide { get; set; }

		/// <summary>Creates the form with the components of its layout, then fires OnCreate.</summary>
		public TCustomForm(Component AOwner) : this(AOwner, 0, CreateNewOption.fsNormal)
		{
			TLayouts.Read(this);
			DoCreate(this, OnCreate);
		}

		/// <summary>Runs OnCreate; as VCL does, an exception in it goes to the application's handler.</summary>
		internal static void DoCreate(Component Sender, TNotifyEvent Handler)
		{
			try { if (Handler != null) Handler(Sender); }
			catch (Exception E) { Borland.Vcl.Units.Forms.Application.HandleException(Sender, E); }
		}

		/// <summary>Creates the form without reading a layout.</summary>
		public TCustomForm(Component AOwner, int Dummy, CreateNewOption Option) : base(AOwner)
		{
			Visible = false;
			ParentFont = false;
		}

		protected internal override Control CreateNative() { return new TNativeForm(this) { StartPosition = FormStartPosition.Manual }; }

		internal Form NativeForm { get { return (Form)NativeControl; } }

		protected internal override void HookNative(Control N)
		{
			base.HookNative(N);
			N.VisibleChanged += (S, E) =>
			{
				FVisible = N.Visible;
				if (N.Visible) { if (OnShow != null) OnShow(this); }
				else if (OnHide != null) OnHide(this);
			};
		}

		/// <summary>Only the main form has a taskbar button, and only with Application.MainFormOnTaskBar.</summary>
		protected internal override void SetVisible(bool Value)
		{
			NativeForm.ShowInTaskbar = this == Borland.Vcl.Units.Forms.Application.MainForm && Borland.Vcl.Units.Forms.Application.MainFormOnTaskBar;
			base.SetVisible(Value);
			if (Value) NativeForm.Activate();
		}

		public void Show()
		{
			Visible = true;
			BringToFront();
		}

		public void Hide() { Visible = false; }

		/// <summary>The control of the form that has the focus (or will have it when the form shows).</summary>
		public TWinControl ActiveControl
		{
			get
			{
				Control N = NativeForm.ActiveControl;
				while (N != null && !(TControl.FromNative(N) is TWinControl)) N = N.Parent;
				return TControl.FromNative(N) as TWinControl;
			}
			set { NativeForm.ActiveControl = value == null ? null : value.NativeControl; }
		}

		public override bool CanFocus() { return Visible && Enabled; }

		public override void SetFocus()
		{
			if (!CanFocus()) throw new EInvalidOperation("Cannot focus a disabled or invisible window");
			NativeForm.Activate();
		}

		/// <summary>Closes the form: a modal form returns mrCancel, the main form ends the program, any other form hides.</summary>
		public void Close()
		{
			if (FModal) { ModalResult = TModalResult.mrCancel; return; }
			if (this == Borland.Vcl.Units.Forms.Application.MainForm) Borland.Vcl.Units.Forms.Application.Terminate();
			else Hide();
		}

		/// <summary>Shows the form modally until a ModalResult is set; returns it.</summary>
		public virtual int ShowModal()
		{
			if (Visible) throw new EInvalidOperation("Cannot make a visible window modal");
			FModalResult = TModalResult.mrNone;
			FModal = true;
			try { NativeForm.ShowDialog(); }
			finally { FModal = false; }
			return (int)FModalResult;
		}

		/// <summary>Setting a result other than mrNone closes a modal form.</summary>
		public TModalResult ModalResult
		{
			get { return FModalResult; }
			set
			{
				FModalResult = value;
				if (FModal && value != TModalResult.mrNone) NativeForm.DialogResult = DialogResult.OK;
			}
		}

		/// <summary>The window's frame: bsNone draws none, bsDialog a fixed dialog frame.</summary>
		public TFormBorderStyle BorderStyle
		{
			get { return FBorderStyle; }
			set
			{
				FBorderStyle = value;
				FormBorderStyle[] Styles = { FormBorderStyle.None, FormBorderStyle.FixedSingle, FormBorderStyle.Sizable, FormBorderStyle.FixedDialog };
				NativeForm.FormBorderStyle = Styles[(int)value];
			}
		}
		private TFormBorderStyle FBorderStyle = TFormBorderStyle.bsSizeable;

		public TPosition Position
		{
			get { return NativeForm.StartPosition == FormStartPosition.CenterScreen ? TPosition.poScreenCenter : TPosition.poDesigned; }
			set { NativeForm.StartPosition = value == TPosition.poScreenCenter || value == TPosition.poDesktopCenter ? FormStartPosition.CenterScreen : FormStartPosition.Manual; }
		}

		/// <summary>With AlphaBlend the window is drawn with the opacity AlphaBlendValue / 255.</summary>
		public bool AlphaBlend { get { return FAlphaBlend; } set { FAlphaBlend = value; ApplyAlpha(); } }
		public byte AlphaBlendValue { get { return FAlphaBlendValue; } set { FAlphaBlendValue = value; ApplyAlpha(); } }
		private void ApplyAlpha() { NativeForm.Opacity = FAlphaBlend ? FAlphaBlendValue / 255.0 : 1.0; }

		/// <summary>With TransparentColor the pixels of TransparentColorValue are see-through.</summary>
		public bool TransparentColor { get { return FTransparentColor; } set { FTransparentColor = value; ApplyTransparency(); } }
		public TColor TransparentColorValue { get { return FTransparentColorValue; } set { FTransparentColorValue = value; ApplyTransparency(); } }

		private void ApplyTransparency()
		{
			NativeForm.TransparencyKey = FTransparentColor ? Borland.Vcl.Units.Graphics.ColorOf(FTransparentColorValue) : global::System.Drawing.Color.Empty;
		}

		public override void Destroy()
		{
			if (!Disposed_)
			{
				if (OnDestroy != null) OnDestroy(this);
				base.Destroy();
			}
		}
	}

	public class TForm : TCustomForm
	{
		public TForm(Component AOwner) : base(AOwner) { }
		public TForm(Component AOwner, int Dummy, CreateNewOption Option) : base(AOwner, Dummy, Option) { }
	}

	/// <summary>The form a floating control is put into (TControl.ManualFloat).</summary>
	public class TCustomDockForm : TCustomForm
	{
		public TCustomDockForm(Component AOwner) : base(AOwner, 0, CreateNewOption.fsNormal) { }

		public class CustomDockFormClass : TWinControl.WinControlClass
		{
			public static readonly CustomDockFormClass Instance = new CustomDockFormClass();
			public CustomDockFormClass() { FInstanceTypeHandle = typeof(TCustomDockForm).TypeHandle; }
		}
	}

	/// <summary>A frame: a panel with the components of its layout.</summary>
	public class TFrame : TWinControl
	{
		public TFrame(Component AOwner) : base(AOwner)
		{
			TLayouts.Read(this);
		}

		protected internal override Control CreateNative() { return new Panel(); }
	}

	/// <summary>A panel that scrolls its children.</summary>
	public class TScrollBox : TWinControl
	{
		public TScrollBox(Component AOwner) : base(AOwner) { }
		protected internal override Control CreateNative() { return new Panel { AutoScroll = true, BorderStyle = global::System.Windows.Forms.BorderStyle.Fixed3D }; }
	}

	/// <summary>A container of non-visual components with the components of its layout.</summary>
	public class TDataModule : Component
	{
		protected internal bool Disposed_;
		public TNotifyEvent OnCreate { get; set; }
		public TNotifyEvent OnDestroy { get; set; }

		public TDataModule(Component AOwner)
		{
			TComponentHelper.Create(this, AOwner);
			TLayouts.Read(this);
			TCustomForm.DoCreate(this, OnCreate);
		}

		public new virtual void Dispose() { Destroy(); }

		public virtual void Destroy()
		{
			if (!Disposed_)
			{
				if (OnDestroy != null) OnDestroy(this);
				base.Dispose();
				Disposed_ = true;
			}
		}
	}

	public class TApplication : Component
	{
		private TCustomForm FMainForm;
		private Control FHandleWindow;
		public string Title = "";
		public bool ShowMainForm = true;
		public bool MainFormOnTaskBar;
		public TExceptionEvent OnException;

		public TApplication(Component AOwner)
		{
			TComponentHelper.Create(this, AOwner);
			global::System.Windows.Forms.Application.ThreadException += (S, E) => HandleException(this, E.Exception);
		}

		public TCustomForm MainForm { get { return FMainForm; } }

		public void Initialize() { }

		/// <summary>Makes an instance of the class, owned by the application; the first form made is the main form.</summary>
		public void CreateForm(ClassMetaType InstanceClass, ref object Reference)
		{
			Component Instance;
			try { Instance = (Component)Activator.CreateInstance(InstanceClass.InstanceType, new object[] { this }); }
			catch (TargetInvocationException E) { throw E.InnerException; }
			Reference = Instance;
			if (FMainForm == null && Instance is TForm) FMainForm = (TForm)Instance;
		}

		/// <summary>Shows the main form (unless ShowMainForm is off) and runs the message loop until Terminate.</summary>
		public void Run()
		{
			if (FMainForm != null && ShowMainForm) FMainForm.Visible = true;
			global::System.Windows.Forms.Application.Run();
		}

		public void ProcessMessages() { global::System.Windows.Forms.Application.DoEvents(); }
		public void Terminate() { global::System.Windows.Forms.Application.ExitThread(); }

		/// <summary>The path of the program's executable.</summary>
		public string ExeName { get { return typeof(TApplication).Assembly.Location; } }

		/// <summary>The handle of the application's own hidden window.</summary>
		public IntPtr Handle
		{
			get
			{
				if (FHandleWindow == null) FHandleWindow = new Control { Visible = false };
				return FHandleWindow.Handle;
			}
		}

		/// <summary>Brings the program's visible forms in front of other windows.</summary>
		public void BringToFront()
		{
			foreach (global::System.Windows.Forms.Form F in global::System.Windows.Forms.Application.OpenForms)
				if (F.Visible) F.Activate();
		}

		/// <summary>An exception nothing handled goes to OnException, or is shown; EAbort is silent.</summary>
		public void HandleException(object Sender, Exception E)
		{
			if (E is EAbort) return;
			if (OnException != null) OnException(Sender, E);
			else MessageBox.Show(E.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	public class TScreen : Component
	{
		private TCursor FCursor;
		private TStringList FFonts;

		public TScreen(Component AOwner) { TComponentHelper.Create(this, AOwner); }

		public int Width { get { return global::System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width; } }
		public int Height { get { return global::System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height; } }
		/// <summary>The height of the screen less what panels such as the taskbar keep.</summary>
		public int WorkAreaHeight { get { return global::System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height; } }

		/// <summary>The names of the installed font families, sorted.</summary>
		public TStrings Fonts
		{
			get
			{
				if (FFonts == null)
				{
					FFonts = new TStringList();
					FFonts.Sorted = true;
					foreach (global::System.Drawing.FontFamily F in global::System.Drawing.FontFamily.Families) FFonts.Add(F.Name);
				}
				return FFonts;
			}
		}

		/// <summary>The input method and keyboard layout the system starts with.</summary>
		public string DefaultIme { get { return ""; } }
		public IntPtr DefaultKbLayout { get { return InputLanguage.DefaultInputLanguage.Handle; } }

		/// <summary>The cursor of the whole program: crDefault, or the wait cursor for crHourGlass and crSQLWait.</summary>
		public TCursor Cursor
		{
			get { return FCursor; }
			set
			{
				FCursor = value;
				global::System.Windows.Forms.Application.UseWaitCursor = value == TCursor.crHourGlass || value == TCursor.crSQLWait;
			}
		}
	}
}

namespace Borland.Vcl.Units
{
	using Borland.Vcl;

	public sealed class Forms
	{
		public static readonly TApplication Application = new TApplication(null);
		public static readonly TScreen Screen = new TScreen(null);

		/// <summary>The form the control is on: the outermost one when TopForm, else the nearest.</summary>
		public static TCustomForm GetParentForm(TControl Control, bool TopForm)
		{
			while (Control.Parent != null && (TopForm || !(Control is TCustomForm))) Control = Control.Parent;
			return Control as TCustomForm;
		}

		/// <summary>The form the control is on; a control on no form raises EInvalidOperation.</summary>
		public static TCustomForm ValidParentForm(TControl Control, bool TopForm)
		{
			TCustomForm F = GetParentForm(Control, TopForm);
			if (F == null) throw new EInvalidOperation("Control '" + Control.Name + "' has no parent window");
			return F;
		}
	}
}
