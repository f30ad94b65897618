/*
 * Edits clocks through the module's menu items, the buttons on each clock frame and the
 * TClockOptions dialog, whose actions run in handlers queued with OnModal before the click that
 * opens it. Each test compares the module's ClockList, the frames' places on the display and the
 * Clocks table ordered by Position.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Borland.Vcl;
using Form;
using Frame;
using NorteNix.Vcl;
using Xunit;

namespace MultiZoneClockDotNet.Tests
{
	/// <summary>Add, edit, remove and move clocks, through the tray menu, the frames and the options dialog.</summary>
	public class ClockEditTests : ProgramFixture
	{
		/// <summary>
		/// ClockList holds the frames in display order, as the move test checks against Top.
		/// </summary>
		TClockFrame Clock(int Index) { return (TClockFrame)Module.ClockList[Index]; }
		string[] Names() { return Enumerable.Range(0, Module.ClockList.Count).Select(I => Clock(I).DisplayName).ToArray(); }

		/// <summary>The stored clocks by Position: name and position.</summary>
		static string[] Stored()
		{
			return Table("Clocks").Rows.Cast<DataRow>().OrderBy(R => (int)R["Position"]).Select(R => R["DisplayName"] + "@" + R["Position"]).ToArray();
		}

		/// <summary>
		/// Selects the entry whose text is the name the library gives that zone path; IndexOf
		/// returns -1 for a missing name, which clears the selection.
		/// </summary>
		static void PickZone(TClockConfig Config, string RegPath)
		{
			((ComboBox)Config.ComboBoxTimeZone.NativeControl).SelectedIndex = Config.ComboBoxTimeZone.Items.IndexOf(Lib.Units.DateTime.GetTmeZoneName(RegPath));
		}

		[Fact]
		public void ANewClockIsSavedAsARowAndAnEditSavesThatRowAgain()
		{
			string Preselected = null;
			OnModal(On<TClockOptions>(O =>
			{
				// Read before any change, to check that a new clock starts on the machine's local
				// zone.
				Preselected = O.ClockConfig.TimeZone.RegPath;
				PickZone(O.ClockConfig, "Asia/Tokyo");
				O.ClockConfig.DisplayNAme.Text = "Tokyo";
				// Type 1 makes a digital clock, stored as dbClockMode 1; type 0 below gives an
				// analog one.
				O.ClockConfig.ClockType.ItemIndex = 1;
				O.ClockConfig.Save.Click();
			}));
			Module.AddNewClock1.Click();
			Assert.Equal(System.TimeZoneInfo.Local.Id, Preselected);
			Assert.Equal(1, Module.ClockList.Count);
			TClockFrame Tokyo = Clock(0);
			Assert.False(Tokyo.NewClock);
			Assert.IsType<TDSDigitalClock>(Tokyo.Clock);
			DataRow Row = Table("Clocks").Rows.Cast<DataRow>().Single();
			Assert.Equal(new object[] { Tokyo.ClockID, "Asia/Tokyo", "Tokyo", 0, 1 }, new[] { Row["ID"], Row["TimeZone"], Row["DisplayName"], Row["Position"], Row["dbClockMode"] });

			OnModal(On<TClockOptions>(O =>
			{
				O.ClockConfig.DisplayNAme.Text = "Tokyo office";
				O.ClockConfig.ClockType.ItemIndex = 0;
				O.ClockConfig.Save.Click();
			}));
			// The frame's SpeedButton1 opens the options dialog for this clock.
			Tokyo.SpeedButton1.Click();
			Assert.IsType<TDSAnalogClock>(Tokyo.Clock);
			Row = Table("Clocks").Rows.Cast<DataRow>().Single();
			Assert.Equal(new object[] { Tokyo.ClockID, "Tokyo office", 0 }, new[] { Row["ID"], Row["DisplayName"], Row["dbClockMode"] });
			Assert.Empty(Messages);
		}

		[Fact]
		public void ARefusedFormatIsWarnedOfAndACancelledNewClockLeavesNothing()
		{
			TModalResult AfterRefusal = TModalResult.mrOk;
			OnModal(On<TClockOptions>(O =>
			{
				// A lone quote in a format is refused with a message and the dialog stays open, as
				// the mrNone result shows.
				O.ClockConfig.DateFormat.Text = "dd 'mm";
				O.ClockConfig.Save.Click();
				O.ClockConfig.DateFormat.Text = "dd/mm";
				O.ClockConfig.TimeFormat.Text = "hh 'nn";
				O.ClockConfig.Save.Click();
				AfterRefusal = O.ModalResult;
				O.ClockConfig.Cancel.Click();
			}), Reply(DialogResult.OK), Reply(DialogResult.OK));
			Module.AddNewClock1.Click();
			Assert.Equal(new[] { "Error in Date format", "Error in Time format" }, Messages);
			Assert.Equal(TModalResult.mrNone, AfterRefusal);
			Assert.Equal(0, Module.ClockList.Count);
			Assert.Equal(0, Table("Clocks").Rows.Count);
		}

		[Fact]
		public void RemoveAfterConfirmationDropsTheClockAndRenumbersTheOthers()
		{
			AddClockRow("Europe/Paris", "A", 0, 0);
			AddClockRow("Europe/Rome", "B", 1, 1);
			AddClockRow("Europe/Oslo", "C", 2, 0);
			// Restart reloads the program, so the three rows become frames.
			Restart();
			// The dialog's SpeedButtonEx2 deletes, and Yes answers the confirmation.
			OnModal(On<TClockOptions>(O => O.ClockConfig.SpeedButtonEx2.Click()), Reply(DialogResult.Yes));
			Clock(1).SpeedButton1.Click();
			Assert.Equal(new[] { "Delete the Clock \"B\" ?" }, Messages);
			Assert.Equal(new[] { "A", "C" }, Names());
			// Positions close the gap: C moves from 2 to 1.
			Assert.Equal(new[] { "A@0", "C@1" }, Stored());
			Assert.Equal(Clock(0).Height, Clock(1).Top);
			// The display height is the stacked frame heights plus 6.
			Assert.Equal(Clock(0).Height + Clock(1).Height + 6, Display.Height);
		}

		[Fact]
		public void UpAndDownSwapNeighboursOnScreenAndInTheDatabaseButNotPastTheEnds()
		{
			AddClockRow("Europe/Paris", "A", 0, 1);
			AddClockRow("Europe/Rome", "B", 1, 0);
			AddClockRow("Europe/Oslo", "C", 2, 1);
			Restart();
			TClockFrame A = Clock(0), B = Clock(1), C = Clock(2);
			// Up swaps C with the frame above it, on screen and in the Position column.
			C.Upbtn.Click();
			Assert.Equal(new[] { "A", "C", "B" }, Names());
			Assert.Equal(new[] { "A@0", "C@1", "B@2" }, Stored());
			Assert.Equal(new[] { 0, A.Height, A.Height + C.Height }, new[] { A.Top, C.Top, B.Top });
			A.DownBtn.Click();
			Assert.Equal(new[] { "C@0", "A@1", "B@2" }, Stored());
			Assert.Equal(new[] { 0, C.Height }, new[] { C.Top, A.Top });

			// C is now first and B last, so these clicks change nothing.
			C.Upbtn.Click();
			B.DownBtn.Click();
			Assert.Equal(new[] { "C", "A", "B" }, Names());
			Assert.Equal(new[] { "C@0", "A@1", "B@2" }, Stored());
		}
	}
}
