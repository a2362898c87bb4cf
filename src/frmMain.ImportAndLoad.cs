/*
 * Brings album content into the main window. AlbumImport reads an album page, follows its script
 * tag to the script file, checks the script's version and sets up an import dialog for the
 * requested mode. It then hands everything to Album.Import and sorts, resets or reloads
 * afterwards. Photos picked in the Add Photos dialog reach AddImages through the WorkFiles field,
 * and each gets a unique output name and a caption and becomes a page. Image loading runs on one
 * background thread held in LoadThread: UpdateImages starts it, loadImages works through unloaded
 * pages one per pass, UpdateLoadStatus turns the remaining count into the progress bar, and
 * stopLoading halts it through the StopLoading flag.
 */
namespace Telvovik
{
	#region			Using

	using System;
	using System.Drawing;
	using System.IO;
	using System.Runtime.InteropServices;
	using System.Threading;
	using System.Windows.Forms;

	using AxSHDocVw;
	using SHDocVw;

	#endregion

	public partial class frmMain : System.Windows.Forms.Form
	{
		#region			Import

		/// <summary>
		/// Items selects the mode. "Apply" takes its source from GetTemplate, while "Open", "Import
		/// Pages", "Import Variants" and "Import Themes" each shape the dialog, and any other value
		/// is a full import. Every failed check shows a warning and returns before Album.Import
		/// runs.
		/// </summary>
		private void AlbumImport(string Items)
		{
			// Prepare

			this.Refresh();

			// Find album file

			FileInfo FileAlbum;
			if (Items == "Apply")
			{
				FileAlbum = this.GetTemplate("", "");
			}
			else
			{
				// The source folder is created if absent, and any error doing so is ignored.
				try {Directory.CreateDirectory(Settings.SourcePath);} catch {}
				FileAlbum = GetFile("Album", "");
			}
			// A null result ends the import without a message.
			if (FileAlbum == null) {return;}

			// Load album

			StreamReader Stream = FileAlbum.OpenText();
			string AlbumScript = Stream.ReadToEnd();
			Stream.Close();

			// Runs of spaces collapse to one and spaces around '=' are dropped, so the fixed-text
			// searches below match regardless of spacing. Example: '<script  src = "a.js">'
			// becomes '<script src="a.js">'.
			while (AlbumScript.IndexOf("  ") > -1) {AlbumScript = AlbumScript.Replace("  ", " ");}
			AlbumScript = AlbumScript.Replace(" =", "=");
			AlbumScript = AlbumScript.Replace("= ", "=");

			// 13 is the length of '<script src="', so SrcStart points at the first character of
			// the path and SrcEnd at the first '">' after it.
			int SrcStart = AlbumScript.IndexOf("<script src=\"") + 13;
			int SrcEnd = AlbumScript.IndexOf("\">", SrcStart);

			FileInfo FileAlbumScript;
			try
			{
				// The tag's path is taken relative to the album page's folder. Any exception from
				// cutting the path or building the FileInfo ends in the warning below.
				FileAlbumScript = new FileInfo(Path.Combine(FileAlbum.DirectoryName,
					AlbumScript.Substring(SrcStart, SrcEnd - SrcStart)));
			}
			catch
			{
				MessageBox.Show("Unable to open album.", Application.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			try
			{
				Stream = FileAlbumScript.OpenText();
				AlbumScript = Stream.ReadToEnd();
				Stream.Close();
			}
			catch
			{
				MessageBox.Show("Unable to open album script.", Application.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// The script gets the same spacing cleanup, so that getScriptString can find its
			// values.
			while (AlbumScript.IndexOf("  ") > -1) {AlbumScript = AlbumScript.Replace("  ", " ");}
			AlbumScript = AlbumScript.Replace(" =", "=");
			AlbumScript = AlbumScript.Replace("= ", "=");

			// Validate album

			string ScriptVersion = Album.getScriptString(AlbumScript, "albumTarget", 1, "1.0");
			// The version text may carry a prefix, so parsing starts at its first digit, and text
			// with no digit is rejected.
			int ValuesStart = ScriptVersion.IndexOfAny(new char[] {'0','1','2','3','4','5','6','7','8','9'});

			if (ValuesStart == -1)
			{
				MessageBox.Show("Invalid album script.", Application.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			ScriptVersion = ScriptVersion.Substring(ValuesStart);
			// Splits the version into at most five parts: release, major, year, month and day.
			// Example: "3.1" gives two parts, so reading the year throws inside the try below.
			// ScriptBuild then keeps its initial value, which lies before the cutoff, and the file
			// counts as an older 3.x script.
			string[] ScriptValues = ScriptVersion.Split(new char[] {'.'}, 5);

			if (ScriptValues.Length < 2)
			{
				MessageBox.Show("Invalid album script.", Application.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// -1 marks a value that failed to parse. The try below stops at the first bad part and
			// keeps everything parsed before it.
			int ScriptRelease = -1;
			int ScriptMajor = -1;
			int ScriptYear = -1;
			int ScriptMonth = -1;
			int ScriptDay = -1;
			DateTime ScriptBuild = new DateTime(2000, 1, 1);

			try
			{
				ScriptRelease = int.Parse(ScriptValues[0]);
				ScriptMajor = int.Parse(ScriptValues[1]);
				ScriptYear = int.Parse(ScriptValues[2]);
				ScriptMonth = int.Parse(ScriptValues[3]);
				ScriptDay = int.Parse(ScriptValues[4]);

				ScriptBuild = new DateTime(ScriptYear, ScriptMonth, ScriptDay);
			}
			catch {}

			// A bad release or major part leaves -1 here, so only the year, month and day are
			// allowed to be missing or invalid.
			if (ScriptRelease < 1 || ScriptMajor < 0)
			{
				MessageBox.Show("Invalid album script.", Application.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// Releases above 3 are refused, while releases 1 through 3 go on.
			if (ScriptRelease > 3)
			{
				MessageBox.Show("The album you selected is not supported by this " +
					"version of " + Application.ProductName + ".", Application.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// Prepare dialog

			frmImport ImportDialog = new frmImport(this);
			ImportDialog.txtPagePath.Text = FileAlbum.FullName;
			ImportDialog.UpdateList();

			// Release 1 and 2 scripts, and release 3 scripts built before a fixed cutoff, cannot
			// supply settings, paths, files or themes, so those choices are disabled. The same
			// test picks the dialog titles and the checked items in the switch below.
			if (ScriptRelease < 3 || (ScriptRelease == 3 &&
				ScriptBuild < new DateTime(2004, 10, 31)))
			{
				ImportDialog.chbSettingsHard.Enabled = false;
				ImportDialog.chbSettingsLanguage.Enabled = false;
				ImportDialog.chbSettingsUser.Enabled = false;
				ImportDialog.chbSettingsLayout.Enabled = false;
				ImportDialog.chbPaths.Enabled = false;
				ImportDialog.chbFiles.Enabled = false;
				ImportDialog.chbThemes.Enabled = false;
			}

			// Prompt decides whether the dialog is shown, and OpStatus is the status text passed
			// on to Album.Import.
			bool Prompt = false;
			string OpStatus = "Importing Album";

			switch (Items)
			{
				case "Import Pages" :
					Prompt = true;
					OpStatus = "Importing Album";
					ImportDialog.rdbAdd.Checked = true;
					ImportDialog.chbPages.Checked = true;
					if (ScriptRelease < 3 || (ScriptRelease == 3 &&
						ScriptBuild < new DateTime(2004, 10, 31)))
					{
						ImportDialog.Text = "Import " + ScriptRelease.ToString() + ".x Pages";
					}
					else
					{
						ImportDialog.Text = "Import Pages";
					}
					break;
				case "Import Variants" :
					Prompt = true;
					OpStatus = "Importing Album";
					ImportDialog.rdbAdd.Checked = true;
					ImportDialog.chbVariants.Checked = true;
					if (ScriptRelease < 3 || (ScriptRelease == 3 &&
						ScriptBuild < new DateTime(2004, 10, 31)))
					{
						ImportDialog.Text = "Import " + ScriptRelease.ToString() + ".x Variants";
					}
					else
					{
						ImportDialog.Text = "Import Variants";
					}
					break;
				// Themes from older scripts are refused outright, and the dialog is disposed since
				// it will never be shown.
				case "Import Themes" :
					Prompt = true;
					OpStatus = "Importing Album";
					ImportDialog.rdbAdd.Checked = true;
					ImportDialog.chbThemes.Checked = true;
					if (ScriptRelease < 3 || (ScriptRelease == 3 &&
						ScriptBuild < new DateTime(2004, 10, 31)))
					{
						MessageBox.Show("Themes from " + ScriptRelease.ToString() +
							".x album scripts are not compatible with this version of " +
							Application.ProductName + ".", Application.ProductName,
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
						ImportDialog.Dispose();
						return;
					}
					else
					{
						ImportDialog.Text = "Import Themes";
					}
					break;
				// Applying a template defaults to replacing the current items, whereas the import
				// modes default to adding.
				case "Apply" :
					Prompt = true;
					OpStatus = "Applying Template";
					ImportDialog.gbxSource.Text = "Source Template";
					ImportDialog.gbxItems.Text = "Items to Apply";
					ImportDialog.rdbAdd.Text = "Combine template items with current items";
					ImportDialog.rdbNew.Text = "Replace current items with template items";
					ImportDialog.rdbNew.Checked = true;
					ImportDialog.chbVariants.Checked = true;
					if (ScriptRelease < 3 || (ScriptRelease == 3 &&
						ScriptBuild < new DateTime(2004, 10, 31)))
					{
						ImportDialog.Text = "Apply " + ScriptRelease.ToString() + ".x Template";
					}
					else
					{
						ImportDialog.Text = "Apply Template";
						ImportDialog.chbThemes.Checked = true;
						ImportDialog.chbSettingsUser.Checked = true;
						ImportDialog.chbSettingsLayout.Checked = true;
						ImportDialog.chbSettingsLanguage.Checked = true;
						ImportDialog.chbSettingsHard.Checked = true;
						ImportDialog.chbFiles.Checked = true;
						ImportDialog.chbPaths.Checked = true;
					}
					break;
				// A current album opens with no prompt, using the defaults set here. An older
				// album shows the dialog, cut down to the variant list.
				case "Open" :
					Prompt = (ScriptRelease < 3 || (ScriptRelease == 3 &&
						ScriptBuild < new DateTime(2004, 10, 31)));
					OpStatus = "Opening Album";
					ImportDialog.gbxSource.Visible = false;
					ImportDialog.gbxItems.Text = "Quality variant to use for original images";
					ImportDialog.chbDescription.Visible = false;
					ImportDialog.chbPages.Visible = false;
					ImportDialog.chbVariants.Visible = false;
					ImportDialog.chbThemes.Visible = false;
					ImportDialog.chbSettingsUser.Visible = false;
					ImportDialog.chbSettingsLayout.Visible = false;
					ImportDialog.chbSettingsLanguage.Visible = false;
					ImportDialog.chbSettingsHard.Visible = false;
					ImportDialog.chbFiles.Visible = false;
					ImportDialog.chbPaths.Visible = false;
					ImportDialog.lblVariants.Visible = false;
					// The items box moves up into the space of the hidden source box, growing by
					// the height freed, and the variant list is sized to fill it.
					ImportDialog.gbxItems.Height += ImportDialog.gbxItems.Top - 4;
					ImportDialog.gbxItems.Top = 4;
					ImportDialog.lbxVariants.Height = ImportDialog.gbxItems.Height - 24;
					ImportDialog.lbxVariants.Top = ImportDialog.gbxItems.Top + 12;
					ImportDialog.lbxVariants.Width = ImportDialog.gbxItems.Width - 16;
					ImportDialog.lbxVariants.Left = ImportDialog.gbxItems.Left + 4;
					ImportDialog.MinimumSize = new Size(200, 200);
					ImportDialog.Size = new Size(348, 256);
					ImportDialog.rdbNew.Checked = true;
					ImportDialog.chbDescription.Checked = true;
					ImportDialog.chbPages.Checked = true;
					ImportDialog.chbVariants.Checked = true;
					if (ScriptRelease < 3 || (ScriptRelease == 3 &&
						ScriptBuild < new DateTime(2004, 10, 31)))
					{
						ImportDialog.Text = "Convert " + ScriptRelease.ToString() + ".x Album";
					}
					else
					{
						ImportDialog.Text = "Open Album";
						ImportDialog.chbThemes.Checked = true;
						ImportDialog.chbSettingsUser.Checked = true;
						ImportDialog.chbSettingsLayout.Checked = true;
						ImportDialog.chbSettingsLanguage.Checked = true;
						ImportDialog.chbSettingsHard.Checked = true;
						ImportDialog.chbFiles.Checked = true;
						ImportDialog.chbPaths.Checked = true;
					}
					break;
				default :
					Prompt = true;
					OpStatus = "Importing Album";
					ImportDialog.rdbAdd.Checked = true;
					ImportDialog.chbDescription.Checked = true;
					ImportDialog.chbPages.Checked = true;
					ImportDialog.chbVariants.Checked = true;
					if (ScriptRelease < 3 || (ScriptRelease == 3 &&
						ScriptBuild < new DateTime(2004, 10, 31)))
					{
						ImportDialog.Text = "Import " + ScriptRelease.ToString() + ".x Album";
					}
					else
					{
						ImportDialog.Text = "Import Album";
						ImportDialog.chbThemes.Checked = true;
						ImportDialog.chbSettingsUser.Checked = true;
						ImportDialog.chbSettingsLayout.Checked = true;
						ImportDialog.chbSettingsHard.Checked = true;
						ImportDialog.chbSettingsLanguage.Checked = true;
						ImportDialog.chbFiles.Checked = true;
						ImportDialog.chbPaths.Checked = true;
					}
					break;
			}

			// Show dialog

			ImportDialog.chbPages.Checked = !ImportDialog.chbPages.Checked; // Triggers pages list
			// Together with the flip just above, this returns the checkbox to the value set
			// earlier while firing its change handler twice.
			ImportDialog.chbPages.Checked = !ImportDialog.chbPages.Checked; // Triggers pages list

			if (Prompt)
			{
				ImportDialog.ShowDialog(this);
				// Any result other than OK cancels with the album unchanged.
				if (ImportDialog.DialogResult != DialogResult.OK) {ImportDialog.Dispose(); return;}
			}

			// Initialize

			Cursor.Current = Cursors.WaitCursor;
			lblNoPages.Visible = false;
			this.Refresh();
			// Any running image loader is halted and waited for before the import changes the
			// pages.
			stopLoading();
			// A fresh progress dialog is shared through the ProgressDialog field, and its Stop
			// flag is read once the import returns.
			ProgressDialog = new frmProgress();
			SuspendStatus = true;

			// A blank text box with the list's bounds, border and colour covers the spot while the
			// page list is hidden during the import, and it is removed afterwards.
			TextBox TelAlbumList = new TextBox();
			TelAlbumList.Text = "";
			TelAlbumList.AutoSize = false;
			TelAlbumList.Bounds = lvwPages.Bounds;
			TelAlbumList.BorderStyle = lvwPages.BorderStyle;
			TelAlbumList.BackColor = lvwPages.BackColor;
			lvwPages.Parent.Controls.Add(TelAlbumList);
			TelAlbumList.BringToFront();
			lvwPages.Visible = false;

			// Import new items

			Album.Import(Items, ImportDialog, FileAlbum, AlbumScript, ScriptRelease,
				ScriptMajor, ScriptBuild, OpStatus);
			this.Refresh();

			// Finish up

			lvwPages.Visible = true;
			lvwPages.Parent.Controls.Remove(TelAlbumList);
			TelAlbumList.Dispose();
			this.Refresh();

			// After Open, a stopped import leaves a new album with the default template. Otherwise
			// the pages are sorted by OpenAlbumSorting (1 by column 0, 2 by column 1) and output
			// goes to the album page's folder. Either way the album counts as unchanged.
			if (Items == "Open" )
			{
				if (ProgressDialog.Stop)
				{
					this.Album.New();
					this.Album.ApplyTemplate(Settings.DefaultTemplate);
				}
				else
				{
					switch(Settings.OpenAlbumSorting)
					{
						case 1:
							this.sortPages(0, SortOrder.Ascending);
							break;
						case 2:
							this.sortPages(1, SortOrder.Ascending);
							break;
						default:
							break;
					}
					this.Album.OutputRootFolder = FileAlbum.Directory;
				}
				this.Album.NewAlbum = false;
				this.Album.Changed = false;
			}
			else
			{
				// The other modes sort only when pages were imported, then mark the album changed
				// and start loading any new images.
				if (ImportDialog.chbPages.Checked) // Imported pages
				{
					switch (Settings.ImportPagesSorting)
					{
						case 1:
							this.sortPages(0, SortOrder.Ascending);
							break;
						case 2:
							this.sortPages(1, SortOrder.Ascending);
							break;
						default:
							break;
					}
				}

				this.Album.NewAlbum = false;
				this.Album.Changed = true;

				this.UpdateImages();
			}

			ImportDialog.Dispose();
			ProgressDialog = null;
			this.UpdatePreview();
			// SuspendStatus, set at the start of the import, is lifted only here and is followed
			// by a full status refresh.
			SuspendStatus = false;
			UpdateStatus(false);
			Cursor.Current = Cursors.Default;
		}

		#endregion

		#region			Add Photos

		private void mnuAddPhotos_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog AddPhotosDialog = new OpenFileDialog();
			AddPhotosDialog.CheckFileExists = true;
			AddPhotosDialog.CheckPathExists = true;
			AddPhotosDialog.DereferenceLinks = true;
			AddPhotosDialog.Filter = "Image Files (*.jpg;*.tif;*.png;*.bmp;*.gif;*.ico)|*.jpg;*.tif;*.png;*.bmp;*.gif;*.ico|All Files (*.*)|*.*";
			AddPhotosDialog.FilterIndex = 1;
			AddPhotosDialog.Multiselect = true;
			AddPhotosDialog.Title = "Add Photos";

			// The last used image folder is the starting point when it exists. Otherwise, or if
			// its path is invalid, the program folder is used.
			try
			{
				DirectoryInfo Dir = new DirectoryInfo(Settings.ImagePath);
				if (Dir.Exists)
				{
					AddPhotosDialog.InitialDirectory = Dir.FullName;
				}
				else
				{
					AddPhotosDialog.InitialDirectory = Application.StartupPath;
				}
			}
			catch
			{
				AddPhotosDialog.InitialDirectory = Application.StartupPath;
			}

			// Any exception from ShowDialog is reported with the file-name length message.
			try
			{
				if (AddPhotosDialog.ShowDialog() != DialogResult.OK)
				{
					return;
				}
			}
			catch
			{
				MessageBox.Show("The combined length of the selected filenames is too long.\n\n" +
					"You can split the files into smaller groups and add them one group at a time" +
					", or you can drag and drop any combination of files and folders directly into " +
					"the Images tab.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if (AddPhotosDialog.FileNames.Length < 1)
			{
				return;
			}

			// The folder of the selected files is remembered for the next time the dialog opens.
			Settings.ImagePath = new FileInfo(AddPhotosDialog.FileName).DirectoryName;

			Cursor.Current = Cursors.WaitCursor;
			tclEdit.SelectedIndex = 0;
			lblNoPages.Visible = false;

			// WorkFiles carries the selection to AddImages and is cleared once the pages exist and
			// loading has been started.
			WorkFiles = AddPhotosDialog.FileNames;
			AddImages();
			UpdateImages();
			UpdateStatus(true);
			WorkFiles = null;
			Cursor.Current = Cursors.Default;
		}

		// Lists the photos' output names as "|a.jpg|b.jpg|".

		internal string getImageOutputNames()
		{
			string t = "|";
			for (int n = 0; n < lvwPages.Items.Count; n++)
			{
				AlbumPage Page = new AlbumPage(lvwPages.Items[n]);
				if (Page.ImageOutputName != "")
				{
					t += Page.ImageOutputName + "|";
				}
			}
			return t;
		}

		// Makes a photo's output name from its file name, numbered while it is among the names t.

		internal string getImageOutputName(FileInfo PhotoFile, string t)
		{
			string sA = Album.getInternetFilename(PhotoFile.Name, Settings.ContentFilenameSafe,
				Settings.ContentFilenameCase, Settings.ContentExtensionCase);

			// Numbering starts at 2, so clashes give photo.jpg, photo(2).jpg, photo(3).jpg.
			int n = 1;
			// The pipes around the name make only whole entries match, so "a.jpg" is not found
			// inside "|ba.jpg|".
			while (t.IndexOf("|" + sA + "|") > -1)
			{
				n++;
				sA = Album.getInternetFilename(System.IO.Path.GetFileNameWithoutExtension(PhotoFile.Name) +
					"(" + n.ToString() + ")" + System.IO.Path.GetExtension(PhotoFile.Name), Settings.ContentFilenameSafe,
					Settings.ContentFilenameCase, Settings.ContentExtensionCase);
			}
			return sA;
		}

		private void AddImages()
		{
			int i;
			string s, sA, t;
			AlbumPage Page;
			FileInfo PhotoFile;

			// Check existing filenames

			t = getImageOutputNames();

			// Check sort order

			if (Settings.AddImagesSorting == 1)
			{
				// Mode 1 sorts the paths before pages are made, so new pages are appended in that
				// order. Modes 2 and 3 sort the whole list afterwards.
				Array.Sort(WorkFiles);
			}
			
			for (i = 0; i < WorkFiles.Length; i++)
			{
				PhotoFile = new FileInfo(WorkFiles[i]);
				// Each name chosen is added to t, so duplicates within the same batch are numbered
				// too.
				sA = getImageOutputName(PhotoFile, t);
				t += sA + "|";

				switch (Settings.CaptionMode)
				{
					case 1: // Caption
						s = "(Caption)";
						break;
					case 2: // Filename and Extension
						s = PhotoFile.Name;
						break;
					case 3: // Filename
						s = System.IO.Path.GetFileNameWithoutExtension(PhotoFile.Name);
						break;
					default :
						s = "";
						break;
				}
				// Clean up caption

				s = s.Replace("_", " ").Trim();

				// After underscores become spaces, runs of spaces collapse to one before the case
				// setting applies, so "my__trip" becomes "my trip".
				while (s.IndexOf("  ") > -1) {s = s.Replace("  ", " ");}
				s = Album.getConvertedCase(s, Settings.CaptionCase);

				// Check caption embedded in filename

				try
				{
					// A {CA=...} tag in the file name replaces the caption exactly as written and
					// skips the cleanup above. Example: "beach{CA=Sunset}.jpg" gives "Sunset". An
					// empty "{CA=}" keeps the earlier caption, because CA1 must lie past CA0 + 4.
					int CA0 = PhotoFile.Name.IndexOf("{CA=");
					if (CA0 > -1)
					{
						int CA1 = PhotoFile.Name.IndexOf("}", CA0);
						if (CA1 > CA0 + 4)
						{
							s = PhotoFile.Name.Substring(CA0 + 4, CA1 - CA0 - 4);
						}
					}
				}
				catch {}

				// Add page

				Page = new AlbumPage(Album);
				// Status updates are held off while the page is filled and appended at the end of
				// the list.
				Page.SuspendStatus = true;
				Page.Description = s;
				Page.ImageSourcePath = PhotoFile.FullName;
				Page.ImageOutputName = sA;
				Page.Insert(lvwPages, lvwPages.Items.Count);
				Page.SuspendStatus = false;
			}

			// Check sort order

			switch (Settings.AddImagesSorting)
			{
				case 2:
					this.sortPages(1, SortOrder.Ascending);
					break;
				case 3:
					this.sortPages(0, SortOrder.Ascending);
					break;
				default:
					break;
			}
		}

		// Starts background loading if any pages still need their images
		// loaded and the load thread is not already running.
		// Shows a tip if more than one page needs loading.

		private void UpdateImages()
		{
			AlbumPage Page;
			int i;
			int s = 0;
			string sImageSizes;

			// The list is locked, so this count never runs while getUnloadedPages scans it on the
			// loader thread.
			lock (lvwPages)
			{
				// Count unloaded photos

				for (i = 0; i < lvwPages.Items.Count; i++)
				{
					Page = new AlbumPage(lvwPages.Items[i]);
					// Wrapping the three size lists in commas lets ",0," find any zero entry,
					// including the first or last, without matching values such as 10. Example: a
					// width list of "640,0" puts ",640,0," in the text, so the page counts.
					sImageSizes = "," + Page.ImageWidthList + "," + Page.ImageHeightList + "," +
						Page.ImageBytesList + ",";

					if (Page.ImageSourcePath != "")
					{
						// A page needs loading when it has a source and either its list item still
						// shows image 0 or some size entry is zero.
						if (Page.BaseItem.ImageIndex == 0 || sImageSizes.IndexOf(",0,") > -1)
						{
							s += 1;
						}
					}
				}
			}

			// Start background loading

			if (s > 0 && LoadThread == null)
			{
				// Only one loader runs at a time. If one is already going, its later passes pick
				// up these pages.
				LoadThread = new Thread(new ThreadStart(loadImages));
				LoadThread.Priority = System.Threading.ThreadPriority.BelowNormal;
				LoadThread.Start();
			}

			// Show background tip

			if (s > 1 && Settings.BackgroundLoadTip && Settings.SessionBackgroundLoadTip)
			{
				// The tip appears at most once per session, and not again once its box is ticked.
				bool dontShowAgain = false;
				ShowCustomDialog(this, "You can continue working while " +
					Application.ProductName + " loads images in the background.",
					Application.ProductName + " Tip", "Don't show this again",
					ref dontShowAgain, MessageBoxButtons.OK, "Bulb");
				Settings.SessionBackgroundLoadTip = false;
				Settings.BackgroundLoadTip = !dontShowAgain;
			}
		}

		// Runs on the background load thread started by UpdateImages.

		private void loadImages()
		{
			AlbumPage Page;
			int s1 = 0;
			int TotalPages;
			int WorkPages;

			// Nothing is loaded unless there are pages and variants, and the loop also ends if
			// either list empties.
			if (lvwPages.Items.Count > 0 && lvwVariants.Items.Count > 0)
			{
				// The bars are drawn by the window's thread, so this thread posts its changes there.
				BeginInvoke(new MethodInvoker(delegate
				{
					progressBar.Value = progressBar.Minimum;
					statusBar.Panels[2].AutoSize = StatusBarPanelAutoSize.None;
					statusBar.Panels[2].Width = 110;
					statusBar.Panels[3].AutoSize = StatusBarPanelAutoSize.Spring;
					ResizeProgressBar();

					if (statusBar.Visible)
					{
						progressBar.BringToFront();
					}
				}));

				UpdateLoadStatus(0);
				while (lvwPages.Items.Count > 0 && lvwVariants.Items.Count > 0)
				{
					// Each pass rescans the list and takes the first page still unloaded, so pages
					// added or cleared in the meantime are taken into account.
					getUnloadedPages(out TotalPages, out WorkPages, out Page);

					if (Page == null) {break;} // No pages to load
					s1 += 1; // Track pages loaded

					lock (Page.BaseItem)
					{
						try
						{
							// The page's item is locked while its image is built. A user
							// interruption ends the whole loop, not just this page.
							Page.UpdateImage(true, true, false, "");
						}
						catch (InterruptedByUserException)
						{
							break;
						}
					}
					// The page's image is set by the window's thread; the next pass waits for it
					// outside the page's lock, which the window's thread may be waiting for.
					IAsyncResult done = lvwPages.BeginInvoke(new MethodInvoker(delegate {}));
					while (!done.AsyncWaitHandle.WaitOne(50) && !StopLoading) {}
				}
				if (!StopLoading)
				{
					Thread.Sleep(500); // Show full bar
				}
				BeginInvoke(new MethodInvoker(delegate
				{
					progressBar.SendToBack();
					statusBar.Panels[3].AutoSize = StatusBarPanelAutoSize.None;
					statusBar.Panels[3].Width = 0;
					statusBar.Panels[2].AutoSize = StatusBarPanelAutoSize.Spring;
				}));
			}
			// LoadThread is cleared before UpdateImages is posted, so that call can start a new
			// loader.
			LoadThread = null;
			if (s1 > 0)
			{
				// The refresh rewrites the window's text boxes, so it runs on the window's thread.
				BeginInvoke(new MethodInvoker(delegate { UpdatePreview(); UpdateStatus(true); }));
				// Photos added after the last scan found this thread still running, so unless the
				// load was stopped, the window's thread looks again and starts a loader for them.
				if (!StopLoading)
				{
					BeginInvoke(new MethodInvoker(UpdateImages));
				}
			}
		}

		/// <summary>
		/// Under the list lock, counts all pages and the unloaded ones, and returns the first
		/// unloaded page, or null when none remain. Here a page is unloaded when its image index is
		/// 0 or its width list has a zero entry.
		/// </summary>
		private void getUnloadedPages(out int TotalPages, out int WorkPages, out AlbumPage WorkPage)
		{
			AlbumPage Page;
			int i;

			lock (lvwPages)
			{
				TotalPages = lvwPages.Items.Count;
				WorkPages = 0;
				WorkPage = null;

				// Fill list of photos to be loaded

				for (i = 0; i < lvwPages.Items.Count; i++)
				{
					Page = new AlbumPage(lvwPages.Items[i]);

					if (Page.ImageSourcePath != "")
					{
						if (Page.BaseItem.ImageIndex == 0 || ("," + Page.ImageWidthList + ",").IndexOf(",0,") > -1)
						{
							WorkPages += 1;
							if (WorkPage == null)
							{
								WorkPage = Page; // First unloaded, first process
							}
						}
					}
				}
			}
		}

		internal void UpdateLoadStatus(int Step)
		{
			// The loader calls this from its own thread; the bars are drawn by the window's thread.
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(delegate { UpdateLoadStatus(Step); }));
				return;
			}
			if (LoadThread != null) // Only update during thread
			{
				int TotalPages;
				int WorkPages;
				AlbumPage w0;

				getUnloadedPages(out TotalPages, out WorkPages, out w0);
				// Each page counts as the variant count plus 4 steps, and Step is how far the
				// current page has got. Example: 3 variants give 7 steps per page. With 10 pages,
				// 4 of them unloaded, and Step 2, the value is 6 × 7 + 2 = 44 of 70, shown as
				// "Loading 63%".
				int s0 = lvwVariants.Items.Count + 4;
				int s1 = (TotalPages - WorkPages) * s0 + Step;
				int s2 = TotalPages * s0;

				// Maximum is first raised to cover the new value, so setting Value never exceeds
				// it, and is then set to the exact total, which may lower it.
				progressBar.Maximum = Math.Max(Math.Max(s1, s2), progressBar.Maximum);
				progressBar.Value = s1;
				progressBar.Maximum = Math.Max(s1, s2);

				if (!StopLoading) // Don't show incorrect progress during stop
				{
					// Above 333 steps the percentage shows one decimal place; otherwise it shows
					// whole percents.
					if (progressBar.Maximum > 333)
					{
						UpdateStatus("Loading " + (Math.Round((decimal)progressBar.Value / (decimal)progressBar.Maximum * 100,
							1)).ToString("0.0") + "%");
					}
					else
					{
						UpdateStatus("Loading " + Math.Round((decimal)progressBar.Value / (decimal)progressBar.Maximum * 100,
							0).ToString() + "%");
					}
				}
			}
		}

		/// <summary>
		/// After the album clears its images, UpdateImages starts a loader for any page now counted
		/// as unloaded.
		/// </summary>
		private void mnuReload_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			this.Album.ClearImages();
			this.UpdateImages();
			this.UpdateStatus(true);
			Cursor.Current = Cursors.Default;
		}

		#endregion

		#region Commands

		/// <summary>
		/// Stops the preview browser, ignoring errors, then either resets the status or waits for
		/// the loader to end.
		/// </summary>
		private void mnuStop_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			this.UpdateStatus("Stopping..."); // Update label
			try {wbrPreview.Stop();} catch {}
			if (LoadThread == null)
			{
				UpdateStatus(false);
			}
			else
			{
				this.stopLoading();
			}
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Blocks the window's thread until the loader ends. While it is blocked, posted calls
		/// cannot run, which is why the loader's wait also checks StopLoading. The flag is cleared
		/// afterwards so the next loader starts fresh.
		/// </summary>
		private void stopLoading()
		{
			if (LoadThread != null)
			{
				StopLoading = true;
				try {LoadThread.Join();} catch {}
				StopLoading = false;
			}
		}

		/// <summary>
		/// Rebuilds the layout, menus and preview, and restarts loading for any unloaded pages.
		/// </summary>
		private void mnuRefresh_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			this.UpdateLayout();
			this.UpdateMenuEdit();
			this.UpdateMenuView();
			this.UpdateImages();
			this.UpdatePreview();
			UpdateStatus(false);
			this.Refresh();
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Both save commands share Save and are told apart by the mode string.
		/// </summary>
		private void mnuSave_Click(object sender, System.EventArgs e)
		{
			this.Save("Save");
		}

		private void mnuSaveAs_Click(object sender, System.EventArgs e)
		{
			this.Save("Save As");
		}

		#endregion
	}
}
