/*
 * Module holder for the TDisplay form. It exposes one static DisplayForm reference and, on first
 * use, forces the static constructors of the units it relies on, including Clock, DateTime,
 * ConfigModule_Pas and ClockBase, before calling InitializeDisplay. InitializeDisplay has an empty
 * body, and nothing here creates a form or assigns DisplayForm, so the field holds null until
 * something sets it.
 */
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using NorteNix.LANVATO.NoneVis.Units;
using Form.Units;

namespace Form.Units {
    public sealed class Display {
        /// <summary>
        /// Shared static reference to the display form; other units reach it as
        /// Display.DisplayForm.
        /// </summary>
        public static TDisplay DisplayForm;
        /// <summary>
        /// Each call runs that type's static constructor at most once. Repeated calls made by other
        /// units' constructors return at once, so the list costs little when those units are
        /// already loaded.
        /// </summary>
        static Display() {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Display).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.Units.System).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Windows).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Messages).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.SysUtils).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Variants).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Classes).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Graphics).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Controls).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Forms).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Registry).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Dialogs).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Db).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.ADODB).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Frame.Units.Clock).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.ExtCtrls).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Lib.Units.DateTime).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::ConfigModule_Pas.Units.ConfigModule_Pas).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorteNix.Vcl.Units.ClockBase).TypeHandle);
            InitializeDisplay();
        }
        #region I.
        /// <summary>
        /// Names the form type of this unit; it has no behaviour.
        /// </summary>
        class DisplayTypes {
            TDisplay TDisplay;
        }
        #endregion
        /// <summary>
        /// Empty body, but the static constructor calls it last, so any start-up step added here
        /// runs after every dependency above is initialized.
        /// </summary>
        public static void InitializeDisplay() {
        }
    }
}
