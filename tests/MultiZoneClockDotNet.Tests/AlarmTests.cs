/*
 * Drives the alarm list form, the alarm editor and the module's alarm timer, then checks the rows
 * in the Alarms table, the messages shown and the message forms opened. The first two tests click
 * buttons and native controls as a user would, answering each message box in turn with replies
 * queued beforehand through OnModal. The third writes alarms straight into the module's
 * AlarmSystem dataset, sets the module's private OldTime field by reflection so that a minute
 * seems to have passed or not, and calls AlarmTimerTimer by hand.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AlarmConfig;
using Borland.Delphi;
using Borland.Vcl.Units;
using messageDisplay;
using Xunit;

namespace MultiZoneClockDotNet.Tests
{
	/// <summary>The alarms list, the alarm editor and the firing of alarms.</summary>
	public class AlarmTests : ProgramFixture
	{
		static DataRow[] Stored() { return Table("Alarms").Rows.Cast<DataRow>().ToArray(); }

		/// <summary>The editor the click opened.</summary>
		static TAlarmConfigForm Editor(Action Click)
		{
			// The click must come first: the editor is then found as the one visible
			// TAlarmConfigForm, and Single fails if none or two are shown.
			Click();
			return OpenForms<TAlarmConfigForm>().Single(F => F.Visible);
		}

		[Fact]
		public void TheListAddsAndEditsAlarmsAndSwitchesCheckingOffAndOn()
		{
			Module.Alarms1.Click();
			// With no alarm in the list, the edit button starts disabled.
			Assert.False(AlarmsForm.SpeedButton2.Enabled);
			TAlarmConfigForm New = Editor(AlarmsForm.SpeedButton1.Click);
			New.DBMemo1.Text = "Stand-up";
			New.Save.Click();
			Assert.False(New.Visible);
			DataRow Row = Stored().Single();
			// Only the description was typed, yet the row holds repeat mode 0 and Sunday ticked.
			Assert.Equal(new object[] { "Stand-up", 0, true }, new[] { Row["dbName"], Row["dbRepeatMode"], Row["dbSunday"] });
			// One title row plus the one alarm.
			Assert.Equal(2, AlarmsForm.DBGrid1.RowCount);
			Assert.True(AlarmsForm.SpeedButton2.Enabled);

			TAlarmConfigForm Edit = Editor(AlarmsForm.SpeedButton2.Click);
			Assert.Equal("Stand-up", Edit.DBMemo1.Text);
			// The editor's dataset goes into edit state before the text changes; Save then updates
			// the one row instead of adding another, as Single below checks.
			Edit.Alarms.Edit();
			Edit.DBMemo1.Text = "Stand-up, room 2";
			Edit.Save.Click();
			Row = Stored().Single();
			Assert.Equal("Stand-up, room 2", Row["dbName"]);
			Assert.Equal("Stand-up, room 2", Module.Alarms.FieldByName("dbName").AsString);

			// Each native click toggles the check box and the alarm timer follows it: off after
			// the first, on again after the second.
			NativeClick(AlarmsForm.CheckBox1);
			Assert.False(Module.AlarmTimer.Enabled);
			NativeClick(AlarmsForm.CheckBox1);
			Assert.True(Module.AlarmTimer.Enabled);
			Assert.Empty(Messages);
		}

		[Fact]
		public void TheEditorChecksDescriptionDatesAndWeekdaysAndDeletesAfterConfirmation()
		{
			Module.Alarms.Append();
			Module.Alarms.FieldByName("dbName").AsString = "Nap";
			Module.Alarms.Post();
			TAlarmConfigForm New = Editor(AlarmsForm.SpeedButton1.Click);
			// One OK reply for each refusal below, in order: no description, start after end, no
			// weekday.
			OnModal(Reply(DialogResult.OK), Reply(DialogResult.OK), Reply(DialogResult.OK));
			New.Save.Click();
			New.DBMemo1.Text = "Gym";
			NativeClick(New.DBRadioGroup1.get_Buttons(1));
			DateTimePicker Start = (DateTimePicker)New.dbDateTimePicker1.NativeControl;
			Start.Value = Start.Value.AddDays(1);
			New.Save.Click();
			Start.Value = Start.Value.AddDays(-1);
			// A new alarm has every weekday ticked, so one click on each of the seven leaves none
			// for the third Save.
			foreach (var Day in new[] { New.DBCheckBox1, New.DBCheckBox2, New.DBCheckBox3, New.DBCheckBox4, New.DBCheckBox5, New.DBCheckBox6, New.DBCheckBox7 }) NativeClick(Day);
			New.Save.Click();
			Assert.Equal(new[] { "Please enter a description.", "Start date is lager than end date.", "You must sellect at lest one day of week." }, Messages);
			Assert.True(New.Visible);
			// No refused Save wrote a row; only the Nap alarm is stored.
			Assert.Single(Stored());

			NativeClick(New.DBCheckBox3);
			New.Save.Click();
			Assert.False(New.Visible);
			DataRow Row = Stored().Last();
			Assert.Equal(new object[] { "Gym", 1, true, false }, new[] { Row["dbName"], Row["dbRepeatMode"], Row["dbWednesday"], Row["dbMonday"] });

			// The list stays on the first alarm.
			TAlarmConfigForm Edit = Editor(AlarmsForm.SpeedButton2.Click);
			Assert.Equal("Nap", Edit.DBMemo1.Text);
			OnModal(Reply(DialogResult.Yes));
			Edit.SpeedButtonEx2.Click();
			Assert.Equal("Are you sure you want to delete this alarm ?", Messages.Last());
			Assert.False(Edit.Visible);
			Assert.Equal(new object[] { "Gym" }, Stored().Select(R => R["dbName"]));
			Assert.Equal(1, Module.Alarms.RecordCount);

			// The last row of the list goes too, without an error.
			Edit = Editor(AlarmsForm.SpeedButton2.Click);
			OnModal(Reply(DialogResult.Yes));
			Edit.SpeedButtonEx2.Click();
			Assert.False(Edit.Visible);
			Assert.Empty(Stored());
		}

		[Fact]
		public void AlarmsFireOnTheirDaysInTheirMinuteOnceAMinute()
		{
			// Far enough from the end of the minute for the whole test.
			if (DateTime.Now.Second > 50) Thread.Sleep((61 - DateTime.Now.Second) * 1000);
			// TDateTime values count whole days, the time being the fraction of a day, so 1.0 /
			// 1440 below is one minute.
			double Today = SysUtils.Date(), Now = SysUtils.Time();
			int Day = DateUtils.DayOfTheWeek(Today);
			// Name, repeat mode, start, end, time, weekdays ticked (ISO 1 = Monday .. 7 = Sunday).
			var Alarms = new[] {
				new { Name = "fires: once today", Mode = 0, Start = Today, End = Today, At = Now, Days = new int[0] },
				new { Name = "quiet: once yesterday", Mode = 0, Start = Today - 1, End = Today - 1, At = Now, Days = new int[0] },
				new { Name = "quiet: once today, next minute", Mode = 0, Start = Today, End = Today, At = Now + 1.0 / 1440, Days = new int[0] },
				new { Name = "fires: daily, ends today", Mode = 1, Start = Today - 3, End = Today, At = Now, Days = new[] { Day } },
				new { Name = "quiet: daily, ended yesterday", Mode = 1, Start = Today - 3, End = Today - 1, At = Now, Days = new[] { Day } },
				new { Name = "quiet: daily, not today's weekday", Mode = 1, Start = Today - 3, End = Today + 3, At = Now, Days = Enumerable.Range(1, 7).Where(D => D != Day).ToArray() },
				new { Name = "fires: weekly since last week", Mode = 2, Start = Today - 7, End = Today - 7, At = Now, Days = new[] { Day } },
				new { Name = "quiet: weekly from tomorrow", Mode = 2, Start = Today + 1, End = Today + 1, At = Now, Days = new[] { Day } },
			};
			foreach (var A in Alarms)
			{
				Module.AlarmSystem.Append();
				Module.AlarmSystemdbName.Value = A.Name;
				Module.AlarmSystemdbRepeatMode.Value = A.Mode;
				Module.AlarmSystemdbStartDate.Value = A.Start;
				Module.AlarmSystemdbEndDate.Value = A.End;
				Module.AlarmSystemdbTime.Value = A.At;
				var Days = new[] { Module.AlarmSystemdbMonday, Module.AlarmSystemdbTuesday, Module.AlarmSystemdbWednesday, Module.AlarmSystemdbThursday, Module.AlarmSystemdbFriday, Module.AlarmSystemdbSataday, Module.AlarmSystemdbSunday };
				// Days starts with Monday, so ISO day D sets Days[D - 1].
				for (int D = 1; D <= 7; D++) Days[D - 1].Value = A.Days.Contains(D);
				Module.AlarmSystem.Post();
			}

			// The module has scanned this minute already: nothing fires until a new minute.
			var OldTime = typeof(ConfigModule_Pas.TConfigModule).GetField("OldTime", BindingFlags.NonPublic | BindingFlags.Instance);
			ushort H = 0, M = 0, S = 0, MS = 0;
			SysUtils.DecodeTime(SysUtils.Time(), ref H, ref M, ref S, ref MS);
			// Seconds and milliseconds are dropped, so OldTime is this minute's start, e.g.
			// 14:37:00 for 14:37:12.
			OldTime.SetValue(Module, SysUtils.EncodeTime(H, M, 0, 0));
			Module.AlarmTimerTimer(null);
			Assert.Empty(OpenForms<TMassageDisplay>());
			// A minute later, as far as the module knows.
			OldTime.SetValue(Module, (TDateTime)(Now - 1.0 / 1440));
			Module.AlarmTimerTimer(null);
			var Shown = OpenForms<TMassageDisplay>();
			// The message texts are put in the order of Alarms and must equal the names starting
			// with "fires".
			Assert.Equal(Alarms.Where(A => A.Name.StartsWith("fires")).Select(A => A.Name), Shown.Select(F => F.Memo1.Text).OrderBy(N => Array.FindIndex(Alarms, A => A.Name == N)));
			Assert.All(Shown, F => Assert.True(F.Visible));
			// After the scan every stored row, quiet ones included, holds today in dbLastRun.
			Assert.All(Stored(), R => Assert.Equal(SysUtils.ToDateTime(Today), R["dbLastRun"]));
			// A second scan within the same minute opens no new message form.
			Module.AlarmTimerTimer(null);
			Assert.Equal(Shown.Count, OpenForms<TMassageDisplay>().Count);
		}
	}
}
