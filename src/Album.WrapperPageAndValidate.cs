/*
 * Writes the album's HTML wrapper page, copies single album files with overwrite prompts, and
 * checks the whole album while totalling its sizes. The two writers share one OverwriteMode string
 * passed by ref, so a "Replace All" or "Keep All" answer given in one call carries over to later
 * calls that get the same string. BuildAlbumPage stores the written page's size in AlbumPageBytes,
 * which Validate later adds into TotalBytes along with the image, media, theme, engine and script
 * sizes. Validate builds page, theme and variant objects from the main form's list views, folds
 * each result in through EscalateResult, then runs the album-level checks.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Telvovik
{
	public partial class Album
	{
		/// <summary>
		/// Writes the album wrapper page, which loads the album script and, through the script's
		/// engine variables, the base stylesheet and the main engine. Returns "" on success, or
		/// else a message for the caller to show.
		/// </summary>
		private string BuildAlbumPage(string OutputPath, string ScriptFile, ref string OverwriteMode)
		{
			FileInfo fiOutput;
			try
			{
				// FileInfo throws on a malformed path, for example one with illegal characters,
				// and that message goes back to the caller as is.
				fiOutput = new FileInfo(OutputPath);
			}
			catch (Exception x)
			{
				return x.Message;
			}

			if (fiOutput.Exists)
			{
				// Once "Replace All" has been chosen, the existing page is deleted without asking.
				if (OverwriteMode != "Replace All")
				{
					// Only Replace and Replace All let the page be replaced; any other answer
					// leaves the file in place and returns a message. A Replace All answer is
					// written back through OverwriteMode, so later calls that get the same string,
					// including CopyFile, skip their prompt.
					string Result = MainForm.ShowOverwriteDialog(MainForm.ProgressDialog, "Replace album file '" + fiOutput.FullName + "'?", "Confirm Album File Replace", false);
					if (Result == "Replace All")
						OverwriteMode = "Replace All";
					else if (Result != "Replace")
						return "Album page output file already exists: " + fiOutput.FullName;
				}

				try
				{
					fiOutput.Delete();
				}
				catch (Exception x)
				{
					return "Unable to delete pre-existing Album page: " + fiOutput.FullName + ": " + x.Message;
				}
			}

			string ln = "\r\n";
			StringBuilder page = new StringBuilder(1024);

			// The script tag holds the first "\">" of the page, so Open, Import and Apply Template
			// find the album script by it.
			page.Append("<html>" + ln + "<head>" + ln);
			// Backslashes become forward slashes so that a Windows relative path works as a URL,
			// e.g. "js\album.js" becomes "js/album.js". This tag must come before the next script
			// block, which reads albumPathEngine and the other variables that the album script
			// defines.
			page.Append("<script src=\"" + ScriptFile.Replace("\\", "/") + "\"></script>" + ln);
			page.Append("<script>" + ln);
			page.Append("document.write('<link rel=\"stylesheet\" href=\"' + albumPathEngine + albumStylesheet + '\">');" + ln);
			// The written "<\/script>" keeps the browser from ending this inline script block at
			// the tag it writes.
			page.Append("document.write('<script src=\"' + albumPathEngine + albumEngineMain + '\"><\\/script>');" + ln);
			page.Append("</script>" + ln);
			// Title and Description are escaped before they go into markup; they are the only
			// album values written into the page.
			page.Append("<title>" + getHTMLSafePlainText(Title) + "</title>" + ln);
			if (Settings.GenerateMetaTags > 0)
			{
				page.Append("<meta name=\"description\" content=\"" + getHTMLSafePlainText(Description) + "\">" + ln);
			}
			page.Append("</head>" + ln + "<body>" + ln);
			page.Append("<noscript>" + Settings.NoScriptLabel + "</noscript>" + ln);
			page.Append("</body>" + ln + "</html>" + ln);

			StreamWriter wr = new StreamWriter(fiOutput.FullName, false, Encoding.Default);
			wr.Write(page.ToString());
			// Flush pushes the buffered text into the stream before its Length is read; that byte
			// count becomes AlbumPageBytes.
			wr.Flush();
			this.AlbumPageBytes = (int)wr.BaseStream.Length;
			wr.Close();

			return "";
		}

		/// <summary>
		/// Copies one album file, asking through the overwrite dialog when the destination exists
		/// and OverwriteMode is neither "Replace All" nor "Keep All". Returns "" when the file was
		/// copied or kept, or else a message.
		/// </summary>
		internal string CopyFile(string Kind, ref string OverwriteMode, string SourcePath, string DestinationPath)
		{
			if (! File.Exists(SourcePath))
			{
				return "Can't find " + Kind.ToLower() + " source: " + SourcePath;
			}

			// There is no prompt when the destination is absent or Replace All is set; both cases
			// go straight to the copy.
			if (File.Exists(DestinationPath) && OverwriteMode != "Replace All")
			{
				if (OverwriteMode == "Keep All")
				{
					return "";
				}

				// Trace with an existing destination and mode "": answer "Keep" returns "" and
				// copies nothing; "Replace" copies and leaves the mode as it was; "Keep All"
				// returns "" and stores the mode, so the next existing file is kept without a
				// prompt.
				string Result = MainForm.ShowOverwriteDialog(MainForm.ProgressDialog, "Replace " + Kind.ToLower() + " '" + DestinationPath + "'?", "Confirm " + Kind + " Replace", true);
				if (Result == "Replace All" || Result == "Keep All")
				{
					OverwriteMode = Result;
				}
				if (Result == "Keep" || Result == "Keep All")
				{
					return "";
				}
				// Any answer other than the four known choices stops with a message and copies
				// nothing.
				if (Result != "Replace" && Result != "Replace All")
				{
					return Kind + " already exists: " + DestinationPath;
				}
			}

			try
			{
				// The overwrite flag lets the copy replace a destination that the prompt allowed.
				File.Copy(SourcePath, DestinationPath, true);
			}
			catch (Exception E)
			{
				return "Unable to copy " + Kind.ToLower() + " '" + SourcePath + "': " + E.Message;
			}

			return "";
		}

		/// <summary>
		/// Validates every photo, theme and variant, then the album itself, and recomputes the byte
		/// totals shown in the status bar. The first Fail, else the first Warn, else the first Info
		/// is returned.
		/// </summary>
		public ValidateResult Validate()
		{
			ValidateResult CurrentStatus = new ValidateResult();
			ValidateResult FinalResult = new ValidateResult();
			EscalateResult(ref CurrentStatus, ref CurrentStatus);
			EscalateResult(ref FinalResult, ref FinalResult);

			int ImageBytes = 0, MediaBytes = 0, ThemeBytes = 0, EngineBytes = 0;

			foreach (ListViewItem Item in MainForm.lvwPages.Items)
			{
				AlbumPage Page = new AlbumPage(Item);
				CurrentStatus = Page.Validate();
				EscalateResult(ref FinalResult, ref CurrentStatus);
				// Each page reports a set of image sizes, and these are summed one by one.
				foreach (int Bytes in Page.ImageBytes)
				{
					ImageBytes += Bytes;
				}
				MediaBytes += Page.MediaBytes;
			}
			foreach (ListViewItem Item in MainForm.lvwThemes.Items)
			{
				AlbumTheme Theme = new AlbumTheme(Item);
				CurrentStatus = Theme.Validate();
				EscalateResult(ref FinalResult, ref CurrentStatus);
				// A byte count that is empty or not a number throws, is ignored and adds 0; e.g.
				// ScriptBytes "1200" and StylesheetBytes "" add 1200.
				try { ThemeBytes += int.Parse(Theme.ScriptBytes); } catch {}
				try { ThemeBytes += int.Parse(Theme.StylesheetBytes); } catch {}
			}
			foreach (ListViewItem Item in MainForm.lvwVariants.Items)
			{
				CurrentStatus = new AlbumVariant(Item).Validate();
				EscalateResult(ref FinalResult, ref CurrentStatus);
			}

			// Album checks, in the order Locate Problem should visit them.
			if (AlbumScriptOutputName == "")
			{
				CurrentStatus.Result = "Fail";
				CurrentStatus.ProblemDescription = "Album has no script file name";
				CurrentStatus.ProblemResolution = "Specify the album script file in Support Files";
				EscalateResult(ref FinalResult, ref CurrentStatus);
			}
			if (MainForm.lvwVariants.Items.Count == 0)
			{
				CurrentStatus.Result = "Fail";
				CurrentStatus.ProblemDescription = "Album has no quality variants";
				CurrentStatus.ProblemResolution = "Insert a quality variant or apply a template";
				CurrentStatus.ProblemControl = MainForm.lvwVariants;
				EscalateResult(ref FinalResult, ref CurrentStatus);
			}
			// Each of the six slots that is null or lacks a source or preview name escalates its
			// own Fail; only filled slots add to EngineBytes.
			AlbumEngineFile[] EngineFiles = {EngineLite, EngineMain, BaseStylesheet, IconCompany, IconProduct, IconMedia};
			foreach (AlbumEngineFile EngineFile in EngineFiles)
			{
				if (EngineFile == null || EngineFile.SourcePath == "" || EngineFile.PreviewName == "")
				{
					CurrentStatus.Result = "Fail";
					CurrentStatus.ProblemDescription = "Album is missing an engine file";
					CurrentStatus.ProblemResolution = "Specify every engine file in Support Files or apply a template";
					EscalateResult(ref FinalResult, ref CurrentStatus);
				}
				else
				{
					EngineBytes += EngineFile.Bytes;
				}
			}
			// If a source is set but its preview copy is gone, a Warn is raised and AudioFileBytes
			// keeps its previous value. With no source, the else branch sets it to 0; otherwise it
			// takes the preview copy's length.
			if (AudioFileSourcePath != null && AudioFileSourcePath != "" && ! File.Exists(Path.Combine(PreviewMediaFolder.FullName, AudioFilePreviewName)))
			{
				CurrentStatus.Result = "Warn";
				CurrentStatus.ProblemDescription = "Can't find background audio file";
				CurrentStatus.ProblemResolution = "Fix the background audio file";
				EscalateResult(ref FinalResult, ref CurrentStatus);
			}
			else
			{
				AudioFileBytes = (AudioFileSourcePath != null && AudioFileSourcePath != "") ? (int)new FileInfo(Path.Combine(PreviewMediaFolder.FullName, AudioFilePreviewName)).Length : 0;
			}
			// A Warn is raised both when there are no themes and when themes exist but none is
			// marked as the default.
			if (MainForm.lvwThemes.Items.Count == 0 || albDefaultTheme == null)
			{
				CurrentStatus.Result = "Warn";
				CurrentStatus.ProblemDescription = "Album has no default theme";
				CurrentStatus.ProblemResolution = "Insert a theme and make it the default";
				CurrentStatus.ProblemControl = MainForm.lvwThemes;
				EscalateResult(ref FinalResult, ref CurrentStatus);
			}
			if (Title == "")
			{
				CurrentStatus.Result = "Info";
				CurrentStatus.ProblemDescription = "Album has no title";
				CurrentStatus.ProblemResolution = "Give the album a title";
				CurrentStatus.ProblemControl = MainForm.txtTitle;
				EscalateResult(ref FinalResult, ref CurrentStatus);
			}
			if (MainForm.lvwPages.Items.Count == 0)
			{
				CurrentStatus.Result = "Info";
				CurrentStatus.ProblemDescription = "Album has no photos";
				CurrentStatus.ProblemResolution = "Add photos to the album";
				CurrentStatus.ProblemControl = MainForm.lvwPages;
				EscalateResult(ref FinalResult, ref CurrentStatus);
			}

			TotalImageBytes = ImageBytes;
			TotalMediaBytes = MediaBytes + AudioFileBytes;
			TotalThemeBytes = ThemeBytes;
			TotalEngineBytes = EngineBytes;
			// Worked example: images 5000, page media 300 plus audio 200 = 500, themes 1200,
			// engines 4000, page 400 and script 900 give TotalBytes 12000. AlbumPageBytes and
			// AlbumScriptBytes are not recomputed here; they keep whatever was last stored.
			TotalBytes = TotalImageBytes + TotalMediaBytes + TotalThemeBytes + TotalEngineBytes + AlbumPageBytes + AlbumScriptBytes;

			return FinalResult;
		}
	}
}
