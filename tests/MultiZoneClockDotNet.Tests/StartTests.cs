using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Borland.Vcl.Units;
using Frame;
using NorteNix.Vcl;
using Xunit;

namespace MultiZoneClockDotNet.Tests
{
	/// <summary>The start, through the configuration module as Application.CreateForm builds it.</summary>
	public class StartTests : ProgramFixture
	{
		[Fact]
		public void StoredClocksAreStackedInPositionOrderAndTheWindowDocksBottomRight()
		{
			int TaskBar = NorteNix.LANVATO.Code.Units.System.GetTaskBarHeight();
			// No clocks: the window is 245 wide, and only its 6 pixels of border high.
			Assert.Equal(new[] { 251, 6, Forms.Screen.Width - 251, Forms.Screen.Height - 6 - TaskBar }, new[] { Display.Width, Display.Height, Display.Left, Display.Top });

			// Stored out of order: the list must be sorted by Position.
			AddClockRow("Asia/Tokyo", "Tokyo", 2, 0);
			AddClockRow("Europe/Berlin", "Berlin", 0, 1);
			AddClockRow("America/New_York", "New York", 1, 0);
			Restart();
			TClockFrame[] Frames = Enumerable.Range(0, Module.ClockList.Count).Select(I => (TClockFrame)Module.ClockList[I]).ToArray();
			Assert.Equal(new[] { "Berlin", "New York", "Tokyo" }, Frames.Select(F => F.DisplayName));
			Assert.Equal(new[] { "Europe/Berlin", "America/New_York", "Asia/Tokyo" }, Frames.Select(F => F.TimeZoneInfo.RegPath));
			Assert.IsType<TDSDigitalClock>(Frames[0].Clock);
			Assert.IsType<TDSAnalogClock>(Frames[2].Clock);
			Assert.All(Frames, F => Assert.Same(Display.ClockListDisplay, F.Parent));
			int H0 = Frames[0].Height, H1 = Frames[1].Height, Stack = H0 + H1 + Frames[2].Height;
			Assert.Equal(new[] { 0, H0, H0 + H1 }, Frames.Select(F => F.Top));
			Assert.Equal(new[] { 245 + 6, Stack + 6, Forms.Screen.Width - 251, Forms.Screen.Height - Stack - 6 - TaskBar }, new[] { Display.Width, Display.Height, Display.Left, Display.Top });

			// Taller than the screen above the taskbar: the height is capped and 17 pixels of scroll bar are added.
			Frames[1].Height = Forms.Screen.Height;
			Module.ArrangeClocks();
			Assert.Equal(new[] { 245 + 23, Forms.Screen.Height - TaskBar, Forms.Screen.Width - 268, 0 }, new[] { Display.Width, Display.Height, Display.Left, Display.Top });
		}

		[Fact]
		public void ASecondStartEndsAtOnceAndCallsTheFirstForward()
		{
			string Restore = Path.Combine(Path.GetTempPath(), "MultiZoneClockDotNet." + Environment.UserName + ".restore");
			File.Delete(Restore);
			using (Process Second = Process.Start(new ProcessStartInfo("mono", "\"" + Forms.Application.ExeName + "\"") { UseShellExecute = false }))
			{
				bool Ended = Second.WaitForExit(60000);
				if (!Ended) Second.Kill();
				Assert.True(Ended);
				Assert.Equal(0, Second.ExitCode);
			}
			Assert.True(File.Exists(Restore));
			Assert.Equal(1, Module.ApplicationInstance.GetInstanceCount());
		}

		[Fact]
		public void APatternedSearchAlsoLooksInSubfoldersWhoseNamesDoNotMatchIt()
		{
			string Root = Path.Combine(Path.GetTempPath(), "FolderSearch");
			Directory.CreateDirectory(Path.Combine(Root, "Sub", "Deep"));
			try
			{
				foreach (string F in new[] { "a.txt", "Sub/b.txt", "Sub/c.log" }) File.WriteAllText(Path.Combine(Root, F), "");
				Borland.Vcl.TStringList Files = new Borland.Vcl.TStringList(), Folders = new Borland.Vcl.TStringList();
				// Given as a UNC path (the system reads "//tmp" as "/tmp"), which the folder manager takes as a full path.
				string Unc = "\\" + Root.Replace('/', '\\');
				Module.FolderManager.GetFileList(Unc, "*.txt", true, false, 0, Files);
				Module.FolderManager.GetFolderList(Unc, "D*", true, false, 0, Folders);
				Assert.Equal(new[] { "a.txt", "b.txt" }, Files.Cast<string>().OrderBy(N => N));
				Assert.Equal(new[] { "Deep" }, Folders.Cast<string>());
			}
			finally { Directory.Delete(Root, true); }
		}
	}
}
