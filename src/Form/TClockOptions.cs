/*
 * Options window that hosts a TClockConfig frame: FormCreate creates the frame, sizes the client
 * area to it and docks it at the top-left, and FormDestroy frees it.
 */
using Borland.Delphi;
using Borland.Vcl;
using System.Runtime.InteropServices;
namespace Form
{
    public class TClockOptions : TForm
    {
        public Frame.TClockConfig ClockConfig;

        public void FormCreate(object Sender)
        {
            ClockConfig = new Frame.TClockConfig(this);
            // The client area is sized before Parent is set, so the form takes the frame's own
            // size.
            ClientHeight = ClockConfig.Height;
            ClientWidth = ClockConfig.Width;
            ClockConfig.Parent = this;
            ClockConfig.Top = 0;
            ClockConfig.Left = 0;
            ClockConfig.Visible = true;
        }
        public void FormDestroy(object Sender)
        {
            ClockConfig.Free();
        }

		//
		// Constructors
		//
        public TClockOptions(System.ComponentModel.Component AOwner)
            : base(AOwner)
        {
        }
		
		[Borland.Delphi.TIdentifier("CreateNew")]
		public TClockOptions(System.ComponentModel.Component AOwner, [System.Runtime.InteropServices.DefaultParameterValue(0)] int Dummy, [DefaultParameterValue(default(TCustomForm.CreateNewOption))] [In] TCustomForm.CreateNewOption AIceMode) : base( AOwner,  Dummy,  AIceMode)
        {
		}
    }
}
