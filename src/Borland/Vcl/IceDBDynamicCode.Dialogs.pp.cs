/*
 * Two dialog forms. TLoginDialog's FormShow shrinks the database-name label so that it fits in its
 * panel. TPasswordDialog edits the passwords of the IDBSession in FSession: the edit box's text
 * feeds the add, remove and OK handlers, and PasswordAdded records an add so that OK stays usable
 * once the box is cleared. FSession must be set before any button handler runs.
 */
using System;
using System.Collections.Generic;

namespace Borland.Vcl {
    public class TLoginDialog : TForm {
        public TPanel Panel;

        public TBevel Bevel;

        public TLabel DatabaseName;

        public TButton OKButton;

        public TButton CancelButton;

        public TPanel Panel1;

        public TLabel Label1;

        public TLabel Label2;

        public TLabel Label3;

        public TEdit Password;

        public TEdit UserName;
        public void FormShow(object Sender)
        {
            {
                // Example: with ClientWidth 200, Left 50 and Width 180, the right edge 230 is at
                // least 200, so Width becomes 200 - 50 - 5 = 145, leaving a 5-pixel margin; a
                // label that already fits is left alone.
                if (DatabaseName.Width + DatabaseName.Left >= Panel.ClientWidth) {
                    {
                        DatabaseName.Width = Panel.ClientWidth - DatabaseName.Left - 5;
                    }
                }
            }
        }
        public TLoginDialog(System.ComponentModel.Component AOwner) : base(AOwner)
        {
        }
        [Borland.Delphi.TIdentifierAttribute("CreateNew")]
        public TLoginDialog(System.ComponentModel.Component AOwner, int Dummy = 0, 
                            TCustomForm.CreateNewOption Option = default(TCustomForm.CreateNewOption)) : base(AOwner, Dummy, Option)
        {
        }
    }

    public class TPasswordDialog : TForm {
        public TGroupBox GroupBox1;

        public TEdit Edit;

        public TButton AddButton;

        public TButton RemoveButton;

        public TButton RemoveAllButton;

        public TButton OKButton;

        public TButton CancelButton;

        internal bool PasswordAdded;

        internal IDBSession FSession;
        public void EditChange(object Sender)
        {
            {
                bool IsActive = false;
                // An ordinal comparison with "" means only an empty box disables Add and Remove;
                // text made only of spaces still counts.
                IsActive = System.String.CompareOrdinal(Edit.Text, "") != 0 ;
                AddButton.Enabled = IsActive;
                RemoveButton.Enabled = IsActive;
                // PasswordAdded keeps OK enabled after AddButtonClick has emptied the box.
                OKButton.Enabled = IsActive || PasswordAdded;
            }
        }
        public void AddButtonClick(object Sender)
        {
            {
                FSession.AddPassword(Edit.Text);
                PasswordAdded = true;
                Edit.Clear();
                Edit.SetFocus();
            }
        }
        public void RemoveButtonClick(object Sender)
        {
            {
                FSession.RemovePassword(Edit.Text);
                Edit.Clear();
                Edit.SetFocus();
            }
        }
        public void RemoveAllButtonClick(object Sender)
        {
            {
                FSession.RemoveAllPasswords();
                Edit.SetFocus();
            }
        }
        public void OKButtonClick(object Sender)
        {
            {
                // OK also passes the current text to the session, so a password that was typed but
                // not added with Add still reaches it.
                FSession.AddPassword(Edit.Text);
            }
        }
        public TPasswordDialog(System.ComponentModel.Component AOwner) : base(AOwner)
        {
        }
        [Borland.Delphi.TIdentifierAttribute("CreateNew")]
        public TPasswordDialog(System.ComponentModel.Component AOwner, int Dummy = 0, 
                               TCustomForm.CreateNewOption Option = default(TCustomForm.CreateNewOption)) : base(AOwner, Dummy, Option)
        {
        }
    }
}
