/*
 * Tests the file data model against a temporary src/work pair registered in freshly built MainForm
 * settings. The tests cover folder listing and per-file properties, lock state set through LockBy,
 * custom properties read from a CAD file, exclusion patterns, the thumbnail cache, and change
 * detection through IsDifference. The constructor rebuilds SystemSetting, UserSetting and
 * DataManager, so each test starts from the same state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using SearchManager.Common;
using SearchManager.Core;
using SearchManager.ManageData;
using Xunit;
using static SearchManager.Tests.Helpers;

// The program keeps its settings and data cache in static fields of MainForm, which the tests set.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SearchManager.Tests
{
	/// <summary>
	/// The file data model: listing a managed folder, lock files, CAD documents and the image cache.
	/// The user's cache file is put back afterwards.
	/// </summary>
	public class DataTests : IDisposable
	{
		private readonly string root = Path.Combine(Path.GetTempPath(), "smdata" + Guid.NewGuid().ToString("N"));
		private readonly string src;

		public DataTests()
		{
			src = Path.Combine(root, "src");
			Directory.CreateDirectory(src);
			Directory.CreateDirectory(Path.Combine(root, "work"));
			MainForm.SystemSetting = new SystemSetting();
			MainForm.SystemSetting.Initialize();
			MainForm.SystemSetting.SearchManagerList.Add(new FOLDERPAIR { Name = "test", SrcFolder = src, WorkFolder = Path.Combine(root, "work") });
			MainForm.UserSetting = new UserSetting();
			MainForm.ManageData = new DataManager();
		}

		public void Dispose()
		{
			Directory.Delete(root, true);
		}

		private string write(string name, params string[] lines)
		{
			string path = Path.Combine(src, name);
			System.IO.File.WriteAllLines(path, lines);
			return path;
		}

		private static ManageData.File load(string path)
		{
			ManageData.File file = MainForm.ManageData.GetDataEx(path) as ManageData.File;
			// Fails the test when Load returns false, so later property checks always run on
			// loaded data.
			Assert.True(file.Load());
			return file;
		}

		private static FileImage image(string path, eFileListViewType type, string lastwritetime)
		{
			// The 4×4 PNG gives Save real image bytes; the write-time string is part of what a
			// later cache lookup must match.
			FileImage img = new FileImage(path, type) { LastWriteTime = lastwritetime };
			using (MemoryStream ms = new MemoryStream())
			using (Bitmap bmp = new Bitmap(4, 4))
			{
				bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
				img.FromStream(ms.ToArray());
			}
			return img;
		}

		private static bool cached(FileImage img)
		{
			using (ImageCache cache = new ImageCache())
			{
				Assert.True(cache.Open());
				return img.Load(cache);
			}
		}

		[Fact]
		public void LoadingAFolderGivesNamesSizesDatesAndLockState()
		{
			string a = write("a.txt", "hello");
			string b = write("b.txt", "some longer text");
			LockBy(b, "alice", "editing");

			Folder folder = MainForm.ManageData.GetDataEx(src) as Folder;
			List<string> names = folder.SubFiles.ConvertAll(Path.GetFileName);
			names.Sort();
			Assert.Equal(new[] { "a.txt", "b.txt" }, names);
			// The folder reports checked out because one file in it, b, is locked.
			Assert.True(folder.IsCheckout);

			foreach (string path in new[] { a, b })
			{
				ManageData.File file = load(path);
				Assert.Equal(Path.GetFileName(path), file.Name);
				Assert.Equal(new FileInfo(path).Length.ToString(), file.GetProperty(Res.GetString("FILEPROP_SIZE")));
				Assert.Equal(System.IO.File.GetLastWriteTime(path).ToString("yyyy/MM/dd HH:mm:ss"), file.LastWriteTime);
				Assert.Equal(path == b, file.IsCheckout);
			}
			// The file locked by another user reports that user and the comment.
			ManageData.File locked = load(b);
			Assert.False(locked.IsCheckoutMySelf);
			Assert.Equal("alice", locked.GetProperty(Res.GetString("SEARCHMGR_CHECKOUTUSER")));
			Assert.Equal("editing", locked.GetProperty(Res.GetString("SEARCHMGR_COMMENT")));

			// A custom property named in the settings is read from a CAD document too.
			MainForm.SystemSetting.OfficePropList.Add("Material");
			// The CAD file here is plain text with a prop: line, which is expected to come back as
			// the Material property once Material is in OfficePropList.
			Assert.Equal("Steel", load(write("bolt.sldprt", "prop:Material=Steel")).GetProperty("Material"));

			// An exclusion pattern leaves out whole names only: "*.tmp" drops old.tmp, not old.tmp.txt.
			write("old.tmp");
			write("old.tmp.txt");
			MainForm.SystemSetting.FileExcList.Add("*.tmp");
			names = folder.SubFiles.ConvertAll(Path.GetFileName);
			Assert.DoesNotContain("old.tmp", names);
			Assert.Contains("old.tmp.txt", names);
		}

		[Fact]
		public void AChangedFileMissesTheThumbnailCache()
		{
			Keep(new[] { SQLite.FilePath }, new string[0][], () =>
			{
				string path = Path.Combine(src, "a.png");
				image(path, eFileListViewType.eMedium, "2020/01/02 03:04:05").Save();
				SQLite.UpdateNow();

				// A cache hit needs the same path, view size and write time: a write time a year
				// later or the large view both miss.
				Assert.True(cached(new FileImage(path, eFileListViewType.eMedium) { LastWriteTime = "2020/01/02 03:04:05" }));
				Assert.False(cached(new FileImage(path, eFileListViewType.eMedium) { LastWriteTime = "2021/01/02 03:04:05" }));
				Assert.False(cached(new FileImage(path, eFileListViewType.eLarge) { LastWriteTime = "2020/01/02 03:04:05" }));
			});
		}

		[Fact]
		public void IsDifferenceSeesANewLockAndANewWriteTime()
		{
			string path = write("a.txt", "x");
			ManageData.File file = load(path);
			string lastwrite;
			FileIO.GetLastWriteTime(path, out lastwrite);
			Assert.False(file.IsDifference(lastwrite));
			// An empty write-time string always counts as a difference.
			Assert.True(file.IsDifference(string.Empty));

			LockBy(path, "alice", "");
			// A lock added after loading shows up as a difference until Load reads the file again.
			Assert.True(file.IsDifference(lastwrite));
			file.Load();
			Assert.False(file.IsDifference(lastwrite));

			// Moving the write time an hour ahead makes the fresh string differ from the loaded
			// one.
			System.IO.File.SetLastWriteTime(path, DateTime.Now.AddHours(1));
			FileIO.GetLastWriteTime(path, out lastwrite);
			Assert.True(file.IsDifference(lastwrite));
		}
	}
}
