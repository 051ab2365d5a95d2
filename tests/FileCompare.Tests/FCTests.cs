/*
 * Runs the FC form and its handlers headless through reflection. The constructor builds a
 * temporary tree with master folder m and compare folder c, and each test fills the form's private
 * text boxes and check boxes by field name. It then invokes private methods such as Compare,
 * Reconcile and the click handlers through TestEnv.Call. Results are read back from the lvFC list
 * view as "status name" strings, and the private counters are read with TestEnv.Get. Every test
 * gets a fresh form and fresh folders, and Dispose deletes both.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static FileCompare.Tests.TestEnv;

namespace FileCompare.Tests
{
	/// <summary>
	/// File Compare's window, through the real FC form and its handlers.
	/// </summary>
	public class FCTests : IDisposable
	{
		/// <summary>
		/// master and compare are not readonly because MissingFolderFailsTheCompareWithAnError
		/// points master at a folder that was never made.
		/// </summary>
		private string root, master, compare;
		private readonly FC fc;
		/// <summary>
		/// All files get this write time, so a date difference exists only where a test shifts one
		/// copy.
		/// </summary>
		private static readonly DateTime Day = new DateTime(2020, 1, 1, 10, 0, 0);

		/// <summary>
		/// Fixture: a.txt is the same in both folders; b.txt has the same time but 6 bytes
		/// ("longer") against 5 ("short"); sub/c.bmp exists only under master.
		/// </summary>
		public FCTests()
		{
			// Init runs before anything else so TestEnv's static constructor redirects the
			// settings folders before FC or Settings.Default is touched.
			Init();
			root = NewFolder();
			master = Path.Combine(root, "m");
			compare = Path.Combine(root, "c");
			Directory.CreateDirectory(compare);
			WriteFile(Path.Combine(master, "a.txt"), "same", Day);
			WriteFile(Path.Combine(compare, "a.txt"), "same", Day);
			WriteFile(Path.Combine(master, "b.txt"), "longer", Day);
			WriteFile(Path.Combine(compare, "b.txt"), "short", Day);
			WriteFile(Path.Combine(master, "sub", "c.bmp"), "new", Day);
			fc = new FC();
		}

		public void Dispose()
		{
			fc.Dispose();
			Directory.Delete(root, true);
		}

		/// <summary>
		/// Reads a private field of the form by name; a misspelt name makes GetField return null
		/// and the call fails with NullReferenceException.
		/// </summary>
		private T Control<T>(string name) { return Get<T>(fc, name); }
		private ListView List { get { return Control<ListView>("lvFC"); } }

		/// <summary>
		/// Only ever ticks boxes, so a box ticked in an earlier call stays ticked and tests untick
		/// by hand. The list is cleared first so that only this run's rows are returned. Compare
		/// runs synchronously, and its exceptions reach the test unwrapped.
		/// </summary>
		private string[] Compare(params string[] ticked)
		{
			foreach (string name in ticked) Control<CheckBox>(name).Checked = true;
			Control<TextBox>("txtMaster").Text = master;
			Control<TextBox>("txtCompare").Text = compare;
			List.Items.Clear();
			Call(fc, "Compare");
			return Rows();
		}

		/// <summary>
		/// Keeps the text from the last space onward, e.g. "Not Found c.bmp" gives " c.bmp", so
		/// rows sort by file name even when the status holds a space.
		/// </summary>
		private static string ByName(string row) { return row.Substring(row.LastIndexOf(' ')); }

		private string[] Rows()
		{
			// Takes the first column as the status and the third column as the file name.
			return List.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[2].Text).ToArray();
		}

		[Fact]
		public void WindowOpensWithTitleAndVersionAndNothingSaved()
		{
			// Settings.Default is shared by every test, so the saved values are blanked before the
			// form loads them.
			Properties.Settings.Default.masterfolder = "";
			Properties.Settings.Default.comparefolder = "";
			Properties.Settings.Default.ext = "";
			fc.Show();
			Assert.Equal("File Compare " + typeof(FC).Assembly.GetName().Version, fc.Text);
			Assert.False(Control<CheckBox>("chkSave").Checked);
			// IsValid as shown returns false for every key, so nothing can be registered here and
			// the Register button is expected to stay visible.
			Assert.True(Control<Button>("btnRegister").Visible);
		}

		[Fact]
		public void BeginIsEnabledOnlyWhenBothFoldersAreSetAndDiffer()
		{
			Control<TextBox>("txtMaster").Text = master;
			Assert.False(Control<Button>("btnBegin").Enabled);
			Control<TextBox>("txtCompare").Text = master;
			Assert.False(Control<Button>("btnBegin").Enabled);
			Control<TextBox>("txtCompare").Text = compare;
			Assert.True(Control<Button>("btnBegin").Enabled);
		}

		[Fact]
		public void CompareListsMissingAndDifferentFilesWithTheirIcons()
		{
			Compare("chkSubDir", "chkSize");
			Assert.Equal(new[] { "Match a.txt", "Size b.txt", "Not Found c.bmp" }, Rows().OrderBy(ByName).ToArray());
			// Keys by status text, which works only because each status appears once in this run.
			var icons = List.Items.Cast<ListViewItem>().ToDictionary(i => i.Text, i => i.ImageIndex);
			Assert.Equal(0, icons["Match"]);
			Assert.Equal(1, icons["Size"]);
			Assert.Equal(2, icons["Not Found"]);
			// Three files are checked: a.txt matches, while b.txt (Size) and c.bmp (Not Found)
			// make the two differences.
			Assert.Equal(3L, Get<long>(fc, "m_total"));
			Assert.Equal(1L, Get<long>(fc, "m_totalmatch"));
			Assert.Equal(2L, Get<long>(fc, "m_totaldiff"));
		}

		[Fact]
		public void CompareNamesEachDifferenceOfSizeAndDate()
		{
			// d.txt differs only in date, and e.txt differs in both size and date, one day later.
			WriteFile(Path.Combine(master, "d.txt"), "same", Day);
			WriteFile(Path.Combine(compare, "d.txt"), "same", Day.AddDays(1));
			WriteFile(Path.Combine(master, "e.txt"), "longer", Day);
			WriteFile(Path.Combine(compare, "e.txt"), "short", Day.AddDays(1));
			string[] rows = Compare("chkSize", "chkDate");
			Assert.Equal(new[] { "Match a.txt", "Size b.txt", "Date d.txt", "Size & Date e.txt" }, rows.OrderBy(ByName).ToArray());

			// With size off, b.txt (same time) becomes Match and e.txt shows only Date.
			Control<CheckBox>("chkSize").Checked = false;
			rows = Compare();
			Assert.Equal(new[] { "Match a.txt", "Match b.txt", "Date d.txt", "Date e.txt" }, rows.OrderBy(ByName).ToArray());

			Control<CheckBox>("chkDate").Checked = false;
			// The match counter is zeroed by hand so the later assertion counts just this run's
			// four matches.
			Set(fc, "m_totalmatch", 0L);
			rows = Compare();
			Assert.Equal(new[] { "Match a.txt", "Match b.txt", "Match d.txt", "Match e.txt" }, rows.OrderBy(ByName).ToArray());
			Assert.Equal(4L, Get<long>(fc, "m_totalmatch"));
		}

		[Fact]
		public void HiddenMatchesAreCountedButNotListed()
		{
			// a.txt matches and is hidden, yet it is still counted; without chkSubDir, c.bmp is
			// not considered at all.
			Assert.Equal(new[] { "Size b.txt" }, Compare("chkSize", "chkHide"));
			Assert.Equal(1L, Get<long>(fc, "m_totalmatch"));
		}

		[Fact]
		public void ExtensionFilterIncludesOrExcludes()
		{
			// Entries are given with and without a leading dot; with include, only c.bmp is
			// listed.
			Control<TextBox>("txtEXT").Text = "bmp;.xyz";
			Control<RadioButton>("optIN").Checked = true;
			Assert.Equal(new[] { "Not Found c.bmp" }, Compare("chkSubDir"));
			// chkSubDir is still ticked from the last call, so c.bmp drops out through the exclude
			// filter and not through depth.
			Control<RadioButton>("optEX").Checked = true;
			Assert.Equal(new[] { "Match a.txt", "Size b.txt" }, Compare("chkSize").OrderBy(r => r).ToArray());
			// "t" does not exclude .txt files, so an entry must match the whole extension; the
			// empty entry after the trailing semicolon removes nothing.
			Control<TextBox>("txtEXT").Text = "bmp;t;";
			Assert.Equal(new[] { "Match a.txt", "Size b.txt" }, Compare().OrderBy(r => r).ToArray());
		}

		[Fact]
		public void MissingFolderFailsTheCompareWithAnError()
		{
			master = Path.Combine(root, "missing");
			Assert.ThrowsAny<Exception>(() => Compare());
		}

		[Fact]
		public void StopEndsCompareAndReconcile()
		{
			// Stopping first leaves the next Compare with nothing listed. m_stop is then set back
			// by reflection so the later run can proceed.
			Call(fc, "btnStop_Click", this, EventArgs.Empty);
			Assert.Empty(Compare("chkSubDir"));

			Set(fc, "m_stop", false);
			// chkSubDir is still ticked and size is not checked, so only the Not Found c.bmp row
			// is listed.
			Compare("chkHide");
			Assert.Single(Rows());
			// With reconcile already stopped, Reconcile copies nothing and c.bmp never reaches the
			// compare folder.
			Call(fc, "btnStopRecon_Click", this, EventArgs.Empty);
			Call(fc, "Reconcile");
			Assert.False(File.Exists(Path.Combine(compare, "sub", "c.bmp")));
		}

		[Fact]
		public void ColumnClickSortsAndThenReverses()
		{
			fc.Show();
			Compare("chkSubDir", "chkSize");
			// Column 2 holds the file name; the first click sorts ascending, and a second click on
			// the same column reverses the order.
			Call(fc, "lvFC_ColumnClick", this, new ColumnClickEventArgs(2));
			Assert.Equal(new[] { "Match a.txt", "Size b.txt", "Not Found c.bmp" }, Rows());
			Call(fc, "lvFC_ColumnClick", this, new ColumnClickEventArgs(2));
			Assert.Equal(new[] { "Not Found c.bmp", "Size b.txt", "Match a.txt" }, Rows());
		}

		[Fact]
		public void RemoveDropsSelectedRowsAndUpdatesTheCount()
		{
			fc.Show();
			Compare("chkSubDir", "chkSize");
			List.Items[0].Selected = true;
			Call(fc, "mnuRemove_Click", this, EventArgs.Empty);
			Assert.Equal(2, List.Items.Count);
			Assert.Equal("2 results", Control<StatusStrip>("statusStrip1").Items[0].Text);

			List.Items[0].Selected = true;
			// Enter leaves the list alone, while Delete removes the selected row.
			Call(fc, "lvFC_KeyDown", this, new KeyEventArgs(Keys.Enter));
			Assert.Equal(2, List.Items.Count);
			Call(fc, "lvFC_KeyDown", this, new KeyEventArgs(Keys.Delete));
			Assert.Single(Rows());
		}

		[Fact]
		public void ReconcileCopiesEveryDifferenceAndThenAllMatch()
		{
			// After Reconcile copies each difference from master to compare, a second run with the
			// same options still ticked finds all three files matching.
			Compare("chkSubDir", "chkSize", "chkDate");
			Call(fc, "Reconcile");
			Assert.Equal("new", File.ReadAllText(Path.Combine(compare, "sub", "c.bmp")));
			Assert.All(Compare(), r => Assert.StartsWith("Match", r));
			Assert.Equal(3, List.Items.Count);
		}

		[Fact]
		public void SaveOnExitKeepsFoldersAndOptionsForTheNextStart()
		{
			fc.Show();
			Control<TextBox>("txtMaster").Text = master;
			Control<TextBox>("txtCompare").Text = compare;
			Control<CheckBox>("chkDate").Checked = true;
			Control<RadioButton>("optEX").Checked = true;
			Control<TextBox>("txtEXT").Text = "txt";
			Control<CheckBox>("chkSave").Checked = true;
			// Closing with chkSave ticked writes the folders and options, and Reload reads them
			// back from disk the way a new start would.
			fc.Close();
			Properties.Settings.Default.Reload();

			using (FC next = new FC())
			{
				next.Show();
				Assert.Equal(master, Get<TextBox>(next, "txtMaster").Text);
				Assert.Equal(compare, Get<TextBox>(next, "txtCompare").Text);
				Assert.True(Get<CheckBox>(next, "chkDate").Checked);
				// chkSize was never ticked in this test, so the saved value is false.
				Assert.False(Get<CheckBox>(next, "chkSize").Checked);
				Assert.True(Get<RadioButton>(next, "optEX").Checked);
				Assert.Equal("txt", Get<TextBox>(next, "txtEXT").Text);
				Assert.True(Get<CheckBox>(next, "chkSave").Checked);

				// The form is closed with chkSave unticked, so the changed extension "bmp" is not
				// written and the saved value stays "txt".
				Get<TextBox>(next, "txtEXT").Text = "bmp";
				Get<CheckBox>(next, "chkSave").Checked = false;
				next.Close();
			}
			Properties.Settings.Default.Reload();
			Assert.Equal("txt", Properties.Settings.Default.ext);
		}

		[Fact]
		public void ExitClosesTheWindow()
		{
			fc.Show();
			Call(fc, "btnExit_Click", this, EventArgs.Empty);
			Assert.True(fc.IsDisposed);
		}

		[Fact]
		public void SorterFollowsTheOrderWithoutRegardToCase()
		{
			ListViewColumnSorter sorter = new ListViewColumnSorter();
			ListViewItem low = new ListViewItem(new[] { "x", "apple" });
			ListViewItem high = new ListViewItem(new[] { "a", "Banana" });
			// The Order is left unset here, and Compare returns 0 until an order is chosen.
			sorter.SortColumn = 1;
			Assert.Equal(0, sorter.Compare(low, high));
			sorter.Order = SortOrder.Ascending;
			// Text in the sort column is compared without regard to case: "apple" sorts before
			// "Banana", and "Banana" equals "BANANA". Descending flips the sign.
			Assert.True(sorter.Compare(low, high) < 0);
			Assert.Equal(0, sorter.Compare(high, new ListViewItem(new[] { "", "BANANA" })));
			sorter.Order = SortOrder.Descending;
			Assert.True(sorter.Compare(low, high) > 0);
		}
	}
}
