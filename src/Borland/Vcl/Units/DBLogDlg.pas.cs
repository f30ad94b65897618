/*
 * Supplies the modal login, remote-login and cursor-setting routines that the Db unit calls
 * through its handler globals. The static constructor initializes the dependency units. It then
 * calls InitializeLogDialog, which installs each login handler only when Db has none yet and
 * replaces the cursor handler unconditionally. Each dialog routine creates a TLoginDialog owned by
 * the application and fills it from the ref parameters. It then shows the form modally and frees
 * it in a finally block, so the form is released even if ShowModal throws.
 */
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using Borland.Vcl;

namespace Borland.Vcl.Units {
    public sealed class DBLogDlg {
        static DBLogDlg() {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DBLogDlg).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.Units.System).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Classes).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Graphics).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Controls).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Forms).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.StdCtrls).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.ExtCtrls).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Db).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(VDBConsts).TypeHandle);
            InitializeLogDialog();
        }
        #region No type.
        /// <summary>
        /// Shows the login form with the database name as a caption and the given user name
        /// pre-filled. Returns true and overwrites both ref parameters only when the form closes
        /// with mrOk; on cancel AUserName and APassword keep their incoming values.
        /// </summary>
        public static bool LoginDialog(string ADatabaseName, ref string AUserName, ref string APassword) {
            Borland.Vcl.TLoginDialog Dialog;
            bool Result;
            Dialog = new Borland.Vcl.TLoginDialog(Borland.Vcl.Units.Forms.Application);
            try {
                Dialog.DatabaseName.Caption = ADatabaseName;
                Dialog.UserName.Text = AUserName;
                Result = false;
                // An empty user name moves focus to the name box; otherwise the form's default
                // active control is kept.
                if (Borland.Delphi.Units.System.CompareStrings(AUserName, "") == 0) {
                    Dialog.ActiveControl = Dialog.UserName;
                }
                if (Dialog.ShowModal() == Borland.Vcl.Units.Controls.mrOk) {
                    AUserName = Dialog.UserName.Text;
                    APassword = Dialog.Password.Text;
                    Result = true;
                }
                // Returning inside try still runs the finally block, so Dialog is freed after
                // Result has been read.
                return Result;
            } finally {
                Dialog.Free();
            }
        }
        /// <summary>
        /// Same flow as LoginDialog, plus NameReadOnly. When it is true the name box is disabled,
        /// so the user can change only the password, and the empty-name focus step is skipped.
        /// </summary>
        public static bool LoginDialogEx(string ADatabaseName, ref string AUserName, ref string APassword, bool NameReadOnly) {
            Borland.Vcl.TLoginDialog Dialog;
            bool Result;
            Dialog = new Borland.Vcl.TLoginDialog(Borland.Vcl.Units.Forms.Application);
            try {
                Dialog.DatabaseName.Caption = ADatabaseName;
                Dialog.UserName.Text = AUserName;
                Result = false;
                if (NameReadOnly) {
                    Dialog.UserName.Enabled = false;
                } else {
                    if (Borland.Delphi.Units.System.CompareStrings(AUserName, "") == 0) {
                        Dialog.ActiveControl = Dialog.UserName;
                    }
                }
                if (Dialog.ShowModal() == Borland.Vcl.Units.Controls.mrOk) {
                    // With the name box disabled the user cannot edit it, so this returns the name
                    // that was passed in.
                    AUserName = Dialog.UserName.Text;
                    APassword = Dialog.Password.Text;
                    Result = true;
                }
                return Result;
            } finally {
                Dialog.Free();
            }
        }
        /// <summary>
        /// Login form without a database name: it is retitled from the SRemoteLogin resource
        /// string, and the bevel, the database-name label and Label3 are hidden.
        /// </summary>
        public static bool RemoteLoginDialog(ref string AUserName, ref string APassword) {
            Borland.Vcl.TLoginDialog Dialog;
            bool Result;
            Dialog = new Borland.Vcl.TLoginDialog(Borland.Vcl.Units.Forms.Application);
            try {
                Dialog.Caption = Borland.Delphi.Units.System.LoadResString(typeof(VDBConsts), "Borland.Vcl.VDBConsts:SRemoteLogin");
                Dialog.Bevel.Visible = false;
                Dialog.DatabaseName.Visible = false;
                Dialog.Label3.Visible = false;
                // The panel, both buttons and the form itself each shift up or shrink by Bevel.Top
                // pixels. Example: with Bevel.Top 10, a panel 120 high becomes 110 and an OK
                // button at 140 moves to 130.
                Dialog.Panel.Height = Dialog.Panel.Height - Dialog.Bevel.Top;
                Dialog.OKButton.Top = Dialog.OKButton.Top - Dialog.Bevel.Top;
                Dialog.CancelButton.Top = Dialog.CancelButton.Top - Dialog.Bevel.Top;
                Dialog.Height = Dialog.Height - Dialog.Bevel.Top;
                Dialog.UserName.Text = AUserName;
                Result = false;
                if (Borland.Delphi.Units.System.CompareStrings(AUserName, "") == 0) {
                    Dialog.ActiveControl = Dialog.UserName;
                }
                if (Dialog.ShowModal() == Borland.Vcl.Units.Controls.mrOk) {
                    AUserName = Dialog.UserName.Text;
                    APassword = Dialog.Password.Text;
                    Result = true;
                }
                return Result;
            } finally {
                Dialog.Free();
            }
        }
        /// <summary>
        /// The integer is narrowed to short before becoming a TCursor; values outside the short
        /// range wrap, so 65535 becomes -1.
        /// </summary>
        public static void SetCursorType(int CurIndex) {
            Borland.Vcl.Units.Forms.Screen.Cursor = (Borland.Vcl.TCursor)(short)CurIndex;
        }
        #endregion
        #region I.
        /// <summary>
        /// Names the form type of this unit; it has no behaviour.
        /// </summary>
        class LoginDialogTypes {
            TLoginDialog TLoginDialog;
        }
        #endregion
        /// <summary>
        /// The three login handlers are set only when null, so a handler assigned before this runs
        /// is kept; ScreenCursorProc is overwritten with SetCursorType every time.
        /// </summary>
        public static void InitializeLogDialog() {
            if (Db.LoginDialogProc == null) {
                Db.LoginDialogProc = new LoginHandler(LoginDialog);
            }
            if (Db.LoginDialogExProc == null) {
                Db.LoginDialogExProc = new LoginWithReadOnlyHandler(LoginDialogEx);
            }
            if (Db.RemoteLoginDialogProc == null) {
                Db.RemoteLoginDialogProc = new CredentialsHandler(RemoteLoginDialog);
            }
            Db.ScreenCursorProc = new IndexChangeHandler(SetCursorType);
        }
    }
}
