/*
 * Drives the alarm list window. A grid sits over the Alarms dataset of the shared ConfigModule
 * data module. Two buttons each open a fresh TAlarmConfigForm, one with ID -1 and one with the
 * current record's AlarmsID, and a check box is bound to the module's AlarmTimer. Showing the form
 * refreshes Alarms, and each data change checks again whether the dataset has rows, which decides
 * whether the second button can be used.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.System;
using AlarmConfig;
using ConfigModule_Pas.Units;
using Borland.Vcl;

namespace AlarmMain
{
    [TUnitNameAttribute("AlarmMain")]
	public class TAlarmsForm : TForm
    {
        public TDBGrid DBGrid1;
        public TSpeedButton SpeedButton1;
        public TSpeedButton SpeedButton2;
        public TCheckBox CheckBox1;
        public TLabel Label1;
        
        public void SpeedButton1Click(System.Object Sender)
        {
            // Each click builds a new form with no owner and shows it modelessly, so several
            // config windows can be open at once. -1 is passed in place of a key read from the
            // dataset.
            TAlarmConfigForm tAlarmConfigForm = new TAlarmConfigForm((System.ComponentModel.Component)null);
            tAlarmConfigForm.ID = -1;
            ((TCustomForm)tAlarmConfigForm).Show();
        }
        
        public void SpeedButton2Click(System.Object Sender)
        {
            TAlarmConfigForm tAlarmConfigForm = new TAlarmConfigForm((System.ComponentModel.Component)null);
            tAlarmConfigForm.ID = ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.AlarmsID.Value;
            ((TCustomForm)tAlarmConfigForm).Show();
        }
        
        public void DataSource1DataChange(System.Object Sender, Borland.Vcl.TField Field)
        {
            // Example: a RecordCount of 0 gives false and disables SpeedButton2, so its handler is
            // not reached while Alarms has no current record to read AlarmsID from.
            SpeedButton2.Enabled = (ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.Alarms.RecordCount > 0);
        }
        
        public void CheckBox1Click(System.Object Sender)
        {
            // The timer follows the check box directly, and it lives on the shared data module
            // rather than on this form, so clearing the box disables it for every user of that
            // module.
            ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.AlarmTimer.Enabled = CheckBox1.Checked;
        }
        
        public void FormShow(System.Object Sender)
        {
            ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.Alarms.Refresh();
        }
        
        static TAlarmsForm()
        {
            RuntimeHelpers.RunClassConstructor(typeof(AlarmMain.Units.AlarmMain).TypeHandle);
        }
        
        public class AlarmsFormFactory : ClassMetaType
        {
            public static readonly AlarmsFormFactory Instance = new AlarmsFormFactory();
            
            public AlarmsFormFactory()
            {
                FInstanceTypeHandle = typeof(TAlarmsForm).TypeHandle;
            }
        }
        
        public TAlarmsForm(System.ComponentModel.Component AOwner)
                : base(AOwner)
        {
        }
        
        [TIdentifierAttribute("CreateNew")]
        public TAlarmsForm(System.ComponentModel.Component AOwner, [DefaultParameterValue((Int32) 0)] Int32 Dummy, [In, DefaultParameterValue((Borland.Vcl.TCustomForm.CreateNewOption) 0)] Borland.Vcl.TCustomForm.CreateNewOption b)
                : base(AOwner, Dummy, b)
        {
        }
    }
}
