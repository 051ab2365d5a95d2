/*
 * Holds the user-scoped File Compare options: the two folder paths, an extension string and five
 * flags. Each property reads and writes its value by name through the ApplicationSettingsBase
 * indexer. All callers reach one shared instance through Default, which is wrapped by Synchronized
 * so access from several threads is serialized. Values are loaded from the user's settings store,
 * and changes are kept only after Save is called on that instance.
 */
namespace FileCompare.Properties
{
	/// <summary>
	/// The user-scoped settings that File Compare keeps between runs.
	/// </summary>
	internal sealed class Settings : System.Configuration.ApplicationSettingsBase
	{
		/// <summary>
		/// Created once when the class loads, so a change made through Default in one place is seen
		/// by every other reader.
		/// </summary>
		private static Settings defaultInstance = ((Settings)(System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

		public static Settings Default
		{
			get
			{
				return defaultInstance;
			}
		}

		/// <summary>
		/// Until a user value is stored, each string setting reads back its attribute default and
		/// each flag reads back false.
		/// </summary>
		[System.Configuration.UserScopedSettingAttribute()]
		[System.Configuration.DefaultSettingValueAttribute("")]
		public string masterfolder
		{
			get
			{
				// The getter casts the stored object back to the property's type. The key must
				// match a defined setting name exactly, or the indexer throws.
				return ((string)(this["masterfolder"]));
			}
			set
			{
				this["masterfolder"] = value;
			}
		}

		[System.Configuration.UserScopedSettingAttribute()]
		[System.Configuration.DefaultSettingValueAttribute("")]
		public string comparefolder
		{
			get
			{
				return ((string)(this["comparefolder"]));
			}
			set
			{
				this["comparefolder"] = value;
			}
		}

		[System.Configuration.UserScopedSettingAttribute()]
		[System.Configuration.DefaultSettingValueAttribute("False")]
		public bool subdir
		{
			get
			{
				return ((bool)(this["subdir"]));
			}
			set
			{
				this["subdir"] = value;
			}
		}

		[System.Configuration.UserScopedSettingAttribute()]
		[System.Configuration.DefaultSettingValueAttribute("False")]
		public bool size
		{
			get
			{
				return ((bool)(this["size"]));
			}
			set
			{
				this["size"] = value;
			}
		}

		[System.Configuration.UserScopedSettingAttribute()]
		[System.Configuration.DefaultSettingValueAttribute("False")]
		public bool date
		{
			get
			{
				return ((bool)(this["date"]));
			}
			set
			{
				this["date"] = value;
			}
		}

		[System.Configuration.UserScopedSettingAttribute()]
		[System.Configuration.DefaultSettingValueAttribute("False")]
		public bool hide
		{
			get
			{
				return ((bool)(this["hide"]));
			}
			set
			{
				this["hide"] = value;
			}
		}

		[System.Configuration.UserScopedSettingAttribute()]
		[System.Configuration.DefaultSettingValueAttribute("False")]
		public bool filterexclude
		{
			get
			{
				return ((bool)(this["filterexclude"]));
			}
			set
			{
				this["filterexclude"] = value;
			}
		}

		[System.Configuration.UserScopedSettingAttribute()]
		[System.Configuration.DefaultSettingValueAttribute("")]
		public string ext
		{
			get
			{
				return ((string)(this["ext"]));
			}
			set
			{
				this["ext"] = value;
			}
		}
	}
}
