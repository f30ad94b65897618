/*
 * Provides the password dialog routine that Db calls through its PasswordDialog handler. The
 * static constructor initializes the dependency units and then calls InitializePasswordDialog,
 * which installs the routine.
 */
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using Borland.Vcl;

namespace Borland.Vcl.Units {
    public sealed class DBPWDlg {
        static DBPWDlg() {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DBPWDlg).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.Units.System).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Windows).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Classes).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Graphics).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Forms).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Controls).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.StdCtrls).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Db).TypeHandle);
            InitializePasswordDialog();
        }
        #region No type.
        /// <summary>
        /// Stores the session in the dialog's FSession field before ShowModal, so it is set for the
        /// whole time the form is shown. Returns true only when the form closes with mrOk. The form
        /// is freed in finally, even when ShowModal throws.
        /// </summary>
        public static bool PasswordDialog(global::Borland.Vcl.IDBSession ASession) {
            Borland.Vcl.TPasswordDialog Dialog;
            bool Result;
            Dialog = new Borland.Vcl.TPasswordDialog(Borland.Vcl.Units.Forms.Application);
            try {
                Dialog.FSession = ASession;
                Result = Dialog.ShowModal() == Borland.Vcl.Units.Controls.mrOk;
                return Result;
            } finally {
                Dialog.Free();
            }
        }
        #endregion
        #region I.
        /// <summary>
        /// Names the form type of this unit; it has no behaviour.
        /// </summary>
        class PasswordDialogTypes {
            TPasswordDialog TPasswordDialog;
        }
        #endregion
        /// <summary>
        /// Unlike the login handlers, this assignment does not check for an existing handler, so it
        /// replaces whatever Db.PasswordDialog held.
        /// </summary>
        public static void InitializePasswordDialog() {
            Db.PasswordDialog = new SessionHandler(PasswordDialog);
        }
    }
}
