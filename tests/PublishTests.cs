/*
 * Runs the app's FTP Publish and Unpublish menu handlers end to end against a live FTP server,
 * whose root folder, user and password come from environment variables. It then checks the files
 * under that root, the album's PublishResult text and the XML publish log. Each album test first
 * saves a one-photo album through File > Save. It then registers answers for the publish dialog
 * and the result message box before invoking the menu handler. Other tests drive
 * FtpUploadConnection directly; some point its Port at a scripted local listener that records
 * every command line it receives. Each publish test uses its own target folder name, so tests
 * sharing the server root do not see each other's files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Telvovik;
using Xunit;

/// <summary>
/// FTP Publish and Unpublish against the pure-ftpd that .ci/run starts on 127.0.0.1:21: one
/// virtual user whose root is the folder TELVOVIK_FTP_ROOT (README, "FTP server").
/// </summary>
public class PublishTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so an unset variable fails every test here with
	/// the message from Server.
	/// </summary>
	readonly string Root = Server("TELVOVIK_FTP_ROOT");
	readonly string User = Server("TELVOVIK_FTP_USER");
	readonly string Password = Server("TELVOVIK_FTP_PASSWORD");

	/// <summary>
	/// Throws instead of returning null, so a missing variable stops the test with an explanation
	/// rather than a later null path.
	/// </summary>
	static string Server(string name) => Environment.GetEnvironmentVariable(name) ??
		throw new InvalidOperationException(name + " is not set: the publish tests need the FTP server .ci/run starts (README, FTP server)");

	[Fact]
	public void PublishUploadsEveryFileOfTheSavedAlbum()
	{
		string folder = SaveAlbum();
		Publish("one", Password);
		Assert.Equal("Good", App.Window.Album.PublishResult);
		// Maps each saved file to its path relative to the folder (the +1 drops the separator), so
		// folder/album.htm must appear as Root/one/album.htm.
		foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
			Assert.True(File.Exists(Path.Combine(Root, "one", file.Substring(folder.Length + 1))), file);
	}

	[Fact]
	public void PublishAgainSkipsUnchangedFiles()
	{
		SaveAlbum();
		Publish("two", Password);
		// The second run, with skip-unchanged checked, finds every file already on the server.
		Publish("two", Password);
		Assert.Equal("Good", App.Window.Album.PublishResult);
		// Selects file entries under every publish element for /two/. Because all of them must
		// read Skip, the first run's uploads must no longer be listed there.
		XmlNodeList files = Log().SelectNodes("/publishlog/publish[contains(@targetpath, '/two/')]/file");
		// Requiring more than five entries keeps an empty node list from passing the loop below
		// vacuously.
		Assert.True(files.Count > 5);
		foreach (XmlElement file in files) Assert.Equal("Skip", file.GetAttribute("result"));
	}

	[Fact]
	public void UnpublishRemovesTheFilesAndTheLogEntry()
	{
		SaveAlbum();
		// Unpublish deletes what the log lists, whatever "delete orphans" says.
		Publish("three", Password, false);
		Assert.True(Directory.Exists(Path.Combine(Root, "three")));
		string prefilled = null;
		// Selects only the rows whose second column mentions /three/ and records the password the
		// dialog opened with, then clicks OK and then Cancel.
		App.Answer<frmUnpublish>(f =>
		{
			foreach (ListViewItem item in Get<ListView>(f, "lvwAlbums").Items) item.Selected = item.SubItems[1].Text.Contains("/three/");
			prefilled = Get<TextBox>(f, "txtPassword").Text;
			Get<Button>(f, "btnOK").PerformClick();
			Get<Button>(f, "btnCancel").PerformClick();
		});
		// Like Publish, both answers are registered before the handler is invoked.
		CloseResult();
		App.Handler("mnuUnpublish_Click");
		// The unpublish dialog must arrive filled with the password used by the earlier publish.
		Assert.Equal(Password, prefilled);
		Assert.Equal("Good", App.Window.Album.PublishResult);
		Assert.False(Directory.Exists(Path.Combine(Root, "three")));
		// Removing the folder is not enough: the log must also lose every publish entry for
		// /three/.
		Assert.Empty(Log().SelectNodes("/publishlog/publish[contains(@targetpath, '/three/')]"));
	}

	[Fact]
	public void PublishFromAFolderWithAnApostrophe()
	{
		// The prefix puts an apostrophe into the local folder path the album is saved and
		// published from.
		SaveAlbum("trip's-");
		Publish("five", Password);
		Assert.Equal("Good", App.Window.Album.PublishResult);
		Assert.True(File.Exists(Path.Combine(Root, "five", "album.htm")));
	}

	[Fact]
	public void ConnectionLogsInOnItsFirstCall()
	{
		// File.WriteAllText writes UTF-8 without a byte order mark, so "hello" is exactly 5 bytes
		// on the server.
		File.WriteAllText(Path.Combine(Root, "seven.txt"), "hello");
		FtpUploadConnection connection = new FtpUploadConnection("127.0.0.1", User, Password);
		// No Login call comes first, so GetFileSize must connect and log in by itself.
		Assert.Equal(5, connection.GetFileSize("seven.txt"));
		connection.Close();
		// One that never connected closes without a word to the server.
		new FtpUploadConnection("127.0.0.1", User, Password).Dispose();
	}

	[Fact]
	public void StoppedUploadLetsGoOfItsFile()
	{
		// The progress dialog is built on the window's thread with Stop already set, so Upload is
		// interrupted at once.
		frmProgressDual progress = App.Do(() => new frmProgressDual { Stop = true });
		string file = Path.Combine(App.Temp, "upload-" + Guid.NewGuid().ToString("N"));
		File.WriteAllBytes(file, new byte[4096]);
		FtpUploadConnection connection = new FtpUploadConnection("127.0.0.1", User, Password);
		Assert.Throws<InterruptedByUserException>(() => connection.Upload(file, "eight.bin", "I", progress));
		// Rewriting the file checks that the interrupted upload has let go of it.
		File.WriteAllBytes(file, new byte[1]);
		connection.Close();
		// Disposed through App.Do, on the thread that created it.
		App.Do(() => progress.Dispose());
	}

	[Fact]
	public void ReplyInPiecesIsReadWhole()
	{
		List<string> commands = new List<string>();
		FtpUploadConnection connection = new FtpUploadConnection("127.0.0.1", "u", "p");
		// The first reply arrives as "22" and then "0 Ready\r\n", 100 ms apart, so the reader must
		// join the pieces into "220 Ready" before reading the code.
		connection.Port = FakeServer(commands, "22|0 Ready", "331 Password", "230 In", "257 \"/\" is current", "221 Bye");
		connection.Login();
		connection.Close();
		// After the login, PWD is sent, and Close sends QUIT.
		Assert.Equal(new[] { "USER u", "PASS p", "PWD", "QUIT" }, commands);
	}

	[Fact]
	public void FoldersResolveAgainstTheLoginFolder()
	{
		List<string> commands = new List<string>();
		FtpUploadConnection connection = new FtpUploadConnection("127.0.0.1", "u", "p");
		// Pairs each reply with a command: connect gets 220, USER 331, PASS 230, PWD 257 with
		// "/home", MKD /home/c 257, MKD /a/b 550, MKD /a 257, and the retried MKD /a/b 257.
		connection.Port = FakeServer(commands, "220 Ready", "331 Password", "230 In", "257 \"/home\" is current",
			"257 Made", "550 No such file or directory", "257 Made", "257 Made", "221 Bye");
		// "c" is relative, so it is joined to the login folder reported by PWD, giving /home/c.
		connection.CreateDirectory("c");
		// "/a/b" is absolute and used as is; its 550 reply leads to creating the parent /a and
		// then retrying /a/b.
		connection.CreateDirectory("/a/b");
		connection.Close();
		Assert.Equal(new[] { "USER u", "PASS p", "PWD", "MKD /home/c", "MKD /a/b", "MKD /a", "MKD /a/b", "QUIT" }, commands);
	}

	[Fact]
	public void StoredPasswordsDecryptToThemselves()
	{
		ApplicationSettings settings = App.Window.Settings;
		// The fixed seed makes all 300 strings the same on every run.
		Random random = new Random(7);
		for (int i = 0; i < 300; i++)
		{
			// Appends i % 12 copies of one character from 32 to 0xCFFF, so lengths run from 6 to
			// 17; for example i = 13 adds one character. The range stays below the surrogate
			// block, so each char is a whole code point.
			string value = "secret" + new string((char)random.Next(32, 0xD000), i % 12);
			Assert.Equal(value, settings.Decrypt(settings.Encrypt(value)));
		}
	}

	[Fact]
	public void WrongPasswordGivesTheErrorResult()
	{
		SaveAlbum();
		Publish("four", "wrong");
		Assert.StartsWith("Album was not published due to the following problem:", App.Window.Album.PublishResult);
		Assert.Contains("Login to 127.0.0.1 failed", App.Window.Album.PublishResult);
		// The failed login must leave nothing behind on the server.
		Assert.False(Directory.Exists(Path.Combine(Root, "four")));
	}

	[Fact]
	public void PublishWithoutAHostStaysOpenAndLeavesNothingToTheFinalizer()
	{
		SaveAlbum();
		frmPublish shown = null;
		// With the host emptied, OK must keep the dialog open; the callback also keeps the form
		// for the disposal check.
		Assert.True(App.StaysOpen<frmPublish>("mnuPublish_Click", f => { shown = f; Get<TextBox>(f, "txtHost").Text = ""; }, "btnOK"));
		// Mono may throw on the finalizer thread when it finalizes an undisposed dialog.
		Assert.True(shown.IsDisposed);
		// Forcing a collection and draining finalizers here makes any finalizer trouble from the
		// dialog appear during this test.
		GC.Collect();
		GC.WaitForPendingFinalizers();
		// Leaves a fresh one-photo album for the tests that follow.
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(1));
	}

	/// <summary>Saves a new one-photo album with File > Save over an earlier page (no file dialog) and returns its folder.</summary>
	static string SaveAlbum(string prefix = "publish-")
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(1));
		string folder = Path.Combine(App.Temp, prefix + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		// An empty page in the output folder is what lets Save skip its file dialog.
		File.WriteAllText(Path.Combine(folder, "album.htm"), "");
		App.Do(() =>
		{
			Album a = App.Window.Album;
			a.Title = "Trip";
			a.OutputRootFolder = new DirectoryInfo(folder);
			a.AlbumPageOutputName = "album.htm";
			a.Format = "Web Page, complete";
		});
		App.Answer<frmAfterSave>(f => f.CancelButton.PerformClick());
		App.Handler("mnuSave_Click");
		// Changed cleared shows the save ran to completion before the folder is handed back.
		Assert.False(App.Window.Album.Changed);
		return folder;
	}

	/// <summary>Runs File > FTP Publish, filling in the dialog and clicking Publish, and closes the result.</summary>
	void Publish(string path, string password, bool deleteOrphan = true)
	{
		App.Answer<frmPublish>(f =>
		{
			Get<TextBox>(f, "txtHost").Text = "127.0.0.1";
			Get<TextBox>(f, "txtPath").Text = path;
			Get<TextBox>(f, "txtUsername").Text = User;
			Get<TextBox>(f, "txtPassword").Text = password;
			// Skip-unchanged is always on, which PublishAgainSkipsUnchangedFiles relies on.
			Get<CheckBox>(f, "chbSkipUnchanged").Checked = true;
			Get<CheckBox>(f, "chbDeleteOrphan").Checked = deleteOrphan;
			Get<Button>(f, "btnOK").PerformClick();
		});
		// The result box answer is registered before the handler runs, like the dialog answer.
		CloseResult();
		App.Handler("mnuPublish_Click");
	}

	/// <summary>Closes the result MessageBox: the visible form other than the main window and the dialogs.</summary>
	static void CloseResult() => App.Answer(f => !(f is frmPublish || f is frmUnpublish || f is frmProgressDual), f => f.Close(), 120, true);

	/// <summary>
	/// A stand-in FTP server for one connection on a free port: it sends the first reply on connect
	/// and each next one on a command, each in pieces split at "|", and keeps the commands it gets.
	/// </summary>
	static int FakeServer(List<string> commands, params string[] replies)
	{
		// Port 0 lets the system pick a free port, which is read back from LocalEndpoint on
		// return.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		// A background thread will not keep the test process alive if the client never connects.
		new Thread(() =>
		{
			using (TcpClient client = listener.AcceptTcpClient())
			{
				client.NoDelay = true;
				StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII);
				foreach (string reply in replies)
				{
					// Splitting reply plus CRLF on "|" turns "22|0 Ready" into "22" and "0
					// Ready\r\n".
					foreach (string piece in (reply + "\r\n").Split('|'))
					{
						// The character count is a valid byte count only because ASCII takes one
						// byte per character.
						client.GetStream().Write(Encoding.ASCII.GetBytes(piece), 0, piece.Length);
						// With NoDelay and this pause, each piece leaves as a separate write
						// instead of being merged.
						Thread.Sleep(100);
					}
					// Each reply is followed by one command line; after the last reply, the client
					// closing gives null and ends the loop.
					string command = reader.ReadLine();
					if (command == null) break;
					// The list is shared with the test thread that asserts on it.
					lock (commands) commands.Add(command);
				}
			}
			// Only one connection is served; the listener stops once it ends.
			listener.Stop();
		}) { IsBackground = true }.Start();
		return ((IPEndPoint)listener.LocalEndpoint).Port;
	}

	/// <summary>
	/// Reads a private instance field of the form by name, such as a designer control.
	/// </summary>
	static T Get<T>(Form f, string name) => (T)f.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);

	static XmlDocument Log()
	{
		XmlDocument log = new XmlDocument();
		// Reloaded from disk on each call, so it reflects the latest publish or unpublish.
		log.Load(App.Window.Settings.PublishLogPath);
		return log;
	}
}
