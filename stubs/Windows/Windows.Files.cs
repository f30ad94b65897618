// Stand-in for the file functions of the Windows API as Delphi's Windows unit declares them
// (Borland.Vcl.Units.Windows), over System.IO: attributes are .NET's FileAttributes, which have
// Windows' bit values.
namespace Borland.Vcl.Units
{
	using global::System;
	using global::System.IO;
	using global::System.Text;
	using Borland.Delphi;

	public sealed partial class Windows
	{
		public const uint INVALID_FILE_ATTRIBUTES = 0xFFFFFFFF;

		/// <summary>The Windows folder named by windir/SystemRoot; the length it needs, or 0 where there is none.</summary>
		public static uint GetWindowsDirectory(StringBuilder lpBuffer, uint uSize)
		{
			string Dir = Environment.GetEnvironmentVariable("windir") ?? Environment.GetEnvironmentVariable("SystemRoot") ?? Environment.GetFolderPath(Environment.SpecialFolder.Windows);
			if (string.IsNullOrEmpty(Dir)) return 0;
			if (lpBuffer == null || uSize <= Dir.Length) return (uint)Dir.Length + 1;
			lpBuffer.Length = 0;
			lpBuffer.Append(Dir);
			return (uint)Dir.Length;
		}

		public static uint GetFileAttributes(string lpFileName)
		{
			string Name = SysUtils.NativePath(lpFileName);
			if (!File.Exists(Name) && !Directory.Exists(Name)) return INVALID_FILE_ATTRIBUTES;
			return (uint)File.GetAttributes(Name);
		}

		public static LongBool SetFileAttributes(string lpFileName, uint dwFileAttributes)
		{
			try
			{
				string Name = SysUtils.NativePath(lpFileName);
				FileAttributes A = (FileAttributes)dwFileAttributes;
				if (Directory.Exists(Name)) A |= FileAttributes.Directory;
				File.SetAttributes(Name, A);
				return true;
			}
			catch (Exception) { return false; }
		}

		public static LongBool DeleteFile(string lpFileName)
		{
			string Name = SysUtils.NativePath(lpFileName);
			if (!File.Exists(Name)) return false;
			try { File.Delete(Name); return true; }
			catch (Exception) { return false; }
		}
	}
}
