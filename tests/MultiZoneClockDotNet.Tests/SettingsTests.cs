/*
 * Runs the settings window inside the program that ProgramFixture starts, then checks what Save
 * leaves in the database file, on the display window and in the current user's Run key, and how
 * the alpha field treats out-of-range values.
 */
using System.Data;
using Borland.Vcl;
using Borland.Vcl.Units;
using Microsoft.Win32;
using Xunit;

namespace MultiZoneClockDotNet.Tests
{
	/// <summary>The settings window (the test host's HOME is its own: see ProgramFixture).</summary>
	public class SettingsTests : ProgramFixture
	{
		static object RunValue()
		{
			// Null when either the Run key or its Multi_Zone_Clock value is missing, so a removed
			// value and an absent key read the same.
			using (RegistryKey Run = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
				return Run == null ? null : Run.GetValue("Multi_Zone_Clock");
		}

		[Fact]
		public void SavePostsAppliesAndWritesTheRunValueAndUntickedSaveRemovesIt()
		{
			Module.Settings1.Click();
			Assert.True(Settings.Visible);
			Module.Config.Edit();
			Settings.DBEdit1.Text = "128";
			NativeClick(Settings.DBCheckBox1);
			NativeClick(Settings.DBCheckBox3);
			Settings.Save.Click();
			Assert.False(Settings.Visible);
			// Read back from the file rather than the dataset, so these values must have reached
			// disk.
			DataRow Config = Table("Config").Rows[0];
			Assert.Equal(new object[] { 128, true, true }, new[] { Config["AlphaValue"], Config["dbBackGroundTransparent"], Config["ShowOnStartup"] });
			Assert.Equal(128, Display.AlphaBlendValue);
			Assert.True(Display.TransparentColor);
			Assert.Equal("\"" + Forms.Application.ExeName + "\"", RunValue());

			Module.Settings1.Click();
			NativeClick(Settings.DBCheckBox3);
			Settings.Save.Click();
			Assert.Equal(false, Table("Config").Rows[0]["ShowOnStartup"]);
			Assert.Null(RunValue());
		}

		[Fact]
		public void AnAlphaOutside0To255BecomesOpaque()
		{
			Module.Config.Edit();
			foreach (int Alpha in new[] { 300, -1 })
			{
				Module.ConfigAlphaValue.Value = Alpha;
				Assert.Equal(255, Module.ConfigAlphaValue.Value);
			}
		}
	}
}
