using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Telvovik;
using Xunit;

public class SaveTests
{
	/// <summary>
	/// A three-photo album with a title and background audio, set to save as "album.htm" in a new
	/// folder, as the Save As dialog leaves it. Returns that folder.
	/// </summary>
	static string NewAlbum(string format, string variantFormat = "JPEG")
	{
		App.NewAlbum();
		App.Do(() => { new AlbumVariant(App.Window.lvwVariants.Items[0]).Format = variantFormat; });
		App.AddPhotos(App.MakePhotos(3));
		string root = Path.Combine(App.Temp, "save-" + Guid.NewGuid().ToString("N"));
		string audio = Path.Combine(App.Temp, "music.mp3");
		File.WriteAllText(audio, "audio");
		App.Do(() =>
		{
			Album a = App.Window.Album;
			a.Title = "Holiday";
			a.AudioFileSourcePath = audio;
			a.AudioFileOutputName = "music.mp3";
			a.OutputRootFolder = new DirectoryInfo(root);
			a.AlbumPageOutputName = "album.htm";
			a.Format = format;
		});
		return root;
	}

	/// <summary>
	/// File > Save over an album page that exists, so Save takes its "Replace All" path and shows
	/// no file dialog. The after-save dialog is answered with Close.
	/// </summary>
	static void Save(string root)
	{
		Directory.CreateDirectory(root);
		if (! File.Exists(Path.Combine(root, "album.htm"))) File.WriteAllText(Path.Combine(root, "album.htm"), "");
		Thread answer = App.Answer<frmAfterSave>(f => f.CancelButton.PerformClick());
		App.Handler("mnuSave_Click");
		answer.Join();
	}

	/// <summary>
	/// What Save does once the Save As dialog and frmOverwrite have answered (a test can't answer
	/// the file dialog): the mode chosen, then Album.Save under the progress dialog.
	/// </summary>
	static void SaveAfterDialogs(string overwriteMode)
	{
		App.Do(() =>
		{
			frmMain w = App.Window;
			w.Settings.OverwriteMode = overwriteMode;
			w.ProgressDialog = new frmProgress();
			w.ProgressDialog.WorkerThread = new Thread(new ThreadStart(w.Album.Save));
			w.ProgressDialog.ShowDialog(w);
			w.ProgressDialog = null;
		});
	}

	static void Click(Form f, string button) =>
		((Button)f.GetType().GetField(button, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)).PerformClick();

	[Theory]
	[InlineData("Web Page, complete", "album_files/", "JPEG")]
	[InlineData("Web Page + folders", "", "GIF")]
	public void SaveWritesEveryFileAndSaveAgainReplacesThem(string format, string files, string variantFormat)
	{
		string root = NewAlbum(format, variantFormat);
		Save(root);

		Assert.False(App.Window.Album.Changed);
		string page = File.ReadAllText(Path.Combine(root, "album.htm"));
		Assert.Contains("<script src=\"" + files + "album.js\">", page);
		Assert.Contains("albumTitle       = \"Holiday\"", File.ReadAllText(Path.Combine(root, files + "album.js")));
		// Publish and Open look the images up by getAdjustedFilename.
		foreach (string file in new[] { "content/image/standard/" + Album.getAdjustedFilename("photo1.jpg", variantFormat),
			"content/image/standard/" + Album.getAdjustedFilename("photo3.jpg", variantFormat),
			"content/media/music.mp3", "telvovik/themes/default.css", "telvovik/themes/default.js", "telvovik/engine/main.js",
			"telvovik/engine/lite.js", "telvovik/engine/base.css", "telvovik/engine/company.gif", "telvovik/engine/product.gif", "telvovik/engine/media.gif" })
			Assert.True(File.Exists(Path.Combine(root, files + file)), file);

		File.WriteAllText(Path.Combine(root, files + "telvovik/engine/main.js"), "old");
		App.Do(() => { App.Window.Album.Title = "Holiday 2"; App.Window.Album.Changed = true; });
		Save(root);
		Assert.Contains("Holiday 2", File.ReadAllText(Path.Combine(root, files + "album.js")));
		Assert.NotEqual("old", File.ReadAllText(Path.Combine(root, files + "telvovik/engine/main.js")));
		App.NewAlbum();
	}

	[Fact]
	public void DeleteOnSaveNeverDeletesTheOutputFolder()
	{
		string root = NewAlbum("Web Page + folders");
		string other = Path.Combine(root, "other.txt");
		Directory.CreateDirectory(root);
		File.WriteAllText(other, "not the album's");
		// Image and media folders side by side in the output folder, then an empty image path.
		foreach (string imagePath in new[] { "image/", "" })
		{
			App.Do(() => { App.Window.Album.AlbumImagePath = imagePath; App.Window.Album.AlbumMediaPath = "media/"; App.Window.Album.Changed = true; });
			Save(root);
			Assert.True(File.Exists(other));
			Assert.True(File.Exists(Path.Combine(root, imagePath + "standard/photo1.jpg")));
		}
		App.NewAlbum();
	}

	[Fact]
	public void KeepAllKeepsExistingFilesButWritesTheAlbumPage()
	{
		string root = NewAlbum("Web Page + folders");
		Save(root);
		string main = Path.Combine(root, "telvovik/engine/main.js"), page = Path.Combine(root, "album.htm");
		File.WriteAllText(main, "kept");
		File.WriteAllText(page, "old");
		App.Do(() => { App.Window.Settings.DeleteOnSave = 0; App.Window.Album.Changed = true; });
		try { SaveAfterDialogs("Keep All"); }
		finally { App.Do(() => { App.Window.Settings.DeleteOnSave = 1; }); }
		Assert.Equal("kept", File.ReadAllText(main));
		Assert.Contains("<script src=\"album.js\">", File.ReadAllText(page));
		App.NewAlbum();
	}

	[Fact]
	public void StopEndsTheSaveBeforeTheAlbumPage()
	{
		string root = NewAlbum("Web Page + folders");
		Save(root);
		string page = Path.Combine(root, "album.htm");
		File.WriteAllText(page, "old");
		App.Do(() => { App.Window.Settings.DeleteOnSave = 0; App.Window.Album.Changed = true; });
		// While the save asks about the first photo, the user clicks Stop (the prompt has disabled
		// the progress dialog, so its click is raised directly), keeps the photo and closes the
		// "Cancelled by user" message. Both are shown by the window's thread, not the save worker's.
		bool askedByWindow = false, toldByWindow = false;
		App.Answer(f => f.Text == "Confirm Page Image Replace", ask =>
		{
			askedByWindow = !App.Window.InvokeRequired;
			frmProgress progress = App.Window.ProgressDialog;
			progress.Invoke(new MethodInvoker(() => typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(progress.GetType().GetField("btnStop", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(progress), new object[] { EventArgs.Empty })));
			foreach (Control c in ask.Controls) if (c.Text == "Keep") ((Button)c).PerformClick();
		});
		App.Answer(f => f.GetType().Name == "MessageBoxForm", f => { toldByWindow = !App.Window.InvokeRequired; f.Close(); }, repeat: true);
		try { SaveAfterDialogs("Ask"); }
		finally { App.Do(() => { App.Window.Settings.DeleteOnSave = 1; }); }
		Assert.Equal("old", File.ReadAllText(page));
		Assert.True(App.Window.Album.Changed);
		Assert.True(askedByWindow && toldByWindow);
		App.NewAlbum();
	}

	/// <summary>A sub-folder that can't be copied makes the whole tree copy fail.</summary>
	[Fact]
	public void CopyFolderTreeFailsWhenASubFolderFails()
	{
		string source = Path.Combine(App.Temp, "tree-" + Guid.NewGuid().ToString("N")), target = source + "-copy";
		Directory.CreateDirectory(Path.Combine(source, "sub"));
		File.WriteAllText(Path.Combine(source, "sub", "a.txt"), "a");
		// A file of the sub-folder's name in the target is in the copy's way.
		Directory.CreateDirectory(target);
		File.WriteAllText(Path.Combine(target, "sub"), "");
		Assert.False(App.Window.CopyFolderTree(new DirectoryInfo(source), new DirectoryInfo(target)));
	}
}
