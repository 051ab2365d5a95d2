/*
 * SeachingOptions picks a recursive or top-level listing for IO.GetFiles and IO.GetFolders, and
 * SyncStats carries public sync counts copied from Sync's internal struct.
 */
namespace FileLib
{
	public enum SeachingOptions
	{
		AllFolders,
		TopFolderOnly,
	}

    public struct SyncStats
    {
        public int master_folders;
        public int master_files;
        public int new_compare_folders;
        public int new_compare_files;
        public int update_compare_files;
        public int del_compare_folders;
        public int del_compare_files;
    }
}
