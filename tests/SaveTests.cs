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
	static string NewAlbum(string format)
	{
		App.NewAlbum();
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
	[InlineData("Web Page, complete", "album_files/")]
	[InlineData("Web Page + folders", "")]
	public void SaveWritesEveryFileAndSaveAgainReplacesThem(string format, string files)
	{
		string root = NewAlbum(format);
		Save(root);

		Assert.False(App.Window.Album.Changed);
		string page = File.ReadAllText(Path.Combine(root, "album.htm"));
		Assert.Contains("<script src=\"" + files + "album.js\">", page);
		Assert.Contains("albumTitle       = \"Holiday\"", File.ReadAllText(Path.Combine(root, files + "album.js")));
		foreach (string file in new[] { "content/image/standard/photo1.jpg", "content/image/standard/photo2.jpg", "content/image/standard/photo3.jpg",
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
}
