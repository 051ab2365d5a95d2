/*
 * Tests the Register and About dialogs and the LocalSettings store that registration is saved in.
 * Init runs first so the settings file is created under the temporary config folder from TestEnv.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Common;
using Common.Forms;
using Xunit;
using static FileCompare.Tests.TestEnv;

namespace FileCompare.Tests
{
	/// <summary>
	/// The Register and About dialogs, and the local settings that registration rests on.
	/// </summary>
	public class RegistrationTests
	{
		public RegistrationTests()
		{
			// Makes sure TestEnv has redirected the settings folders before any form or setting is
			// used.
			Init();
		}

		[Fact]
		public void RegisterRefusesAnEmptyNameOrKey()
		{
			using (Register fm = new Register())
			{
				Get<TextBox>(fm, "txtKey").Text = "ABCD-1234";
				// The name is checked before the key, and a key of only a space counts as missing;
				// null means both are present.
				Assert.Equal("name", fm.MissingField());
				Get<TextBox>(fm, "txtName").Text = "Jane Doe";
				Get<TextBox>(fm, "txtKey").Text = " ";
				Assert.Equal("registration key", fm.MissingField());
				Get<TextBox>(fm, "txtKey").Text = "ABCD-1234";
				Assert.Null(fm.MissingField());
			}
		}

		[Fact]
		public void RegisterSavesNameAndKeyButNoKeyIsAccepted()
		{
			using (Register fm = new Register())
			{
				Get<TextBox>(fm, "txtName").Text = "Jane Doe";
				Get<TextBox>(fm, "txtKey").Text = "ABCD-1234";
				// SaveRegistration writes both values even though it returns false, and IsValid as
				// shown accepts no key.
				Assert.False(fm.SaveRegistration());
			}
			// The cache is cleared so the values are read back from the file, which proves that
			// they were saved.
			LocalSettings.SettingCacheClear();
			Assert.Equal("Jane Doe", LocalSettings.GetSetting("UserName", LocalSettingsSections.Registration));
			Assert.Equal("ABCD-1234", LocalSettings.GetSetting("RegistrationKey", LocalSettingsSections.Registration));
			Assert.False(Registration.IsRegistered());
		}

		[Fact]
		public void AboutShowsTitleAndVersion()
		{
			using (About fm = new About())
			{
				Assert.Equal("File Compare", Get<Label>(fm, "lblTitle").Text);
				Assert.Equal("Version " + typeof(FC).Assembly.GetName().Version, Get<Label>(fm, "lblVersion").Text);
				Assert.Equal(DialogResult.OK, Get<Button>(fm, "btnOK").DialogResult);
			}
		}

		[Fact]
		public void LocalSettingIsSavedReadOverwrittenAndDeleted()
		{
			Assert.Null(LocalSettings.GetSetting("Colour", LocalSettingsSections.Settings));
			LocalSettings.SaveSetting("Colour", "red", LocalSettingsSections.Settings);
			LocalSettings.SettingCacheClear();
			Assert.Equal("red", LocalSettings.GetSetting("Colour", LocalSettingsSections.Settings));
			LocalSettings.SaveSetting("Colour", "blue", LocalSettingsSections.Settings);
			// "blue" is read without clearing the cache, so SaveSetting keeps the cache current;
			// the same key in another section stays null.
			Assert.Equal("blue", LocalSettings.GetSetting("Colour", LocalSettingsSections.Settings));
			Assert.Null(LocalSettings.GetSetting("Colour", LocalSettingsSections.Registration));
			LocalSettings.DeleteSetting("Colour", LocalSettingsSections.Settings);
			LocalSettings.SettingCacheClear();
			Assert.Null(LocalSettings.GetSetting("Colour", LocalSettingsSections.Settings));

			string other = Path.Combine(NewFolder(), "Other.xml");
			// The overload with a path works on its own file, so later writes to the default file
			// leave "green" in place.
			LocalSettings.SaveSetting(other, "Colour", "green", LocalSettingsSections.Settings);
			LocalSettings.SaveSetting("Colour", "red", LocalSettingsSections.Settings);
			Assert.Equal("green", LocalSettings.GetSetting(other, "Colour", LocalSettingsSections.Settings));
			File.WriteAllText(other, File.ReadAllText(other).Replace("green", "white"));
			// The file is edited outside LocalSettings and its write time is moved a minute
			// forward, and the new value is expected on the next read.
			File.SetLastWriteTime(other, DateTime.Now.AddMinutes(1));
			Assert.Equal("white", LocalSettings.GetSetting(other, "Colour", LocalSettingsSections.Settings));
		}
	}
}
