namespace Common
{
	/// <summary>
	/// Registration reads the user's name and registration key from the Registration section of the local settings.
	/// </summary>
	internal class Registration
	{
		internal static bool IsRegistered()
		{
			string UserName = LocalSettings.GetSetting("UserName", LocalSettingsSections.Registration);
			string Key = LocalSettings.GetSetting("RegistrationKey", LocalSettingsSections.Registration);
			if (UserName == null || UserName == "" || Key == null || Key == "")
				return false;
			return RegistrationKey.IsValid(UserName, Key);
		}
	}
}
