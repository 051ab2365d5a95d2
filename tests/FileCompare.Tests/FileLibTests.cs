/*
 * Tests FileLib.IO against a fresh temporary root for each test. Most operations come in pairs: a
 * bool form, and an Ex form that returns null on success or an error string otherwise. The
 * expected paths use "/" separators and a "/" root, so these expectations hold on a Unix-like file
 * system. Names turns full paths into sorted paths relative to root, so the order in which files
 * are listed does not matter.
 */
using System;
using System.IO;
using System.Linq;
using FileLib;
using Xunit;
using static FileCompare.Tests.TestEnv;

namespace FileCompare.Tests
{
	/// <summary>
	/// FileLib's jobs, through FileLib.IO.
	/// </summary>
	public class FileLibTests : IDisposable
	{
		private readonly string root;
		private readonly IO io = new IO();
		private static readonly DateTime Day = new DateTime(2020, 1, 1, 10, 0, 0);

		public FileLibTests()
		{
			root = NewFolder();
		}

		public void Dispose()
		{
			Directory.Delete(root, true);
		}

		private string At(params string[] parts)
		{
			return Path.Combine(new[] { root }.Concat(parts).ToArray());
		}

		/// <summary>
		/// Cuts off root and the separator after it, then sorts the results.
		/// </summary>
		private string[] Names(string[] paths)
		{
			return paths.Select(p => p.Substring(root.Length + 1)).OrderBy(p => p).ToArray();
		}

		[Fact]
		public void FilesExistCopyMoveAndDelete()
		{
			string a = WriteFile(At("a.txt"), "one", Day);
			WriteFile(At("b.txt"), "two", Day);
			Assert.True(io.FileExist(a));
			// With overwrite set, b.txt's "two" is replaced by "one"; after the move and the
			// delete, only c.txt is left.
			Assert.True(io.FileCopy(a, At("b.txt"), true));
			Assert.Equal("one", File.ReadAllText(At("b.txt")));
			Assert.True(io.FileMove(At("b.txt"), At("c.txt")));
			Assert.True(io.FileDelete(a));
			Assert.False(io.FileExist(a));
			Assert.False(io.FileExist(At("b.txt")));
			Assert.True(io.FileExist(At("c.txt")));
		}

		[Fact]
		public void FileExFormsReturnNullOrTheError()
		{
			string a = WriteFile(At("a.txt"), "one", Day);
			Assert.Null(io.FileExistEx(a));
			Assert.Equal("File not found", io.FileExistEx(At("none.txt")));
			// A second copy without overwrite fails because b.txt now exists. The bool form
			// reports the same failure as false.
			Assert.Null(io.FileCopyEx(a, At("b.txt"), false));
			Assert.NotNull(io.FileCopyEx(a, At("b.txt"), false));
			Assert.False(io.FileCopy(a, At("b.txt"), false));
			Assert.Null(io.FileMoveEx(At("b.txt"), At("c.txt")));
			// b.txt has already moved to c.txt, so moving it again fails.
			Assert.NotNull(io.FileMoveEx(At("b.txt"), At("d.txt")));
			Assert.False(io.FileMove(At("b.txt"), At("d.txt")));
			Assert.Null(io.FileDeleteEx(At("c.txt")));
			// Deleting c.txt again, when it is already gone, is still expected to return null and
			// not an error.
			Assert.Null(io.FileDeleteEx(At("c.txt")));

			// A copy from a missing source fails even with overwrite on, and it leaves the
			// destination's text unchanged.
			Assert.False(io.FileCopy(At("none.txt"), a, true));
			Assert.NotNull(io.FileCopyEx(At("none.txt"), a, true));
			Assert.Equal("one", File.ReadAllText(a));
		}

		[Fact]
		public void FoldersExistCreateMoveAndDelete()
		{
			// One call creates both x and the nested y.
			Assert.True(io.FolderCreate(At("x", "y")));
			Assert.True(io.FolderExist(At("x", "y")));
			WriteFile(At("x", "y", "f.txt"), "f", Day);
			Assert.True(io.FolderMove(At("x"), At("z")));
			Assert.False(io.FolderExist(At("x")));
			// z still holds y/f.txt, so FolderDelete is expected to remove a folder that is not
			// empty.
			Assert.True(io.FolderDelete(At("z")));
			Assert.False(io.FolderExist(At("z")));

			Assert.Null(io.FolderCreateEx(At("p")));
			Assert.Null(io.FolderExistEx(At("p")));
			Assert.Null(io.FolderMoveEx(At("p"), At("q")));
			// After p is moved to q, p reports "Directory not found" and a second move of p fails.
			Assert.Equal("Directory not found", io.FolderExistEx(At("p")));
			Assert.NotNull(io.FolderMoveEx(At("p"), At("r")));
			Assert.False(io.FolderMove(At("p"), At("r")));
			Assert.Null(io.FolderDeleteEx(At("q")));
			Assert.False(io.FolderExist(At("q")));
		}

		[Fact]
		public void CopyToLocalPathNameCreatesTheFolder()
		{
			string a = WriteFile(At("a.txt"), "one", Day);
			// The destination ends with a backslash and names a folder that does not exist yet.
			// The folder is created, and the copy keeps the source's file name.
			Assert.Null(io.CopyToLocalPathName(a, At("local", "dir") + "\\"));
			Assert.Equal("one", File.ReadAllText(At("local", "dir", "a.txt")));
			Assert.NotNull(io.CopyToLocalPathName(At("none.txt"), At("local")));
		}

		[Fact]
		public void SyncFolderCopiesAndUpdatesAndKeepsOrphansUnlessAsked()
		{
			// same.txt is identical in both folders, and changed.txt is older in compare.
			// sub/deep/new.txt exists only in master. The two orphan.txt files exist only in
			// compare, one of them inside the folder gone.
			WriteFile(At("m", "same.txt"), "same", Day);
			WriteFile(At("c", "same.txt"), "same", Day);
			WriteFile(At("m", "changed.txt"), "new", Day);
			WriteFile(At("c", "changed.txt"), "old", Day.AddDays(-1));
			WriteFile(At("m", "sub", "deep", "new.txt"), "new", Day);
			WriteFile(At("c", "orphan.txt"), "o", Day);
			WriteFile(At("c", "gone", "orphan.txt"), "o", Day);

			SyncStats stats;
			// SyncFolder returns error messages, and an empty result means success. With the
			// delete flag off, the orphans survive.
			Assert.Empty(io.SyncFolder(At("m"), At("c"), false, out stats));
			Assert.Equal("new", File.ReadAllText(At("c", "changed.txt")));
			Assert.Equal("new", File.ReadAllText(At("c", "sub", "deep", "new.txt")));
			Assert.True(File.Exists(At("c", "orphan.txt")));
			Assert.True(File.Exists(At("c", "gone", "orphan.txt")));
			// The counts are: master folders sub and sub/deep (2), three master files, two folders
			// created in compare, one new file and one update. The identical same.txt is not
			// counted as updated.
			Assert.Equal(2, stats.master_folders);
			Assert.Equal(3, stats.master_files);
			Assert.Equal(2, stats.new_compare_folders);
			Assert.Equal(1, stats.new_compare_files);
			Assert.Equal(1, stats.update_compare_files);
			Assert.Equal(0, stats.del_compare_files + stats.del_compare_folders);

			// A second run with deletion on finds nothing to copy. It removes the orphans and
			// counts one file and one folder, although two orphan files existed.
			Assert.Empty(io.SyncFolder(At("m"), At("c"), true, out stats));
			Assert.Equal(new[] { "c/changed.txt", "c/same.txt", "c/sub/deep/new.txt" }, Names(Directory.GetFiles(At("c"), "*", SearchOption.AllDirectories)));
			Assert.Equal(0, stats.new_compare_files + stats.update_compare_files);
			Assert.Equal(1, stats.del_compare_folders);
			Assert.Equal(1, stats.del_compare_files);
		}

		[Fact]
		public void SyncFolderReportsMissingFolders()
		{
			SyncStats stats;
			var err = io.SyncFolder(At("none"), At("c"), true, out stats);
			// A missing master gives exactly one message that names the path; a missing compare
			// folder also gives errors, but their text is not checked.
			Assert.Equal("Could not find or access Master folder; " + At("none"), Assert.Single(err));

			WriteFile(At("m", "a.txt"), "a", Day);
			Assert.NotEmpty(io.SyncFolder(At("m"), At("none"), true, out stats));
		}

		[Fact]
		public void SyncFolderMapsOnlyTheLeadingMasterPath()
		{
			// The name "am" contains "m". A result of c/am and not c/ac shows that only the
			// leading master path is mapped to the compare path.
			WriteFile(At("m", "am", "x.txt"), "x", Day);
			string cwd = Environment.CurrentDirectory;
			// The current directory is process-wide, so it is restored in finally. TestEnv turns
			// off parallel runs for this reason as well.
			Environment.CurrentDirectory = root;
			try
			{
				SyncStats stats;
				Assert.Empty(io.SyncFolder("m", "c", true, out stats));
			}
			finally
			{
				Environment.CurrentDirectory = cwd;
			}
			Assert.Equal(new[] { "c/am/x.txt", "m/am/x.txt" }, Names(Directory.GetFiles(root, "*", SearchOption.AllDirectories)));
		}

		[Fact]
		public void GetFilesAndFoldersFromTheTopOrAllFolders()
		{
			WriteFile(At("a.txt"), "a", Day);
			WriteFile(At("s", "b.txt"), "b", Day);
			WriteFile(At("s", "t", "c.bmp"), "c", Day);
			// TopFolderOnly stays in root. "*.txt" skips c.bmp. GetFolders lists only subfolders
			// and never root. A missing folder throws and does not return an empty result.
			Assert.Equal(new[] { "a.txt" }, Names(io.GetFiles(root, "*.*", SeachingOptions.TopFolderOnly)));
			Assert.Equal(new[] { "a.txt", "s/b.txt" }, Names(io.GetFiles(root, "*.txt", SeachingOptions.AllFolders)));
			Assert.Equal(new[] { "s" }, Names(io.GetFolders(root, "*", SeachingOptions.TopFolderOnly)));
			Assert.Equal(new[] { "s", "s/t" }, Names(io.GetFolders(root, "*", SeachingOptions.AllFolders)));
			Assert.Throws<DirectoryNotFoundException>(() => io.GetFiles(At("none"), "*", SeachingOptions.AllFolders));
		}

		[Fact]
		public void GetFilesFiltersByExtensionDateAndSize()
		{
			// The arguments after the option are: the extensions, a lower and an upper bound on
			// write time, and a minimum and maximum size. DateTime.MinValue and 0 mean no limit.
			WriteFile(At("old.txt"), "a", Day.AddDays(-10));
			WriteFile(At("day.BMP"), "b", Day);
			WriteFile(At("new.txt"), "c", Day.AddDays(10));
			// This file is exactly 2 × 1048576 bytes, so a minimum of 2 keeps it and a maximum of
			// 1 drops it: size is counted in units of 1048576 bytes, and the bounds are inclusive.
			File.WriteAllBytes(At("big.dat"), new byte[2 * 1048576]);
			File.SetLastWriteTime(At("big.dat"), Day);
			var all = SeachingOptions.AllFolders;
			var none = DateTime.MinValue;
			// Extensions match without regard to case, with or without the leading dot, so "txt"
			// and ".bmp" match day.BMP.
			Assert.Equal(new[] { "day.BMP", "new.txt", "old.txt" }, Names(io.GetFiles(root, "*", all, new[] { "txt", ".bmp" }, none, none, 0, 0)));
			// Both date bounds include a file written exactly at Day, so day.BMP and big.dat pass
			// either bound.
			Assert.Equal(new[] { "big.dat", "day.BMP", "new.txt" }, Names(io.GetFiles(root, "*", all, null, Day, none, 0, 0)));
			Assert.Equal(new[] { "big.dat", "day.BMP", "old.txt" }, Names(io.GetFiles(root, "*", all, null, none, Day, 0, 0)));
			Assert.Equal(new[] { "big.dat" }, Names(io.GetFiles(root, "*", all, null, none, none, 2, 0)));
			Assert.Equal(new[] { "day.BMP", "new.txt", "old.txt" }, Names(io.GetFiles(root, "*", all, null, none, none, 0, 1)));
			Assert.Equal(new[] { "day.BMP" }, Names(io.GetFiles(root, "*", all, new[] { "bmp" }, Day, Day, 0, 1)));
		}

		[Fact]
		public void PathAndSizeHelpers()
		{
			// Only the last dot starts the extension, so name.part.txt gives ".txt" and
			// "name.part".
			string a = WriteFile(At("dir", "name.part.txt"), "12345", Day);
			Assert.Equal(5, io.GetFileSize(a));
			Assert.Equal("name.part.txt", io.GetFileName(a));
			Assert.Equal(".txt", io.GetExtension(a));
			Assert.Equal("name.part", io.GetFileNameWithoutExtension(a));
			// The ".." segment is resolved, giving back the plain path a.
			Assert.Equal(a, io.GetFullPath(Path.Combine(root, "dir", "..", "dir", "name.part.txt")));
			Assert.Equal("/", io.GetPathRoot(a));
			Assert.Equal(At("dir"), io.GetFolderName(a));
			Assert.Equal(Path.GetTempPath(), io.GetTempPath());
		}

		[Fact]
		public void TimestampsAndAttributes()
		{
			string a = WriteFile(At("a.txt"), "a", Day);
			Assert.Equal(Day, io.GetLastWriteTime(a));
			Assert.True(io.SetLastWriteTime(a, Day.AddHours(1)));
			Assert.Equal(Day.AddHours(1), io.GetLastWriteTime(a));
			// A UTC time set through the UTC setter reads back unchanged from the UTC getter. The
			// local setter afterwards restores Day.
			DateTime utc = new DateTime(2021, 6, 1, 12, 0, 0, DateTimeKind.Utc);
			Assert.Null(io.SetLastWriteTimeUtcEx(a, utc));
			Assert.Equal(utc, io.GetLastWriteTimeUtc(a));
			Assert.True(io.SetLastWriteTimeUtc(a, utc.AddDays(1)));
			Assert.Null(io.SetLastWriteTimeEx(a, Day));
			Assert.Equal(Day, io.GetLastWriteTime(a));

			File.SetAttributes(a, FileAttributes.ReadOnly);
			// ReadOnly is cleared; the Ex form on a missing file returns an error string.
			Assert.True(io.SetNormalFileAttribute(a));
			Assert.Equal(0, (int)(File.GetAttributes(a) & FileAttributes.ReadOnly));
			Assert.NotNull(io.SetNormalFileAttributeEx(At("none.txt")));
		}

		[Fact]
		public void ConvertLocalPathToShareUsesTheAdministrativeShare()
		{
			// The local path does not exist on the test machine, so the conversion is expected to
			// be plain string mapping from drive letter to the C$ share.
			Assert.Equal(@"\\server1\C$\Data\Reports", io.ConvertLocalPathToShare(@"C:\Data\Reports", "server1"));
		}

		[Fact]
		public void LogsErrorsAndInformationOnlyWhenCaptured()
		{
			string logs = At("logs");
			Directory.CreateDirectory(logs);
			// Takes a user name and a log folder. Errors are written to SysEvent.log there; the
			// successful FolderExist before CaptureInfoLogs writes nothing, so the log holds one
			// line.
			IO logged = new IO("tester", logs);
			Assert.True(logged.FolderExist(root));
			Assert.NotNull(logged.FileCopyEx(At("none.txt"), At("b.txt"), true));
			string[] lines = File.ReadAllLines(Path.Combine(logs, "SysEvent.log"));
			// Lines are tab-separated. The first field is skipped, and the next three must be the
			// level, the user and the method.
			Assert.Equal("ERR\ttester\tIO.FileCopyEx", string.Join("\t", Assert.Single(lines).Split('\t').Skip(1).Take(3)));

			logged.CaptureInfoLogs = true;
			logged.FolderExist(root);
			// Once CaptureInfoLogs is on, a successful call writes an INF line with its argument
			// as FolderName=path.
			Assert.Contains("\tINF\ttester\tIO.FolderExist\tFolderName=" + root, File.ReadAllLines(Path.Combine(logs, "SysEvent.log"))[1]);
		}
	}
}
