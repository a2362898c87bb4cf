/*
 * Tests the main window's preview, help, media, update-check and About commands by driving its
 * handlers through App, which runs work on the window's thread. Outside effects are captured by
 * helpers. UseOpener puts a stubs folder first on PATH and names a fresh log file, and Opened
 * waits for that log to reach a line count. AnswerMessageBox arms a watcher for the next message
 * box. WithUpdateService starts a python service on a free loopback port and routes web requests
 * through it as a proxy. Each helper must be set up before the handler that opens or asks, or the
 * effect is missed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Telvovik;
using Xunit;

public class PreviewTests
{
	[Fact]
	public void PreviewAddressFollowsChosenPageThemeAndVariant()
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(3));
		AxSHDocVw.AxWebBrowser wbrPreview = App.Field<AxSHDocVw.AxWebBrowser>("wbrPreview");
		ApplicationSettings settings = App.Window.Settings;
		// The settings belong to the shared window, so the three selections are saved here and
		// restored in the finally block.
		int[] before = { settings.PageSelect, settings.ThemeSelect, settings.VariantSelect };
		string shown = null;
		try
		{
			// A photo opens its album page; a theme or variant then keeps that page, read back from the address.
			App.Do(() => { settings.PageSelect = 4; settings.ThemeSelect = 5; settings.VariantSelect = 5; });
			App.Do(() => App.Window.NavigatePreview(App.Window.lvwPages.Items[1], "PageSelect"));
			// Choosing page item 1 gives Page=2 in the address, while Theme stays empty.
			App.Wait(() => wbrPreview.LocationURL.EndsWith("&Theme=&Page=2"));
			// The window's thread is held past the delay; the preview thread leaves the browser to it.
			App.Do(() =>
			{
				App.Window.NavigatePreview(App.Window.lvwThemes.Items[0], "ThemeSelect");
				// Sleeping on the window's thread past the navigate delay blocks any navigation
				// the preview thread hands back to it, so the address read next is still the
				// page's one.
				Thread.Sleep(settings.NavigateDelay + 500);
				shown = wbrPreview.LocationURL;
			});
			Assert.EndsWith("&Theme=&Page=2", shown);
			// Only after the window's thread is freed does the theme navigation land, with Theme=1
			// and the same page.
			App.Wait(() => wbrPreview.LocationURL.EndsWith("&Theme=1&Page=2"));
			App.Do(() => App.Window.NavigatePreview(App.Window.lvwVariants.Items[0], "VariantSelect"));
			App.Wait(() => wbrPreview.LocationURL.Contains("Vrnt=1"));
			// The expected start is the album preview file as a file URI, so the regex can anchor
			// on it exactly.
			string page = App.Do(() => new Uri(Path.Combine(App.Window.Album.PreviewRootFolder.FullName, App.Window.Album.AlbumPagePreviewName)).AbsoluteUri);
			// Unique is any six digits; the final address after the variant change carries an
			// empty Theme and keeps Page=2.
			Assert.Matches("^" + Regex.Escape(page) + @"\?Unique=\d{6}&Mode=Album&Theme=&IndVrnt=1&PagVrnt=1&Page=2$", wbrPreview.LocationURL);
		}
		finally
		{
			App.Do(() => { settings.PageSelect = before[0]; settings.ThemeSelect = before[1]; settings.VariantSelect = before[2]; });
		}
	}

	[Fact]
	public void PreviewUserGuideAndViewPhotoHandTheirFilesToTheOpener()
	{
		App.NewAlbum();
		// The folder name has a space and a unique suffix, so the opener must receive the photo
		// path whole.
		string photo = App.MakePhotos(1, Path.Combine(App.Temp, "my photos " + Guid.NewGuid().ToString("N")))[0];
		App.AddPhotos(photo);
		string log = UseOpener();
		App.Handler("mnuPreviewExternal_Click");
		App.Handler("mnuUserGuide_Click");
		Choose(App.Window.lvwPages.Items[0]);
		App.Handler("mnuListOpenImage_Click");
		string preview = App.Do(() => Path.Combine(App.Window.Album.PreviewRootFolder.FullName, App.Window.Album.AlbumPagePreviewName));
		// The expected paths are sorted the same way Opened sorts the log, because the three opens
		// can finish in any order.
		Assert.Equal(new[] { preview, App.Window.Settings.UserGuidePath, photo }.OrderBy(line => line), Opened(log, 3));
	}

	[Fact]
	public void PlayAudioVideoWithoutMediaWarns()
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(1));
		Choose(App.Window.lvwPages.Items[0]);
		// The box watcher is armed before the handler runs, so the box is answered when it
		// appears.
		Func<string> box = AnswerMessageBox(DialogResult.OK);
		App.Handler("mnuListOpenMedia_Click");
		Assert.Equal("Unable to locate audio/video.", box());
	}

	[Fact]
	public void UpdateCheckOffersNewerVersionAndOpensItsDownloadPage()
	{
		App.NewAlbum();
		string log = UseOpener();
		Func<string> box = AnswerMessageBox(DialogResult.Yes);
		WithUpdateService("3.1", () => App.Handler("mnuCheckUpdates_Click"));
		Assert.StartsWith("A newer version of TelvovikMaker is available:\n\n    New Version:\t3.1\n", box());
		Assert.Equal(new[] { "http://www.photoalbum.example/download" }, Opened(log, 1));
	}

	[Fact]
	public void UpdateCheckAtStartAsksOnTheWindowsThread()
	{
		App.NewAlbum();
		bool byWindow = false;
		// The callback runs on the box's thread, so InvokeRequired being false there shows the box
		// was raised on the window's thread.
		Func<string> box = AnswerMessageBox(DialogResult.No, () => byWindow = !App.Window.InvokeRequired);
		// The check at start runs on the start's own thread, as frmMain_LoadAsync calls it.
		MethodInfo check = typeof(frmMain).GetMethod("checkUpdates", BindingFlags.Instance | BindingFlags.NonPublic);
		// The private check is invoked by reflection with true on a separate thread, and that
		// thread is joined inside the service's lifetime.
		Thread start = new Thread(() => check.Invoke(App.Window, new object[] { true }));
		WithUpdateService("3.1", () => { start.Start(); start.Join(); });
		Assert.StartsWith("A newer version of TelvovikMaker is available:", box());
		Assert.True(byWindow);
	}

	[Fact]
	public void UpdateCheckWithNothingNewerSaysUpToDate()
	{
		App.NewAlbum();
		Func<string> box = AnswerMessageBox(DialogResult.OK);
		// The offered version equals the one the About box shows, so nothing newer is found.
		WithUpdateService("3.0.2005.0423", () => App.Handler("mnuCheckUpdates_Click"));
		Assert.Equal("Your version of TelvovikMaker appears to be up-to-date. No updates are available at this time.", box());
	}

	[Fact]
	public void AboutShowsProductVersionAndCopyright()
	{
		App.NewAlbum();
		string shown = null;
		// Joining the title and every control text with '|' lets the Contains checks match whole
		// control texts between separators.
		Thread answer = App.Answer<frmAbout>(f => { shown = f.Text + "|" + string.Join("|", f.Controls.Cast<Control>().Select(c => c.Text)); f.Close(); });
		App.Handler("mnuHelpAbout_Click");
		answer.Join();
		Assert.StartsWith("About TelvovikMaker|", shown);
		Assert.Contains("|TelvovikMaker 3.0|", shown);
		Assert.Contains("|Version 3.0.2005.0423|", shown);
		Assert.Contains("|Copyright © 2005|", shown);
	}

	static string Stubs()
	{
		string dir = AppDomain.CurrentDomain.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "stubs", "xdg-open"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
		return Path.Combine(dir, "stubs");
	}

	/// <summary>Puts the stand-in xdg-open first on PATH, logging to a fresh file whose path is returned.</summary>
	static string UseOpener()
	{
		string path = Environment.GetEnvironmentVariable("PATH");
		// The stubs folder is prepended only once, so repeated calls do not keep growing PATH.
		if (!path.StartsWith(Stubs() + ":")) Environment.SetEnvironmentVariable("PATH", Stubs() + ":" + path);
		string log = Path.Combine(App.Temp, "opened-" + Guid.NewGuid().ToString("N") + ".txt");
		Environment.SetEnvironmentVariable("XDG_OPEN_LOG", log);
		return log;
	}

	static string[] Opened(string log, int count)
	{
		// Each opener runs in its own process, so they may finish in any order.
		App.Wait(() => File.Exists(log) && File.ReadAllLines(log).Length >= count);
		return File.ReadAllLines(log).OrderBy(line => line).ToArray();
	}

	/// <summary>Focuses and selects a list item as a click does.</summary>
	static void Choose(ListViewItem item)
	{
		App.Do(() => { item.Focused = true; item.Selected = true; });
	}

	/// <summary>Answers the next message box with the given button, calling seen first on the box's thread; the function returned waits for it and gives its text.</summary>
	static Func<string> AnswerMessageBox(DialogResult button, Action seen = null)
	{
		string text = null;
		Thread answer = App.Answer(f => f.GetType().Name == "MessageBoxForm", box =>
		{
			seen?.Invoke();
			// The box's text is read from its private field, because the shown form offers no
			// public text to check.
			text = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
			box.DialogResult = button;
		}, repeat: true);
		// The caller first joins the watcher, then waits for the text, which is set inside the
		// callback.
		return () => { answer.Join(); App.Wait(() => text != null); return text; };
	}

	/// <summary>Runs the action with the stand-in update service offering the version given, reached as the program's web proxy.</summary>
	static void WithUpdateService(string version, Action action)
	{
		// Listening on port 0 lets the system choose a free port, and stopping right away releases
		// it so the service can bind it.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		Process service = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(Stubs(), "update_service.py") + "\" " + port + " " + version) { UseShellExecute = false });
		IWebProxy proxy = WebRequest.DefaultWebProxy;
		try
		{
			// Waits until the service accepts a connection, so the action cannot run before
			// anything is listening.
			App.Wait(() => { using (new TcpClient("127.0.0.1", port)) return true; });
			// As the default proxy, the service receives every plain web request whatever its
			// host.
			WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
			action();
		}
		finally
		{
			// The old proxy comes back and the service is killed and awaited even when the action
			// throws.
			WebRequest.DefaultWebProxy = proxy;
			service.Kill();
			service.WaitForExit();
		}
	}
}
