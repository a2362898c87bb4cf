/*
 * Drives New, Apply, Open, Import and Save through the main window's menu handlers, using template
 * lists built on disk. The template picker, Open file dialog and message boxes are answered by
 * reflecting on their private fields. MakeTemplates copies the shipped Templates folder and adds a
 * second template whose script names theme "Second", variant "Fine" and a chosen release string.
 * WithList points the settings at such a list only while its action runs. Save writes into a fresh
 * folder that already holds an album page, and the open tests read that page back. Culture and
 * default-template settings a test changes are restored in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Telvovik;
using Xunit;

public class TemplateTests
{
	[Fact]
	public void NewFromSecondTemplateInList()
	{
		// Starts from a fresh album so that state left by earlier tests does not affect the New.
		App.NewAlbum();
		string list = MakeTemplates("Telvovik 3.0.2005.04.23");
		WithList(list, () =>
		{
			// Index 1 is second.htm, the second entry in the list MakeTemplates writes.
			App.Answer<frmTemplate>(f => Pick(f, 1));
			App.Handler("mnuNew_Click");
		});
		App.Do(() =>
		{
			Assert.Equal("Second", App.Window.lvwThemes.Items[0].Text);
			Assert.Equal("Fine", App.Window.lvwVariants.Items[0].Text);
			// Creating an album from a template leaves it unmodified.
			Assert.False(App.Window.Album.Changed);
		});
	}

	[Fact]
	public void MissingDefaultTemplateAsksAndKeepsTheChoice()
	{
		string list = MakeTemplates("Telvovik 3.0.2005.04.23");
		// Kept so the finally block can put the default template back.
		string old = App.Do(() => App.Window.Settings.DefaultTemplate);
		string chosen = Path.Combine(Path.GetDirectoryName(list), "second.htm");
		string title = null;
		try
		{
			// missing.htm is never created, so NewAlbum finds no default template and has to ask.
			App.Do(() => { App.Window.Settings.DefaultTemplate = Path.Combine(App.Temp, "missing.htm"); });
			WithList(list, () =>
			{
				App.Answer<frmTemplate>(f => { title = f.Text; Pick(f, 1); });
				App.NewAlbum();
			});
			Assert.Equal("Select Default Template", title);
			// The template picked in the prompt becomes the stored default.
			Assert.Equal(chosen, App.Do(() => App.Window.Settings.DefaultTemplate));
			Assert.Equal("Second", App.Do(() => App.Window.lvwThemes.Items[0].Text));
		}
		finally
		{
			App.Do(() => { App.Window.Settings.DefaultTemplate = old; });
		}
	}

	[Fact]
	public void ApplyRefusesScriptOfNewerRelease()
	{
		App.NewAlbum();
		// This release string is newer than the one the shipped template script carries, so Apply
		// must refuse the script.
		string list = MakeTemplates("Telvovik 4.0.2006.01.01");
		string message = null;
		WithList(list, () =>
		{
			App.Answer<frmTemplate>(f => Pick(f, 1));
			AnswerMessage(m => message = m);
			App.Handler("mnuApply_Click");
		});
		Assert.Contains("not supported", message);
		// The refused Apply leaves the existing theme in place.
		Assert.Equal("Default", App.Do(() => App.Window.lvwThemes.Items[0].Text));
	}

	[Fact]
	public void SaveThenOpenKeepsTheAlbum()
	{
		App.NewAlbum();
		App.Do(() =>
		{
			// Renames the first theme and variant rows through their wrappers, so the names go
			// into the saved script.
			new AlbumTheme(App.Window.lvwThemes.Items[0]).Name = "Sunny";
			AlbumVariant variant = new AlbumVariant(App.Window.lvwVariants.Items[0]);
			variant.Name = "Fine";
		});
		App.AddPhotos(App.MakePhotos(2));
		App.Do(() =>
		{
			Album a = App.Window.Album;
			a.Title = "Holiday";
			a.Description = "By the sea";
			// Items[1] is the second photo's page, and only that page gets a description.
			new AlbumPage(App.Window.lvwPages.Items[1]).Description = "Beach";
			a.albLanguageSettings.LabelBasic = "Plain view";
			// A label containing CRLF checks that the line break survives the trip through the
			// script.
			a.albLanguageSettings.LabelNBarShoTip = "Show\r\nslides";
		});
		string page = Save();
		App.NewAlbum();

		// The file dialog answer is registered before the handler opens the dialog.
		AnswerFile(page);
		App.Handler("mnuOpen_Click");
		App.WaitLoaded();
		App.Do(() =>
		{
			frmMain w = App.Window;
			Assert.Equal(2, w.lvwPages.Items.Count);
			Assert.Equal("Beach", new AlbumPage(w.lvwPages.Items[1]).Description);
			Assert.Equal("Holiday", w.Album.Title);
			Assert.Equal("By the sea", w.Album.Description);
			Assert.Equal("Sunny", w.lvwThemes.Items[0].Text);
			Assert.Equal("Fine", w.lvwVariants.Items[0].Text);
			Assert.Equal("Plain view", w.Album.albLanguageSettings.LabelBasic);
			Assert.Equal("Show\r\nslides", w.Album.albLanguageSettings.LabelNBarShoTip);
			// The opened album takes the page's folder as its output root.
			Assert.Equal(Path.GetDirectoryName(page), w.Album.OutputRootFolder.FullName);
			Assert.False(w.Album.Changed);
		});
	}

	[Fact]
	public void ZoomRatiosKeepTheirDecimalPointInACommaCulture()
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(1));
		// Under de-DE formatting, 1.5 and 0.25 would print as "1,5" and "0,25".
		App.Do(() => { App.Window.Album.Title = "Zoom"; App.Window.Album.albHardSettings.ThumbZoomRatio = 1.5; App.Window.Album.albHardSettings.MediaZoomRatio = 0.25; });
		// The save's worker takes the default culture of new threads, the rest the window's.
		System.Globalization.CultureInfo german = new System.Globalization.CultureInfo("de-DE"), old = App.Do(() => Thread.CurrentThread.CurrentCulture);
		App.Do(() => { Thread.CurrentThread.CurrentCulture = german; });
		System.Globalization.CultureInfo.DefaultThreadCurrentCulture = german;
		try
		{
			string page = Save();
			string script = File.ReadAllText(Directory.GetFiles(Path.GetDirectoryName(page), "album.js", SearchOption.AllDirectories)[0]);
			// The exact text, including its CRLF, must keep the decimal point despite the German
			// culture.
			Assert.Contains("albumThumbZoomRatio  = 1.5\r\n", script);
			Assert.Contains("albumMediaZoomRatio  = 0.25\r\n", script);
			App.NewAlbum();
			AnswerFile(page);
			App.Handler("mnuOpen_Click");
			App.WaitLoaded();
			// Reading the page back with the German culture must yield the same doubles.
			Assert.Equal(1.5, App.Do(() => App.Window.Album.albHardSettings.ThumbZoomRatio));
			Assert.Equal(0.25, App.Do(() => App.Window.Album.albHardSettings.MediaZoomRatio));
		}
		finally
		{
			// Null restores the platform default for threads created after this.
			System.Globalization.CultureInfo.DefaultThreadCurrentCulture = null;
			App.Do(() => { Thread.CurrentThread.CurrentCulture = old; });
		}
		App.NewAlbum();
	}

	[Fact]
	public void OpenWithoutStoredSizesWhenTheVariantCopyFails()
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(1));
		App.Do(() => { App.Window.Album.Title = "Trip"; });
		string page = Save();
		// A script edited by hand: no stored sizes, and a variant path without its closing "/",
		// so the page is found but copying the variant's image into the preview folder fails.
		string script = Directory.GetFiles(Path.GetDirectoryName(page), "album.js", SearchOption.AllDirectories)[0];
		File.WriteAllText(script, string.Join("\r\n", File.ReadAllLines(script).Where(l => !l.StartsWith("albumImageSize[i]"))
			.Select(l => l.Replace("\"standard/\"", "\"standard\""))) + "\r\n");
		App.NewAlbum();

		string message = null;
		AnswerFile(page);
		AnswerMessage(m => message = m);
		App.Handler("mnuOpen_Click");
		App.WaitLoaded();
		// The message reports the photo whose variant copy failed.
		Assert.Contains("photo1.jpg", message);
		// The opening went through the page: its byte size was gathered, the failed copy's as 0.
		Assert.Equal("0", App.Do(() => new AlbumPage(App.Window.lvwPages.Items[0]).ImageBytesList));
		App.NewAlbum();
	}

	[Fact]
	public void ImportAddsTheOtherAlbumsPhotos()
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(2));
		App.Do(() => { App.Window.Album.Title = "Trip"; });
		string page = Save();
		App.NewAlbum();
		// The current album holds one photo and the imported album has two, so three pages are
		// expected afterwards.
		App.AddPhotos(App.MakePhotos(1));

		AnswerFile(page);
		// The import dialog is accepted with its default button.
		App.Answer<frmImport>(f => f.AcceptButton.PerformClick());
		App.Handler("mnuImport_Click");
		App.WaitLoaded();
		App.Do(() =>
		{
			Assert.Equal(3, App.Window.lvwPages.Items.Count);
			// Unlike an Open, an import leaves the album changed.
			Assert.True(App.Window.Album.Changed);
		});
		App.NewAlbum();
	}

	[Fact]
	public void ApplyTemplateChangesThemesAndVariantsAndKeepsPhotos()
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(2));
		string list = MakeTemplates("Telvovik 3.0.2005.04.23");
		WithList(list, () =>
		{
			App.Answer<frmTemplate>(f => Pick(f, 1));
			// Apply also shows the import dialog, which is accepted as it stands.
			App.Answer<frmImport>(f => f.AcceptButton.PerformClick());
			App.Handler("mnuApply_Click");
		});
		App.WaitLoaded();
		App.Do(() =>
		{
			frmMain w = App.Window;
			Assert.Equal("Second", w.lvwThemes.Items[0].Text);
			// Each list holds one row, so the template's theme and variant replaced the old ones
			// rather than being added to them.
			Assert.Equal(1, w.lvwThemes.Items.Count);
			Assert.Equal("Fine", w.lvwVariants.Items[0].Text);
			Assert.Equal(1, w.lvwVariants.Items.Count);
			// The photos' pages survive the Apply.
			Assert.Equal(2, w.lvwPages.Items.Count);
		});
		App.NewAlbum();
	}

	/// <summary>
	/// File > Save of the current album into a new folder: an album page is put there first, so
	/// Save takes its "Save" path and shows no file dialog. Returns the page.
	/// </summary>
	static string Save()
	{
		// A new Guid folder per call keeps saves from different tests apart.
		string root = Path.Combine(App.Temp, "album-" + Guid.NewGuid().ToString("N"));
		string page = Path.Combine(root, "album.htm");
		Directory.CreateDirectory(root);
		File.WriteAllText(page, "");
		App.Do(() =>
		{
			App.Window.Album.OutputRootFolder = new DirectoryInfo(root);
			App.Window.Album.AlbumPageOutputName = "album.htm";
		});
		// Joining the answer thread waits until the after-save dialog has been closed, so the save
		// is over when the page is returned.
		Thread answer = App.Answer<frmAfterSave>(f => f.CancelButton.PerformClick());
		App.Handler("mnuSave_Click");
		answer.Join();
		return page;
	}

	/// <summary>Answers the next Open dialog with the file given, as a user typing its path.</summary>
	static void AnswerFile(string path) => AnswerForm("DialogForm", f =>
	{
		// The dialog form's private owner field holds the FileDialog; its file name box gets the
		// path, and its Open button is clicked.
		object dialog = f.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
		((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).Text = path;
		((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).PerformClick();
	});

	/// <summary>
	/// Copies the default template into a fresh folder and adds second.htm beside it: its page
	/// carries an attribute before the script tag, and its script names the theme "Second", the
	/// variant "Fine" and the given target. Returns a template list naming both.
	/// </summary>
	static string MakeTemplates(string target)
	{
		// The shipped templates are read from the Templates folder beside the test binaries.
		string from = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates");
		string to = Path.Combine(App.Temp, "templates-" + Guid.NewGuid().ToString("N"));
		foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
		{
			// Keeps the path below the source folder, so from/x/a.htm is copied to to/x/a.htm.
			string copy = to + file.Substring(from.Length);
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
		// second.htm gets a lang attribute on its html tag, and its script reference is pointed at
		// second.js.
		File.WriteAllText(Path.Combine(to, "second.htm"), File.ReadAllText(Path.Combine(to, "template_default.htm"))
			.Replace("<html>", "<html lang=\"en\">").Replace("album.js", "second.js"));
		// Only the quoted names and the release string are replaced, so the rest of the copied
		// script stays valid.
		File.WriteAllText(Path.Combine(to, "template_default_files", "second.js"), File.ReadAllText(Path.Combine(to, "template_default_files", "album.js"))
			.Replace("\"Default\"", "\"Second\"").Replace("\"Standard\"", "\"Fine\"").Replace("Telvovik 3.0.2005.04.23", target));
		string list = Path.Combine(to, "TemplateList.xml");
		// The order in the list fixes the indexes: 0 is template_default.htm and 1 is second.htm.
		File.WriteAllText(list, "<templates>\r\n<template>template_default.htm</template>\r\n<template>second.htm</template>\r\n</templates>\r\n");
		return list;
	}

	static void WithList(string list, Action act)
	{
		// The previous path is restored in finally even when the action throws.
		string old = App.Do(() => App.Window.Settings.TemplateListPath);
		App.Do(() => { App.Window.Settings.TemplateListPath = list; });
		try { act(); }
		finally { App.Do(() => { App.Window.Settings.TemplateListPath = old; }); }
	}

	/// <summary>
	/// Selects the row by index and then clicks OK, as a user would.
	/// </summary>
	static void Pick(frmTemplate f, int index)
	{
		((ListBox)typeof(frmTemplate).GetField("lbxTemplates", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)).SelectedIndex = index;
		((Button)typeof(frmTemplate).GetField("btnOK", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)).PerformClick();
	}

	/// <summary>Closes the next message box, handing its text to the action first.</summary>
	static void AnswerMessage(Action<string> read) => AnswerForm("MessageBoxForm", f =>
	{
		// msgbox_text is a private field of the message box form that holds its text.
		read((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
		f.Close();
	});

	/// <summary>Answers the next visible form whose type has the given name (Mono's own dialogs are internal), on its thread.</summary>
	static void AnswerForm(string typeName, Action<Form> act) => App.Answer(f => f.GetType().Name == typeName, act, repeat: true);
}
