/*
 * Console entry point that takes the master, compare and log folders as arguments. It builds an IO
 * for the current user, runs one SyncFolder pass, prints the returned counts and then prints each
 * error string.
 */
using System;
using System.Collections;
using FileLib;

namespace FileLibExample
{
	/// <summary>
	/// Syncs a master folder into a compare folder with FileLib, deleting orphans, and prints the statistics and any errors.
	/// </summary>
	class Program
	{
		static int Main(string[] args)
		{
			// Exit codes are 2 when fewer than three arguments are given, 1 when SyncFolder
			// returned any errors, and 0 otherwise.
			if (args.Length < 3)
			{
				Console.WriteLine("Usage: FileLibExample.exe <master folder> <compare folder> <log folder>");
				return 2;
			}

			IO io = new IO(Environment.UserName, args[2], true);
			SyncStats Statistics;
			ArrayList Err = io.SyncFolder(args[0], args[1], true, out Statistics);

			Console.WriteLine("Master folders:          " + Statistics.master_folders);
			Console.WriteLine("Master files:            " + Statistics.master_files);
			Console.WriteLine("New compare folders:     " + Statistics.new_compare_folders);
			Console.WriteLine("New compare files:       " + Statistics.new_compare_files);
			Console.WriteLine("Updated compare files:   " + Statistics.update_compare_files);
			Console.WriteLine("Deleted compare folders: " + Statistics.del_compare_folders);
			Console.WriteLine("Deleted compare files:   " + Statistics.del_compare_files);
			// The foreach casts each element to string, so an entry of any other type would throw
			// InvalidCastException.
			foreach (string e in Err)
			{
				Console.WriteLine("Error: " + e);
			}
			return (Err.Count == 0 ? 0 : 1);
		}
	}
}
