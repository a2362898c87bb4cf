using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Telvovik;
using Xunit;
using Xunit.Abstractions;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("StartFirst", "Telvovik.Tests")]

/// <summary>The start test looks at the window as it opened, so it runs before any other.</summary>
public class StartFirst : ITestCollectionOrderer
{
	public System.Collections.Generic.IEnumerable<ITestCollection> OrderTestCollections(System.Collections.Generic.IEnumerable<ITestCollection> collections) =>
		System.Linq.Enumerable.OrderBy(collections, c => c.DisplayName.Contains("StartTests") ? 0 : 1);
}

/// <summary>
/// The one main window the tests share: started as Main starts it, on its own STA thread, with
/// a fresh HOME so the registry starts from the defaults. Every call reaches the window on its
/// own thread.
/// </summary>
public static class App
{
	static frmMain window;
	public static readonly string Temp = Path.Combine(Path.GetTempPath(), "telvovik-tests-" + Guid.NewGuid().ToString("N"));

	public static frmMain Window
	{
		get
		{
			if (window == null)
			{
				Directory.CreateDirectory(Temp);
				SeedRegistry();
				Thread ui = new Thread(() => typeof(frmMain).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null));
				ui.SetApartmentState(ApartmentState.STA);
				ui.IsBackground = true;
				ui.Start();
				Wait(() => Application.OpenForms.Count > 0 && Application.OpenForms[0] is frmMain f && f.IsHandleCreated && f.Album != null && f.Enabled && (bool)f.Invoke(new Func<bool>(() => f.lvwVariants.Items.Count > 0)), 60);
				window = (frmMain)Application.OpenForms[0];
			}
			return window;
		}
	}

	/// <summary>
	/// The test host is not the program's folder, so the settings that default to the program's
	/// folder are pointed at the test output, where the build copies the program's data. The run
	/// gives the tests a fresh HOME, so the rest of the registry starts from the defaults.
	/// </summary>
	static void SeedRegistry()
	{
		string dir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
		Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\Telvovik\\TelvovikMaker 3.0");
		foreach (string name in new[] { "Window", "View", "Preview", "Publish", "Names" }) key.CreateSubKey(name).Close();
		Microsoft.Win32.RegistryKey paths = key.CreateSubKey("Paths");
		paths.SetValue("TemplatePath", dir + "/Templates");
		paths.SetValue("UserGuidePath", dir + "/Telvovik_User_Guide.htm");
		paths.SetValue("PublishLogPath", Path.Combine(Temp, "PublishLog.xml"));
		paths.SetValue("TemplateListPath", dir + "/TemplateList.xml");
		paths.SetValue("OutputPath", Temp);
		paths.Close();
		Microsoft.Win32.RegistryKey options = key.CreateSubKey("Options");
		options.SetValue("DefaultTemplate", dir + "/Templates/template_default.htm");
		options.SetValue("AutoCheckUpdates", 0);
		options.SetValue("BackgroundLoadTip", 0);
		options.Close();
		// The watermark sizes and opacities are kept as whole numbers (hundredths and 255ths).
		Microsoft.Win32.RegistryKey watermark = key.CreateSubKey("Watermark");
		watermark.SetValue("ImagePath", dir + "/Watermark.png");
		watermark.SetValue("TextSize", 700);
		watermark.SetValue("TextOpacity", 128);
		watermark.SetValue("ImageSize", 100);
		watermark.SetValue("ImageOpacity", 128);
		watermark.Close();
		key.Close();
	}

	public static void Wait(Func<bool> done, int seconds = 30)
	{
		DateTime end = DateTime.Now.AddSeconds(seconds);
		while (true)
		{
			string why = "";
			try { if (done()) return; } catch (Exception e) { why = e.ToString(); }
			if (DateTime.Now > end) throw new TimeoutException("waited " + seconds + " s " + why + " forms " + Application.OpenForms.Count);
			Thread.Sleep(50);
		}
	}

	public static T Do<T>(Func<T> f) => (T)Window.Invoke(f);
	public static void Do(Action a) => Window.Invoke(a);

	/// <summary>Calls a private member of the main window (a menu handler, say) on its thread.</summary>
	public static object Call(string name, params object[] args)
	{
		MethodInfo m = typeof(frmMain).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null,
			Array.ConvertAll(args, a => a is EventArgs ? typeof(EventArgs) : a.GetType() == typeof(frmMain) ? typeof(object) : a.GetType()), null);
		try { return Do(() => m.Invoke(Window, args)); }
		catch (TargetInvocationException e) { throw e.InnerException; }
	}

	public static object Handler(string name) => Call(name, Window, EventArgs.Empty);

	public static T Field<T>(string name) =>
		(T)typeof(frmMain).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Window);

	/// <summary>Starts a new album from the default template, as File > New does without a prompt.</summary>
	public static void NewAlbum()
	{
		WaitLoaded();
		Do(() => { Window.Album.Changed = false; });
		Call("AlbumNew", false);
		Call("UpdateStatus", false);
	}

	/// <summary>Writes small photos of different colours and returns their paths.</summary>
	public static string[] MakePhotos(int count, string folder = null)
	{
		folder = folder ?? Path.Combine(Temp, "photos-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		string[] paths = new string[count];
		for (int i = 0; i < count; i++)
		{
			paths[i] = Path.Combine(folder, "photo" + (i + 1) + ".jpg");
			int n = i;
			// Drawn on the window's thread: drawing on two threads at once can corrupt Mono's GDI+.
			Do(() =>
			{
				using (Bitmap b = new Bitmap(120 + 10 * n, 90))
				{
					using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.FromArgb(40 * n % 255, 100, 200));
					b.Save(paths[n], ImageFormat.Jpeg);
				}
			});
		}
		return paths;
	}

	/// <summary>
	/// Adds photos as Add Photos does once its file dialog has answered, waits for them to load,
	/// and returns the loader thread that loaded them.
	/// </summary>
	public static Thread AddPhotos(params string[] paths)
	{
		Thread loader = StartAddingPhotos(paths);
		WaitLoaded();
		return loader;
	}

	/// <summary>Adds photos as Add Photos does, and returns the loader thread it starts without waiting for it.</summary>
	public static Thread StartAddingPhotos(params string[] paths)
	{
		Do(() => { Window.WorkFiles = paths; });
		Call("AddImages");
		Call("UpdateImages");
		Thread loader = Field<Thread>("LoadThread");
		Call("UpdateStatus", true);
		Do(() => { Window.WorkFiles = null; });
		return loader;
	}

	/// <summary>Waits until the background image loader has finished.</summary>
	public static void WaitLoaded()
	{
		Wait(() => Field<Thread>("LoadThread") == null, 60);
		// The loader's last refresh is posted to the window's thread; let it run first.
		Thread.Sleep(100);
		Do(() => { });
	}

	/// <summary>
	/// Opens a dialog through its menu handler, makes the edit given and clicks the button named,
	/// closing what that shows (a warning, the font dialog). Tells whether the dialog is still open
	/// once its modal loop has run on, and then cancels it.
	/// </summary>
	public static bool StaysOpen<T>(string handler, Action<T> edit, string button) where T : Form
	{
		T dialog = null;
		bool clicked = false, open = false;
		Func<string, Button> get = name => (Button)typeof(T).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
		Answer<T>(f =>
		{
			dialog = f;
			edit(f);
			Answer(x => !(x is T), x => x.Close(), repeat: true);
			get(button).PerformClick();
			clicked = true;
		});
		Thread check = new Thread(() =>
		{
			Wait(() => clicked);
			Thread.Sleep(500);
			open = Do(() => dialog.Visible);
			if (open) Do(() => get("btnCancel").PerformClick());
		});
		check.Start();
		Handler(handler);
		check.Join();
		return open;
	}

	/// <summary>
	/// Answers the next modal form of type T that opens, on its own thread, with the action given
	/// (a button click, say). Returns the thread that waits for it.
	/// </summary>
	public static Thread Answer<T>(Action<T> act, int seconds = 60) where T : Form => Answer(f => f is T, f => act((T)f), seconds);

	/// <summary>
	/// Answers the next visible form that matches. The answer waits a moment, since a form asked
	/// before its modal loop runs may ignore it; with repeat (for answers that may come twice, such
	/// as closing a message box) it is given again until the form has gone.
	/// </summary>
	public static Thread Answer(Func<Form, bool> match, Action<Form> act, int seconds = 60, bool repeat = false)
	{
		Thread t = new Thread(() =>
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			Form found = null;
			while (DateTime.Now < end)
			{
				try { if (found == null) foreach (Form f in Application.OpenForms) if (f.Visible && !(f is frmMain) && match(f)) found = f; } catch { }
				if (found != null)
				{
					if (found.IsDisposed || !found.Visible) return;
					Thread.Sleep(300);
					try { found.BeginInvoke(new MethodInvoker(() => { if (!found.IsDisposed && found.Visible) act(found); })); } catch { }
					if (!repeat) return;
					Thread.Sleep(500);
				}
				else Thread.Sleep(50);
			}
		});
		t.IsBackground = true;
		t.Start();
		return t;
	}
}
