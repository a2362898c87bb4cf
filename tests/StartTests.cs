/*
 * Checks the state the main window starts in: the preview reaches Welcome.htm, and the new album
 * takes the first theme and variant rows as its defaults, along with the standard output names.
 */
using System.Windows.Forms;
using Telvovik;
using Xunit;

public class StartTests
{
	[Fact]
	public void MainWindowOpensWithNewAlbumFromDefaultTemplate()
	{
		frmMain w = App.Window;
		App.Wait(() => App.Field<AxSHDocVw.AxWebBrowser>("wbrPreview").LocationURL.EndsWith("Welcome.htm"));
		App.Do(() =>
		{
			Assert.Equal("Web Page, complete", w.Album.Format);
			Assert.Equal("Default", w.lvwThemes.Items[0].Text);
			Assert.Same(w.lvwThemes.Items[0], w.Album.albDefaultTheme);
			Assert.Equal("Standard", w.lvwVariants.Items[0].Text);
			Assert.Same(w.lvwVariants.Items[0], w.Album.albPageVariant);
			Assert.Equal("album.js", w.Album.AlbumScriptOutputName);
			Assert.Equal("main.js", w.Album.EngineMain.OutputName);
		});
	}
}
