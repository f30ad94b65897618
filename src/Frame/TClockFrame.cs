/*
 * Hosts one analog or digital clock control for a chosen time zone, with three buttons beside it.
 * Each setting property stores its value in a field and pushes it to the hosted Clock when one
 * exists. Date and time formats are applied through ChangeFormat. SetClockMode frees and rebuilds
 * the clock control and points its ReadTime callback at ClockReadTime, which converts the current
 * time into the frame's zone. ShowOptions copies the settings into a modal dialog, copies them
 * back when the dialog is accepted, and asks the config module to save, arrange or remove this
 * frame. A click shows the buttons, and Timer1 hides them again.
 */
using System;
using System.ComponentModel;
using System.Drawing.Text;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using NorteNix.Vcl;

namespace Frame
{
	/// <summary>
	/// Unit <c>Frame.Clock</c>
	/// </summary>
	[TUnitName("Frame.Clock")]
	public class TClockFrame : TFrame
	{
		/// <summary>
		/// Made visible by FrameClick and hidden again by Timer1Timer, as are DownBtn and
		/// SpeedButton1.
		/// </summary>
		public TSpeedButton Upbtn;
		
		public TSpeedButton DownBtn;
		
		public TSpeedButton SpeedButton1;
		
		/// <summary>
		/// Zone used by ClockReadTime. The constructor sets it to the entry whose StandardName
		/// matches the system's current zone.
		/// </summary>
		internal Lib.TZone FTimeZoneInfo;
		
		/// <summary>
		/// Used as a one-shot hide delay: FrameClick enables it, and its first tick disables it.
		/// </summary>
		public TTimer Timer1;
		
		/// <summary>
		/// When set, Cancel in ShowOptions removes the frame, while OK arranges the clocks and
		/// clears the flag.
		/// </summary>
		public bool NewClock;
		
		public int Position;
		
		public NorteNix.Vcl.TClockBase Clock;
		
		internal string FDisplayName;
		
		internal bool FLongDate;
		
		internal bool FLongTime;
		
		internal string FTimeFormat;
		
		internal string FDateFormat;
		
		internal int FClockID;
		
		/// <summary>
		/// 0 means analog and 1 means digital. The constructor sets it to -1 so the first ClockMode
		/// assignment is not skipped as unchanged.
		/// </summary>
		internal int FClockMode;
		
		internal bool FDisplayTimeZone;
		
		internal int FUpdateDelay;
		
		/// <summary>
		/// The time format actually in effect, either the system long time format or TimeFormat.
		/// FrameClick uses it to build the hint.
		/// </summary>
		internal string TimeFormatInternal;
		
		public bool TimeOK;
		
		public void ShowOptions(object Sender)
		{
			// Stopped during the modal dialog and restarted at the end, so the buttons hide one
			// interval after the dialog closes.
			Timer1.Enabled = false;
			Form.TClockOptions ts = new Form.TClockOptions((System.ComponentModel.Component)this);
			bool Rebuild;
			try
			{
				ts.ClockConfig.ClockType.ItemIndex = ClockMode;
				ts.ClockConfig.TimeZone = TimeZoneInfo;
				ts.ClockConfig.DisplayNAme.Text = DisplayName;
				ts.ClockConfig.LongDate.Checked = LongDate;
				ts.ClockConfig.LongTime.Checked = SystemTimeFormat;
				ts.ClockConfig.DateFormat.Text = DateFormat;
				ts.ClockConfig.TimeFormat.Text = TimeFormat;
				ts.ClockConfig.ShowTimeZone.Checked = DisplayTimeZone;
				ts.ClockConfig.updatedelay.Value = UpdateDelay;
				ts.ClockConfig.ResetDiaplay();
				Rebuild = false;
				if (NewClock)
				{
					ts.ClockConfig.SpeedButtonEx2.Enabled = false;
				}
				// Result 100 applies the settings, 101 removes the frame, and 2 removes it only if
				// it is still a new clock.
				switch ((TModalResult)ts.ShowModal())
				{
					case (TModalResult)100:
					{
						// The frame is slid out before the properties change, because setting
						// ClockMode can free and rebuild the clock control. ShowAni brings it back
						// afterwards.
						HideAni();
						ClockMode = ts.ClockConfig.ClockType.ItemIndex;
						TimeZoneInfo = ts.ClockConfig.TimeZone;
						DisplayName = ts.ClockConfig.DisplayNAme.Text;
						LongDate = ts.ClockConfig.LongDate.Checked;
						SystemTimeFormat = ts.ClockConfig.LongTime.Checked;
						DateFormat = ts.ClockConfig.DateFormat.Text;
						TimeFormat = ts.ClockConfig.TimeFormat.Text;
						DisplayTimeZone = ts.ClockConfig.ShowTimeZone.Checked;
						UpdateDelay = ts.ClockConfig.updatedelay.Value;
						// Runs after every property has been assigned, so the saved state holds
						// all of the dialog's values.
						ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.SaveClock(this);
						if (NewClock)
						{
							ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.ArrangeClocks();
							NewClock = false;
						}
						ShowAni();
						break;
					}
					case (TModalResult)101:
					{
						Rebuild = true;
						break;
					}
					case (TModalResult)2:
					{
						if (NewClock)
						{
							Rebuild = true;
						}
						break;
					}
				}
			}
			finally
			{
				ts.Free();
			}
			// Removal happens only after the dialog has been freed, outside the try block.
			if (Rebuild)
			{
				HideAni();
				ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.RemoveClock(this);
			}
			Timer1.Enabled = true;
		}
		
		public void UpBtnClick(object Sender)
		{
			ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.MoveUp(this);
			// Switching the timer off and on restarts its interval, so the buttons stay visible
			// for a full interval after a move.
			Timer1.Enabled = false;
			Timer1.Enabled = true;
		}
		
		public void DownBtnClick(object Sender)
		{
			ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.MoveDown(this);
			Timer1.Enabled = false;
			Timer1.Enabled = true;
		}
		
		public void FrameClick(object Sender)
		{
			Timer1.Enabled = true;
			Upbtn.Visible = true;
			SpeedButton1.Visible = true;
			DownBtn.Visible = true;
			TDateTime ClockTime = ClockReadTime();
			string DateTimeString = default(string);
			// Builds the hover hint as the clock's date format, a comma, then the time in effect,
			// all applied to the zone-converted time.
			SysUtils.DateTimeToString(ref DateTimeString, string.Concat(Clock.ClockDate.Format, ", ", TimeFormatInternal), ClockTime);
			Clock.Hint = string.Concat(Clock.Caption.Text, ". ", DateTimeString);
		}
		
		public void Timer1Timer(object Sender)
		{
			Timer1.Enabled = false;
			Upbtn.Visible = false;
			SpeedButton1.Visible = false;
			DownBtn.Visible = false;
		}
		
		/// <summary>
		/// Does nothing while Clock is null. With SystemTimeFormat set, the system formats are used
		/// and LongDate picks long or short date; the custom DateFormat and TimeFormat are kept but
		/// not applied. Only the digital clock has a separate time display to format.
		/// </summary>
		internal void ChangeFormat()
		{
			if ((object)Clock != null)
			{
				if (SystemTimeFormat)
				{
					if (LongDate)
					{
						Clock.ClockDate.Format = SysUtils.LongDateFormat;
					}
					else
					{
						Clock.ClockDate.Format = SysUtils.ShortDateFormat;
					}
					if (Clock is TDSDigitalClock)
					{
						((Clock as TDSDigitalClock)).TimeDisplay.Format = SysUtils.LongTimeFormat;
					}
					TimeFormatInternal = SysUtils.LongTimeFormat;
				}
				else
				{
					Clock.ClockDate.Format = DateFormat;
					if (Clock is TDSDigitalClock)
					{
						((Clock as TDSDigitalClock)).TimeDisplay.Format = TimeFormat;
					}
					TimeFormatInternal = TimeFormat;
				}
			}
		}
		
		internal void SetClockMode([In] int Value)
		{
			// Assigning the current mode again changes nothing. Otherwise the old control is freed
			// before its replacement is created.
			if (Value != FClockMode)
			{
				Clock.Free();
				FClockMode = Value;
				switch (Value)
				{
					case 0:
					{
						Clock = new TDSAnalogClock(this);
						break;
					}
					case 1:
					{
						Clock = new TDSDigitalClock(this);
						break;
					}
				}
				try
				{
					Clock.Top = 0;
					Clock.Left = 25;
					// The analog face moves the caption and zone text down to y=60 and y=80. The
					// digital face falls back to Tahoma when the named font is not installed.
					if (Clock is TDSAnalogClock)
					{
						Clock.Caption.Colour.Colour = (TColor)0xFF8C00;
						Clock.Caption.Top = 60;
						Clock.Text.Top = 80;
					}
					else
					{
						if (Forms.Screen.Fonts.IndexOf("Orbit-B BT") == -1)
						{
							Clock.Text.Font.Name = "Tahoma";
							Clock.ClockDate.Font.Name = "Tahoma";
							(Clock as TDSDigitalClock).TimeDisplay.Font.Name = "Tahoma";
						}
					}
					Clock.Parent = (TWinControl)this;
					Clock.Visible = true;
					Clock.Caption.RenderingHint = TextRenderingHint.ClearTypeGridFit;
					Clock.Text.RenderingHint = TextRenderingHint.ClearTypeGridFit;
					Clock.ClockDate.RenderingHint = TextRenderingHint.ClearTypeGridFit;
					Clock.Caption.Font.Style = (TFontStyles)(1 << (int)TFontStyle.fsBold);
					Height = Clock.Height;
					// The extra 25 pixels match Clock.Left = 25, leaving room for the button
					// column. The checked addition throws on overflow.
					Width = checked(Clock.Width + 25);
					// Lets the clock control pull its time from this frame, so it shows the
					// zone-converted time instead of local time.
					Clock.ReadTime = new NorteNix.Vcl.TGetTime(ClockReadTime);
					Clock.Color = Form.Units.Display.DisplayForm.ClockListDisplay.Color;
					Clock.Hint = "Double click to view options.";
					Clock.ShowHint = true;
					Clock.OndblClick += new TNotifyEvent(ShowOptions);
					Clock.OnClick = new TNotifyEvent(FrameClick);
					Clock.OnMouseEnter = new TNotifyEvent(FrameClick);
					// After the new control is created, the internal clock of every frame in the
					// config module's list is reset.
					for (int I = ((TList)ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.ClockList).Count - 1; I >= 0; I--)
					{
						((Frame.TClockFrame)((TList)ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.ClockList)[I]).Clock.ResetInternalClock();
					}
				}
				finally
				{
				}
				// Arranging is skipped while the config module's loading flag is set.
				if (!ConfigModule_Pas.Units.ConfigModule_Pas.loading)
				{
					ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.ArrangeClocks();
				}
			}
		}
		
		internal TDateTime ClockReadTime()
		{
			TDateTime result;
			TDateTime ConvertedTime;
			// If the conversion fails, local Now is returned and an error message replaces the
			// zone name in the clock's text line.
			if (Lib.Units.DateTime.ConverttimeZone(FTimeZoneInfo.TimeZone, out ConvertedTime))
			{
				result = ConvertedTime;
			}
			else
			{
				result = SysUtils.Now();
				if ((object)Clock != null)
				{
					Clock.Text.Text = "Error Converting Date / Time";
				}
			}
			return result;
		}
		
		internal void SetUpdateDelay([In] int Value)
		{
			// Zero and negative values are ignored. For the analog clock, the second hand gets
			// 1000/Value steps per second as an integer: 1000 gives 1, 250 gives 4, 100 gives 10,
			// and values above 1000 give 0.
			if (Value > 0)
			{
				FUpdateDelay = Value;
				if ((object)Clock != null)
				{
					if (Clock is TDSDigitalClock)
					{
						(Clock as TDSDigitalClock).UpdateDelay = Value;
					}
					if (Clock is TDSAnalogClock)
					{
						(Clock as TDSAnalogClock).SecHand.Steps = (byte)(1000 / Value);
					}
				}
			}
		}
		
		[Browsable(false)]
		public string DisplayName
		{
			[param: In]
			set
			{
				FDisplayName = value;
				if ((object)Clock != null)
				{
					Clock.Caption.Text = value;
				}
			}
			get
			{
				string result = FDisplayName;
				return result;
			}
		}
		
		[Browsable(false)]
		public Lib.TZone TimeZoneInfo
		{
			[param: In]
			set
			{
				FTimeZoneInfo = value;
				if ((object)Clock != null)
				{
					// The zone's display name is looked up from its RegPath and shown in the
					// clock's text line.
					Clock.Text.Text = Lib.Units.DateTime.GetTmeZoneName(value.RegPath);
				}
			}
			get
			{
				Lib.TZone result = FTimeZoneInfo;
				return result;
			}
		}
		
		public void set_LongTime([In] bool Value)
		{
			FLongTime = Value;
			ChangeFormat();
		}
		
		[Browsable(false)]
		public bool DisplayTimeZone
		{
			[param: In]
			set
			{
				FDisplayTimeZone = value;
				if ((object)Clock != null)
				{
					Clock.Text.Visible = value;
				}
			}
			get
			{
				bool result = FDisplayTimeZone;
				return result;
			}
		}
		
		[Browsable(false)]
		public int ClockMode
		{
			[param: In]
			set
			{
				SetClockMode(value);
			}
			get
			{
				int result = FClockMode;
				return result;
			}
		}
		
		public TClockFrame(System.ComponentModel.Component AOwner) : base(AOwner)
		{
			DoubleBuffered = true;
			DisplayName = "Un Named Clock";
			// If no listed zone matches the system's standard name, TimeZoneInfo is left unset.
			Lib.TZone[] TimeZones = null;
			_TIME_ZONE_INFORMATION TimeZone;
			Windows.GetTimeZoneInformation(out TimeZone);
			int ZoneCount = Lib.Units.DateTime.GetTmeZones(ref TimeZones);
			for (int I = 0; I <= ZoneCount - 1; I++)
			{
				bool Found = string.CompareOrdinal(TimeZone.StandardName, TimeZones[I].TimeZone.StandardName) == 0;
				if (Found)
				{
					TimeZoneInfo = TimeZones[I];
					break;
				}
			}
			FClockMode = -1;
			// Creates the analog clock. The format and delay setters below depend on Clock already
			// existing, and so does ColourChange, which has no null check.
			ClockMode = 0;
			LongDate = false;
			SystemTimeFormat = true;
			DateFormat = SysUtils.LongDateFormat;
			TimeFormat = SysUtils.LongTimeFormat;
			UpdateDelay = 1000;
			ColourChange();
			NewClock = false;
		}
		
		public override void Destroy()
		{
			// The Disposed_ flag makes repeated calls do nothing. The remaining clocks are
			// rearranged only when this frame sat in the clock list display.
			if (!Disposed_)
			{
				Clock.Free();
				if (object.Equals(Parent, Form.Units.Display.DisplayForm.ClockListDisplay))
				{
					ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.ArrangeClocks();
				}
				base.Destroy();
				Disposed_ = true;
			}
		}
		
		[Browsable(false)]
		public bool LongDate
		{
			[param: In]
			set
			{
				FLongDate = value;
				ChangeFormat();
			}
			get
			{
				bool result = FLongDate;
				return result;
			}
		}
		
		[Browsable(false)]
		public bool SystemTimeFormat
		{
			[param: In]
			set
			{
				// Stored in FLongTime. When true, the system formats replace the custom ones.
				set_LongTime(value);
			}
			get
			{
				bool result = FLongTime;
				return result;
			}
		}
		
		[Browsable(false)]
		public string DateFormat
		{
			[param: In]
			set
			{
				FDateFormat = value;
				ChangeFormat();
			}
			get
			{
				string result = FDateFormat;
				return result;
			}
		}
		
		[Browsable(false)]
		public string TimeFormat
		{
			[param: In]
			set
			{
				FTimeFormat = value;
				ChangeFormat();
			}
			get
			{
				string result = FTimeFormat;
				return result;
			}
		}
		
		[Browsable(false)]
		public int ClockID
		{
			[param: In]
			set
			{
				FClockID = value;
			}
			get
			{
				int result = FClockID;
				return result;
			}
		}
		
		[Browsable(false)]
		public int UpdateDelay
		{
			[param: In]
			set
			{
				SetUpdateDelay(value);
			}
			get
			{
				int result = FUpdateDelay;
				return result;
			}
		}
		
		public void ColourChange()
		{
			Clock.Color = Form.Units.Display.DisplayForm.ClockListDisplay.Color;
			Color = Form.Units.Display.DisplayForm.ClockListDisplay.Color;
		}
		
		/// <summary>
		/// Slides the frame in from the right in 10 steps of 50 ms. For X=255, each step moves it
		/// by 26, and the final assignments undo the rounding overshoot.
		/// </summary>
		public void ShowAni()
		{
			Visible = true;
			int X = Width;
			Width = 0;
			Left = X;
			for (int Step = 0; Step < 10; Step++)
			{
				Left = (int)(Left - System.Math.Round(X / 10d));
				Width = (int)(Width + System.Math.Round(X / 10d));
				Update();
				SysUtils.Sleep(50);
			}
			Left = 0;
			Width = X;
		}
		
		/// <summary>
		/// The reverse slide, after which Width is restored while the frame is hidden, so a later
		/// ShowAni reads the full width.
		/// </summary>
		public void HideAni()
		{
			int X = Width;
			Left = 0;
			Width = X;
			for (int Step = 0; Step < 10; Step++)
			{
				Width = (int)(Width - System.Math.Round(X / 10d));
				Left = (int)(Left + System.Math.Round(X / 10d));
				Update();
				SysUtils.Sleep(50);
			}
			Width = 0;
			Left = X;
			Visible = false;
			Width = X;
		}
		
		static TClockFrame()
		{
			// Forces the Units.Clock class constructor to run before this type is used.
			RuntimeHelpers.RunClassConstructor(typeof(Units.Clock).TypeHandle);
		}
		
	}
	
}
