/*
 * Builds the about box, a VCL form with an image, several labels and a close button. Its handlers
 * hide the form when it is closed and fill the Reg label each time the form is shown. A nested
 * factory holds the form's type handle.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;

namespace About
{
    [TUnitNameAttribute("About")]
	public class TAboutForm : TForm
    {
        public TImage Image1;
        public TLabel Label1;
        public TLabel Label2;
        public TLabel Label3;
        public TLabel Label4;
        public TLabel Label5;
        public TLabel Label7;
        public TLabel Reg;
        public TLabel Label9;
        public TSpeedButton Close;
        public TLabel Label8;
        public TLabel Label6;
        public TLabel Label10;
        
        /// <summary>
        /// Hides the form by clearing Visible instead of closing or freeing it, so the same
        /// instance stays in memory and can be shown again.
        /// </summary>
        public void CloseClick(System.Object Sender)
        {
            this.Visible = false;
        }
        
        /// <summary>
        /// Runs on every show, so the caption set in the designer is replaced each time.
        /// </summary>
        public void FormShow(System.Object Sender)
        {
            Reg.Caption = "This Free for any one :). Gift from Almetia Dordenex :))";
        }
        
        static TAboutForm()
        {
            RuntimeHelpers.RunClassConstructor(typeof(About.Units.About).TypeHandle);
        }
        
        public TAboutForm(System.ComponentModel.Component AOwner)
                : base(AOwner)
        {
        }
        
        [TIdentifierAttribute("CreateNew")]
        public TAboutForm(System.ComponentModel.Component AOwner, [DefaultParameterValue((Int32) 0)] Int32 Dummy, [In, DefaultParameterValue((Borland.Vcl.TCustomForm.CreateNewOption) 0)] Borland.Vcl.TCustomForm.CreateNewOption b)
                : base(AOwner, Dummy, b)
        {
        }
        
        public class AboutFormFactory : Borland.Delphi.ClassMetaType
        {
            public static readonly AboutFormFactory Instance = new AboutFormFactory();
            
            public AboutFormFactory()
            {
                FInstanceTypeHandle = typeof(TAboutForm).TypeHandle;
            }
        }
    }
}
