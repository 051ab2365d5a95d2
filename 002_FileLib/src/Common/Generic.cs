/*
 * Gathers stateless string checks and a tab-separated file logger. The string helpers test or
 * clean text: numeric and date tests, slash trimming, newline flattening, and detection of markup
 * or special characters. The LogAppend overloads all end in the seven-argument form. The overloads
 * without a function name take it from the calling method through the stack trace, and those
 * without CaptureInfoLogs pass true. The final form picks a file per category and a three-letter
 * prefix per type, then appends one line per entry, flattening newlines in the text with
 * StripCarriageReturn.
 */
using System;
using System.Security;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;


namespace Common
{
	internal class Generic
	{
		#region StringConversions

		internal static Boolean IsNumeric(String Words)
		{
			// Only digits, '.' and ',' are accepted, and the result is true when at least one
			// digit appears; so 12,5 and 1.2.3 give true, while an empty string, a lone dot and -3
			// give false.
			char[] Chars = Words.ToCharArray();
			Boolean Digit = false;

			foreach (char AChar in Chars)
			{
				if (AChar < '0' || AChar > '9')
				{
					if (AChar.ToString() != "." & AChar.ToString() != ",")
					  return false;
				}
				else
					Digit = true;
			}

			return Digit;
		}

		internal static Boolean IsDate(String Value)
		{
			try
			{
				// DateTime.Parse follows the current culture; any exception it raises, including
				// one for null, becomes false.
				DateTime.Parse(Value);
				return true;
			}
			catch
			{
				return false;
			}
		}

		#endregion

		#region CharacterReplacements

		internal static string StripSlashes(string Text)
		{
			// Strip leading 
			
			// For the case of a '\'
			if (Text == "\\" || Text == "/")
				return "";

			// For the case of multiple '\', mixed with '/'. 
			while (Text.StartsWith("\\") || Text.StartsWith("/")) 
			{
				// Each pass removes one character, so a mixed run such as /\/a/b\ ends as a/b;
				// slashes inside the text stay.
				Text = Text.Substring(1);				
			}

			// Strip trailing

			// For the case of multiple '\', mixed with '/'. 
			while (Text.EndsWith("\\") || Text.EndsWith("/"))
			{
				Text = Text.Substring(0,Text.Length-1);
			}

			return Text;
		}

		internal static String StripCarriageReturn(String Text)
		{
			// Environment.NewLine is replaced first, then \r\n and any lone \n, each by one space,
			// so a\r\nb becomes a b; a lone \r is left as it is.
			Text = Text.Replace(System.Environment.NewLine," ");
			Text = Text.Replace("\r\n"," ");	
			Text = Text.Replace("\n"," ");			
			return Text;
		}

		internal static Boolean DetectIllegalCharacters(String Text)
		{
			Boolean Result = false;


			// Raw angle brackets and their entity forms are flagged; only the all-lower and
			// all-upper entity spellings are checked, so &Gt; alone returns false.
			if (Text.IndexOf(">") >= 0)
				Result = true;

			if (Text.IndexOf("<") >= 0)
				Result = true;

			if (Text.IndexOf("&gt;") >= 0)
				Result = true;

			if (Text.IndexOf("&lt;") >= 0)
				Result = true;

			if (Text.IndexOf("&GT;") >= 0)
				Result = true;

			if (Text.IndexOf("&LT;") >= 0)
				Result = true;			

			return Result;
		}

		internal static Boolean DetectSpecialCharacters(String Text)
		{
			Boolean Result = false;


			// Returns true when any one of the listed characters appears, so my file.txt is
			// flagged for its space, while my_file.txt is not.
			if (Text.IndexOf(" ") >= 0)
				Result = true;
			if (Text.IndexOf("'") >= 0)
				Result = true;
			if (Text.IndexOf("&") >= 0)
				Result = true;
			if (Text.IndexOf("?") >= 0)
				Result = true;
			if (Text.IndexOf(")") >= 0)
				Result = true;
			if (Text.IndexOf("(") >= 0)
				Result = true;
			if (Text.IndexOf("[") >= 0)
				Result = true;
			if (Text.IndexOf("]") >= 0)
				Result = true;
			if (Text.IndexOf("#") >= 0)
				Result = true;
			if (Text.IndexOf("*") >= 0)
				Result = true;
			if (Text.IndexOf("%") >= 0)
				Result = true;
			if (Text.IndexOf("=") >= 0)
				Result = true;
			if (Text.IndexOf("+") >= 0)
				Result = true;
			if (Text.IndexOf("<") >= 0)
				Result = true;
			if (Text.IndexOf(">") >= 0)
				Result = true;
			if (Text.IndexOf("-") >= 0)
				Result = true;			

			return Result;
		}
		#endregion

		#region Events

		#region Application Level
		internal static void LogAppend(LogCategories LogCat, LogTypes LogType, String LogText, String LogUser, String LogPath)
		{	
			StackTrace Stack = new StackTrace();
			// Frame 0 is this overload, so frame 1 is its caller; the name joins the type name and
			// the method name, as in Loader.Run.
			StackFrame Frame = Stack.GetFrame(1);
			String LogFunction = Frame.GetMethod().DeclaringType.Name;
			LogFunction = LogFunction + "." + Frame.GetMethod().Name;

			// The call goes straight to the seven-argument form rather than through another
			// overload, which keeps frame 1 pointing at the caller.
			LogAppend(LogCat, LogType, LogFunction, LogText, LogUser, LogPath, true);
		}


		internal static void LogAppend(LogCategories LogCat, LogTypes LogType, String LogText, String LogUser, String LogPath, Boolean CaptureInfoLogs)
		{	
			StackTrace Stack = new StackTrace();
			StackFrame Frame = Stack.GetFrame(1);
			String LogFunction = Frame.GetMethod().DeclaringType.Name;
			LogFunction = LogFunction + "." + Frame.GetMethod().Name;

			LogAppend(LogCat, LogType, LogFunction, LogText, LogUser, LogPath, CaptureInfoLogs);
		}


		internal static void LogAppend(LogCategories LogCat, LogTypes LogType, String LogFunction, String LogText, String LogUser, String LogPath)
		{	
			LogAppend(LogCat, LogType, LogFunction, LogText, LogUser, LogPath, true);
		}



		internal static void LogAppend(LogCategories LogCat, LogTypes LogType, String LogFunction, String LogText, String LogUser, String LogPath, Boolean CaptureInfoLogs)
		{	
			// Return on missing param
			if (LogPath == null || LogPath == "")
				return;

			// With CaptureInfoLogs false, only Information entries are dropped; Warning and Error
			// entries are still written.
			if ((CaptureInfoLogs == false) && (LogType == LogTypes.Information))
				return;

			// Append to file
			StreamWriter Writer = null;
			String FileName = "";
			String Pre = "";


			// Get file name
			switch (LogCat)
			{
				// Each category writes to its own file inside LogPath.
				case LogCategories.Application:
					FileName = "AppEvent.log";
					break;
				case LogCategories.Security:
					FileName = "SecEvent.log";
					break;
				case LogCategories.System:
					FileName = "SysEvent.log";
					break;
				case LogCategories.Database:
					FileName = "DBEvent.log";
					break;
			}

			// Get prefix
			switch (LogType)
			{
				case LogTypes.Information:
					Pre = "INF";
					break;
				case LogTypes.Warning:
					Pre = "WRN";
					break;
				case LogTypes.Error:
					Pre = "ERR";
					break;
			}

			// A null user is logged as SYSTEM; an empty string is written as given.
			if (LogUser == null)
			{
				LogUser = "SYSTEM";
			}

			// Do the write
			try
			{
				// The separator is added only when it is missing, so C:\logs and C:\logs\ both
				// lead to C:\logs\AppEvent.log.
				if (!LogPath.EndsWith("\\"))
				LogPath = LogPath + "\\";					
				// File.AppendText creates the file when it is absent and appends otherwise; each
				// line holds local time, prefix, user, function and text, separated by tabs.
				Writer = File.AppendText(LogPath + FileName);
				Writer.AutoFlush = true;
				Writer.Write(
				DateTime.Now.ToString() + "\t" +
				Pre + "\t" +
				LogUser + "\t" +
				LogFunction + "\t" +
				StripCarriageReturn(LogText) +
				Environment.NewLine);                
				Writer.Close();
            } 
            catch (Exception) 
            {
            }
            finally
            {
				// This closes the writer when AppendText or Write failed before the Close in the
				// try; I/O errors are swallowed, so a logging call does not pass them on to its
				// caller.
				try { if (Writer != null) Writer.Close(); } catch (Exception) {}
            }
		}
		#endregion

		#endregion
	}
}
