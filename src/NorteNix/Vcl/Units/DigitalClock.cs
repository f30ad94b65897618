/*
 * Holds the digital clock unit's shared state and bitmap loading. The static constructor
 * initializes framework units, ComplexClasses, ClockBase, DSText, Types, DSColour, DSProperty,
 * DSTexture and DSControlBase in that order. It then registers an empty Finalization and zeroes
 * DigitalClockCount. LoadFromResourceName has the same body as AnalogClock's but is internal, so
 * only this assembly can call it.
 */
using System;
using System.IO;
using System.Drawing;
using System.Runtime.CompilerServices;

using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;

using NorteNix.Core.Classes.BasicClasses.Units;
using NorteNix.Core.Classes.ComplexClasses.Units;
using NorteNix.Core.Classes.Units;

namespace NorteNix.Vcl.Units
{
	public sealed class DigitalClock
	{
		/// <summary>
		/// Starts at 0 and is reset to 0 by the static constructor; the shown code never changes it
		/// otherwise.
		/// </summary>
		internal static long DigitalClockCount = 0;
		static DigitalClock()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DateUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ExtCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Dialogs).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Math).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.StdCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Classes.Units.ComplexClasses).TypeHandle);
			// ClockBase initializes DSControlBase, DSProperty and DSText, so the later calls for
			// DSText, DSProperty and DSControlBase find them already run. DSText in turn covers
			// DSColour and DSTexture.
			RuntimeHelpers.RunClassConstructor(typeof(ClockBase).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Classes.ComplexClasses.Units.DSText).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Types).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Classes.BasicClasses.Units.DSColour).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Classes.ComplexClasses.Units.DSProperty).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Classes.BasicClasses.Units.DSTexture).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Units.DSControlBase).TypeHandle);
			// Puts the empty Finalization on the finalization list before the counter is reset,
			// the same order as in ClockBase and AnalogClock.
			Borland.Delphi.Units.System.AddFinalization(new Borland.Delphi._FinalizeHandler(Finalization));
			ResetDigitalClockCount();
		}
		/// <summary>
		/// Leaves Pic and the stream untouched when Pic is null. Otherwise it loads the decoded
		/// image into the existing Pic, which keeps its identity.
		/// </summary>
		internal static void LoadFromResourceName(Borland.Vcl.TStream Stream, ref Borland.Vcl.TBitmap Pic)
		{
			// The cast to object makes this a reference comparison, so any operator defined on
			// TBitmap plays no part.
			if((object)Pic != null)
			{
				Bitmap NewBitmap;
				// Decodes with embedded colour management enabled. An image that does not decode
				// to a Bitmap, such as a metafile, makes the cast throw and leaves Pic unchanged.
				NewBitmap = (System.Drawing.Bitmap)System.Drawing.Image.FromStream((System.IO.Stream)Stream, true);
				// The finally block frees NewBitmap whether or not LoadFromBitmap succeeds, so Pic
				// cannot keep using it afterwards.
				try
				{
					Pic.LoadFromBitmap(NewBitmap);				}
				finally
				{
					Borland.Delphi.TObjectHelper.Free(NewBitmap);				}
			}
		}
		/// <summary>
		/// Empty; it is called at shutdown only because the static constructor registered it.
		/// </summary>
		public static void Finalization()
		{
		}
		/// <summary>
		/// Zeroes the counter; it runs as the last step of the static constructor.
		/// </summary>
		public static void ResetDigitalClockCount()
		{DigitalClockCount = 0;}
		/// <summary>
		/// References TDSDigitalClock through a private field.
		/// </summary>
		private class DigitalClockRefs {
			private TDSDigitalClock TDSDigitalClock;
		}
	}
}
