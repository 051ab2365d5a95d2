/*
 * Shared helpers for the tests. The static constructor points XDG_CONFIG_HOME and XDG_DATA_HOME
 * into a fresh temporary folder, and reflection helpers reach private members. Parallel runs are
 * off because environment variables, the current directory and Settings.Default are shared by the
 * whole process.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FileCompare.Tests
{
	/// <summary>
	/// Temp folders for the tests, with the user's settings folders pointed into one of them.
	/// </summary>
	internal static class TestEnv
	{
		static TestEnv()
		{
			string home = NewFolder();
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(home, "config"));
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(home, "data"));
			Directory.CreateDirectory(Path.Combine(home, "config"));
		}

		/// <summary>
		/// Empty on purpose: calling it makes the static constructor run.
		/// </summary>
		internal static void Init()
		{
		}

		internal static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "fctest-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		internal static string WriteFile(string path, string text, DateTime time)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, text);
			File.SetLastWriteTime(path, time);
			return path;
		}

		internal static T Get<T>(object o, string name)
		{
			// Finds only private instance fields declared on the object's own runtime type, not
			// private fields of base classes.
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		internal static void Set(object o, string name, object value)
		{
			o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
		}

		internal static object Call(object o, string name, params object[] args)
		{
			try
			{
				return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
			}
			catch (TargetInvocationException e)
			{
				// Rethrows the handler's own exception so assertions see its real type.
				throw e.InnerException;
			}
		}
	}
}
