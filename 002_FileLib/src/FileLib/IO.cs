/*
 * Wraps file and folder operations from FileOps and Sync, logging each through
 * Common.Generic.LogAppend with the user, path and CaptureInfoLogs held by the instance. Most
 * operations come in pairs: a plain method that returns a bool and swallows exceptions, and an Ex
 * method that returns null on success or the exception message on failure. Both forms write an
 * Information entry when the call returns and an Error entry when it throws. The path helpers and
 * GetFolders call straight through with no catch and no logging, while GetFiles logs and then
 * rethrows.
 */
namespace FileLib
{
	using System;
	using System.Collections; 
	using Common;

	public class IO
	{
		private string m_LogUser;
		private string m_LogPath;
		/// <summary>
		/// Handed unchanged to every LogAppend call; the two-argument and parameterless
		/// constructors leave it false.
		/// </summary>
		private bool m_CaptureInfoLogs;

		#region " Constructor "
		public IO(string LogUser, string LogPath, bool CaptureInfoLogs)
		{
			this.m_LogUser = LogUser;
			this.m_LogPath = LogPath;
			this.m_CaptureInfoLogs = CaptureInfoLogs;
		}

		/// <summary>
		/// CaptureInfoLogs keeps its default of false with this overload.
		/// </summary>
		public IO(string LogUser, string LogPath)
		{
			this.m_LogUser = LogUser;
			this.m_LogPath = LogPath;
		}

		/// <summary>
		/// All three log settings stay null or false until set through the properties, and every
		/// logged method still passes them to LogAppend.
		/// </summary>
		public IO()
		{
		}
		#endregion " Constructor "

		#region " Properties "
		public string LogUser
		{
			get
			{
				return m_LogUser;
			}
			set
			{
				m_LogUser = value;
			}
		}

		public string LogPath
		{
			get
			{
				return m_LogPath;
			}
			set
			{
				m_LogPath = value;
			}
		}

		public bool CaptureInfoLogs
		{
			get
			{
				return m_CaptureInfoLogs;
			}
			set
			{
				m_CaptureInfoLogs = value;
			}
		}
		#endregion " Properties "

		#region " Methods "
		/// <summary>
		/// Returns null when FileOps.CopyToLocalPathName does not throw, otherwise the exception
		/// message; the Information entry is written only on the non-throwing path.
		/// </summary>
		public string CopyToLocalPathName(string SourcePathName, string LocalPath)
		{
			string Err = null;

			try
			{
				FileOps.CopyToLocalPathName(SourcePathName, LocalPath);
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Information, "SourcePathName=" + SourcePathName + ", LocalPath=" + LocalPath, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}
			catch (Exception exp)
			{
				Err = exp.Message;
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Error, "SourcePathName=" + SourcePathName + ", LocalPath=" + LocalPath + ", " + exp.Message, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}
			return (Err);
		}

		/// <summary>
		/// An exception is logged and swallowed, so the method returns false; a failed check then
		/// looks the same as a missing file to the caller, and only the log tells them apart.
		/// </summary>
		public bool FileExist(string FileName)
		{
			bool Found = false;

			try
			{
				Found = FileOps.FileExist(FileName);
                Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Information, "FileName=" + FileName, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}
			catch (Exception exp)
			{
                Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Error, "FileName=" + FileName + ", " + exp.Message, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}

			return (Found);
		}

		/// <summary>
		/// Callers test the result for null rather than for true: null means FileOps.FileExistEx
		/// returned without throwing, and any other value is the exception message.
		/// </summary>
		public string FileExistEx(string FileName)
		{
			string Err = null;

			try
			{
				FileOps.FileExistEx(FileName);
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Information, "FileName=" + FileName, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}
			catch (Exception exp)
			{
				Err = exp.Message;
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Error, "FileName=" + FileName + ", " + exp.Message, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}

			return (Err);
		}

		/// <summary>
		/// The Information entry is written whenever FileOps.FileMove returns, even if it returns
		/// false, so the log alone does not show that the move succeeded.
		/// </summary>
		public bool FileMove(string SourceFile, string DestinationFile)
		{
			bool Successful = false;

			try
			{
				Successful = FileOps.FileMove(SourceFile, DestinationFile);
                Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Information, "SourceFile=" + SourceFile + ", DestinationFile=" + DestinationFile, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}
			catch (Exception exp)
			{
                Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Error, "SourceFile=" + SourceFile + ", DestinationFile=" + DestinationFile + ", " + exp.Message, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}

			return (Successful);
		}

		/// <summary>
		/// Same null-or-message contract as FileExistEx, here wrapping FileOps.FileMoveEx.
		/// </summary>
		public string FileMoveEx(string SourceFile, string DestinationFile)
		{
			string Err = null;
            
			try
			{
				FileOps.FileMoveEx(SourceFile, DestinationFile);
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Information, "SourceFile=" + SourceFile + ", DestinationFile=" + DestinationFile, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}
			catch (Exception exp)
			{
				Err = exp.Message;
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Error, "SourceFile=" + SourceFile + ", DestinationFile=" + DestinationFile + ", " + exp.Message, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}

			return (Err);
		}

		/// <summary>
		/// OverWrite is passed straight to FileOps.FileCopy; a thrown exception leaves the result
		/// false and is only logged.
		/// </summary>
		public bool FileCopy(string SourceFile, string DestinationFile, bool OverWrite)
		{
			bool Successful = false;

			try
			{
				Successful = FileOps.FileCopy(SourceFile, DestinationFile, OverWrite);
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Information, "SourceFile=" + SourceFile + ", DestinationFile=" + DestinationFile, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}
			catch (Exception exp)
			{
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Error, "SourceFile=" + SourceFile + ", DestinationFile=" + DestinationFile + ", " + exp.Message, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}

			return (Successful);
		}

		/// <summary>
		/// Returns null on success, or the message from the exception thrown by FileOps.FileCopyEx.
		/// </summary>
		public string FileCopyEx(string SourceFile, string DestinationFile, bool OverWrite)
		{
			string Err = null;
			
			try
			{
				FileOps.FileCopyEx(SourceFile, DestinationFile, OverWrite);
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Information, "SourceFile=" + SourceFile + ", DestinationFile=" + DestinationFile, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}
			catch (Exception exp)
			{
				Err = exp.Message;
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Error, "SourceFile=" + SourceFile + ", DestinationFile=" + DestinationFile + ", " + exp.Message, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}

			return (Err);
		}

		/// <summary>
		/// False comes back both when FileOps.FileDelete returns false and when it throws.
		/// </summary>
		public bool FileDelete(string FileName)
		{
			bool Successful = false;

			try
			{
				Successful = FileOps.FileDelete(FileName);
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Information, "FileName=" + FileName, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}
			catch (Exception exp)
			{
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Error, "FileName=" + FileName + ", " + exp.Message, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}

			return (Successful);
		}

		public string FileDeleteEx(string FileName)
		{
			string Err = null;
	
			try
			{
				FileOps.FileDeleteEx(FileName);
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Information, "FileName=" + FileName, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}
			catch (Exception exp)
			{
				Err = exp.Message;
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Error, "FileName=" + FileName + ", " + exp.Message, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}

			return (Err);
		}

		/// <summary>
		/// As with FileExist, an exception reads as not found to the caller.
		/// </summary>
		public bool FolderExist(string FolderName)
		{
			bool Found = false;

			try
			{
				Found = FileOps.FolderExist(FolderName);
                Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Information, "FolderName=" + FolderName, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}
			catch (Exception exp)
			{
                Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Error, "FolderName=" + FolderName + ", " + exp.Message, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}

			return (Found);
		}

		public string FolderExistEx(string FolderName)
		{
			string Err = null;

			try
			{
				FileOps.FolderExistEx(FolderName);
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Information, "FolderName=" + FolderName, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}
			catch (Exception exp)
			{
				Err = exp.Message;
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Error, "FolderName=" + FolderName + ", " + exp.Message, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}

			return (Err);
		}

		/// <summary>
		/// Successful stays false if FileOps.FolderCreate throws, and the error goes only to the
		/// log.
		/// </summary>
		public bool FolderCreate(string FolderName)
		{
			bool Successful = false;

			try
			{
				Successful = FileOps.FolderCreate(FolderName);
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Information, "FolderName=" + FolderName, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}
			catch (Exception exp)
			{
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Error, "FolderName=" + FolderName + ", " + exp.Message, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}

			return (Successful);
		}

		public string FolderCreateEx(string FolderName)
		{
			string Err = null;
			
			try
			{
				FileOps.FolderCreateEx(FolderName);
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Information, "FolderName=" + FolderName, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}
			catch (Exception exp)
			{
				Err = exp.Message;
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Error, "FolderName=" + FolderName + ", " + exp.Message, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}

			return (Err);
		}

		/// <summary>
		/// The Information entry is logged whenever FileOps.FolderMove returns, whatever the
		/// returned value.
		/// </summary>
		public bool FolderMove(string SourceDir, string DestinationDir)
		{
			bool Successful = false;

			try
			{
				Successful = FileOps.FolderMove(SourceDir, DestinationDir);
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Information, "SourceDir=" + SourceDir + ", DestinationDir=" + DestinationDir, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}
			catch (Exception exp)
			{
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Error, "SourceDir=" + SourceDir + ", DestinationDir=" + DestinationDir + ", " + exp.Message, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}

			return (Successful);
		}

		public string FolderMoveEx(string SourceDir, string DestinationDir)
		{
			string Err = null;

			try
			{
				FileOps.FolderMoveEx(SourceDir, DestinationDir);
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Information, "SourceDir=" + SourceDir + ", DestinationDir=" + DestinationDir, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}
			catch (Exception exp)
			{
				Err = exp.Message;
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Error, "SourceDir=" + SourceDir + ", DestinationDir=" + DestinationDir + ", " + exp.Message, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}

			return (Err);
		}

		/// <summary>
		/// The bool comes from FileOps.FolderDelete, or false when it throws.
		/// </summary>
		public bool FolderDelete(string FolderName)
		{
			bool Successful = false;

			try
			{
				Successful = FileOps.FolderDelete(FolderName);
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Information, "FolderName=" + FolderName, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}
			catch (Exception exp)
			{
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Error, "FolderName=" + FolderName + ", " + exp.Message, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}

			return (Successful);
		}

		public string FolderDeleteEx(string FolderName)
		{
			string Err = null;

			try
			{
				FileOps.FolderDeleteEx(FolderName);
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Information, "FolderName=" + FolderName, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}
			catch (Exception exp)
			{
				Err = exp.Message;
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Error, "FolderName=" + FolderName + ", " + exp.Message, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}

			return (Err);
		}

		/// <summary>
		/// Synchronises with DeleteOrphans set to true and discards the statistics.
		/// </summary>
		public ArrayList SyncFolder(string master, string compare)
		{
			SyncStats Statistics;
			Statistics = new SyncStats();
			return (SyncFolder(master, compare, true, out Statistics));
		}

		/// <summary>
		/// Same as the two-argument form, but the caller chooses whether orphans in compare are
		/// deleted.
		/// </summary>
		public ArrayList SyncFolder(string master, string compare, bool DeleteOrphans)
		{
			SyncStats Statistics;
			Statistics = new SyncStats();
			return (SyncFolder(master, compare, DeleteOrphans, out Statistics));
		}

		/// <summary>
		/// Returns the error list built by Sync.SyncFolder and copies its internal counts into the
		/// public SyncStats, field by field, because Sync.SyncStats is internal.
		/// </summary>
		public ArrayList SyncFolder(string master, string compare, bool DeleteOrphans, out SyncStats Statistics)
		{
			ArrayList Err = new ArrayList();
			// Assigned before the try so the out parameter holds all zeros if Sync.SyncFolder
			// throws.
			Statistics = new SyncStats();

			Sync.SyncStats sync_stats = new Sync.SyncStats();

			try
			{
				// Per-item failures come back as messages in this list without throwing, so an
				// Information entry is logged even when the list is not empty.
				Err = Sync.SyncFolder(master, compare, DeleteOrphans, out sync_stats);
				Statistics.master_folders = sync_stats.master_folders;
				Statistics.master_files = sync_stats.master_files;
				Statistics.new_compare_folders = sync_stats.new_compare_folders;
				Statistics.new_compare_files = sync_stats.new_compare_files;
				Statistics.update_compare_files = sync_stats.update_compare_files;
				Statistics.del_compare_folders = sync_stats.del_compare_folders;
				Statistics.del_compare_files = sync_stats.del_compare_files;
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Information, "master=" + master + ", compare=" + compare, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}
			catch (Exception exp)
			{
				// Only exceptions that escape Sync.SyncFolder reach this point; Err is then still
				// the fresh empty list, so it holds just this message.
				Err.Add(exp.Message);
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Error, "master=" + master + ", compare=" + compare + ", " + exp.Message, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}

			return (Err);
		}

		/// <summary>
		/// False comes back both when FileOps.SetNormalFileAttribute returns false and when it
		/// throws.
		/// </summary>
		public bool SetNormalFileAttribute(string FileName)
		{
			bool Successful = false;

			try
			{
				Successful = FileOps.SetNormalFileAttribute(FileName);
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Information, "FileName=" + FileName, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}
			catch (Exception exp)
			{
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Error, "FileName=" + FileName + ", " + exp.Message, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}

			return (Successful);
		}

		/// <summary>
		/// Returns null on success, or the message from the exception thrown by
		/// FileOps.SetNormalFileAttributeEx.
		/// </summary>
		public string SetNormalFileAttributeEx(string FileName)
		{
			string Err = null;

			try
			{
				FileOps.SetNormalFileAttributeEx(FileName);
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Information, "FileName=" + FileName, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}
			catch (Exception exp)
			{
				Err = exp.Message;
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Error, "FileName=" + FileName + ", " + exp.Message, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}

			return (Err);
		}

		/// <summary>
		/// Builds an administrative share path by replacing each ":\" with "$\": FolderName
		/// "C:\Data" with ServerName "SRV" gives "\\SRV\C$\Data". A null FolderName throws, and no
		/// logging is done.
		/// </summary>
		public string ConvertLocalPathToShare(string FolderName, string ServerName)
		{
			string myFolderName = FolderName.Replace(":\\", "$\\");
			return (@"\\" + ServerName + @"\" + myFolderName);
		}

		/// <summary>
		/// This and the following getters call FileOps directly with no try/catch and no logging,
		/// so their exceptions reach the caller.
		/// </summary>
		public long GetFileSize(string FileName)	// Byte Count
		{
			return (FileOps.GetFileSize(FileName));
		}

		public string GetFileName(string FileName)
		{
			return (FileOps.GetFileName(FileName));
		}

		public string GetExtension(string FileName)
		{
			return (FileOps.GetExtension(FileName));
		}

		public string GetFileNameWithoutExtension(string FileName)
		{
			return (FileOps.GetFileNameWithoutExtension(FileName));
		}

		public string GetFullPath(string FileName)
		{
			return (FileOps.GetFullPath(FileName));
		}

		public string GetPathRoot(string FileName)
		{
			return (FileOps.GetPathRoot(FileName));
		}

		public string GetFolderName(string FileName)
		{
			return (FileOps.GetFolderName(FileName));
		}

		public string GetTempPath()
		{
			return (FileOps.GetTempPath());
		}

		/// <summary>
		/// Calls the full overload with null, DateTime.MinValue and 0, which that overload treats
		/// as no extension, date or size filter.
		/// </summary>
		public string[] GetFiles(string Folder, string Filter, SeachingOptions Options)
		{
			return (GetFiles(Folder, Filter, Options, null, DateTime.MinValue, DateTime.MinValue, 0, 0));
		}

		/// <summary>
		/// DateTime.MinValue turns off a date bound, and a size of zero or less turns off a size
		/// bound. A non-null ExtFilter keeps only the paths that end with one of its entries.
		/// Filter is the wildcard pattern for Directory.GetFiles, applied before the extra filters.
		/// </summary>
		public string[] GetFiles(string Folder, string Filter, SeachingOptions Options, string[] ExtFilter, DateTime DateMin, DateTime DateMax, long FileSizeMinMB, long FileSizeMaxMB)
		{
			string[] Files = null;

			try
			{
				if (Options == SeachingOptions.AllFolders)
				{
					Files = System.IO.Directory.GetFiles(Folder, Filter, System.IO.SearchOption.AllDirectories);
				}
				else
				{
					Files = System.IO.Directory.GetFiles(Folder, Filter, System.IO.SearchOption.TopDirectoryOnly);
				}

				// Only when at least one extra filter is active is the array rebuilt; otherwise
				// the raw Directory.GetFiles result is returned.
				if (ExtFilter != null || DateMin != DateTime.MinValue || DateMax != DateTime.MinValue || FileSizeMinMB > 0 || FileSizeMaxMB > 0)
				{
					bool GoodFile;
					ArrayList tmpResult = new ArrayList();
					foreach (string File in Files)
					{
						GoodFile = true;

						// Check the File Extensions
						if (ExtFilter != null)
						{
							bool ExtMatch = false;
							foreach (string Ext in ExtFilter)
							{
								// Case-insensitive suffix match on the whole path, so ".TXT"
								// matches "a.txt". An empty, non-null ExtFilter matches nothing
								// and rejects every file.
								if (File.ToUpper().EndsWith(Ext.ToUpper()))
								{
									ExtMatch = true;
								}
							}
							GoodFile = ExtMatch;
						}

						// Check the Dates
						if (GoodFile == true)
						{
							if (DateMin != DateTime.MinValue || DateMax != DateTime.MinValue)
							{
								DateTime FileLastWriteTime = GetLastWriteTime(File);
								// Both bounds are inclusive: a file written exactly at DateMin or
								// DateMax is kept.
								if (DateMin != DateTime.MinValue && FileLastWriteTime < DateMin)
								{
									GoodFile = false;
								}
								if (DateMax != DateTime.MinValue && FileLastWriteTime > DateMax)
								{
									GoodFile = false;
								}
							}
						}

						// Check the Size
						if (GoodFile == true)
						{
							if (FileSizeMinMB > 0 || FileSizeMaxMB > 0)
							{
								// Whole megabytes, truncated by integer division: 1572864 bytes
								// gives 1, so that file passes a min of 1 and a max of 1. Any file
								// under 1048576 bytes counts as 0 and fails any positive minimum.
								long FileSizeMB = GetFileSize(File) / 1048576;
								if (FileSizeMinMB > 0 && FileSizeMB < FileSizeMinMB)
								{
									GoodFile = false;
								}
								if (FileSizeMaxMB > 0 && FileSizeMB > FileSizeMaxMB)
								{
									GoodFile = false;
								}
							}
						}

						if (GoodFile == true)
						{
							tmpResult.Add(File);
						}
					}
					// ArrayList.ToArray with typeof(string) is needed for the result to cast to
					// string[].
					Files = (string[])tmpResult.ToArray(typeof(string));
				}
			}
			catch (Exception exp)
			{
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Error, "Folder=" + Folder + ", Filter=" + Filter + ", " + exp.Message, this.LogUser, this.LogPath, this.CaptureInfoLogs);
				// Unlike the other logged methods, GetFiles rethrows after logging, so callers
				// must catch the exception themselves.
				throw;
			}
			return(Files);
		}

		/// <summary>
		/// No catch and no logging, so errors from Directory.GetDirectories, such as a missing
		/// Folder, reach the caller.
		/// </summary>
		public string[] GetFolders(string Folder, string Filter, SeachingOptions Options)
		{
			if (Options == SeachingOptions.AllFolders)
			{
				return (System.IO.Directory.GetDirectories(Folder, Filter, System.IO.SearchOption.AllDirectories));
			}
			else
			{
				return (System.IO.Directory.GetDirectories(Folder, Filter, System.IO.SearchOption.TopDirectoryOnly));
			}
		}

		/// <summary>
		/// Directory.GetLastWriteTime also accepts a file path, which is how GetFiles uses it for
		/// its date filter.
		/// </summary>
		public DateTime GetLastWriteTime(string FileName)
		{
			return (System.IO.Directory.GetLastWriteTime(FileName));
		}

		public DateTime GetLastWriteTimeUtc(string FileName)
		{
			return (System.IO.Directory.GetLastWriteTimeUtc(FileName));
		}

		/// <summary>
		/// The bool comes from FileOps.SetLastWriteTime, or false when it throws; Time does not
		/// appear in either log entry.
		/// </summary>
		public bool SetLastWriteTime(string FileName, DateTime Time)
		{
			bool Successful = false;

			try
			{
				Successful = FileOps.SetLastWriteTime(FileName, Time);
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Information, "FileName=" + FileName, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}
			catch (Exception exp)
			{
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Error, "FileName=" + FileName + ", " + exp.Message, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}

			return (Successful);
		}

		/// <summary>
		/// Returns null on success, or the message from the exception thrown by
		/// FileOps.SetLastWriteTimeEx.
		/// </summary>
		public string SetLastWriteTimeEx(string FileName, DateTime Time)
		{
			string Err = null;

			try
			{
				FileOps.SetLastWriteTimeEx(FileName, Time);
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Information, "FileName=" + FileName, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}
			catch (Exception exp)
			{
				Err = exp.Message;
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Error, "FileName=" + FileName + ", " + exp.Message, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}

			return (Err);
		}

		/// <summary>
		/// Same contract as SetLastWriteTime, but Time is handed to the UTC variant in FileOps.
		/// </summary>
		public bool SetLastWriteTimeUtc(string FileName, DateTime Time)
		{
			bool Successful = false;

			try
			{
				Successful = FileOps.SetLastWriteTimeUtc(FileName, Time);
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Information, "FileName=" + FileName, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}
			catch (Exception exp)
			{
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Error, "FileName=" + FileName + ", " + exp.Message, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}

			return (Successful);
		}

		/// <summary>
		/// Returns null on success, or the message from the exception thrown by
		/// FileOps.SetLastWriteTimeUtcEx.
		/// </summary>
		public string SetLastWriteTimeUtcEx(string FileName, DateTime Time)
		{
			string Err = null;

			try
			{
				FileOps.SetLastWriteTimeUtcEx(FileName, Time);
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Information, "FileName=" + FileName, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}
			catch (Exception exp)
			{
				Err = exp.Message;
				Common.Generic.LogAppend(Common.LogCategories.System, Common.LogTypes.Error, "FileName=" + FileName + ", " + exp.Message, this.LogUser, this.LogPath, this.CaptureInfoLogs);
			}

			return (Err);
		}
		#endregion " Methods "
	}
}
