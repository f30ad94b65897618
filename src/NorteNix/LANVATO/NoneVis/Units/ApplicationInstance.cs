/*
 * Keeps process-wide application-instance state and cleans it up at shutdown. The static
 * constructor initializes seven framework units and registers Finalization with the System unit.
 * Finalization later frees the component held in ThisOnce, if one was stored.
 */
using System.Runtime.CompilerServices;

using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace NorteNix.LANVATO.NoneVis.Units
{
	public sealed class ApplicationInstance
	{
		/// <summary>
		/// Starts as null; whatever component is later stored here is freed by Finalization, not by
		/// its holder.
		/// </summary>
		public static System.ComponentModel.Component ThisOnce = null;
		/// <summary>
		/// An unsafe static pointer that starts as null. Finalization does not touch it, so any
		/// memory it points at is not released here.
		/// </summary>
		public unsafe static TInstanceInfo* FInstanceInfo;
		static ApplicationInstance()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Forms).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Variants).TypeHandle);
			// Registers Finalization before the Prime call, so the shutdown handler is in place as
			// soon as the class is initialized.
			Borland.Delphi.Units.System.AddFinalization(new Borland.Delphi._FinalizeHandler(Finalization));
			PrimeApplicationInstance();
		}
		/// <summary>
		/// Called through the finalization list; it frees ThisOnce only when it holds a component.
		/// </summary>
		public static void Finalization()
		{
			// A null ThisOnce, meaning nothing was ever stored, skips the call to Free.
			if(ThisOnce != null)
				Borland.Delphi.TObjectHelper.Free(ThisOnce);
		}
		/// <summary>
		/// Empty; calling it triggers the static constructor and with it the finalization
		/// registration.
		/// </summary>
		public static void PrimeApplicationInstance() { }
		private class ApplicationInstanceRefs {
			private TInstanceInfo TInstanceInfo;
		}
	}
}
