using Borland.Vcl;
using Borland.Delphi;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace NorteNix.LANVATO.Vcl
{
    /// <summary>
    /// Extends SpeedButton and allow the setting of a ModalResult for a button on that form.
    /// </summary>
    [Borland.Delphi.TUnitName("NorteNix.LANVATO.Vcl.SpeedButtonEx")]
    public class TSpeedButtonEx : TSpeedButton
    {
        internal TModalResult FModalResult;
        #region Protected Fileds 

        /// <summary>
        /// The modal result to set to the form on the button being clicked.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(0)]
        public TModalResult ModalResult
        { 
            get {return FModalResult;}
            set {SetModalResult(value);}
        }
        #endregion
        #region Protected Methods
        protected internal virtual void SetModalResult([In] TModalResult Value)
        {
            FModalResult = Value;
        }
        
        /// <summary>
        /// The parent form's ModalResult is set before the base Click handlers run. A nonzero value
        /// closes a modal form, while the default of 0 leaves the form open.
        /// </summary>
        public override void Click()
        {
            TCustomForm Form;
            Form = Borland.Vcl.Units.Forms.GetParentForm(this, true);
            if (Form != null)
            {
                Form.ModalResult = FModalResult;
            }
            base.Click();
        }
        #endregion
        #region ClassConstructor
        public TSpeedButtonEx(Component AOwner) : base(AOwner)
        {
            // Zero means the button does not close the form.
            FModalResult = 0;
        }
        #endregion
    }


}
