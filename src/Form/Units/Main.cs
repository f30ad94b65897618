/*
 * Module holder for the main form TMainDisplay. Its static constructor forces the static
 * constructors of every unit the main form uses, in the listed order, and then calls the empty
 * InitializeMain. Among them are DBCtrls, which installs the database screen and the login and
 * password handlers in Db, and Display. Loading Main therefore prepares those as well. MainDisplay
 * is a shared static form reference; it starts null and is not assigned in this unit.
 */
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using NorteNix.LANVATO.NoneVis.Units;
using Form.Units;

namespace Form.Units {
    public sealed class Main {
        /// <summary>
        /// Static reference to the main form, reachable from other units as Main.MainDisplay.
        /// </summary>
        public static TMainDisplay MainDisplay;
        /// <summary>
        /// The order of this list sets the initialization order the first time each unit is
        /// reached. A later entry that an earlier one already initialized, such as Registry after
        /// Display, costs only a check.
        /// </summary>
        static Main() {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Main).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.Units.System).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Windows).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Messages).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.SysUtils).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Variants).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Classes).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Graphics).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Controls).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Forms).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::ConfigModule_Pas.Units.ConfigModule_Pas).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Dialogs).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Frame.Units.Clock).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Frame.Units.ClockCfg).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.IniFiles).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorteNix.LANVATO.NoneVis.Units.ApplicationInstance).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.StdCtrls).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Menus).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.ExtCtrls).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Db).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.ADODB).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.ShellAPI).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Mask).TypeHandle);
            // Initializing DBCtrls also runs DBLogDlg and DBPWDlg, which put the login and
            // password dialog handlers into Db.
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.DBCtrls).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Buttons).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorteNix.LANVATO.Vcl.Units.SpeedButtonEx).TypeHandle);
            // ErrorReportSystem's constructor sets its ThisOnce field to null and initializes the
            // Mapi unit among its dependencies.
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorteNix.LANVATO.NoneVis.Units.ErrorReportSystem).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorteNix.LANVATO.NoneVis.Units.FolderManager).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Lib.Units.DateTime).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::About.Units.About).TypeHandle);
            // Display's constructor initializes its own dependencies, Clock and ConfigModule_Pas
            // among them, which this list also names earlier.
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Form.Units.Display).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Registry).TypeHandle);
            InitializeMain();
        }
        #region I.
        /// <summary>
        /// Names the form type of this unit; it has no behaviour.
        /// </summary>
        class MainFormTypes {
            TMainDisplay TMainDisplay;
        }
        #endregion
        /// <summary>
        /// Empty body, called last by the static constructor after all units above are initialized.
        /// </summary>
        public static void InitializeMain() {
        }
    }
}
