using System;
using Borland.Vcl;
using Borland.Delphi;
using NorteNix.LANVATO.Vcl;
using NorteNix.LANVATO.Code;
using ConfigModule_Pas;

namespace AlarmConfig
{
    // The full unit class stands in src/AlarmConfig/Units/AlarmConfig.cs; this empty repeat is left out of the build.
#if false
    namespace Units
    {
        [Borland.Delphi.TUnitNameAttribute("AlarmConfig")]
        public class AlarmConfig
        {
        }
    }
#endif

    [Borland.Delphi.TUnitNameAttribute("AlarmConfig")]
    public partial class TAlarmConfigForm : Borland.Vcl.TForm
    {
        static TAlarmConfigForm()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(AlarmConfig.Units.AlarmConfig).TypeHandle);
        }

        public TAlarmConfigForm(System.ComponentModel.Component AOwner)
            : base(AOwner)
        {
        }

        [Borland.Delphi.TIdentifierAttribute("CreateNew")]
        public TAlarmConfigForm(System.ComponentModel.Component AOwner, [System.Runtime.InteropServices.DefaultParameterValue(0)] int Dummy, [System.Runtime.InteropServices.In][System.Runtime.InteropServices.DefaultParameterValue(default(Borland.Vcl.TCustomForm.CreateNewOption))]Borland.Vcl.TCustomForm.CreateNewOption CreateMode)
            : base(AOwner, Dummy, CreateMode)
        {
        }

        public Borland.Vcl.TADOTable Alarms;
        public Borland.Vcl.TDataSource DataSource1;
        public Borland.Vcl.TDateTimeField AlarmsdbStartDate;
        public Borland.Vcl.TDateTimeField AlarmsdbEndDate;
        public Borland.Vcl.TField AlarmsdbTime;
        public Borland.Vcl.TIntegerField AlarmsdbRepeatMode;
        public Borland.Vcl.TBooleanField AlarmsdbMonday;
        public Borland.Vcl.TBooleanField AlarmsdbTuesday;
        public Borland.Vcl.TBooleanField AlarmsdbWednesday;
        public Borland.Vcl.TBooleanField AlarmsdbThursday;
        public Borland.Vcl.TBooleanField AlarmsdbFriday;
        public Borland.Vcl.TBooleanField AlarmsdbSataday;
        public Borland.Vcl.TBooleanField AlarmsdbSunday;
        public Borland.Vcl.TField AlarmsdbSoundFile;
        public Borland.Vcl.TLabel Label1;
        public Borland.Vcl.TLabel Label2;
        public Borland.Vcl.TLabel Label7;
        public Borland.Vcl.TDBEdit DBEdit7;
        public Borland.Vcl.TLabel Label8;
        public Borland.Vcl.TDBEdit DBEdit8;
        public NorteNix.LANVATO.Vcl.TDBDateTimePicker dbDateTimePicker1;
        public NorteNix.LANVATO.Vcl.TDBDateTimePicker dbDateTimePicker2;
        public Borland.Vcl.TLabel Label9;
        public Borland.Vcl.TDBRadioGroup DBRadioGroup1;
        public Borland.Vcl.TLabel Label3;
        public Borland.Vcl.TGroupBox GroupBox1;
        public Borland.Vcl.TDBCheckBox DBCheckBox1;
        public Borland.Vcl.TDBCheckBox DBCheckBox2;
        public Borland.Vcl.TDBCheckBox DBCheckBox3;
        public Borland.Vcl.TDBCheckBox DBCheckBox4;
        public Borland.Vcl.TDBCheckBox DBCheckBox5;
        public Borland.Vcl.TDBCheckBox DBCheckBox6;
        public Borland.Vcl.TDBCheckBox DBCheckBox7;
        public Borland.Vcl.TOpenDialog OpenDialog1;
        public Borland.Vcl.TFileOpenDialog FileOpenDialog1;
        public Borland.Vcl.TButton Button1;
        public NorteNix.LANVATO.Vcl.TSpeedButtonEx SpeedButtonEx2;
        public NorteNix.LANVATO.Vcl.TSpeedButtonEx Save;
        public NorteNix.LANVATO.Vcl.TSpeedButtonEx Cancel;
        public Borland.Vcl.TDBMemo DBMemo1;
        public Borland.Vcl.TDateTimePicker DateTimePicker1;
        public void CancelClick(System.Object Sender)
        {
            Alarms.Cancel();
            this.Close();
        }

        public void FormCreate(System.Object Sender)
        {
            Alarms.Active = true;
        }

        public void SpeedButtonEx2Click(System.Object Sender)
        {
            // MessageDlg returns the modal result as an int; 6 is the value compared for the Yes
            // button, so any other answer, including closing the dialog, leaves the alarm in
            // place.
            if (Borland.Vcl.Units.Dialogs.MessageDlg("Are you sure you want to delete this alarm ?", Borland.Vcl.TMsgDlgType.mtConfirmation, (Borland.Vcl.TMsgDlgButtons)((1 << (int)Borland.Vcl.TMsgDlgBtn.mbYes) | (1 << (int)Borland.Vcl.TMsgDlgBtn.mbNo)), 0, Borland.Vcl.TMsgDlgBtn.mbNo) == 6)
            {
                if (((Borland.Vcl.TCustomADODataSet)this.Alarms).Locate("ID", (System.Object)Borland.Vcl.VariantHelper.op_Implicit(this.ID), default(Borland.Vcl.TLocateOptions)))
                {
                    this.Alarms.Delete();
                }

                // The list is refreshed even when no record with this ID was found, so a delete on
                // a missing record still leaves the list in step.
                ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.ReSincAlrms(this);
                this.Close();
            }
        }

        public void SaveClick(System.Object Sender)
        {
            if (System.String.IsNullOrEmpty(this.DBMemo1.Text))
            {
                Borland.Vcl.Units.Dialogs.MessageDlg("Please enter a description.", Borland.Vcl.TMsgDlgType.mtWarning, (Borland.Vcl.TMsgDlgButtons)(1 << (int)Borland.Vcl.TMsgDlgBtn.mbOK), 0);
                if (this.DBMemo1.CanFocus())
                {
                    this.DBMemo1.SetFocus();
                }
            }
            else
            {
                // The end date counts only while its picker is enabled; repeat modes that disable
                // it skip the order check.
                if (this.dbDateTimePicker1.Date > this.dbDateTimePicker2.Date && this.dbDateTimePicker2.Enabled)
                {
                    Borland.Vcl.Units.Dialogs.MessageDlg("Start date is lager than end date.", Borland.Vcl.TMsgDlgType.mtWarning, (Borland.Vcl.TMsgDlgButtons)(1 << (int)Borland.Vcl.TMsgDlgBtn.mbOK), 0);
                    if (this.dbDateTimePicker1.CanFocus())
                    {
                        this.dbDateTimePicker1.SetFocus();
                    }
                }
                else
                {
                    // Weekdays are required unless mode 0 is chosen, which disables the checkboxes
                    // in DBRadioGroup1Change.
                    if (this.DBRadioGroup1.ItemIndex != 0 && !this.DBCheckBox1.Checked && !this.DBCheckBox2.Checked && !this.DBCheckBox3.Checked && !this.DBCheckBox4.Checked && !this.DBCheckBox5.Checked && !this.DBCheckBox6.Checked && !this.DBCheckBox7.Checked)
                    {
                        Borland.Vcl.Units.Dialogs.MessageDlg("You must sellect at lest one day of week.", Borland.Vcl.TMsgDlgType.mtWarning, (Borland.Vcl.TMsgDlgButtons)(1 << (int)Borland.Vcl.TMsgDlgBtn.mbOK), 0);
                        if (this.GroupBox1.CanFocus())
                        {
                            this.GroupBox1.SetFocus();
                        }
                    }
                    else
                    {
                        // Post needs the dataset in edit or insert state; a freshly inserted
                        // record is left as is so Edit does not replace the pending insert.
                        if (Borland.Vcl.TDataSetState.dsInsert != this.Alarms.State)
                        {
                            this.Alarms.Edit();
                        }

                        // The unbound time picker is copied into the field just before Post so the
                        // stored time matches what is shown.
                        this.AlarmsdbTime.Value = (System.Object)((Borland.Delphi.TDateTime)this.DateTimePicker1.Time);
                        this.Alarms.Post();
                        // The alarm list is refreshed only after Post succeeds; if Post throws,
                        // the form stays open.
                        ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.ReSincAlrms(this);
                        this.Close();
                    }
                }
            }
        }

        public void AlarmsAfterInsert(Borland.Vcl.TDataSet DataSet)
        {
            this.AlarmsdbStartDate.Value = Borland.Vcl.Units.SysUtils.Date();
            this.AlarmsdbEndDate.Value = Borland.Vcl.Units.SysUtils.Date();
            Borland.Delphi.TDateTime IT = (Borland.Delphi.TDateTime)Borland.Vcl.Units.SysUtils.Time();
            ushort Hour = 0, Min = 0, Sec = 0, MSec = 0;
            Borland.Vcl.Units.SysUtils.DecodeTime((Borland.Delphi.TDateTime)IT, ref Hour, ref Min, ref Sec, ref MSec);
            // Seconds and milliseconds are dropped so a new alarm starts on the current whole
            // minute, for example 14:37:52.310 becomes 14:37:00.000.
            Borland.Delphi.TDateTime Today = (Borland.Delphi.TDateTime)Borland.Vcl.Units.SysUtils.EncodeTime((System.UInt16)Hour, Min, (System.UInt16)0, (System.UInt16)0);
            this.AlarmsdbTime.Value = (System.Object)((Borland.Delphi.TDateTime)Today);
            // New alarms default to repeat mode 0 with every weekday ticked, so switching to a
            // weekly mode passes the weekday check without further input.
            this.AlarmsdbRepeatMode.Value = (int)0;
            this.AlarmsdbSunday.Value = (bool)true;
            this.AlarmsdbMonday.Value = (bool)true;
            this.AlarmsdbTuesday.Value = (bool)true;
            this.AlarmsdbWednesday.Value = (bool)true;
            this.AlarmsdbThursday.Value = (bool)true;
            this.AlarmsdbFriday.Value = (bool)true;
            this.AlarmsdbSataday.Value = (bool)true;
            System.String WinDir = "";
            // The default sound is set only when the Windows directory can be read; otherwise the
            // field stays as the dataset left it.
            if (NorteNix.LANVATO.Code.Units.System.GetWindowsDirectory(ref WinDir))
            {
                this.AlarmsdbSoundFile.Value = (System.Object)WinDir;
                // The path is built in two steps through the field, so the stored value is the
                // Windows directory followed by the Media file name.
                this.AlarmsdbSoundFile.Value = (System.Object)System.String.Concat(this.AlarmsdbSoundFile.Value, "\\Media\\Windows Ringin.wav");
            }
        }

        [return: Borland.Delphi.TTime]
        private static Borland.Delphi.TDateTime TruncateToMinute([Borland.Delphi.TTime] Borland.Delphi.TDateTime T)
        {
            Borland.Delphi.TDateTime Result;
            ushort Hour = 0, Min = 0, Sec = 0, MSec = 0;
            Borland.Vcl.Units.SysUtils.DecodeTime((Borland.Delphi.TDateTime)T, ref Hour, ref Min, ref Sec, ref MSec);
            Result = (Borland.Delphi.TDateTime)Borland.Vcl.Units.SysUtils.EncodeTime((System.UInt16)Hour, (System.UInt16)Min, (System.UInt16)0, (System.UInt16)0);
            return Result;
        }

        public void DBRadioGroup1Change(System.Object Sender)
        {
            // Everything is enabled first, then each mode turns off what it does not use, so no
            // control keeps the state of a previous mode.
            this.GroupBox1.Enabled = true;
            this.DBCheckBox1.Enabled = true;
            this.DBCheckBox2.Enabled = true;
            this.DBCheckBox3.Enabled = true;
            this.DBCheckBox4.Enabled = true;
            this.DBCheckBox5.Enabled = true;
            this.DBCheckBox6.Enabled = true;
            this.DBCheckBox7.Enabled = true;
            switch (this.DBRadioGroup1.ItemIndex)
            {
                // Mode 0 uses neither an end date nor weekdays.
                case 0:
                    this.GroupBox1.Enabled = false;
                    this.dbDateTimePicker2.Enabled = false;
                    this.Label9.Enabled = false;
                    this.DBCheckBox1.Enabled = false;
                    this.DBCheckBox2.Enabled = false;
                    this.DBCheckBox3.Enabled = false;
                    this.DBCheckBox4.Enabled = false;
                    this.DBCheckBox5.Enabled = false;
                    this.DBCheckBox6.Enabled = false;
                    this.DBCheckBox7.Enabled = false;
                    break;
                case 1:
                    dbDateTimePicker2.Enabled = true;
                    Label9.Enabled = true;
                    break;
                // Mode 2 keeps the weekdays but has no end date.
                case 2:
                    this.dbDateTimePicker2.Enabled = false;
                    this.Label9.Enabled = false;
                    break;
            }
        }

        public void Button1Click(System.Object Sender)
        {
            // The file dialog is tried first; if it throws, the same selection is repeated with
            // the classic open dialog and its result is written the same way.
            try
            {
                this.FileOpenDialog1.FileName = this.AlarmsdbSoundFile.AsString;
                if (this.FileOpenDialog1.Execute())
                {
                    Borland.Vcl.TDataSetState S = this.Alarms.State;
                    // Edit is called only when the dataset is not already in an editing state;
                    // states from dsEdit up to but not including dsSetKey are treated as already
                    // editable, so a pending insert is not turned into an edit of another record.
                    if ((byte)S < (byte)Borland.Vcl.TDataSetState.dsEdit || (byte)S >= (byte)Borland.Vcl.TDataSetState.dsSetKey)
                    {
                        this.Alarms.Edit();
                    }

                    this.AlarmsdbSoundFile.Value = (System.Object)this.FileOpenDialog1.FileName;
                }
            }
            catch (System.Exception)
            {
                this.OpenDialog1.FileName = this.AlarmsdbSoundFile.AsString;
                if (this.OpenDialog1.Execute())
                {
                    Borland.Vcl.TDataSetState W = this.Alarms.State;
                    if ((byte)W < (byte)Borland.Vcl.TDataSetState.dsEdit || (byte)W >= (byte)Borland.Vcl.TDataSetState.dsSetKey)
                    {
                        this.Alarms.Edit();
                    }

                    this.AlarmsdbSoundFile.Value = (System.Object)this.OpenDialog1.FileName;
                }
            }
        }

        internal int FID;
        internal void SetID([System.Runtime.InteropServices.In]int Value)
        {
            FID = Value;
            // An ID that is not found starts a new record instead, and delete is disabled because
            // there is nothing stored to remove. FID still keeps the requested value.
            if (!((Borland.Vcl.TCustomADODataSet)this.Alarms).Locate("ID", (System.Object)Borland.Vcl.VariantHelper.op_Implicit(Value), default(Borland.Vcl.TLocateOptions)))
            {
                this.Alarms.Insert();
                this.SpeedButtonEx2.Enabled = false;
            }

            // The time picker is not data-bound, so it is loaded from the field here after the
            // record is positioned or inserted, and written back by hand in SaveClick.
            this.DateTimePicker1.Time = this.AlarmsdbTime.AsDateTime;
        }

        [System.ComponentModel.Browsable(false)]
        public int ID
        {
            get
            {
                int Result = FID;
                return Result;
            }

            [param: System.Runtime.InteropServices.In]
            set
            {
                SetID(value);
            }
        }
    }
}

namespace NorteNix.LANVATO.Vcl
{
    // The full unit class stands in src/NorteNix/LANVATO/Vcl/Units/dbDateTimePicker.cs; this empty repeat is left out of the build.
#if false
    namespace Units
    {
        [Borland.Delphi.TUnitNameAttribute("NorteNix.LANVATO.Vcl.dbDateTimePicker")]
        public class dbDateTimePicker
        {
        }
    }
#endif

    [Borland.Delphi.TUnitNameAttribute("NorteNix.LANVATO.Vcl.dbDateTimePicker")]
    public partial class TDBDateTimePicker : Borland.Vcl.TDateTimePicker
    {
        internal Borland.Vcl.TFieldDataLink FDataLink;

        static TDBDateTimePicker()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(NorteNix.LANVATO.Vcl.Units.dbDateTimePicker).TypeHandle);
        }

        public TDBDateTimePicker(System.ComponentModel.Component AOwner)
            : base(AOwner)
        {
            FDataLink = new Borland.Vcl.TFieldDataLink();
            FDataLink.Control = (Borland.Vcl.TWinControl)this;
            FDataLink.OnDataChange += this.DataChange;
            FDataLink.OnUpdateData += this.UpdateData;
        }

        /// <summary>
        /// Guarded so a second Destroy call does not free the data link twice.
        /// </summary>
        public override void Destroy()
        {
            if (!Disposed_)
            {
                FDataLink.Free();
                FDataLink = null;
                base.Destroy();
                Disposed_ = true;
            }
        }

        internal void DataChange(System.Object Sender)
        {
            // Nothing is shown or written while the link has no field, such as before DataSource
            // and DataField are both set.
            if (FDataLink.Field != null)
            {
                if (this.Field.IsNull)
                {
                    // A null field gets a special display format, and the picker keeps only its
                    // date or time part depending on Kind.
                    base.Format = "gg";
                    switch (base.Kind)
                    {
                        case Borland.Vcl.TDateTimeKind.dtkDate:
                            base.DateTime = (Borland.Delphi.TDateTime)base.Date;
                            break;
                        case Borland.Vcl.TDateTimeKind.dtkTime:
                            base.DateTime = (Borland.Delphi.TDateTime)base.Time;
                            break;
                    }
                }
                else
                {
                    base.Format = "";
                    base.DateTime = this.FDataLink.Field.AsDateTime;
                }
            }
        }

        internal void UpdateData(System.Object Sender)
        {
            if (FDataLink.Field != null)
            {
                // A zero date-time is written to the field as is; only the display format is
                // changed.
                if (base.DateTime == (Borland.Delphi.TDateTime)0)
                {
                    base.Format = "gg";
                }
                else
                {
                    base.Format = "";
                }

                FDataLink.Field.AsDateTime = base.DateTime;
            }
        }

        internal void SetDataSource(Borland.Vcl.TDataSource Value)
        {
            FDataLink.DataSource = Value;
        }

        internal Borland.Vcl.TDataSource GetDataSource()
        {
            Borland.Vcl.TDataSource Result = FDataLink.DataSource;
            return Result;
        }

        internal void SetDataField([System.Runtime.InteropServices.In]System.String value)
        {
            FDataLink.FieldName = value;
        }

        internal System.String GetDataField()
        {
            System.String Result = FDataLink.FieldName;
            return Result;
        }

        internal bool GetReadOnly()
        {
            bool Result = FDataLink.ReadOnly;
            return Result;
        }

        internal void SetReadOnly([System.Runtime.InteropServices.In]bool Value)
        {
            FDataLink.ReadOnly = Value;
        }

        internal Borland.Vcl.TField GetField()
        {
            Borland.Vcl.TField Result = FDataLink.Field;
            return Result;
        }

        protected internal override void DoEnter()
        {
            base.DoEnter();
        }

        protected internal override void DoExit()
        {
            // If the record cannot be updated, focus returns here and the exception is rethrown so
            // the user cannot leave an invalid value behind.
            try
            {
                FDataLink.UpdateRecord();
            }
            catch (System.Exception)
            {
                this.SetFocus();
                throw;
            }

            base.DoExit();
        }

        /// <summary>
        /// Changes are accepted only when the link can put the dataset into edit mode; otherwise
        /// the change is not passed on or marked as modified.
        /// </summary>
        protected internal override void Change()
        {
            if (FDataLink.Edit())
            {
                base.Format = "";
                base.Change();
                FDataLink.Modified();
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Borland.Vcl.TField Field
        {
            get
            {
                Borland.Vcl.TField Result = GetField();
                return Result;
            }
        }

        [System.ComponentModel.Browsable(true)]
        public string DataField
        {
            get
            {
                string Result = GetDataField();
                return Result;
            }

            [param: System.Runtime.InteropServices.In]
            set
            {
                SetDataField(value);
            }
        }

        [System.ComponentModel.Browsable(true)]
        public Borland.Vcl.TDataSource DataSource
        {
            get
            {
                Borland.Vcl.TDataSource Result = GetDataSource();
                return Result;
            }

            set
            {
                SetDataSource(value);
            }
        }

        [System.ComponentModel.Browsable(true)]
        public bool ReadOnly
        {
            get
            {
                bool Result = GetReadOnly();
                return Result;
            }

            [param: System.Runtime.InteropServices.In]
            set
            {
                SetReadOnly(value);
            }
        }
    }
}
