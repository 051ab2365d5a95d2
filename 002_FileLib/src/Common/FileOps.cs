/*
 * Wraps System.IO file, folder, path and timestamp calls in internal static helpers, most of them
 * in pairs. The Boolean form of a pair returns true once the call finishes, and the Ex form
 * returns nothing. In both forms a failure reaches the caller only as an exception, raised by the
 * library or by the method itself. The helpers keep no state and need no call order.
 * CopyToLocalPathName is the one composite path: it chains FolderCreate, FileCopy and a
 * File.Exists check to place a file, under its own name, inside a target folder.
 */
using System;
using System.IO;

namespace Common
{
	internal class FileOps 
	{
	
		internal static void CopyToLocalPathName(string SourcePathName, string LocalPath)
		{
			// Copies file to local folder, overwriting an existing copy
			// Creates the folder when missing
			// C:\\Data\\test.txt Copies to G:\\temp\\test.txt
			
			// Drop a trailing backslash from the folder.
			if (LocalPath.EndsWith("\\"))
			{
				// Only one trailing backslash is removed, so G:\temp\ becomes G:\temp and the
				// later join adds one separator; a path ending in two backslashes keeps one of
				// them.
				LocalPath = LocalPath.Substring(0, LocalPath.Length - 1);
			}
			
			// FolderCreate runs first because File.Copy fails when the destination folder is
			// missing; the copy passes true, so an existing file of the same name is replaced.
			try
			{				
				// Make sure the folder exists.
                FolderCreate(LocalPath);

				// Copy the file up
				FileCopy(SourcePathName,LocalPath + "\\" +
					System.IO.Path.GetFileName(SourcePathName),true);

				// Make sure the file is copied
				if (!System.IO.File.Exists(LocalPath + "\\" +
					System.IO.Path.GetFileName(SourcePathName)))
				{
					// This is reached only if the copy returned without error but no file stands
					// at the destination; the exception then goes to the catch below and is thrown
					// on to the caller.
					throw new Exception("LocalPath File not found.");
				}
			}
			catch (System.Exception exp)
			{
				throw exp;
			}

		}

		internal static Boolean FileExist(String FileName)
		{
			return File.Exists(FileName);
		}

		/// <summary>
		/// A missing file becomes an exception with a plain message instead of a false result.
		/// </summary>
		internal static void FileExistEx(String FileName)
		{
			if (!File.Exists(FileName))
			  throw new Exception("File not found");
		}

		internal static Boolean FileMove(String SourceFile, String DestinationFile)
		{
			// File.Move raises an exception when the source is missing or the destination already
			// exists, so true here means the move completed.
			File.Move(SourceFile,DestinationFile);
			return true;
		}

		internal static void FileMoveEx(String SourceFile, String DestinationFile)
		{
			File.Move(SourceFile,DestinationFile);
		}

		/// <summary>
		/// OverWrite decides whether an existing destination is replaced or the copy raises an
		/// IOException.
		/// </summary>
		internal static Boolean FileCopy(String SourceFile, String DestinationFile, Boolean OverWrite)
		{
			File.Copy(SourceFile,DestinationFile,OverWrite);
			return true;
		}

		internal static void FileCopyEx(String SourceFile, String DestinationFile, Boolean OverWrite)
		{
			File.Copy(SourceFile,DestinationFile,OverWrite);
		}

		internal static Boolean FileDelete(String FileName)
		{
			// A missing file is not an error: the delete is skipped and true is still returned.
			if (FileExist(FileName))
				File.Delete(FileName);
			return true;
		}

		internal static void FileDeleteEx(String FileName)
		{
			if (FileExist(FileName))
				File.Delete(FileName);
		}

		internal static Boolean FolderExist(String FolderName)
		{
			return Directory.Exists(FolderName);
		}

		internal static void FolderExistEx(String FolderName)
		{
			if (!Directory.Exists(FolderName))
				throw new Exception("Directory not found");
		}

		internal static Boolean FolderCreate(String FolderName)
		{			
            // Directory.CreateDirectory also creates any missing parent folders, so G:\a\b works
            // even when G:\a does not exist.
            if (!FolderExist(FolderName))
                Directory.CreateDirectory(FolderName);
			return true;
		}

		internal static void FolderCreateEx(String FolderName)
		{			
            if (!FolderExist(FolderName))
                Directory.CreateDirectory(FolderName);
		}

		internal static Boolean FolderMove(String SourceDir, String DestinationDir)
		{
			Directory.Move(SourceDir,DestinationDir);
			return true;
		}

		internal static void FolderMoveEx(String SourceDir, String DestinationDir)
		{			
			Directory.Move(SourceDir,DestinationDir);
		}

		internal static Boolean FolderDelete(String FolderName)
		{
			// The delete is recursive and removes all files and subfolders; a folder that does not
			// exist is skipped and the method still yields true.
			if (FolderExist(FolderName))
				Directory.Delete(FolderName,true);
			return true;
		}

		internal static void FolderDeleteEx(String FolderName)
		{			
			if (FolderExist(FolderName))
				Directory.Delete(FolderName,true);
		}
		
		internal static Int64 GetFileSize(String FileName)
		{
			// The size is in bytes from FileInfo.Length; a missing file raises
			// FileNotFoundException when Length is read.
			System.IO.FileInfo File = new FileInfo(FileName);
			return File.Length;
		}

		internal static String GetFileName(String FileName)
		{
			return Path.GetFileName(FileName);
		}

		internal static String GetExtension(String FileName)
		{
			return Path.GetExtension(FileName);
		}

		internal static String GetFileNameWithoutExtension(String FileName)
		{
		   return Path.GetFileNameWithoutExtension(FileName);
		}
		 
		internal static String GetFullPath(String FileName)
		{
		   return Path.GetFullPath(FileName);
		}

		internal static String GetPathRoot(String FileName)
		{
		   return Path.GetPathRoot(FileName);
		}

		internal static String GetFolderName(String FileName)
		{
			return Path.GetDirectoryName(FileName);
		}

		internal static String GetTempPath()
		{
			return Path.GetTempPath();
		}

		internal static String[] GetFiles(String Folder,String Filter,SearchOption Options)
		{
			// Filter is a wildcard pattern such as *.txt; SearchOption.AllDirectories extends the
			// search through subfolders, while TopDirectoryOnly keeps it to Folder.
			String[] Files = Directory.GetFiles(Folder,Filter,Options);
			return Files;
		}

		internal static String[] GetFolders(String Folder,String Filter,SearchOption Options)
		{
			String[] Folders = Directory.GetDirectories(Folder,Filter,Options);
			return Folders;
		}

		internal static DateTime GetLastWriteTime(string FileName)
		{
			// Reads the last write time of the given path in local time; the Utc methods below do
			// the same in UTC.
			return Directory.GetLastWriteTime(FileName);
		}

		internal static DateTime GetLastWriteTimeUtc(string FileName)
		{
			return Directory.GetLastWriteTimeUtc(FileName);
		}

		internal static Boolean SetLastWriteTime(string FileName, DateTime Time)
		{
			Directory.SetLastWriteTime(FileName, Time);
			return true;
		}

		internal static void SetLastWriteTimeEx(string FileName, DateTime Time)
		{
			
				Directory.SetLastWriteTime(FileName, Time);
				
		}
		internal static Boolean SetLastWriteTimeUtc(string FileName, DateTime Time)
		{
			Directory.SetLastWriteTimeUtc(FileName, Time);
			return true;
		}

		internal static void SetLastWriteTimeUtcEx(string FileName, DateTime Time)
		{
			
				Directory.SetLastWriteTimeUtc(FileName, Time);
				
		}
		
		internal static Boolean SetNormalFileAttribute(string FileName)
		{
			// Setting Normal replaces every other attribute, which clears flags such as ReadOnly
			// and Hidden on the file.
			File.SetAttributes(FileName, FileAttributes.Normal);
			return true;
		}

		internal static void SetNormalFileAttributeEx(string FileName)
		{
		   File.SetAttributes(FileName, FileAttributes.Normal);
		}
	}
}
