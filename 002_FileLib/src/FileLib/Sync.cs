/*
 * Mirrors the master folder tree into compare. It creates any missing folders first, so that the
 * file copies land in existing folders, then copies new files and recopies files whose last write
 * time differs. When DeleteOrphans is set, it deletes compare folders and files that have no
 * master counterpart. Failures on single items are collected as messages in the returned list
 * rather than thrown.
 */
using System;
using System.Collections;
using System.IO;
using Common;

class Sync
{
	/// <summary>
	/// Internal mirror of FileLib.SyncStats; IO.SyncFolder copies it field by field.
	/// </summary>
	internal struct SyncStats
	{
		internal int master_folders;
		internal int master_files;
		internal int new_compare_folders;
		internal int new_compare_files;
		internal int update_compare_files;
		internal int del_compare_folders;
		internal int del_compare_files;
	}

	internal static ArrayList SyncFolder(String master, String compare)
	{
		SyncStats Statistics;
		Statistics = new SyncStats();
		return (SyncFolder(master, compare, true, out Statistics));
	}

	internal static ArrayList SyncFolder(String master, String compare, out SyncStats Statistics)
	{
		return (SyncFolder(master, compare, true, out Statistics));
	}

	internal static ArrayList SyncFolder(String master, String compare, bool DeleteOrphans, out SyncStats Statistics)
	{
		ArrayList Err = new ArrayList();
		ArrayList ErrorDirs = new ArrayList();
		Statistics = new SyncStats();
		bool Orphan = false;

		try
		{
			// A missing master returns a single message with every count at zero, and compare is
			// never touched.
			if (!Directory.Exists(master))
			{
				Err.Add("Could not find or access Master folder; " + master);
				return (Err);
			}

			string compare_directory, compare_filename;
			// Lists subfolders only, so master_folders does not count master itself.
			string[] master_directories = Directory.GetDirectories(master, "*.*", SearchOption.AllDirectories);
			Statistics.master_folders = master_directories.GetLength(0);
			foreach (string master_directory in master_directories)
			{
				// Maps a path by swapping the master prefix for compare: master "C:\M", path
				// "C:\M\a\b.txt", compare "D:\C" gives "D:\C\a\b.txt". Master and compare must
				// both carry, or both omit, a trailing separator, or the separator is lost or
				// doubled.
				compare_directory = compare + master_directory.Substring(master.Length);
				if (!Directory.Exists(compare_directory))
				{
					try
					{
						// Add New Compare Directory
						FileOps.FolderCreateEx(compare_directory);
						Statistics.new_compare_folders++;
					}
					catch (Exception exp)
					{
						Err.Add(exp.Message);
					}
				}
			}

			string[] master_files = Directory.GetFiles(master, "*.*", SearchOption.AllDirectories);
			Statistics.master_files = master_files.GetLength(0);
			foreach (string master_file in master_files)
			{
				compare_filename = compare + master_file.Substring(master.Length);

				if (!File.Exists(compare_filename))
				{
					try
					{
						// Add new Compare File
						FileOps.FileCopyEx(master_file, compare_filename, true);
						Statistics.new_compare_files++;
					}
					catch (Exception exp)
					{
						Err.Add(exp.Message);
					}
				}
				else
				{
					// Any difference triggers a copy, so a compare file newer than its master is
					// also overwritten.
					if (File.GetLastWriteTime(master_file) != File.GetLastWriteTime(compare_filename))
					{
						try
						{
							// Update Compare File 
							FileOps.FileCopyEx(master_file, compare_filename, true);
							Statistics.update_compare_files++;
						}
						catch (Exception exp)
						{
							Err.Add(exp.Message);
						}
					}
				}
			}

			if (DeleteOrphans == true)
			{
				// Delete unmatching remaining Compare Directories
				string[] compare_directories = Directory.GetDirectories(compare, "*.*", SearchOption.AllDirectories);
				foreach (string compare_dir in compare_directories)
				{
					foreach (string master_dir in master_directories)
					{
						// The comparison is case-insensitive, so a compare folder whose name
						// differs from its master only in case is kept.
						if (compare_dir.ToUpper() == (compare + master_dir.Substring(master.Length)).ToUpper())
						{
							// The flag is set when a master match is found; only unmatched compare
							// folders reach the delete below, and the flag is reset after each
							// folder.
							Orphan = true;
							break;
						}
					}
					if (Orphan == false)
					{
						try
						{
							FileOps.FolderDeleteEx(compare_dir);
							Statistics.del_compare_folders++;
						}
						catch
						{
							// The first failure's message is dropped; the folder is retried once
							// after the orphan files are gone, and only a second failure is
							// reported.
							ErrorDirs.Add(compare_dir);
						}
					}
					Orphan = false;
				}

				// Delete unmatching remaining Compare Files
				string[] compare_files = Directory.GetFiles(compare, "*.*", SearchOption.AllDirectories);
				foreach (string compare_file in compare_files)
				{
					foreach (string master_file in master_files)
					{
						if (compare_file.ToUpper() == (compare + master_file.Substring(master.Length)).ToUpper())
						{
							Orphan = true;
							break;
						}
					}
					if (Orphan == false)
					{
						try
						{
							// Attributes are reset to normal before deleting, and an error in
							// either call is recorded for that file.
							FileOps.SetNormalFileAttributeEx(compare_file);
							FileOps.FileDeleteEx(compare_file);
							Statistics.del_compare_files++;
						}
						catch (Exception exp)
						{
							Err.Add(exp.Message);
						}
					}
					Orphan = false;
				}

				foreach (string errdirs in ErrorDirs)
				{
					try
					{
						FileOps.FolderDeleteEx(errdirs);
						Statistics.del_compare_folders++;
					}
					catch (Exception exp)
					{
						Err.Add(exp.Message);
					}
				}
			}
		}
		catch (Exception exp)
		{
			throw exp;
		}	

		return(Err);
	}
}
