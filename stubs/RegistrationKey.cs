// Stand-in for the maker's registration key check, which cannot be had here: it accepts no key.
namespace Common
{
	internal class RegistrationKey
	{
		internal static bool IsValid(string UserName, string Key)
		{
			return false;
		}
	}
}
