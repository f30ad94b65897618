/*
 * Frame for editing one clock's settings: its time zone, display name, date and time formats and a
 * long-time option. The constructor fills ComboBoxTimeZone with the known time zones, storing each
 * TZone in its item's Data, and preselects the zone that matches the system's. The TimeZone setter
 * and ComboBoxTimeZoneChange keep FTimeZone and the combo selection in step. Save tests both
 * format strings before closing the parent form with ModalResult 100. The delete button closes it
 * with 101 after the user confirms.
 */
using System;
using System.ComponentModel;
using Borland.Vcl;
using Borland.Delphi;
using Lib.Units;
using Lib;
using System.Runtime.InteropServices;
using NorteNix.LANVATO.Vcl;
namespace Frame
{
    public class TClockConfig : TFrame
    {
        /// <summary>
        /// Takes the TZone from the selected item's Data rather than looking it up by caption, so
        /// the mapping still holds after the constructor sorts the items.
        /// </summary>
        public void ComboBoxTimeZoneChange(object Sender)
        {
            int I;
            I = ComboBoxTimeZone.ItemIndex;
            FTimeZone = (TZone)ComboBoxTimeZone.ItemsEx.get_Items(I).Data;
        }
        /// <summary>
        /// Checking LongTime enables LongDate and greys out the custom format edits and their
        /// labels, and unchecking does the reverse. ResetDiaplay calls this with a null sender to
        /// match the controls to the checkbox's current state.
        /// </summary>
        public void LongTimeClick(object Sender)
        {
            LongDate.Enabled = LongTime.Checked;
            Label4.Enabled = !LongTime.Checked;
            Label3.Enabled = !LongTime.Checked;
            TimeFormat.Enabled = !LongTime.Checked;
            DateFormat.Enabled = !LongTime.Checked;
        }
        public void SpeedButton1Click(object Sender)
        {
            // Builds the format-code help text one line at a time and shows it in a single
            // information box. The examples are fixed text and do not come from formatting a date.
            string S = "";
            S = S + "TIME notations" + '\n';
            S = S + "h:m:s.z = 1:2:3.4" + '\n';
            S = S + "hh:mm:ss.zzz = 01:02:03.004" + '\n';
            S = S + "t = 01:02" + '\n';
            S = S + "tt = 01:02:03" + '\n';
            S = S + "c = 05/06/2000 01:02:03" + '\n';
            S = S + '\n';
            S = S + "DATE notations" + '\n';
            S = S + "dd/mm/yy hh:mm:ss = 05/06/49 01:02:03" + '\n';
            S = S + "mmm = Jun" + '\n';
            S = S + "mmmm = June" + '\n';
            S = S + "ddd = Sat" + '\n';
            S = S + "dddd = Saturday" + '\n';
            S = S + "ddddd = 05/06/2049" + '\n';
            S = S + "dddddd = 05 June 2049" + '\n';
            S = S + "hhampm = 01AM" + '\n';
            S = S + "t = 01:02" + '\n';
            S = S + "tt = 01:02:03" + '\n';
            S = S + "dd/mm/yyyy = 05/06/2049" + '\n';
            S = S + "dd/mm/yy hh:nn:ss = 05-06-49 01_02_03" + '\n';
            S = S + "mmm = JUN" + '\n';
            S = S + "mmmm = JUNE" + '\n';
            S = S + "ddd = SUN" + '\n';
            S = S + "dddd = SUNDAY" + '\n';
            S = S + "ddddd = 05-JUN-49" + '\n';
            S = S + "dddddd = SUNDAY 05 of JUNE of 1949" + '\n';
            S = S + "hhampm = 01morning" + '\n';
            S = S + "t = 01_02_03" + '\n';
            S = S + "tt = 01 _ 02 _ 03 . 004" + '\n';
            S = S + "dd/mm/yyyy = 05-06-1949" + '\n';
            S = S + '\n';
            S = S + "am/pm \t = Use after h : gives 12 hours + am/pm " + '\n';
            S = S + "a/p \t= Use after h : gives 12 hours + a/p" + '\n';
            S = S + "ampm \t= As a/p but TimeAMString,TimePMString";
            Borland.Vcl.Units.Dialogs.MessageDlg(S,
              TMsgDlgType.mtInformation, TMsgDlgButtons.mbOK, 0, TMsgDlgBtn.mbOK);
        }
        public void SaveClick(object Sender)
        {
            // R records the first check that fails: 0 means both formats work, 1 the date format
            // and 2 the time format. Each format is tested by formatting the current time, and the
            // text left in S is thrown away.
            int R = 0;
            TCustomForm Form;
            string S = "";
            try
            {
                Borland.Vcl.Units.SysUtils.DateTimeToString(ref S, DateFormat.Text, Borland.Vcl.Units.SysUtils.Now());
            }
            catch (Exception)
            {
                R = 1;
            }
            if (R == 0)
            {
                // The time format is tested only when the date format passed, so if both are
                // invalid only the date error is reported.
                try
                {
                    Borland.Vcl.Units.SysUtils.DateTimeToString(ref S, TimeFormat.Text,
                      Borland.Vcl.Units.SysUtils.Now());
                }
                catch (Exception)
                {
                    R = 2;
                }
            }
            switch (R)
            {
                case 0:
                    // A nonzero ModalResult closes the form that hosts this frame when that form
                    // is shown modally. With no parent form nothing happens.
                    Form = Borland.Vcl.Units.Forms.GetParentForm(Save, true);
                    if (Form != null)
                    {
                        Form.ModalResult = (TModalResult)100;
                    }
                    break;
                case 1:
                    // Focus moves to the faulty edit only when it can take focus, because SetFocus
                    // on a disabled or hidden control raises an error.
                    if (DateFormat.CanFocus()) DateFormat.SetFocus();
                    Borland.Vcl.Units.Dialogs.MessageDlg("Error in Date format", TMsgDlgType.mtWarning, TMsgDlgButtons.mbOK, 0, TMsgDlgBtn.mbOK);
                    break;
                case 2:
                    if (TimeFormat.CanFocus()) TimeFormat.SetFocus();
                    Borland.Vcl.Units.Dialogs.MessageDlg("Error in Time format", TMsgDlgType.mtWarning, TMsgDlgButtons.mbOK, 0, TMsgDlgBtn.mbOK);
                    break;
            }
        }
        public void SpeedButtonEx2Click(object Sender)
        {
            TCustomForm Form;
            // No confirmation appears when the frame has no parent form. The dialog defaults to
            // No, and the form closes with ModalResult 101 only when the dialog returns 6.
            Form = Borland.Vcl.Units.Forms.GetParentForm(this, true);
            if (Form != null)
            {
                if (Borland.Vcl.Units.Dialogs.MessageDlg("Delete the Clock \"" + DisplayNAme.Text + "\" ?", TMsgDlgType.mtConfirmation, TMsgDlgButtons.mbYes | TMsgDlgButtons.mbNo, 0, TMsgDlgBtn.mbNo) == 6)
                {
                    Form.ModalResult = (TModalResult)101;
                }
            }
        }

        #region Private Fields
	    /// <summary>
	    /// The setter stores the zone and selects the combo item whose caption equals the zone's
	    /// display name. Matching by text keeps this working after sorting, and when no caption
	    /// matches, IndexOf returns -1 and the selection is cleared.
	    /// </summary>
	    [Browsable(false)]
	    public TZone TimeZone 
	    {
		    get {return FTimeZone;}
		    [param: In]set 
		    {
			    FTimeZone = value;
			    int I;
			    I = ComboBoxTimeZone.Items.IndexOf(Lib.Units.DateTime.GetTmeZoneName(value.RegPath));
			    ComboBoxTimeZone.ItemIndex = I;
		    }
	    }

        public Borland.Vcl.TGroupBox GroupBox1;
        public Borland.Vcl.TComboBoxEx ComboBoxTimeZone;
        public Borland.Vcl.TLabel Label1;
        public Borland.Vcl.TEdit DisplayNAme;
        public Borland.Vcl.TLabel Label2;
        public NorteNix.LANVATO.Vcl.TSpeedButtonEx Save;
        public NorteNix.LANVATO.Vcl.TSpeedButtonEx Cancel;
        public NorteNix.LANVATO.Vcl.TSpeedButtonEx SpeedButtonEx2;
        public Borland.Vcl.TLabel Label3;
        public Borland.Vcl.TEdit DateFormat;
        public Borland.Vcl.TEdit TimeFormat;
        public Borland.Vcl.TLabel Label4;
        public Borland.Vcl.TCheckBox LongTime;
        public Borland.Vcl.TCheckBox LongDate;
        public Borland.Vcl.TSpeedButton SpeedButton1;
        public Borland.Vcl.TRadioGroup ClockType;
        public Borland.Vcl.TCheckBox ShowTimeZone;
        public Borland.Vcl.TSpinEdit updatedelay;
        public Borland.Vcl.TLabel Label5;
        internal TZone FTimeZone;

        /// <summary>
        /// Number of entries GetTmeZones placed in TimeZones, used as the bound of the
        /// constructor's loop.
        /// </summary>
        internal int TZoneCount;
        public TClockFrame ClockFrame;
        public TZone[] TimeZones;
        #endregion

        #region Class Constructor
		public TClockConfig(Component AOwner) : base(AOwner)
		{
			// Each zone becomes one combo item, with its display name as the caption and the TZone
			// in Data. The system zone is found by comparing standard names ordinally. If several
			// entries match, the last one wins, and if none matches, no zone is preselected.
			TZoneCount = Lib.Units.DateTime.GetTmeZones(ref TimeZones);
			ComboBoxTimeZone.Clear();
			long Ndx;
			long Match = -1;
			TListControlItem Item;
			int I;
			_TIME_ZONE_INFORMATION TzInfo;
			Borland.Vcl.Units.Windows.GetTimeZoneInformation(out TzInfo);
			for (Ndx = 0; Ndx <= (long)(TZoneCount - 1); Ndx++)
			{
				I = ComboBoxTimeZone.ItemsEx.Add().Index;
				Item = ComboBoxTimeZone.ItemsEx.get_Items(I);
				Item.Caption = Lib.Units.DateTime.GetTmeZoneName(TimeZones[Ndx].RegPath);
				Item.Data = TimeZones[Ndx];
				{
					if (string.CompareOrdinal(TzInfo.StandardName, TimeZones[Ndx].TimeZone.StandardName) == (int)(0))
					{
						Match = Ndx;
					}
				}
			}
			// Sorting happens after the loop, so Match indexes TimeZones and not the combo items.
			// The TimeZone setter then finds the right item by its caption.
			ComboBoxTimeZone.ItemsEx.Sort();
			if (Match >= 0) TimeZone = TimeZones[Match];
		}

        #endregion
        public void ResetDiaplay()
        {
            LongTimeClick(null);
        }
    }
}
