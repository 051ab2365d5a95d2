/*
 * Internal enums giving the category and type values passed to the log calls.
 */
namespace Common
{
	internal enum ErrTypes
	{
		Generic,
		Security,
		System,
		Back,
	}

	internal enum LogTypes
	{
		Information,
		Warning,
		Error,
	}

	internal enum LogCategories
	{
		Application,
		Security,
		System,
		Database,
	}
}
