/*
 * Settings form that edits a configuration dataset held by ConfigModule through data-aware
 * controls. A colour dialog writes the chosen colour into the dataset. Save posts pending edits
 * and calls WriteReg, Cancel discards them, and both then hide the form. Showing or hiding the
 * form also hides the application's own window handle.
 */
namespace Form
{
    using global::System;
    using global::System.ComponentModel;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    using global::Borland.Delphi;
    using global::NorteNix.LANVATO.Vcl;

    [TUnitName("Form.Main")]
    public class TMainDisplay : Borland.Vcl.TForm
    {
		public Borland.Vcl.TLabel Label1;
		public Borland.Vcl.TDBEdit DBEdit1;
		public Borland.Vcl.TLabel Label2;
		public Borland.Vcl.TDBEdit DBEdit2;
		public Borland.Vcl.TBitBtn ChangeColour;
		public Borland.Vcl.TColorDialog ColorDialog1;
		public NorteNix.LANVATO.Vcl.TSpeedButtonEx Save;
		public NorteNix.LANVATO.Vcl.TSpeedButtonEx Cancel;
		public Borland.Vcl.TDBCheckBox DBCheckBox1;
		public Borland.Vcl.TDBCheckBox DBCheckBox2;
		public Borland.Vcl.TDBCheckBox DBCheckBox3;
		public void Exit1Click(System.Object Sender)
		{
			// Halt ends the whole process, not just this form.
			Borland.Delphi.Units.System.Halt();
		}
		public void FormHide(System.Object Sender)
		{
			Borland.Vcl.Units.Windows.ShowWindow(Borland.Vcl.Units.Forms.Application.Handle, Borland.Vcl.Units.Windows.SW_HIDE);
		}
		public void FormShow(System.Object Sender)
		{
			Borland.Vcl.Units.Windows.ShowWindow(Borland.Vcl.Units.Forms.Application.Handle, Borland.Vcl.Units.Windows.SW_HIDE);
		}
		public void Settings1Click(System.Object Sender)
		{
			Show();
		}
		public void ChangeColourClick(System.Object Sender)
		{
			// The dialog opens on the stored colour. A confirmed choice puts the dataset into edit
			// mode and writes the field, but nothing is posted until Save.
			ColorDialog1.Color = (Borland.Vcl.TColor)ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.ConfigBackGroundColor.Value;
			if (ColorDialog1.Execute())
			{
				ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.Config.Edit();
				ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.ConfigBackGroundColor.Value = (int)ColorDialog1.Color;
			}
		}
		public void SaveClick(System.Object Sender)
		{
			Borland.Vcl.TDataSetState State = ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.Config.State;
			// Post is only valid in edit or insert state, so with no pending changes both posting
			// and WriteReg are skipped, yet the form still hides.
			if (State == Borland.Vcl.TDataSetState.dsEdit || State == Borland.Vcl.TDataSetState.dsInsert)
			{
				ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.Config.Post();
				ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.WriteReg();
			}
			Hide();
		}
		public void CancelClick(System.Object Sender)
		{
			// Cancel discards unposted edits, including a colour picked with ChangeColour.
			ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.Config.Cancel();
			Hide();
		}
		public class MainDisplayFactory : ClassMetaType
		{
			/// <summary>
			/// Shared metaclass object that carries the type handle of TMainDisplay.
			/// </summary>
			public static readonly MainDisplayFactory Instance = new MainDisplayFactory();
			public MainDisplayFactory()
			{
				FInstanceTypeHandle = typeof(TMainDisplay).TypeHandle;
			}
		}
		public TMainDisplay(System.ComponentModel.Component AOwner) : base(AOwner)
		{
		}
		/// <summary>
		/// Forwards its extra arguments unchanged to the base form constructor.
		/// </summary>
		[TIdentifier("CreateNew")]
		public TMainDisplay(
            System.ComponentModel.Component AOwner,
            [DefaultParameterValue(0)] System.Int32 Dummy,
            [DefaultParameterValue(Borland.Vcl.TCustomForm.CreateNewOption.fsNormal), In] Borland.Vcl.TCustomForm.CreateNewOption Option)
            : base(AOwner, Dummy, Option)
		{
		}
    
    }
}
