/*
 * Module holder for the error-reporting types. Its static constructor clears ThisOnce, forces the
 * static constructors of the units it relies on, including Mapi and Dialogs, and calls the empty
 * InitializeErrorReport. ThisOnce is the only shared state; it is a public static component
 * reference that is null after start-up and is not assigned anywhere else in this unit.
 */
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace NorteNix.LANVATO.NoneVis.Units {
    public sealed class ErrorReportSystem {
        /// <summary>
        /// Public and static, so any unit can read or replace it. The static constructor sets it to
        /// null before the dependency units are initialized.
        /// </summary>
        public static global::System.ComponentModel.Component ThisOnce;
        /// <summary>
        /// Each dependency's static constructor runs at most once; units already loaded by an
        /// earlier module return at once.
        /// </summary>
        static ErrorReportSystem() {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ErrorReportSystem).TypeHandle);
            ThisOnce = null;
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.Units.System).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Windows).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Messages).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.SysUtils).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Variants).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Classes).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Graphics).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Controls).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Forms).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.WinUtils).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Dialogs).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.StdCtrls).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.ExtCtrls).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Buttons).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Mapi).TypeHandle);
            InitializeErrorReport();
        }
        #region I.
        /// <summary>
        /// Names the types of this unit as private fields; it has no behaviour.
        /// </summary>
        class ErrorReportTypes {
            TErrorEvent TErrorEvent;

            TCustomErrorLog TCustomErrorLog;

            TErrorConsoleOut TErrorConsoleOut;

            TSendErrorForm TSendErrorForm;
        }
        #endregion
        /// <summary>
        /// Empty body, called last by the static constructor after every dependency above is
        /// initialized.
        /// </summary>
        public static void InitializeErrorReport() {
        }
    }
}
