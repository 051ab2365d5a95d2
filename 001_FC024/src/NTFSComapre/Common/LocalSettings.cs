using System;
using System.Collections;
using System.Reflection;
using System.Xml;
using System.IO;

namespace Common
{	
	/// <summary>
	/// LocalSettings manages the reading, writing, and deleting of local XML application settings. 
	/// In many situations, it is easier to have specific information about an application available to a user - rather than stored on a central server.
	/// For example, it is easier to configure users to record the first time run of an application locally on their machine - rather than have them
	/// update a central registry file.  This is easily accomplished with LocalSettings. 
	/// </summary>
	
	internal class LocalSettings
	{		
		/// <summary>
		/// One parsed settings document is cached at a time, with the file it came from and that
		/// file's last write time (UTC). Readers reuse it while both still match; every successful
		/// save, save-list or delete replaces it with the document just written.
		/// </summary>
		private static XmlDocument SettingXMLDoc;
		private static string SettingXMLFile;
		private static DateTime SettingXMLTime;

		#region LocalSettings File Operations
		/// <summary>
		/// Checks to see if a setting .xml file exists.
		/// </summary>
		/// <returns>A bool indicating the existance of the setting .xml file.</returns>
		/// <example>
		/// This example shows how to see if the setting file exists for a specific section: 
		/// <code>
		/// bool exists = LocalSettings.SettingFileExists();
		/// if(exists)
		/// {
		///		System.Collections.ArrayList values = LocalSettings.GetSettings("ApplicationName",LocalSettingsSections.Registration);
		///}             
		///</code>
		///</example>
		internal static bool SettingFileExists()
		{			
			// FindSettingFile creates the folder and a blank settings file when none exists, so
			// this returns false only when no path could be found, that is when the
			// ApplicationData folder itself is missing.
			return System.IO.File.Exists(FindSettingFile());
		}

		/// <summary>
		/// Forces the next GetSetting or GetSettings call to reload the file from disk. Writers
		/// never read the cache, so clearing it has no effect on them.
		/// </summary>
		internal static void SettingCacheClear()
		{
			SettingXMLDoc = null;
		}

		/// <summary>
		/// Call this only after the document has been saved to SettingFile. The write time is read
		/// from disk here, and it has to match what SettingCacheCheck will read later, or the cache
		/// is dropped on the next read.
		/// </summary>
		private static void SettingCacheSet(XmlDocument xmlDoc, string SettingFile)
		{
			SettingXMLDoc = xmlDoc;
			SettingXMLFile = SettingFile;
			SettingXMLTime = System.IO.File.GetLastWriteTimeUtc(SettingFile);
		}

		/// <summary>
		/// Drops the cached document when the caller asks for a different file, or when the file's
		/// write time has changed since it was cached. That covers edits by another process or
		/// instance. A file that no longer exists gets a placeholder time from GetLastWriteTimeUtc
		/// instead of an exception, so that case also drops the cache.
		/// </summary>
		private static void SettingCacheCheck(string SettingFile)
		{
			if(SettingXMLDoc != null && (SettingFile != SettingXMLFile || System.IO.File.GetLastWriteTimeUtc(SettingFile) != SettingXMLTime))
				SettingXMLDoc = null;
		}
		
		/// <summary>
		/// Returns a fixed string. No file is read or created here.
		/// </summary>
		internal static string SettingFileType()
		{			
			return FindSettingFileType();
		}
		
		/// <summary>
		/// Creates a new setting .xml file.
		/// </summary>
		private static void CreateNewXMLDoc()
		{
			// Passing null makes the overload below resolve the default path through
			// FindSettingFile.
			CreateNewXMLDoc(null);
		}

		/// <summary>
		/// Creates a new setting .xml file.
		/// </summary>
		/// <param name="SettingFile">A string that holds the setting .xml file name. This is optional and set to null be default. If
		/// set to null, the the program will attempt to find the proper settings file for the executing application.</param> 
		private static void CreateNewXMLDoc(string SettingFile)
		{
			// FindSettingFile calls CreateNewXMLDoc when the file is missing, and that call always
			// passes a path, so this pair of methods does not recurse.
			if (SettingFile == null) SettingFile = FindSettingFile();
			XmlDocument xmlDoc = new XmlDocument();			
			XmlDeclaration dec = xmlDoc.CreateXmlDeclaration("1.0","utf-8",null);			
			xmlDoc.AppendChild(dec);
			// The lookups address elements named Root and, below it, one element per section named
			// by Section.ToString(). A new file therefore gets only Registration and Settings. A
			// Section whose name has no element under Root makes every read return null or an
			// empty list, and makes every write fail and log an error.
			XmlElement node1 = xmlDoc.CreateElement("Root");
			XmlElement node2 = xmlDoc.CreateElement("Registration");
			XmlElement node3 = xmlDoc.CreateElement("Settings");
			xmlDoc.AppendChild(node1);
			node1.AppendChild(node2);
			node1.AppendChild(node3);			
			// Save overwrites any existing file at this path. Callers in this class call it only
			// after File.Exists has returned false.
			xmlDoc.Save(SettingFile);
		}		
		#endregion

		#region LocalSettings Helpers
		/// <summary>
		/// Finds the setting file destination and returns the path and file name.
		/// An example of the path and file name returned is: C:\Documents and Settings\User\Application Data\NORRORIO_Applications\FileCompare.xml
		/// </summary>
		/// <returns>A string that holds the setting .xml file path and file name.</returns>
		private static string FindSettingFile()
		{
			// Folder and file are joined with a literal backslash rather than Path.Combine, so the
			// path follows Windows separators.
			string basedir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\MDR_Applications";
			// The file is named after the executing assembly. An assembly at ...\FileCompare.exe
			// maps to FileCompare.xml inside basedir.
			string fi = Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location) + ".xml";

			string sf = null;
			if (System.IO.File.Exists(basedir + @"\"+ fi)) {
				sf = basedir + @"\" + fi;
			}
			else  {
				// If the ApplicationData folder does not exist, nothing is created and the method
				// returns null. Callers then pass null on as the settings file.
				if (System.IO.Directory.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData))) {
					// CreateDirectory does nothing when the folder already exists, so only the
					// file may need creating.
					System.IO.Directory.CreateDirectory(basedir);
					// This side effect means a plain lookup of the path also writes a blank
					// settings file to disk on first use.
					CreateNewXMLDoc(basedir + @"\" + fi);
					sf = basedir + @"\" + fi;
				}
			}
			return sf;
		}
		
		private static string FindSettingFileType()
		{
			return "StartKey";
		}
		
		/// <summary>
		/// The formatted string is used both as an element name in CreateElement and as an XPath
		/// step in SelectSingleNode, so it must be valid in both places. Null and empty pass
		/// through unchanged, and callers treat both as "level not given".
		/// </summary>
		private static string FormatXMLName(string Name)
		{
			if(Name==null || Name == "") return Name;
			// Spaces, punctuation and XPath operator characters such as / [ ] ( ) @ | = : are
			// removed, not replaced. "First Time Run" and "FirstTimeRun" therefore address the
			// same element. Characters not in this list, such as '.' or '-', are kept.
			string[] chars = {" ",",","!","@","#","$","%","^","&","*",")","(","?","/","\\","|","[","]","{","}","=","+","<",">",":",";"};
			foreach(string ch in chars)
				Name = Name.Replace(ch,"");
			// XML names cannot start with a digit, so a leading digit gets an underscore: "1st
			// Run!" becomes "1stRun" and then "_1stRun". A name made up only of stripped
			// characters is empty by this point, and Substring throws. Callers format names before
			// their try block, so that exception reaches the caller of the public method.
			if(char.IsNumber(Name.Substring(0,1),0))
				Name = "_" + Name;
			return Name;
		}

		private static string FormatXMLValue(string Value)
		{
			// InnerText escapes '<' and '&' itself, so the value is kept whole
			return Value;
		}
		#endregion
		
		#region GetSetting Functions
		/// <summary>
		/// Returns the value of the specified setting for the executing application and section.
		/// </summary>
		/// <param name="Name">A string for the setting name.</param>
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to get the setting from.</param> 
		/// <returns>A value where the value corresponds to the specified setting.</returns>
		/// <example>
		/// This example shows how to retrieve a setting value for a specific section: 
		/// <code>
		/// string value = LocalSettings.GetSetting("FirstTimeRun",LocalSettingsSections.Registration);
		/// if(value==null || value == "")
		///		//e.g. User has no value set for FirstTimeRun - run the first time run process
		///		//This means a database call here and all that that entails. 
		///	else
		///		//e.g. The user has a value of 'value' for the FirstTimeRun setting - Boo Hah on the database call.
		///</code>
		///</example>
		internal static string GetSetting(string Name, LocalSettingsSections Section)
		{
			return GetSetting(null,Name,Section,null,null,null);
		}
		/// <summary>
		/// Returns the value of the specified setting for the executing application, section, and level.
		/// </summary>
		/// <param name="Name">A string for the setting name.</param>
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to get the setting from.</param> 
		/// <param name="level1">A string to identify a sub-section or level in the configuration file where 'Name' can be found in that context.</param>
		/// <returns>A string where the value corresponds to the specified setting.</returns>
		/// <example>
		/// This example shows how to retrieve a setting value for a specific section and includes the optional level1 parameter: 
		/// <code>
		/// string value = LocalSettings.GetSetting("FirstTimeRun",LocalSettingsSections.Registration,"Username");
		/// return value;
		///</code>
		///</example>
		internal static string GetSetting(string Name, LocalSettingsSections Section, string level1)
		{
			return GetSetting(null,Name,Section,level1,null,null);
		}
		/// <summary>
		/// Returns the value of the specified setting for the executing application and specified level2 information
		/// </summary>
		/// <param name="Name">A string for the setting name.</param>
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to get the setting from.</param> 
		/// <param name="level1">A string to identify a sub-section or level in the configuration file where 'Name' can be found in that context.</param>
		/// <param name="level2">A string to identify a sub-section in the configuration file where 'Name' can be found in that context.</param>
		/// <returns>A value where the value corresponds to the specified setting.</returns>
		/// <example>
		/// This example shows how to retrieve a setting value for a specific section and includes the optional level1 and level2 parameters: 
		/// <code>
		/// string value = LocalSettings.GetSetting("FirstTimeRun",LocalSettingsSections.Registration,"Username","");
		/// return value;
		///</code>
		///</example>
		internal static string GetSetting(string Name, LocalSettingsSections Section, string level1, string level2)
		{
			return GetSetting(null,Name,Section,level1,level2,null);
		}
		
		/// <summary>
		/// Returns the value of the specified setting for the executing application and section.
		/// </summary>
		/// <param name="SettingFile">A string that holds the setting .xml file name and destination path. This is optional and set to null by default. If
		/// set to null, the the program will attempt to find the proper settings file for the executing application.</param> 
		/// <param name="Name">A string for the setting name.</param>
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to get the setting from.</param> 
		/// <returns>A value where the value corresponds to the specified setting.</returns>
		internal static string GetSetting(string SettingFile, string Name, LocalSettingsSections Section)
		{
			return GetSetting(SettingFile,Name,Section,null,null,null);
		}
		/// <summary>
		/// Returns the value of the specified setting for the executing application and section.
		/// </summary>
		/// <param name="SettingFile">A string that holds the setting .xml file name and destination path. This is optional and set to null by default. If
		/// set to null, the the program will attempt to find the proper settings file for the executing application.</param> 
		/// <param name="Name">A string for the setting name.</param>
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to get the setting from.</param> 
		/// <param name="level1">A string to identify a sub-section or level in the configuration file where 'Name' can be found in that context.</param>
		/// <returns>A value where the value corresponds to the specified setting.</returns>
		internal static string GetSetting(string SettingFile, string Name, LocalSettingsSections Section, string level1)
		{
			return GetSetting(SettingFile,Name,Section,level1,null,null);
		}
		/// <summary>
		/// Returns the value of the specified setting for the executing application and section.
		/// </summary>
		/// <param name="SettingFile">A string that holds the setting .xml file name and destination path. This is optional and set to null by default. If
		/// set to null, the the program will attempt to find the proper settings file for the executing application.</param> 
		/// <param name="Name">A string for the setting name.</param>
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to get the setting from.</param> 
		/// <param name="level1">A string to identify a sub-section or level in the configuration file where 'Name' can be found in that context.</param>
		/// <param name="level2">A string to identify a sub-section in the configuration file where 'Name' can be found in that context.</param>
		/// <returns>A value where the value corresponds to the specified setting.</returns>
		internal static string GetSetting(string SettingFile, string Name, LocalSettingsSections Section, string level1, string level2)
		{
			return GetSetting(SettingFile,Name,Section,level1,level2,null);
		}

		/// <summary>
		/// Reads Root/Section[/level1[/level2[/level3]]]/Name. A level is used only when every
		/// level above it is also given, so level2 is ignored when level1 is null or empty. For
		/// example, ("FirstTimeRun", Registration, "Username") reads
		/// Root/Registration/Username/FirstTimeRun.
		/// </summary>
		internal static string GetSetting(string SettingFile, string Name, LocalSettingsSections Section, string level1, string level2, string level3)
		{
			string retval = null;
			// Path resolution and name formatting run outside the try, so exceptions from them
			// reach the caller.
			if (SettingFile == null) SettingFile = FindSettingFile();
			Name = FormatXMLName(Name);
			level1 = FormatXMLName(level1);
			level2 = FormatXMLName(level2);
			level3 = FormatXMLName(level3);
			// Any missing element on the path makes a later call on a null node throw. The empty
			// catch turns that, and any load or parse error, into a null return. Null therefore
			// means "not found or unreadable", not "stored empty". A stored empty element returns
			// "".
			try
			{
				// The check must run before the null test below, so that a stale or foreign cached
				// document is discarded first.
				SettingCacheCheck(SettingFile);
				// A non-null cache here means it matched the current file and write time, so the
				// file is not parsed again.
				if(SettingXMLDoc != null || System.IO.File.Exists(SettingFile))
				{
					XmlDocument xmlDoc = new XmlDocument();
					if (SettingXMLDoc == null)
					{
						xmlDoc.Load(SettingFile);
						SettingCacheSet(xmlDoc, SettingFile);
					}
					else
					{
						// The cached document is shared rather than copied. Changing nodes
						// obtained from it would also change what later reads see, without the
						// file being updated.
						xmlDoc = SettingXMLDoc;
					}
					XmlNode root = xmlDoc.SelectSingleNode("Root");
					XmlNode section = root.SelectSingleNode(Section.ToString());
					XmlNode node = null;
					XmlNode node1 = null;
					XmlNode node2 = null;
					XmlNode node3 = null;
					if(level1 != null && level1 != "")
					{
						node1 = section.SelectSingleNode(level1);
						if(level2 != null && level2 != "")
						{
							node2 = node1.SelectSingleNode(level2);
							if(level3 != null && level3 != "")
							{
								node3 = node2.SelectSingleNode(level3);
								node = node3.SelectSingleNode(Name);
							}
							else
							{
								node = node2.SelectSingleNode(Name);
							}
						}
						else
						{
							node = node1.SelectSingleNode(Name);
						}
					}
					else
					{
						node = section.SelectSingleNode(Name);
					}
					// For a list written by SaveSettings, InnerText joins all item texts with no
					// separator. Use GetSettings to read lists.
					retval = node.InnerText;
				}			
			}
			catch{}
			return retval;
		}
		#endregion

		#region GetSettings Functions
		/// <summary>
		/// Returns an ArrayList of the setting names and values for the executing application and section.
		/// </summary>
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to get the setting from.</param> 
		/// <returns>An ArrayList with all of the setting names and values for the specified section.</returns>
		internal static ArrayList GetSettings(LocalSettingsSections Section)
		{
			return GetSettings(null,null,Section,null,null,null);
		}
		/// <summary>
		/// Returns an ArrayList of the setting names and values for the executing application and section given the section and level1 information.
		/// </summary>
		/// <param name="Name">A string for setting name.</param>
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to get the setting from.</param> 
		/// <returns>An ArrayList with all of the setting names and values for the specified section and level1 information.</returns>
		internal static ArrayList GetSettings(string Name, LocalSettingsSections Section)
		{
			return GetSettings(null,Name,Section,null,null,null);
		}
		/// <summary>
		/// Returns an ArrayList of the setting names and values for the executing application and section given the section and level1 information.
		/// </summary>
		/// <param name="Name">A string for the setting name.</param>
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to get the setting from.</param> 
		/// <param name="level1">A string to identify a sub-section or level in the configuration file where 'Name' can be found in that context.</param>
		/// <returns>An ArrayList with all of the setting names and values for the specified section, and level1 information.</returns>
		internal static ArrayList GetSettings(string Name, LocalSettingsSections Section, string level1)
		{
			return GetSettings(null,Name,Section,level1,null,null);
		}
		/// <summary>
		/// Returns an ArrayList of the setting names and values for the executing application and section given the section and level1,2 information.
		/// </summary>
		/// <param name="Name">A string for the setting name.</param>
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to get the setting from.</param> 
		/// <param name="level1">A string to identify a sub-section or level in the configuration file where 'Name' can be found in that context.</param>
		/// <param name="level2">A string to identify a sub-section in the configuration file where 'Name' can be found in that context.</param>
		/// <returns>An ArrayList with all of the setting names and values for the specified section and level1 and level2 information.</returns>
		internal static ArrayList GetSettings(string Name, LocalSettingsSections Section, string level1, string level2)
		{
			return GetSettings(null,Name,Section,level1,level2,null);
		}

		/// <summary>
		/// Returns an ArrayList of the setting names and values for the executing application and section given the section and settingfile information.
		/// <param name="SettingFile">A string that holds the setting .xml file name and destination path. This is optional and set to null by default. If
		/// set to null, the the program will attempt to find the proper settings file for the executing application.</param> 
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to get the setting from.</param> 
		/// </summary>
		/// <returns>An ArrayList with all of the setting names and values for the specified section and settingfile information.</returns>
		internal static ArrayList GetSettings(string SettingFile, string Name, LocalSettingsSections Section)
		{
			return GetSettings(SettingFile,Name,Section,null,null,null);
		}
		/// <summary>
		/// Returns an ArrayList of the setting names and values for the executing application and section given the section, 
		/// level1 and settingfile information.
		/// <param name="SettingFile">A string that holds the setting .xml file name and destination path. This is optional and set to null by default. If
		/// set to null, the the program will attempt to find the proper settings file for the executing application.</param> 
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to get the setting from.</param> 
		/// <param name="level1">A string to identify a sub-section or level in the configuration file where 'Name' can be found in that context.</param>
		/// </summary>
		/// <returns>An ArrayList with all of the setting names and values for the specified section, level1, and settingfile information.</returns>
		internal static ArrayList GetSettings(string SettingFile, string Name, LocalSettingsSections Section, string level1)
		{
			return GetSettings(SettingFile,Name,Section,level1,null,null);
		}
		/// <summary>
		/// Returns an ArrayList of the setting names and values for the executing application and section given the section, 
		/// level1,2 and settingfile information.
		/// <param name="SettingFile">A string that holds the setting .xml file name and destination path. This is optional and set to null by default. If
		/// set to null, the the program will attempt to find the proper settings file for the executing application.</param> 
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to get the setting from.</param> 
		/// <param name="level1">A string to identify a sub-section or level in the configuration file where 'Name' can be found in that context.</param>
		/// <param name="level2">A string to identify a sub-section in the configuration file where 'Name' can be found in that context.</param>
		/// </summary>
		/// <returns>An ArrayList with all of the setting names and values for the specified section, level1, level2, 
		/// and settingfile information.</returns>
		internal static ArrayList GetSettings(string SettingFile, string Name, LocalSettingsSections Section, string level1, string level2)
		{
			return GetSettings(SettingFile,Name,Section,level1,level2,null);
		}

		/// <summary>
		/// Returns the contents of Root/Section[/level1[/level2[/level3]]]/Name, or of the section
		/// itself when Name is null or empty. Any missing element or load error yields an empty
		/// list, never null.
		/// </summary>
		internal static ArrayList GetSettings(string SettingFile, string Name, LocalSettingsSections Section, string level1, string level2, string level3)
		{
			ArrayList retval = new ArrayList();
			if (SettingFile == null) SettingFile = FindSettingFile();
			Name = FormatXMLName(Name);
			level1 = FormatXMLName(level1);
			level2 = FormatXMLName(level2);
			level3 = FormatXMLName(level3);
			try
			{
				SettingCacheCheck(SettingFile);
				if(SettingXMLDoc != null || System.IO.File.Exists(SettingFile))
				{
					XmlDocument xmlDoc = new XmlDocument();
					if (SettingXMLDoc == null)
					{
						xmlDoc.Load(SettingFile);
						SettingCacheSet(xmlDoc, SettingFile);
					}
					else
					{
						xmlDoc = SettingXMLDoc;
					}
					XmlNode root = xmlDoc.SelectSingleNode("Root");
					XmlNode section = root.SelectSingleNode(Section.ToString());
					XmlNode node = null;
					XmlNode node1 = null;
					XmlNode node2 = null;
					XmlNode node3 = null;
					// Unlike GetSetting, an empty Name here means the whole section. In that case
					// all level arguments are ignored.
					if (Name != null &&  Name != "")
					{
						if(level1 != null && level1 != "")
						{
							node1 = section.SelectSingleNode(level1);
							if(level2 != null && level2 != "")
							{
								node2 = node1.SelectSingleNode(level2);
								if(level3 != null && level3 != "")
								{
									node3 = node2.SelectSingleNode(level3);
									node = node3.SelectSingleNode(Name);
								}
								else
								{
									node = node2.SelectSingleNode(Name);
								}
							}
							else
							{
								node = node1.SelectSingleNode(Name);
							}
						}
						else
						{
							node = section.SelectSingleNode(Name);
						}
					}
					else
					{
						node = section;
					}
					// An element with no children, for example a plain value saved by SaveSetting
					// that holds only text, still has a text child node, so it returns one entry
					// holding its local name, "#text".
					if(node.HasChildNodes)
					{
						// Only the first child is checked. An element whose first child is "_item"
						// is treated as a list written by SaveSettings and returns the item texts
						// in document order. Any other element returns the names of its children,
						// for example the setting names inside a section.
						if(node.ChildNodes[0].LocalName == "_item")
						{
							foreach(XmlNode child in node.ChildNodes)
							{
								retval.Add(child.InnerText);
							}							
						}
						else
						{
							foreach(XmlNode child in node.ChildNodes)
							{
								retval.Add(child.LocalName);
							}
						}
					}
				}			
			}
			catch{}
			return retval;
		}
		#endregion

		#region SaveSetting Functions
		/// <summary>
		/// Saves the value of the specified setting for the executing application and section.
		/// </summary>
		/// <param name="Name">A string for the setting name.</param>
		/// <param name="Value">A string for the setting value.</param>
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to create and save the setting to.</param> 
		/// <example>
		/// This example shows how to save a setting value for a specific section: 
		/// <code>
		/// //e.g. User does NOT have a FirstTimeRun value...	run the first time run process
		///	DateTime now = new DateTime;
		///	LocalSettings.SaveSetting("FirstTimeRun",now.Today.Date.ToString("MM/dd/yyyy"),LocalSettingsSections.Registration);
		///</code>
		///</example>
		internal static void SaveSetting(string Name, string Value,LocalSettingsSections Section)
		{
			SaveSetting(null,Name,Value,Section,null,null,null);
		}
		/// <summary>
		/// Saves the value of the specified setting for the executing application and section.
		/// </summary>
		/// <param name="Name">A string for the setting name.</param>
		/// <param name="Value">A string for the setting value.</param>
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to create and save the setting to.</param> 
		/// <param name="level1">A string to identify a sub-section or level in the configuration file where 'Name' can be found in that context.</param>
		/// <example>
		/// This example shows how to save a setting value for a specific section and includes the optional level1 parameter: 
		/// <code>
		/// //e.g. User does NOT have a FirstTimeRun value...	run the first time run process
		///	DateTime now = new DateTime;
		///	LocalSettings.SaveSetting("FirstTimeRun",now.Today.Date.ToString("MM/dd/yyyy"),LocalSettingsSections.Registration,"Username");
		///</code>
		///</example>
		internal static void SaveSetting(string Name, string Value,LocalSettingsSections Section, string level1)
		{
			SaveSetting(null,Name,Value,Section,level1,null,null);
		}
		/// <summary>
		/// Saves the value of the specified setting for the executing application and section.
		/// </summary>
		/// <param name="Name">A string for the setting name.</param>
		/// <param name="Value">A string for the setting value.</param>
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to create and save the setting to.</param> 
		/// <param name="level1">A string to identify a sub-section or level in the configuration file where 'Name' can be found in that context.</param>
		/// <param name="level2">A string to identify a sub-section in the configuration file where 'Name' can be found in that context.</param>
		/// <example>
		/// This example shows how to save a setting value for a specific section and includes the optional level1 and level2 parameters: 
		/// <code>
		/// //e.g. User does NOT have a FirstTimeRun value...	run the first time run process
		///	DateTime now = new DateTime;
		///	LocalSettings.SaveSetting("FirstTimeRun",now.Today.Date.ToString("MM/dd/yyyy"),LocalSettingsSections.Registration,"Username","User1");
		///</code>
		///</example>
		internal static void SaveSetting(string Name, string Value,LocalSettingsSections Section, string level1, string level2)
		{
			SaveSetting(null,Name,Value,Section,level1,level2,null);
		}
		
		/// <summary>
		/// Saves the value of the specified setting for the executing application and section.
		/// </summary>
		/// <param name="SettingFile">A string that holds the setting .xml file name and destination path. This is optional and set to null by default. If
		/// set to null, the the program will attempt to find the proper settings file for the executing application.</param> 
		/// <param name="Name">A string for the setting name.</param>
		/// <param name="Value">A string for the setting value.</param>
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to create and save the setting to.</param> 
		internal static void SaveSetting(string SettingFile, string Name, string Value,LocalSettingsSections Section)
		{
			SaveSetting(SettingFile,Name,Value,Section,null,null,null);
		}
		/// <summary>
		/// Saves the value of the specified setting for the executing application and section.
		/// </summary>
		/// <param name="SettingFile">A string that holds the setting .xml file name and destination path. This is optional and set to null by default. If
		/// set to null, the the program will attempt to find the proper settings file for the executing application.</param> 
		/// <param name="Name">A string for the setting name.</param>
		/// <param name="Value">A string for the setting value.</param>
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to create and save the setting to.</param> 
		/// <param name="level1">A string to identify a sub-section or level in the configuration file where 'Name' can be found in that context.</param>
		internal static void SaveSetting(string SettingFile,string Name, string Value,LocalSettingsSections Section, string level1)
		{
			SaveSetting(SettingFile,Name,Value,Section,level1,null,null);
		}
		/// <summary>
		/// Saves the value of the specified setting for the executing application and section.
		/// </summary>
		/// <param name="SettingFile">A string that holds the setting .xml file name and destination path. This is optional and set to null by default. If
		/// set to null, the the program will attempt to find the proper settings file for the executing application.</param> 
		/// <param name="Name">A string for the setting name.</param>
		/// <param name="Value">A string for the setting value.</param>
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to create and save the setting to.</param> 
		/// <param name="level1">A string to identify a sub-section or level in the configuration file where 'Name' can be found in that context.</param>
		/// <param name="level2">A string to identify a sub-section in the configuration file where 'Name' can be found in that context.</param>
		internal static void SaveSetting(string SettingFile, string Name, string Value,LocalSettingsSections Section, string level1, string level2)
		{
			SaveSetting(SettingFile,Name,Value,Section,level1,level2,null);
		}
		/// <summary>
		/// Creates any missing level elements and the Name element under the given section, then
		/// sets its text and saves. The section element itself is never created; it must already be
		/// in the file.
		/// </summary>
		internal static void SaveSetting(string SettingFile, string Name, string Value,LocalSettingsSections Section, string level1, string level2, string level3)
		{
			if (SettingFile == null) SettingFile = FindSettingFile();
			Name = FormatXMLName(Name);
			level1 = FormatXMLName(level1);
			level2 = FormatXMLName(level2);
			level3 = FormatXMLName(level3);
			try
			{
				// Writers always start from the file on disk, never from the cache. Edits made by
				// another process since the last read are therefore kept and not overwritten by a
				// stale copy.
				if(!System.IO.File.Exists(SettingFile))
				{
					CreateNewXMLDoc(SettingFile);
				}
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load(SettingFile);
				XmlNode root = xmlDoc.SelectSingleNode("Root");
				XmlNode section = root.SelectSingleNode(Section.ToString());
				XmlNode node = null;
				XmlNode node1 = null;
				XmlNode node2 = null;
				XmlNode node3 = null;
				// Each missing level is created before its child is looked up. Saving into level3
				// can therefore create level1, level2 and level3 in one call.
				if(level1 != null && level1 != "")
				{
					node1 = section.SelectSingleNode(level1);
					if(node1 == null)
					{
						node1 = xmlDoc.CreateElement(level1);
						section.AppendChild(node1);						
					}
					if(level2 != null && level2 != "")
					{
						node2 = node1.SelectSingleNode(level2);
						if(node2 == null)
						{
							node2 = xmlDoc.CreateElement(level2);
							node1.AppendChild(node2);						
						}
						if(level3 != null && level3 != "")
						{
							node3 = node2.SelectSingleNode(level3);
							if(node3 == null)
							{
								node3 = xmlDoc.CreateElement(level3);
								node2.AppendChild(node3);						
							}
							node = node3.SelectSingleNode(Name);
						}
						else
						{
							node = node2.SelectSingleNode(Name);
						}
					}
					else
					{
						node = node1.SelectSingleNode(Name);
					}
				}
				else
				{
					node = section.SelectSingleNode(Name);
				}
				// node1..node3 are non-null only down to the deepest level given, so the first
				// non-null one in this order is the parent for the new element.
				if(node == null)
				{
					node = xmlDoc.CreateElement(Name);
					if(node3 != null)
					{
						node3.AppendChild(node);
					}
					else if(node2 != null)
					{
						node2.AppendChild(node);
					}
					else if(node1 != null)
					{
						node1.AppendChild(node);
					}
					else
					{
						section.AppendChild(node);
					}
				}
				// Setting InnerText replaces all existing content. A list of "_item" children
				// saved earlier under this name becomes a single text value.
				node.InnerText = FormatXMLValue(Value);	
				xmlDoc.Save(SettingFile);
				// Refreshes the cache only after the save has succeeded, so the stored write time
				// matches the new file. If the save fails, the old cache stays and
				// SettingCacheCheck compares it against the file's current time.
				SettingCacheSet(xmlDoc, SettingFile);
			}
			catch(Exception ex)
			{
				// All failures are logged and swallowed, so callers cannot tell from the call
				// itself whether the value was written. This includes a missing section element, a
				// null path, or a file that cannot be written.
				EXELog.LogAppend(LogTypes.Error,"LocalSettings.SaveSetting","Cannot save setting, " + ex.Message);
			}
		}
		#endregion
		
		#region SaveSettings Functions
		/// <summary>
		/// Saves and ArrayList of values to the specified setting.
		/// </summary>
		/// <param name="Name">A string for the setting name.</param>
		/// <param name="Values">An ArrayList that holds the setting value(s) to be saved to the setting .xml file.</param>
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to create and save the setting to.</param> 
		internal static void SaveSettings(string Name,ArrayList Values,LocalSettingsSections Section)
		{
			SaveSettings(null,Name,Values,Section,null,null,null);
		}
		/// <summary>
		/// Saves and ArrayList of values to the specified setting.
		/// </summary>
		/// <param name="Name">A string for the setting name.</param>
		/// <param name="Values">An ArrayList that holds the setting value(s) to be saved to the setting .xml file.</param>
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to create and save the setting to.</param> 
		/// <param name="level1">A string to identify a sub-section or level in the configuration file where 'Name' can be found in that context.</param>
		internal static void SaveSettings(string Name,ArrayList Values,LocalSettingsSections Section, string level1)
		{
			SaveSettings(null,Name,Values,Section,level1,null,null);
		}
		/// <summary>
		/// Saves and ArrayList of values to the specified setting.
		/// </summary>
		/// <param name="Name">A string for the setting name.</param>
		/// <param name="Values">An ArrayList that holds the setting value(s) to be saved to the setting .xml file.</param>
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to create and save the setting to.</param> 
		/// <param name="level1">A string to identify a sub-section or level in the configuration file where 'Name' can be found in that context.</param>
		/// <param name="level2">A string to identify a sub-section in the configuration file where 'Name' can be found in that context.</param>
		internal static void SaveSettings(string Name,ArrayList Values,LocalSettingsSections Section, string level1, string level2)
		{
			SaveSettings(null,Name,Values,Section,level1,level2,null);
		}
		
		/// <summary>
		/// Saves and ArrayList of values to the specified setting.
		/// </summary>
		/// <param name="SettingFile">A string that holds the setting .xml file name and location. This is optional and set to null by default. If
		/// set to null, the the program will attempt to find the proper settings file for the executing application.</param> 
		/// <param name="Name">A string for the setting name.</param>
		/// <param name="Values">An ArrayList that holds the setting value(s) to be saved to the setting .xml file.</param>
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to create and save the setting to.</param> 
		internal static void SaveSettings(string SettingFile, string Name, ArrayList Values,LocalSettingsSections Section)
		{
			SaveSettings(SettingFile,Name,Values,Section,null,null,null);
		}
		/// <summary>
		/// Saves and ArrayList of values to the specified setting.
		/// </summary>
		/// <param name="SettingFile">A string that holds the setting .xml file name and destination path. This is optional and set to null by default. If
		/// set to null, the the program will attempt to find the proper settings file for the executing application.</param> 
		/// <param name="Name">A string for the setting name.</param>
		/// <param name="Values">An ArrayList that holds the setting value(s) to be saved to the setting .xml file.</param>
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to create and save the setting to.</param> 
		/// <param name="level1">A string to identify a sub-section or level in the configuration file where 'Name' can be found in that context.</param>
		internal static void SaveSettings(string SettingFile, string Name, ArrayList Values,LocalSettingsSections Section, string level1)
		{
			SaveSettings(SettingFile,Name,Values,Section,level1,null,null);
		}
		/// <summary>
		/// Saves and ArrayList of values to the specified setting.
		/// </summary>
		/// <param name="SettingFile">A string that holds the setting .xml file name and destination path. This is optional and set to null by default. If
		/// set to null, the the program will attempt to find the proper settings file for the executing application.</param> 
		/// <param name="Name">A string for the setting name.</param>
		/// <param name="Values">An ArrayList that holds the setting value(s) to be saved to the setting .xml file.</param>
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to create and save the setting to.</param> 
		/// <param name="level1">A string to identify a sub-section or level in the configuration file where 'Name' can be found in that context.</param>
		/// <param name="level2">A string to identify a sub-section in the configuration file where 'Name' can be found in that context.</param>
		internal static void SaveSettings(string SettingFile, string Name, ArrayList Values,LocalSettingsSections Section, string level1, string level2)
		{
			SaveSettings(SettingFile,Name,Values,Section,level1,level2,null);
		}
		/// <summary>
		/// Saves and ArrayList of values to the specified setting.
		/// </summary>
		/// <param name="SettingFile">A string that holds the setting .xml file name and destination path. This is optional and set to null by default. If
		/// set to null, the the program will attempt to find the proper settings file for the executing application.</param> 
		/// <param name="Name">A string for the setting name.</param>
		/// <param name="Values">An ArrayList that holds the setting value(s) to be saved to the setting .xml file.</param>
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to create and save the setting to.</param> 
		/// <param name="level1">A string to identify a sub-section or level in the configuration file where 'Name' can be found in that context.</param>
		/// <param name="level2">A string to identify a sub-section in the configuration file where 'Name' can be found in that context.</param>
		internal static void SaveSettings(string SettingFile, string Name, ArrayList Values,LocalSettingsSections Section, string level1, string level2, string level3)
		{
			// Same path rules and level creation as SaveSetting. The element is filled with one
			// "_item" child per value, the form GetSettings reads back as a list.
			if (SettingFile == null) SettingFile = FindSettingFile();
			Name = FormatXMLName(Name);
			level1 = FormatXMLName(level1);
			level2 = FormatXMLName(level2);
			level3 = FormatXMLName(level3);
			try
			{
				if(!System.IO.File.Exists(SettingFile))
				{
					CreateNewXMLDoc(SettingFile);
				}
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load(SettingFile);
				XmlNode root = xmlDoc.SelectSingleNode("Root");
				XmlNode section = root.SelectSingleNode(Section.ToString());
				XmlNode node = null;
				XmlNode node1 = null;
				XmlNode node2 = null;
				XmlNode node3 = null;
				if(level1 != null && level1 != "")
				{
					node1 = section.SelectSingleNode(level1);
					if(node1 == null)
					{
						node1 = xmlDoc.CreateElement(level1);
						section.AppendChild(node1);						
					}
					if(level2 != null && level2 != "")
					{
						node2 = node1.SelectSingleNode(level2);
						if(node2 == null)
						{
							node2 = xmlDoc.CreateElement(level2);
							node1.AppendChild(node2);						
						}
						if(level3 != null && level3 != "")
						{
							node3 = node2.SelectSingleNode(level3);
							if(node3 == null)
							{
								node3 = xmlDoc.CreateElement(level3);
								node2.AppendChild(node3);						
							}
							node = node3.SelectSingleNode(Name);
						}
						else
						{
							node = node2.SelectSingleNode(Name);
						}
					}
					else
					{
						node = node1.SelectSingleNode(Name);
					}
				}
				else
				{
					node = section.SelectSingleNode(Name);
				}
				if(node == null)
				{
					node = xmlDoc.CreateElement(Name);
					if(node3 != null)
					{
						node3.AppendChild(node);
					}
					else if(node2 != null)
					{
						node2.AppendChild(node);
					}
					else if(node1 != null)
					{
						node1.AppendChild(node);
					}
					else
					{
						section.AppendChild(node);
					}
				}
				// RemoveAll clears both child nodes and attributes, so earlier items or a plain
				// text value are replaced rather than appended to.
				node.RemoveAll();
				XmlNode child;
				// Each entry is cast to string. A non-string entry throws InvalidCastException
				// partway through, and the error is logged without saving. A null list fails the
				// same way. An empty list leaves an empty element, which GetSettings returns as an
				// empty list.
				foreach(string val in Values)
				{
					// The child name must stay "_item" to match the check in GetSettings.
					// Otherwise the values would come back as element names.
					child = xmlDoc.CreateElement("_item");
					child.InnerText = FormatXMLValue(val);	
					node.AppendChild(child);
				}
				xmlDoc.Save(SettingFile);
				SettingCacheSet(xmlDoc, SettingFile);
			}
			catch(Exception ex)
			{
				EXELog.LogAppend(LogTypes.Error,"LocalSettings.SaveSettings","Cannot save setting, " + ex.Message);
			}
		}
		#endregion
		
		#region DeleteSetting Functions
		/// <summary>
		/// Deletes the specified setting and value for the executing application and section.
		/// </summary>
		/// <param name="Name">A string for the setting name.</param>
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to delete the setting from.</param> 
		/// <example>
		/// This example shows how to delete an existing setting for a specific section: 
		/// <code>
		///LocalSettings.DeleteSetting("FirstTimeRun",LocalSettingsSections.Registration);
		///</code>
		///</example>
		internal static void DeleteSetting(string Name, LocalSettingsSections Section)
		{
			DeleteSetting(null,Name,Section,null,null,null);
		}
		/// <summary>
		/// Deletes the specified setting and value for the executing application and section.
		/// </summary>
		/// <param name="Name">A string for the setting name.</param>
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to delete the setting from.</param> 
		/// <param name="level1">A string to identify a sub-section or level in the configuration file where 'Name' can be found in that context.</param>
		/// <example>
		/// This example shows how to delete an existing setting for a specific section and includes the
		/// optional level1 parameter: 
		/// <code>
		///LocalSettings.DeleteSetting("FirstTimeRun",LocalSettingsSections.Registration,"Title");
		///</code>
		///</example>
		internal static void DeleteSetting(string Name, LocalSettingsSections Section, string level1)
		{
			DeleteSetting(null,Name,Section,level1,null,null);
		}
		/// <summary>
		/// Deletes the specified setting and value for the executing application and section.
		/// </summary>
		/// <param name="Name">A string for the setting name.</param>
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to delete the setting from.</param> 
		/// <param name="level1">A string to identify a sub-section or level in the configuration file where 'Name' can be found in that context.</param>
		/// <param name="level2">A string to identify a sub-section in the configuration file where 'Name' can be found in that context.</param>
		/// <example>
		/// This example shows how to delete an existing setting for a specific section and includes the
		/// optional level1 and level2 parameters: 
		/// <code>
		///LocalSettings.DeleteSetting("FirstTimeRun",LocalSettingsSections.Registration,"Title","Firm1");
		///</code>
		///</example>
		internal static void DeleteSetting(string Name, LocalSettingsSections Section, string level1, string level2)
		{
			DeleteSetting(null,Name,Section,level1,level2,null);
		}
		
		/// <summary>
		/// Deletes the specified setting and value for the executing application and section.
		/// </summary>
		/// <param name="SettingFile">A string that holds the setting .xml file name and destination path. This is optional and set to null by default. If
		/// set to null, the the program will attempt to find the proper settings file for the executing application.</param> 
		/// <param name="Name">A string for the setting name.</param>
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to delete the setting from.</param> 
		internal static void DeleteSetting(string SettingFile, string Name, LocalSettingsSections Section)
		{
			DeleteSetting(SettingFile,Name,Section,null,null,null);
		}
		/// <summary>
		/// Deletes the specified setting and value for the executing application and section.
		/// </summary>
		/// <param name="SettingFile">A string that holds the setting .xml file name and destination path. This is optional and set to null by default. If
		/// set to null, the the program will attempt to find the proper settings file for the executing application.</param> 
		/// <param name="Name">A string for the setting name.</param>
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to delete the setting from.</param> 
		/// <param name="level1">A string to identify a sub-section or level in the configuration file where 'Name' can be found in that context.</param>
		internal static void DeleteSetting(string SettingFile, string Name, LocalSettingsSections Section, string level1)
		{
			DeleteSetting(SettingFile,Name,Section,level1,null,null);
		}
		/// <summary>
		/// Deletes the specified setting and value for the executing application and section.
		/// </summary>
		/// <param name="SettingFile">A string that holds the setting .xml file name and destination path. This is optional and set to null by default. If
		/// set to null, the the program will attempt to find the proper settings file for the executing application.</param> 
		/// <param name="Name">A string for the setting name.</param>
		/// <param name="Section">A LocalSettingsSections value that determines what section in the configuration file to delete the setting from.</param> 
		/// <param name="level1">A string to identify a sub-section or level in the configuration file where 'Name' can be found in that context.</param>
		/// <param name="level2">A string to identify a sub-section in the configuration file where 'Name' can be found in that context.</param>
		internal static void DeleteSetting(string SettingFile, string Name, LocalSettingsSections Section, string level1, string level2)
		{
			DeleteSetting(SettingFile,Name,Section,level1,level2,null);
		}

		/// <summary>
		/// Removes only the Name element and everything inside it. Parent level elements stay even
		/// when they become empty. Levels are not created here, so a missing level throws and is
		/// logged.
		/// </summary>
		internal static void DeleteSetting(string SettingFile, string Name, LocalSettingsSections Section, string level1, string level2, string level3)
		{
			if (SettingFile == null) SettingFile = FindSettingFile();
			Name = FormatXMLName(Name);
			level1 = FormatXMLName(level1);
			level2 = FormatXMLName(level2);
			level3 = FormatXMLName(level3);
			try
			{
				// A missing file is created first, so deleting from a fresh install leaves a blank
				// settings file behind even though the deletion itself then fails.
				if(!System.IO.File.Exists(SettingFile))
				{
					CreateNewXMLDoc(SettingFile);
				}
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load(SettingFile);
				XmlNode root = xmlDoc.SelectSingleNode("Root");
				XmlNode section = root.SelectSingleNode(Section.ToString());
				XmlNode node1 = null;
				XmlNode node2 = null;
				XmlNode node3 = null;
				if(level1 != null && level1 != "")
				{
					node1 = section.SelectSingleNode(level1);
					if(level2 != null && level2 != "")
					{
						node2 = node1.SelectSingleNode(level2);
						if(level3 != null && level3 != "")
						{
							node3 = node2.SelectSingleNode(level3);
							node3.RemoveChild(node3.SelectSingleNode(Name));
						}
						else
						{
							node2.RemoveChild(node2.SelectSingleNode(Name));
						}
					}
					else
					{
						node1.RemoveChild(node1.SelectSingleNode(Name));
					}
				}
				else
				{
					// When Name does not exist, SelectSingleNode returns null and RemoveChild
					// throws. The error is logged and the file is not saved.
					section.RemoveChild(section.SelectSingleNode(Name));
				}
				// The save and the cache refresh happen only when the removal succeeded.
				xmlDoc.Save(SettingFile);
				SettingCacheSet(xmlDoc, SettingFile);
			}
			catch(Exception ex)
			{
				EXELog.LogAppend(LogTypes.Error,"LocalSettings.DeleteSetting","Cannot delete setting, " + ex.Message);
			}
		}
		#endregion
	}
}
