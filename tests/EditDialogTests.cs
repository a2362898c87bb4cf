/*
 * Drives the main window's edit dialogs through their menu handlers, then checks what reaches the
 * window, the album and the saved files. Edit starts a thread that waits for the dialog, makes the
 * test's changes and clicks OK, and then runs the handler, which blocks on the window's thread
 * until the modal dialog closes. Save points the album at a fresh folder holding an empty page,
 * then runs File > Save and closes the dialog shown after saving. Each test starts a new album in
 * the shared window, and tests that change settings put them back.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Telvovik;
using Xunit;

public class EditDialogTests
{
	/// <summary>
	/// Reads a dialog's private control field by name through reflection.
	/// </summary>
	static T Control<T>(Form f, string name) => (T)f.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);

	/// <summary>Runs a menu handler and answers the dialog it opens: the edit given, then OK.</summary>
	static void Edit<T>(string handler, Action<T> edit) where T : Form
	{
		// The answering thread is started before the handler runs, because the handler does not
		// return until the dialog has closed. Join then waits for that thread to end.
		Thread answer = App.Answer<T>(f => { edit(f); Control<Button>(f, "btnOK").PerformClick(); });
		App.Handler(handler);
		answer.Join();
	}

	/// <summary>
	/// File > Save into a new folder as "album.htm": the page is made first, so Save takes its
	/// plain path and shows no file dialog. Returns the folder; with save false, the album only
	/// points at the folder, which holds the page alone.
	/// </summary>
	static string Save(string title = "Edits", bool save = true)
	{
		// Each call gets a new folder, which keeps each test's saved output apart.
		string root = Path.Combine(App.Temp, "edit-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(root);
		File.WriteAllText(Path.Combine(root, "album.htm"), "");
		App.Do(() =>
		{
			App.Window.Album.Title = title;
			App.Window.Album.OutputRootFolder = new DirectoryInfo(root);
			App.Window.Album.AlbumPageOutputName = "album.htm";
		});
		if (save) SaveAgain();
		return root;
	}

	static void SaveAgain()
	{
		// Saving shows a follow-up dialog, and that dialog must be closed before the handler can
		// return.
		Thread answer = App.Answer<frmAfterSave>(f => f.Close());
		App.Handler("mnuSave_Click");
		answer.Join();
	}

	[Fact]
	public void TitlesOfANewAlbumReachTheWindowAndTheSavedScript()
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(1));
		bool captions = false;
		Edit<frmTitles>("mnuEditTitles_Click", f =>
		{
			// A new album starts with both caption boxes ticked and override off.
			captions = f.chbCaptionIndex.Checked && f.chbCaptionPage.Checked && !f.rdbCaptionOverride.Checked;
			f.txtTitle.Text = "Trip";
			f.txtDescription.Text = "Summer";
			f.ExitLink = "Home";
		});
		Assert.True(captions);
		// These are read on the window's thread. The main window's own title, description and exit
		// link boxes must mirror what the dialog was given.
		Assert.Equal("Trip|Summer|Home", App.Do(() => App.Field<TextBox>("txtTitle").Text + "|" + App.Field<TextBox>("txtDescription").Text + "|" + App.Field<TextBox>("txtExitLink").Text));
		string script = File.ReadAllText(Path.Combine(Save("Trip"), "album_files/album.js"));
		Assert.Contains("albumDescription = \"Summer\"", script);
		Assert.Contains("albumExitLink    = \"Home\"", script);
		Assert.Contains("albumIndexCaption       = \"On\"", script);
	}

	[Fact]
	public void ExitLinkFieldsAreSavedAfterLeavingCustomMode()
	{
		App.NewAlbum();
		Edit<frmTitles>("mnuEditTitles_Click", f =>
		{
			f.ExitLink = "<a href=\"index.htm\">Home</a>";
			Control<CheckBox>(f, "chbExitLinkAdvanced").Checked = true;
			Control<TextBox>(f, "txtExitLink").Text = "<a href=\"other.htm\">Away</a>";
			// The custom text typed while advanced mode was on is dropped when the mode is
			// switched off again. The plain exit link set first is the one the window receives.
			Control<CheckBox>(f, "chbExitLinkAdvanced").Checked = false;
		});
		Assert.Equal("<a href=\"index.htm\">Home</a>", App.Do(() => App.Field<TextBox>("txtExitLink").Text));
	}

	[Fact]
	public void BackgroundAudioIsSavedWithTheAlbumAndClearedWhole()
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(1));
		string audio = Path.Combine(App.Temp, "tune.mp3");
		File.WriteAllText(audio, "audio");
		Edit<frmAudio>("mnuEditAudio_Click", f => Control<TextBox>(f, "txtAudioFile").Text = audio);
		// Accepting the dialog is enough to mark the album changed.
		Assert.True(App.Window.Album.Changed);

		string root = Save();
		Assert.Equal("audio", File.ReadAllText(Path.Combine(root, "album_files/content/media/tune.mp3")));
		Assert.Contains("albumAudioFile   = \"tune.mp3\"", File.ReadAllText(Path.Combine(root, "album_files/album.js")));

		// Clear must empty both the source path and the output name.
		Edit<frmAudio>("mnuEditAudio_Click", f => Control<Button>(f, "btnClear").PerformClick());
		Assert.Equal("", App.Window.Album.AudioFileSourcePath);
		Assert.Equal("", App.Window.Album.AudioFileOutputName);
	}

	[Fact]
	public void SupportPathsAreNormalisedAndTheSavedAlbumUsesThem()
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(1));
		// Changed is cleared first, so the assertion below proves that the paths dialog set it.
		App.Do(() => { App.Window.Album.Changed = false; });
		Edit<frmPaths>("mnuSupportPaths_Click", f => Control<TextBox>(f, "txtImagePath").Text = "/My Pictures");
		// "/My Pictures" becomes "my_pictures/": the leading slash is dropped, the text is
		// lowercased, the space becomes an underscore and a trailing slash is added.
		Assert.Equal("my_pictures/", App.Window.Album.AlbumImagePath);
		Assert.True(App.Window.Album.Changed);

		string root = Save();
		Assert.True(File.Exists(Path.Combine(root, "album_files/my_pictures/standard/photo1.jpg")));
		Assert.Contains("PathImage   = \"album_files/my_pictures/\"", File.ReadAllText(Path.Combine(root, "album_files/album.js")));
	}

	[Fact]
	public void SupportFilesAreSavedUnderTheirSourceNames()
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(1));
		string lite = Path.Combine(App.Temp, "lite2.js");
		File.WriteAllText(lite, "// lite");
		Edit<frmFiles>("mnuSupportFiles_Click", f =>
		{
			// The script name is saved as "my_script.js", as the last check reads, while the
			// engine file keeps its source name "lite2.js".
			Control<TextBox>(f, "txtAlbumScript").Text = "My Script.js";
			Control<TextBox>(f, "txtEngineLite").Text = lite;
		});

		string root = Save();
		Assert.Equal("// lite", File.ReadAllText(Path.Combine(root, "album_files/telvovik/engine/lite2.js")));
		Assert.Contains("EngineLite  = \"lite2.js\"", File.ReadAllText(Path.Combine(root, "album_files/my_script.js")));
	}

	[Fact]
	public void SupportFilesStayOpenWhileASlotIsEmpty()
	{
		App.NewAlbum();
		// The emptied slot keeps the dialog open. Once the dialog is cancelled, the icon still has
		// its name "media.gif".
		Assert.True(App.StaysOpen<frmFiles>("mnuSupportFiles_Click", f => Control<TextBox>(f, "txtIconMedia").Text = "", "btnOK"));
		Assert.Equal("media.gif", App.Window.Album.IconMedia.OutputName);
	}

	[Fact]
	public void OptionsChangeTakesEffect()
	{
		App.NewAlbum();
		// Title bar choice 0 leaves the bare product name as the window title. The next line sets
		// the setting back to 1 for later tests.
		Edit<frmOptions>("mnuToolsOptions_Click", f => Control<ComboBox>(f, "cboTitleBar").SelectedIndex = 0);
		Assert.Equal("TelvovikMaker", App.Do(() => App.Window.Text));
		App.Do(() => { App.Window.Settings.TitleBar = 1; });
	}

	[Fact]
	public void WatermarkStaysOpenAfterTheFontDialog()
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(1));
		Save();
		// The font dialog opened by the Font button is closed, and the watermark dialog must still
		// be open afterwards.
		Assert.True(App.StaysOpen<frmWatermark>("mnuWatermark_Click", f => { }, "btnFont"));
	}

	[Fact]
	public void WatermarkMarginIsShownWithoutAPreviewImage()
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(1));
		// The page exists but no image was saved beside it, so the preview has no image.
		Save(save: false);
		Exception error = null;
		Thread answer = App.Answer<frmWatermark>(f =>
		{
			// Holding a margin slider down paints its outline.
			foreach (string held in new[] { "ShowTextMargin", "ShowImageMargin" }) typeof(frmWatermark).GetField(held, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(f, true);
			try
			{
				// The paint handler is called directly on an offscreen bitmap. Any error it throws
				// comes back wrapped by Invoke, which is why InnerException is kept.
				using (Bitmap b = new Bitmap(100, 100))
				using (Graphics g = Graphics.FromImage(b))
					typeof(frmWatermark).GetMethod("pbxImage_Paint", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { Control<PictureBox>(f, "pbxImage"), new PaintEventArgs(g, new Rectangle(0, 0, 100, 100)) });
			}
			catch (Exception e) { error = e.InnerException; }
			// The dialog is cancelled, so the watermark settings stay as they were.
			Control<Button>(f, "btnCancel").PerformClick();
		});
		App.Handler("mnuWatermark_Click");
		answer.Join();
		Assert.Null(error);
	}

	[Fact]
	public void WatermarkTextAndImageMarkTheSavedImages()
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(1));
		string root = Save();
		string mark = Path.Combine(App.Temp, "mark.png");
		using (Bitmap b = new Bitmap(20, 20))
		{
			using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.Red);
			b.Save(mark, ImageFormat.Png);
		}
		Edit<frmWatermark>("mnuWatermark_Click", f =>
		{
			Control<CheckBox>(f, "chbText").Checked = true;
			Control<TextBox>(f, "txtText").Text = "WWWW";
			Control<CheckBox>(f, "chbImage").Checked = true;
			Control<TextBox>(f, "txtImage").Text = mark;
			Control<RadioButton>(f, "rdbBR2").Checked = true;
		});
		// Any background loading must end before the second save reads the images.
		App.WaitLoaded();
		SaveAgain();
		// The shared window keeps settings across tests, so both watermarks are switched off here.
		App.Do(() => { App.Window.Settings.WatermarkText = false; App.Window.Settings.WatermarkImage = false; });

		// The photo is blue (0, 100, 200): the image mark reddens the bottom right corner, the
		// white text lightens the top left.
		using (Bitmap saved = new Bitmap(Path.Combine(root, "album_files/content/image/standard/photo1.jpg")))
		{
			// The photo's red starts at 0 and its blue at 200. The image mark must lift red above
			// 90 and bring blue below 150.
			Color corner = saved.GetPixel(saved.Width - 8, saved.Height - 8);
			Assert.True(corner.R > 90 && corner.B < 150, corner.ToString());
			bool text = false;
			// Photo1 is drawn with n = 0, so its red is 40 * 0 % 255 = 0. Any pixel in the top
			// left 40 by 20 area with red over 90 therefore shows the text.
			for (int x = 0; x < 40; x++) for (int y = 0; y < 20; y++) text |= saved.GetPixel(x, y).R > 90;
			Assert.True(text);
		}
	}
}
