/*
 * Tests the Properties dialog for pages, themes and variants, and how variant mode and format
 * texts normalize. Each test starts a new album and opens the dialog through Open or the Insert
 * handler, with App.Answer filling fields and pressing OK or Cancel. It then waits for the album
 * to reload and reads the row back through the AlbumPage, AlbumVariant or AlbumTheme wrappers on
 * the window's thread.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Telvovik;
using Xunit;

public class PropertiesTests
{
	/// <summary>
	/// Shows the list's tab (turning Expert Tabs on for a while if it is hidden), selects and
	/// focuses its first row and opens Properties, answered by the action given.
	/// </summary>
	static void Open(ListView lvw, Action<frmProperties> act)
	{
		frmMain w = App.Window;
		// A list whose tab control is not the pages list's tab control counts as hidden behind
		// Expert Tabs.
		bool hidden = App.Do(() => lvw.Parent.Parent != w.lvwPages.Parent.Parent);
		// The toggle is turned on here and turned back off at the end, so the window's tab state
		// is left as found.
		if (hidden) App.Handler("mnuAdvancedTabs_Click");
		App.Do(() =>
		{
			((TabControl)lvw.Parent.Parent).SelectedTab = (TabPage)lvw.Parent;
			lvw.Items[0].Focused = true;
			lvw.Items[0].Selected = true;
		});
		// The answer thread is armed before Properties opens and joined after, so the action has
		// run when Open returns.
		System.Threading.Thread answer = App.Answer(act);
		App.Handler("mnuListOpen_Click");
		answer.Join();
		if (hidden) App.Handler("mnuAdvancedTabs_Click");
	}

	[Fact]
	public void VariantSizeChangeRegeneratesItsImagesAtTheNewSize()
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(1));
		frmMain w = App.Window;
		Open(w.lvwVariants, f => { f.nudWidth.Value = 100; f.nudHeight.Value = 100; f.btnOK.PerformClick(); });
		App.WaitLoaded();
		App.Do(() =>
		{
			AlbumPage p = new AlbumPage(w.lvwPages.Items[0]);
			AlbumVariant v = new AlbumVariant(w.lvwVariants.Items[0]);
			Assert.Equal("Fit(100, 100)", v.CompoundMode);
			// The photo is wider than tall, so Fit(100, 100) limits the width to 100, and its
			// height scales to 75.
			Assert.Equal(new[] { 100, 75 }, new[] { p.ImageWidth[0], p.ImageHeight[0] });
			// The regenerated file on disk under the variant's preview path is checked, not only
			// the recorded size.
			using (Bitmap b = new Bitmap(Path.Combine(w.Album.PreviewImageFolder.FullName, v.PreviewPath, p.ImagePreviewName)))
				Assert.Equal(new Size(100, 75), b.Size);
		});
	}

	[Fact]
	public void PhotoCaptionAndFileChange()
	{
		App.NewAlbum();
		string[] photos = App.MakePhotos(2);
		App.AddPhotos(photos[0]);
		frmMain w = App.Window;
		Open(w.lvwPages, f => { f.txtCaption.Text = "Sunset"; f.txtImage.Text = photos[1]; f.btnOK.PerformClick(); });
		App.WaitLoaded();
		App.Do(() =>
		{
			AlbumPage p = new AlbumPage(w.lvwPages.Items[0]);
			Assert.Equal("Sunset", p.Description);
			Assert.Equal(photos[1], p.ImageSourcePath);
			// The second photo is 130x90, so it fits 640x480 as 640x443.
			Assert.Equal(new[] { 640, 443 }, new[] { p.ImageWidth[0], p.ImageHeight[0] });
			// Editing through the dialog marks the album as changed.
			Assert.True(w.Album.Changed);
		});
	}

	[Fact]
	public void ThemeFilesChangeAndArePreviewed()
	{
		App.NewAlbum();
		string js = Path.Combine(App.Temp, "blue.js"), css = Path.Combine(App.Temp, "blue.css");
		File.WriteAllText(js, "var blue = 1;");
		File.WriteAllText(css, "body { color: blue; }");
		frmMain w = App.Window;
		Open(w.lvwThemes, f => { f.txtScript.Text = js; f.txtStylesheet.Text = css; f.btnOK.PerformClick(); });
		App.Do(() =>
		{
			AlbumTheme t = new AlbumTheme(w.lvwThemes.Items[0]);
			Assert.Equal(js, t.ScriptSourcePath);
			Assert.Equal(css, t.StylesheetSourcePath);
			// The chosen script and stylesheet are copied into the preview theme folder under
			// their preview names.
			Assert.Equal("var blue = 1;", File.ReadAllText(Path.Combine(w.Album.PreviewThemeFolder.FullName, t.ScriptPreviewName)));
			Assert.Equal("body { color: blue; }", File.ReadAllText(Path.Combine(w.Album.PreviewThemeFolder.FullName, t.StylesheetPreviewName)));
		});
	}

	[Fact]
	public void NewVariantThatResizesTakesJpegAndItsImagesAreWritten()
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(1));
		frmMain w = App.Window;
		App.Handler("mnuAdvancedTabs_Click");
		App.Do(() => { App.Field<TabControl>("tclEdit").SelectedTab = (TabPage)w.lvwVariants.Parent; });
		// The mode combo box is private, so it is reached by reflection; picking Fit is what makes
		// the new variant resize.
		App.Answer<frmProperties>(f => { ((ComboBox)typeof(frmProperties).GetField("cbxMode", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)).SelectedItem = "Fit"; f.btnOK.PerformClick(); });
		App.Handler("mnuListInsert_Click");
		App.Handler("mnuAdvancedTabs_Click");
		App.WaitLoaded();
		App.Do(() =>
		{
			AlbumVariant v = new AlbumVariant(w.lvwVariants.Items.Cast<ListViewItem>().Single(i => i.Text == "New"));
			Assert.Equal("JPEG(85)", v.CompoundFormat);
			Assert.True(File.Exists(Path.Combine(w.Album.PreviewImageFolder.FullName, v.PreviewPath, new AlbumPage(w.lvwPages.Items[0]).ImagePreviewName)));
		});
	}

	[Fact]
	public void VariantModeAndFormatTextsNormalize()
	{
		App.NewAlbum();
		App.Do(() =>
		{
			AlbumVariant v = new AlbumVariant(App.Window.lvwVariants.Items[0]);
			// Sized modes as a script may write them, with one number or none.
			v.CompoundMode = "Fit(640)";
			// A missing second number becomes 1, as does every missing or non-numeric number in
			// the lines below.
			Assert.Equal("Fit(640, 1)", v.CompoundMode);
			v.CompoundMode = "Fill()";
			Assert.Equal("Fill(1, 1)", v.CompoundMode);
			v.CompoundMode = "Scale(x)";
			Assert.Equal("Scale(1)", v.CompoundMode);
			v.Format = "GIF";
			// Switching to GIF and back to JPEG still gives JPEG quality 85.
			v.Format = "JPEG";
			Assert.Equal("JPEG(85)", v.CompoundFormat);
		});
		// A fresh album afterwards keeps the variant changed here from staying on the shared
		// window.
		App.NewAlbum();
	}

	[Fact]
	public void InsertedPhotoIsNamedFromItsImageAsAddPhotosNamesIt()
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(1));
		string again = App.MakePhotos(1)[0];
		App.Answer<frmProperties>(f => { f.txtCaption.Text = "Again"; f.txtImage.Text = again; f.btnOK.PerformClick(); });
		App.Handler("mnuListInsert_Click");
		App.WaitLoaded();
		// The expected output name carries the (2) suffix, as for a second image with the same
		// name.
		Assert.Equal("photo1(2).jpg", App.Do(() => new AlbumPage(App.Window.lvwPages.Items.Cast<ListViewItem>().Single(i => i.Text == "Again")).ImageOutputName));
	}

	[Fact]
	public void CancelLeavesTheRowAsItWas()
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(1));
		frmMain w = App.Window;
		Func<string> row = () => App.Do(() =>
		{
			string s = "";
			// Every subitem's text is joined, so any changed column shows up in the comparison.
			foreach (ListViewItem.ListViewSubItem i in w.lvwPages.Items[0].SubItems) s += i.Text + "|";
			return s;
		});
		string before = row();
		// A new caption and an emptied image path are both discarded by Cancel.
		Open(w.lvwPages, f => { f.txtCaption.Text = "Changed"; f.txtImage.Text = ""; f.btnCancel.PerformClick(); });
		Assert.Equal(before, row());
	}
}
