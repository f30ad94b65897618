// Stand-in for VCL.NET's MPlayer unit (Borland.Vcl.MPlayer): TMediaPlayer, which drives an MCI
// sound device. The device is a host part that is not rebuilt: Open checks the file as MCI does
// (a missing file raises EMCIDeviceError), and Play, Stop and Close change its mode; no audio is played.
namespace Borland.Vcl
{
	using global::System;
	using global::System.ComponentModel;
	using Borland.Vcl.Units;

	public enum TMPModes : byte { mpNotReady, mpStopped, mpPlaying }

	public class EMCIDeviceError : Exception { public EMCIDeviceError(string Msg) : base(Msg) { } }

	public class TMediaPlayer : TCustomControl
	{
		private TMPModes FMode = TMPModes.mpNotReady;
		private string FFileName = "";

		public TMediaPlayer(Component AOwner) : base(AOwner) { }

		public string FileName { get { return FFileName; } set { FFileName = value ?? ""; } }

		public void Open()
		{
			if (!SysUtils.FileExists(FFileName)) throw new EMCIDeviceError("Cannot find the specified file. Make sure the path and filename are correct.");
			FMode = TMPModes.mpStopped;
		}

		public void Play()
		{
			if (FMode == TMPModes.mpNotReady) throw new EMCIDeviceError("The specified device is not open or is not recognized by MCI.");
			FMode = TMPModes.mpPlaying;
		}

		public void Stop() { if (FMode != TMPModes.mpNotReady) FMode = TMPModes.mpStopped; }
		public void Close() { FMode = TMPModes.mpNotReady; }
	}
}

namespace Borland.Vcl.Units
{
	public sealed class MPlayer { }
}
