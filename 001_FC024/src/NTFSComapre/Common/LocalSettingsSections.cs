namespace Common
{
	/// <summary>
	/// The sections of the local settings file, as CreateNewXMLDoc writes them.
	/// </summary>
	internal enum LocalSettingsSections
	{
		Registration,
		Settings,
	}
}
