using System;
using System.Drawing;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using NorteNix.Vcl;
using Xunit;
using Math = System.Math;

namespace MultiZoneClockDotNet.Tests
{
	public class ClockTests
	{
		/// <summary>The time of a zone as TClockFrame.ClockReadTime feeds it to its clock.</summary>
		static TGetTime ZoneTime(string RegPath)
		{
			_TIME_ZONE_INFORMATION Zone = Lib.Units.DateTime.GetTimeZoneData(RegPath);
			return () => { TDateTime T; Assert.True(Lib.Units.DateTime.ConverttimeZone(Zone, out T)); return T; };
		}

		/// <summary>Paints the clock as its window does.</summary>
		static Bitmap Draw(TClockBase Clock)
		{
			Bitmap B = new Bitmap(Clock.Width, Clock.Height);
			Clock.NativeControl.DrawToBitmap(B, new Rectangle(0, 0, B.Width, B.Height));
			return B;
		}

		static bool Same(Bitmap A, Bitmap B)
		{
			for (int Y = 0; Y < A.Height; Y++)
				for (int X = 0; X < A.Width; X++)
					if (A.GetPixel(X, Y) != B.GetPixel(X, Y)) return false;
			return true;
		}

		static double Apart(double A, double B) { double D = Math.Abs(A - B) % 360; return Math.Min(D, 360 - D); }

		[Fact]
		public void AnalogClockDrawsTheHandsAtTheTimeOfItsZone()
		{
			TDSAnalogClock Clock = new TDSAnalogClock(null);
			Clock.ReadTime = ZoneTime("Asia/Kolkata");
			Bitmap B = Draw(Clock);
			TimeSpan Now = DateTime.UtcNow.AddHours(5.5).TimeOfDay;
			Assert.InRange(Apart(Clock.HourHand.Angle, Now.TotalHours % 12 * 30), 0, 0.1);
			Assert.InRange(Apart(Clock.MiniteHand.Angle, Now.TotalMinutes % 60 * 6), 0, 1);
			// The hour hand is painted dark along its angle from the centre of the 200 px face at (10, 10).
			double A = Clock.HourHand.Angle * Math.PI / 180;
			for (int R = 20; R <= 50; R += 10)
				Assert.True(B.GetPixel(110 + (int)Math.Round(R * Math.Sin(A)), 110 - (int)Math.Round(R * Math.Cos(A))).GetBrightness() < 0.5);
		}

		[Fact]
		public void DigitalClockDrawsTheTimeAndDateOfItsZoneInItsFormats()
		{
			TDSDigitalClock Clock = new TDSDigitalClock(null), Spelt = new TDSDigitalClock(null);
			Clock.ReadTime = ZoneTime("Asia/Tokyo");
			Clock.TimeDisplay.Format = "hh:nn";
			Clock.ClockDate.Format = "yyyy-mm-dd";
			// The other clock spells out what the first must show; a minute may turn over in between.
			for (int Attempt = 0; ; Attempt++)
			{
				DateTime Tokyo = DateTime.UtcNow.AddHours(9);
				Spelt.TimeDisplay.Format = "'" + Tokyo.ToString("HH:mm") + "'";
				Spelt.ClockDate.Format = "'" + Tokyo.ToString("yyyy-MM-dd") + "'";
				if (Same(Draw(Clock), Draw(Spelt))) break;
				Assert.True(Attempt == 0);
			}
			Spelt.TimeDisplay.Format = "'00:00'";
			Assert.False(Same(Draw(Clock), Draw(Spelt)));
		}

		[Fact]
		public void HandsTurnWithTheTimeAroundTheCentreOfTheFace()
		{
			TDSAnalogClock Clock = new TDSAnalogClock(null);
			Draw(Clock);
			TDateTime Time = 0;
			Clock.ReadTime = () => Time;
			TClockHand[] Hands = { Clock.HourHand, Clock.MiniteHand, Clock.SecHand };
			// 15:30:15.5 on a 12-hour dial; 06:00 takes the branches for 180 and 0 degrees.
			foreach (var Case in new[] { new { At = SysUtils.EncodeTime(15, 30, 15, 500), Angles = new[] { 105.129, 181.55, 93 } },
				new { At = SysUtils.EncodeTime(6, 0, 0, 0), Angles = new[] { 180.0, 0, 0 } } })
			{
				Time = Case.At;
				for (int I = 0; I < 3; I++)
				{
					TClockHand Hand = Hands[I];
					Hand.Process();
					Assert.Equal(Case.Angles[I], Hand.Angle, 2);
					// The bitmap is drawn from TopPoint turned by Angle: its pivot (mid-width, CenterPoint
					// from the top) must land on the centre of the face.
					double A = Hand.Angle * Math.PI / 180, X = Hand.Hand.Width / 2.0, Y = Hand.CenterPoint;
					Assert.Equal(Clock.ClockSize.cx / 2.0, Hand.TopPoint.X + X * Math.Cos(A) - Y * Math.Sin(A), 3);
					Assert.Equal(Clock.ClockSize.cy / 2.0, Hand.TopPoint.Y + X * Math.Sin(A) + Y * Math.Cos(A), 3);
				}
			}
		}

		[Fact]
		public void AClockTextInTheCanvasFontTakesItsStyleToo()
		{
			TDSDigitalClock Canvas = new TDSDigitalClock(null), Own = new TDSDigitalClock(null);
			Canvas.ReadTime = Own.ReadTime = () => SysUtils.EncodeTime(12, 34, 56, 0);
			Canvas.TimeDisplay.UseCanvasFont = true;
			Canvas.Font.Assign(Canvas.TimeDisplay.Font);
			Canvas.Font.Style |= TFontStyles.fsUnderline;
			Own.TimeDisplay.Font.Style |= TFontStyles.fsUnderline;
			Assert.True(Same(Draw(Canvas), Draw(Own)));
		}

		[Fact]
		public void AFailedAssignLeavesTheChangeNoticesWorking()
		{
			int Changes = 0;
			NorteNix.Core.Classes.BasicClasses.TDSColour Colour = new NorteNix.Core.Classes.BasicClasses.TDSColour();
			NorteNix.Core.Classes.ComplexClasses.TDSText Text = new NorteNix.Core.Classes.ComplexClasses.TDSText(null);
			Colour.OnChange += S => Changes++;
			Text.OnChange += S => Changes++;
			Assert.ThrowsAny<Exception>(() => Colour.Assign(new TFont()));
			Assert.ThrowsAny<Exception>(() => Text.Assign(new TFont()));
			Changes = 0;
			Colour.Red = 200;
			Text.Top = 5;
			Assert.Equal(2, Changes);
		}
	}
}
