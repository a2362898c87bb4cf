/*
 * Calls Album.Validate on the window's thread and checks which problem it reports first, its
 * severity and the control or list item it points at. This is done for a fresh album and again
 * after breaking one part at a time. It also checks that validating fills in byte totals that add
 * up, and that status updates reuse one icon handle per state.
 */
using System.Windows.Forms;
using Telvovik;
using Xunit;

public class ValidateTests
{
	static ValidateResult Validate() => App.Do(() => App.Window.Album.Validate());

	[Fact]
	public void NewAlbumReportsMissingTitleFirstAndWarnOutranksIt()
	{
		App.NewAlbum();
		ValidateResult r = Validate();
		Assert.Equal("Info", r.Result);
		Assert.Equal("Album has no title", r.ProblemDescription);
		Assert.Same(App.Window.txtTitle, r.ProblemControl);

		// The title is still missing, yet the result is now Warn: a Warn problem outranks the Info
		// one.
		App.Do(() => { App.Window.Album.albDefaultTheme = null; });
		r = Validate();
		Assert.Equal("Warn", r.Result);
		Assert.Same(App.Window.lvwThemes, r.ProblemControl);
	}

	[Fact]
	public void VariantFailsComeFirstThenMissingVariantsAndEngineFiles()
	{
		App.NewAlbum();
		App.Do(() => { new AlbumVariant(App.Window.lvwVariants.Items[0]).Path = ""; });
		ValidateResult r = Validate();
		Assert.Equal("Fail", r.Result);
		Assert.Equal("Variant has no path", r.ProblemDescription);
		Assert.Same(App.Window.lvwVariants.Items[0], r.ProblemItem);

		// With no variant rows at all, the report turns to the missing list.
		App.Do(() => { App.Window.lvwVariants.Items.Clear(); });
		r = Validate();
		Assert.Equal("Album has no quality variants", r.ProblemDescription);

		App.NewAlbum();
		// A fresh album has its variants back, so the engine file becomes the first failure.
		App.Do(() => { App.Window.Album.EngineMain.SourcePath = ""; });
		r = Validate();
		Assert.Equal("Fail", r.Result);
		Assert.Equal("Album is missing an engine file", r.ProblemDescription);
		App.NewAlbum();
	}

	[Fact]
	public void TotalsAddUpPhotosThemesAndEngine()
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(2));
		Validate();
		Album a = App.Window.Album;
		Assert.True(a.TotalImageBytes > 0);
		Assert.True(a.TotalThemeBytes > 0);
		Assert.True(a.TotalEngineBytes > 0);
		// TotalBytes must equal the sum of all six parts.
		Assert.Equal(a.TotalImageBytes + a.TotalMediaBytes + a.TotalThemeBytes + a.TotalEngineBytes + a.AlbumPageBytes + a.AlbumScriptBytes, a.TotalBytes);
		App.NewAlbum();
	}

	/// <summary>Status updates show the state's icon without making a new icon handle each time.</summary>
	[Fact]
	public void StatusUpdatesReuseTheStateIcon()
	{
		App.NewAlbum();
		StatusBarPanel panel = App.Do(() => App.Field<StatusBar>("statusBar").Panels[2]);
		System.IntPtr first = App.Do(() => panel.Icon.Handle);
		// UpdateStatus is called by name; the same handle after each repeated call shows the icon
		// is kept per state.
		App.Call("UpdateStatus", false);
		Assert.Equal(first, App.Do(() => panel.Icon.Handle));
		App.Call("UpdateStatus", "Working");
		System.IntPtr message = App.Do(() => panel.Icon.Handle);
		App.Call("UpdateStatus", "Working");
		Assert.Equal(message, App.Do(() => panel.Icon.Handle));
	}
}
