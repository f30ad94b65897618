// Stand-in for VCL.NET's Dialogs unit (Borland.Vcl.Dialogs) over Windows Forms: TColorDialog over
// a ColorDialog, TOpenDialog and TFileOpenDialog over an OpenFileDialog, MessageDlg over a message
// box (its caption is the application's title). Called members only.
namespace Borland.Vcl
{
	using global::System;
	using global::System.ComponentModel;
	using global::System.Windows.Forms;
	using Borland.Delphi;

	public enum TMsgDlgType : byte { mtWarning, mtError, mtInformation, mtConfirmation }
	public enum TMsgDlgBtn : byte { mbYes, mbNo, mbOK, mbCancel, mbAbort, mbRetry, mbIgnore, mbHelp }

	/// <summary>A set of TMsgDlgBtn: bit N is button N.</summary>
	[Flags]
	public enum TMsgDlgButtons : ushort { mbYes = 1, mbNo = 2, mbOK = 4, mbCancel = 8, mbAbort = 16, mbRetry = 32 }

	/// <summary>The base of the dialog components: Execute shows the native dialog and tells whether the user accepted it.</summary>
	public abstract class TCommonDialog : Component
	{
		protected internal bool Disposed_;

		protected TCommonDialog(Component AOwner) { TComponentHelper.Create(this, AOwner); }

		public abstract bool Execute();

		public new virtual void Dispose() { Destroy(); }
		public virtual void Destroy() { if (!Disposed_) { base.Dispose(); Disposed_ = true; } }
	}

	public class TColorDialog : TCommonDialog
	{
		public TColor Color { get; set; }

		public TColorDialog(Component AOwner) : base(AOwner) { }

		public override bool Execute()
		{
			using (ColorDialog D = new ColorDialog { FullOpen = true, Color = Borland.Vcl.Units.Graphics.ColorOf(Color) })
			{
				if (D.ShowDialog() != DialogResult.OK) return false;
				Color = (TColor)(D.Color.R | (D.Color.G << 8) | (D.Color.B << 16));
				return true;
			}
		}
	}

	public class TOpenDialog : TCommonDialog
	{
		public string FileName { get; set; }

		public TOpenDialog(Component AOwner) : base(AOwner) { FileName = ""; }

		public override bool Execute()
		{
			using (OpenFileDialog D = new OpenFileDialog { FileName = FileName })
			{
				if (D.ShowDialog() != DialogResult.OK) return false;
				FileName = D.FileName;
				return true;
			}
		}
	}

	/// <summary>The file dialog of newer Windows; here the same open-file dialog.</summary>
	public class TFileOpenDialog : TOpenDialog
	{
		public TFileOpenDialog(Component AOwner) : base(AOwner) { }
	}
}

namespace Borland.Vcl.Units
{
	using global::System;
	using global::System.Windows.Forms;
	using Borland.Vcl;

	public sealed class Dialogs
	{
		/// <summary>Asks with the buttons of Buttons (Default the one preselected); returns the mrXxx value of the button pressed.</summary>
		public static int MessageDlg(string Msg, TMsgDlgType DlgType, TMsgDlgButtons Buttons, int HelpCtx, TMsgDlgBtn DefaultButton)
		{
			MessageBoxButtons B;
			TMsgDlgBtn[] Order;
			if ((Buttons & TMsgDlgButtons.mbYes) != 0 && (Buttons & TMsgDlgButtons.mbCancel) != 0) { B = MessageBoxButtons.YesNoCancel; Order = new[] { TMsgDlgBtn.mbYes, TMsgDlgBtn.mbNo, TMsgDlgBtn.mbCancel }; }
			else if ((Buttons & TMsgDlgButtons.mbYes) != 0) { B = MessageBoxButtons.YesNo; Order = new[] { TMsgDlgBtn.mbYes, TMsgDlgBtn.mbNo }; }
			else if ((Buttons & TMsgDlgButtons.mbAbort) != 0) { B = MessageBoxButtons.AbortRetryIgnore; Order = new[] { TMsgDlgBtn.mbAbort, TMsgDlgBtn.mbRetry, TMsgDlgBtn.mbIgnore }; }
			else if ((Buttons & TMsgDlgButtons.mbRetry) != 0) { B = MessageBoxButtons.RetryCancel; Order = new[] { TMsgDlgBtn.mbRetry, TMsgDlgBtn.mbCancel }; }
			else if ((Buttons & TMsgDlgButtons.mbCancel) != 0) { B = MessageBoxButtons.OKCancel; Order = new[] { TMsgDlgBtn.mbOK, TMsgDlgBtn.mbCancel }; }
			else { B = MessageBoxButtons.OK; Order = new[] { TMsgDlgBtn.mbOK }; }
			MessageBoxIcon[] Icons = { MessageBoxIcon.Warning, MessageBoxIcon.Error, MessageBoxIcon.Information, MessageBoxIcon.Question };
			MessageBoxDefaultButton[] Defaults = { MessageBoxDefaultButton.Button1, MessageBoxDefaultButton.Button2, MessageBoxDefaultButton.Button3 };
			int D = global::System.Math.Max(0, Array.IndexOf(Order, DefaultButton));
			return (int)MessageBox.Show(Msg, Forms.Application.Title, B, Icons[(int)DlgType], Defaults[D]);
		}

		/// <summary>As above, the first button preselected (mbHelp is never among the buttons shown).</summary>
		public static int MessageDlg(string Msg, TMsgDlgType DlgType, TMsgDlgButtons Buttons, int HelpCtx)
		{
			return MessageDlg(Msg, DlgType, Buttons, HelpCtx, TMsgDlgBtn.mbHelp);
		}
	}
}
