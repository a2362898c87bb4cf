using System;
using System.IO;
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
		App.NewAlbum();
		string list = MakeTemplates("Telvovik 3.0.2005.04.23");
		WithList(list, () =>
		{
			App.Answer<frmTemplate>(f => Pick(f, 1));
			App.Handler("mnuNew_Click");
		});
		App.Do(() =>
		{
			Assert.Equal("Second", App.Window.lvwThemes.Items[0].Text);
			Assert.Equal("Fine", App.Window.lvwVariants.Items[0].Text);
			Assert.False(App.Window.Album.Changed);
		});
	}

	[Fact]
	public void MissingDefaultTemplateAsksAndKeepsTheChoice()
	{
		string list = MakeTemplates("Telvovik 3.0.2005.04.23");
		string old = App.Do(() => App.Window.Settings.DefaultTemplate);
		string chosen = Path.Combine(Path.GetDirectoryName(list), "second.htm");
		string title = null;
		try
		{
			App.Do(() => { App.Window.Settings.DefaultTemplate = Path.Combine(App.Temp, "missing.htm"); });
			WithList(list, () =>
			{
				App.Answer<frmTemplate>(f => { title = f.Text; Pick(f, 1); });
				App.NewAlbum();
			});
			Assert.Equal("Select Default Template", title);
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
		string list = MakeTemplates("Telvovik 4.0.2006.01.01");
		string message = null;
		WithList(list, () =>
		{
			App.Answer<frmTemplate>(f => Pick(f, 1));
			AnswerMessage(m => message = m);
			App.Handler("mnuApply_Click");
		});
		Assert.Contains("not supported", message);
		Assert.Equal("Default", App.Do(() => App.Window.lvwThemes.Items[0].Text));
	}

	/// <summary>
	/// Copies the default template into a fresh folder and adds second.htm beside it: its page
	/// carries an attribute before the script tag, and its script names the theme "Second", the
	/// variant "Fine" and the given target. Returns a template list naming both.
	/// </summary>
	static string MakeTemplates(string target)
	{
		string from = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates");
		string to = Path.Combine(App.Temp, "templates-" + Guid.NewGuid().ToString("N"));
		foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
		{
			string copy = to + file.Substring(from.Length);
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
		File.WriteAllText(Path.Combine(to, "second.htm"), File.ReadAllText(Path.Combine(to, "template_default.htm"))
			.Replace("<html>", "<html lang=\"en\">").Replace("album.js", "second.js"));
		File.WriteAllText(Path.Combine(to, "template_default_files", "second.js"), File.ReadAllText(Path.Combine(to, "template_default_files", "album.js"))
			.Replace("\"Default\"", "\"Second\"").Replace("\"Standard\"", "\"Fine\"").Replace("Telvovik 3.0.2005.04.23", target));
		string list = Path.Combine(to, "TemplateList.xml");
		File.WriteAllText(list, "<templates>\r\n<template>template_default.htm</template>\r\n<template>second.htm</template>\r\n</templates>\r\n");
		return list;
	}

	static void WithList(string list, Action act)
	{
		string old = App.Do(() => App.Window.Settings.TemplateListPath);
		App.Do(() => { App.Window.Settings.TemplateListPath = list; });
		try { act(); }
		finally { App.Do(() => { App.Window.Settings.TemplateListPath = old; }); }
	}

	static void Pick(frmTemplate f, int index)
	{
		((ListBox)typeof(frmTemplate).GetField("lbxTemplates", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)).SelectedIndex = index;
		((Button)typeof(frmTemplate).GetField("btnOK", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)).PerformClick();
	}

	/// <summary>Closes the next message box, handing its text to the action first.</summary>
	static void AnswerMessage(Action<string> read) => AnswerForm("MessageBoxForm", f =>
	{
		read((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
		f.Close();
	});

	/// <summary>Answers the next visible form whose type has the given name (Mono's own dialogs are internal), on its thread.</summary>
	static void AnswerForm(string typeName, Action<Form> act)
	{
		Thread t = new Thread(() =>
		{
			DateTime end = DateTime.Now.AddSeconds(30);
			while (DateTime.Now < end)
			{
				Form found = null;
				try { foreach (Form f in Application.OpenForms) if (f.GetType().Name == typeName && f.Visible) found = f; } catch { }
				if (found != null) { found.BeginInvoke(new MethodInvoker(() => act(found))); return; }
				Thread.Sleep(50);
			}
		});
		t.IsBackground = true;
		t.Start();
	}
}
