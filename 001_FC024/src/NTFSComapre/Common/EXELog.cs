using System;

namespace Common
{
	/// <summary>
	/// EXELog appends the program's own log lines to AppEvent.log, in the folder of the local settings file.
	/// </summary>
	internal class EXELog
	{
		internal static void LogAppend(LogTypes LogType, string LogFunction, string LogText)
		{
			string LogPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\MDR_Applications";
			Generic.LogAppend(LogCategories.Application, LogType, LogFunction, LogText, Environment.UserName, LogPath);
		}
	}
}
