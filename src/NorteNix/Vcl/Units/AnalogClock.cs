/*
 * Holds the analog clock unit's shared state and bitmap loading. The static constructor
 * initializes framework units and ClockBase, then DSProperty, DSText, Types and DSControlBase. It
 * then registers an empty Finalization and zeroes AnalogClockCount. LoadFromResourceName decodes
 * an image from a stream into an existing TBitmap.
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
	public sealed class AnalogClock
	{
		/// <summary>
		/// Starts at 0 and is zeroed again by the static constructor; nothing in the shown code
		/// changes it.
		/// </summary>
		internal static long AnalogClockCount = 0;
		static AnalogClock()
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
			// ClockBase's constructor already runs DSControlBase, DSProperty and DSText, so the
			// later calls for those three find them done.
			RuntimeHelpers.RunClassConstructor(typeof(ClockBase).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Classes.ComplexClasses.Units.DSProperty).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Classes.ComplexClasses.Units.DSText).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Types).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Units.DSControlBase).TypeHandle);
			// Registration comes before ResetAnalogClockCount, which mirrors ClockBase's order.
			Borland.Delphi.Units.System.AddFinalization(new Borland.Delphi._FinalizeHandler(Finalization));
			ResetAnalogClockCount();
		}
		/// <summary>
		/// Does nothing when Pic is null, and then the stream is left unread. Otherwise Pic is
		/// filled in place and the ref parameter is never reassigned.
		/// </summary>
		public static void LoadFromResourceName(Borland.Vcl.TStream Stream, ref Borland.Vcl.TBitmap Pic)
		{
			if((object)Pic != null)
			{
				Bitmap NewBitmap;
				// The true argument asks System.Drawing to apply embedded colour management. A
				// stream holding a metafile yields a Metafile, so the cast to Bitmap throws before
				// Pic is touched.
				NewBitmap = (System.Drawing.Bitmap)System.Drawing.Image.FromStream((System.IO.Stream)Stream, true);
				// The finally block frees NewBitmap even if LoadFromBitmap throws, so Pic must not
				// rely on NewBitmap after this method returns.
				try
				{
					Pic.LoadFromBitmap(NewBitmap);				}
				finally
				{
					Borland.Delphi.TObjectHelper.Free(NewBitmap);				}
			}
		}
		/// <summary>
		/// Empty, but registered with AddFinalization, so it is called at shutdown without doing
		/// any work.
		/// </summary>
		public static void Finalization()
		{
		}
		/// <summary>
		/// Sets the counter to 0; it is called from the static constructor after the finalization
		/// registration.
		/// </summary>
		public static void ResetAnalogClockCount()
		{AnalogClockCount = 0;}
		/// <summary>
		/// References THandType and TDSAnalogClock through private fields.
		/// </summary>
		private class AnalogClockRefs {
			private THandType THandType;
			private TDSAnalogClock TDSAnalogClock;
		}
	}
}
