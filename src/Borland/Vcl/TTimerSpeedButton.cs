/*
 * Extends a speed button with auto-repeat and an optional focus rectangle, each switched on by a
 * flag in TimeBtnState that the spin control sets. A press with tbAllowTimer arms a timer that
 * fires first after 400 ms and then every 100 ms. Each tick clicks the button while it stays down
 * and captured, and release stops the timer.
 */
namespace Borland.Vcl
{
    using global::System;
    using global::System.ComponentModel;
    using global::System.Runtime.CompilerServices;
    using global::Borland.Delphi;
    using global::Borland.Vcl;

    [TUnitName("Borland.Vcl.Spin")]
    public class TTimerSpeedButton : Borland.Vcl.TSpeedButton
    {
		internal Borland.Vcl.TTimer FRepeatTimer;
		internal Borland.Vcl.TTimeBtnState FTimeBtnState;
		/// <summary>
		/// Example: held for 650 ms, the timer clicks at 400, 500 and 600 ms. If a click handler
		/// throws, the timer is stopped before rethrowing, so the failing handler is not called
		/// again every 100 ms.
		/// </summary>
		internal void TimerExpired(System.Object Sender)
		{
			FRepeatTimer.Interval = 100;
			if (FState == Borland.Vcl.TButtonState.bsDown && MouseCapture)
			{
				try
				{
					Click();
				}
				catch
				{
					FRepeatTimer.Enabled = false;
					throw;
				}
			}
		}
		/// <summary>
		/// Example on a 20 by 12 button: the rectangle (0,0,20,12) shrinks to (3,3,17,9), and moves
		/// to (4,4,18,10) while pressed so it follows the sunken face.
		/// </summary>
		protected internal override void Paint()
		{
			base.Paint();
			if ((FTimeBtnState & Borland.Vcl.TTimeBtnState.tbFocusRect) != 0)
			{
				Borland.Vcl.TRect R = Borland.Vcl.Units.Types.Bounds(0, 0, Width, Height);
				Borland.Vcl.Units.Windows.InflateRect(ref R, -3, -3);
				if (FState == Borland.Vcl.TButtonState.bsDown)
				{
					Borland.Vcl.Units.Types.OffsetRect(ref R, 1, 1);
				}
				Borland.Vcl.Units.Windows.DrawFocusRect(Canvas.Handle, ref R);
			}
		}
		protected internal override void MouseDown(
            Borland.Vcl.TMouseButton Button,
            Borland.Vcl.TShiftState Shift,
            System.Int32 X,
            System.Int32 Y)
		{
			base.MouseDown(Button, Shift, X, Y);
			if ((FTimeBtnState & Borland.Vcl.TTimeBtnState.tbAllowTimer) != 0)
			{
				if (FRepeatTimer == null)
				{
					// The timer is created once, owned by this button, and reused by later
					// presses.
					FRepeatTimer = new Borland.Vcl.TTimer(this);
				}
				FRepeatTimer.OnTimer = new Borland.Vcl.TNotifyEvent(TimerExpired);
				FRepeatTimer.Interval = 400;
				FRepeatTimer.Enabled = true;
			}
		}
		protected internal override void MouseUp(
            Borland.Vcl.TMouseButton Button,
            Borland.Vcl.TShiftState Shift,
            System.Int32 X,
            System.Int32 Y)
		{
			base.MouseUp(Button, Shift, X, Y);
			if (FRepeatTimer != null)
			{
				FRepeatTimer.Enabled = false;
			}
		}
		public override void Destroy()
		{
			if (!Disposed_)
			{
				if (FRepeatTimer != null)
				{
					FRepeatTimer.Free();
				}
				base.Destroy();
				Disposed_ = true;
			}
		}
		[Browsable(false)]
		public Borland.Vcl.TTimeBtnState TimeBtnState
		{
			get { return FTimeBtnState; }
			set { FTimeBtnState = value; }
		}
		public TTimerSpeedButton(System.ComponentModel.Component AOwner) : base(AOwner)
		{
		}
    
    }
}
