using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Text;

namespace Telvovik
{
	public partial class Album
	{
		public frmMain MainForm;					// reference to application form
		public ApplicationSettings Settings;		// reference to global application settings

		public string Format;
		public bool NewAlbum;
		public bool Changed;						// whether album has changed since last save

		private bool SuspendUpdate;					// don't emulate script on new()?

		private AlbumPage[] WorkPages;
		private string WorkImagePath;
		private string WorkImagePathStem;
		internal string PublishFilename;
		internal string PublishFormat;
		internal string PublishResult;

		public string AlbumPageOutputName					// name of output album page wrapper file
		{
			get
			{
				return albumPageOutputName;
			}
			set
			{
				// Output names pass through getInternetFilename with the resource-file safety and
				// case rules, so the stored value can differ from the one assigned.
				albumPageOutputName = getInternetFilename(value, Settings.ResourceFilenameSafe,
					Settings.ResourceFilenameCase, Settings.ResourceExtensionCase);
			}
		}
		public string AlbumScriptOutputName					// name of output album script file
		{
			get
			{
				return albumScriptOutputName;
			}
			set
			{
				albumScriptOutputName = getInternetFilename(value, Settings.ResourceFilenameSafe,
					Settings.ResourceFilenameCase, Settings.ResourceExtensionCase);
			}
		}
		public string AudioFileSourcePath					// path to audio file source
		{
			get
			{
				return audioFileSourcePath;
			}
			set
			{
				// Setting the same path again does nothing, so the preview copy is not deleted and
				// copied again.
				if (value != audioFileSourcePath)
				{
					audioFileSourcePath = value;

					try
					{
						// The old preview copy is removed before the name is replaced; otherwise
						// it would be left behind in the preview media folder. Errors are ignored,
						// for example when no earlier copy exists.
						File.Delete(Path.Combine(PreviewMediaFolder.FullName, AudioFilePreviewName));
					}
					catch {}

					// A unique name keeps the preview copy from colliding with other preview
					// media, and the source extension is kept.
					AudioFilePreviewName = Path.ChangeExtension(Settings.UniqueString(), Path.GetExtension(audioFileSourcePath));

					try
					{
						FileInfo src = new FileInfo(audioFileSourcePath);
						FileInfo dst = new FileInfo(Path.Combine(PreviewMediaFolder.FullName, AudioFilePreviewName));
						// A failed copy is ignored silently; SaveAudioFile later reports the
						// missing preview file.
						File.Copy(src.FullName, dst.FullName, true);
					}
					catch {}
				}
			}
		}
		public string AudioFileOutputName								// name of audio file on server
		{
			get
			{
				return audioFileOutputName;
			}
			set
			{
				// Audio is named with the content-file rules, not the resource rules used for the
				// page and script names.
				audioFileOutputName = getInternetFilename(value, Settings.ContentFilenameSafe,
					Settings.ContentFilenameCase, Settings.ContentExtensionCase);
			}
		}

		public string Title												// album's title
		{
			get
			{
				return MainForm.txtTitle.Text;
			}
			set
			{
				MainForm.txtTitle.Text = value;
				// Each edit rebuilds the preview script unless updates are suspended.
				Update();
			}
		}
		public string Description
		{
			get
			{
				return MainForm.txtDescription.Text;
				}
			set
			{
				MainForm.txtDescription.Text = value;
				Update();
			}
		}
		public string ExitLink
		{
			get
			{
				return MainForm.txtExitLink.Text;
			}
			set
			{
				MainForm.txtExitLink.Text = value;
				Update();
			}
		}

		// Hard Settings
		public AlbumHardSettings albHardSettings = new AlbumHardSettings();

		// User Settings
		public AlbumUserSettings albUserSettings = new AlbumUserSettings();

		// Layout Settings
		public AlbumLayoutSettings albLayoutSettings = new AlbumLayoutSettings();

		// Language Settings
		public AlbumLanguageSettings albLanguageSettings = new AlbumLanguageSettings();

		// Album folders and paths
		public DirectoryInfo PreviewRootFolder;			// root folder in preview area
		public DirectoryInfo PreviewScriptFolder;			// preview: script folder
		public DirectoryInfo PreviewImageFolder;			// preview: image folder
		public DirectoryInfo PreviewMediaFolder;			// preview: media folder
		public DirectoryInfo PreviewEngineFolder;			// preview: engine folder
		public DirectoryInfo PreviewThemeFolder;			// preview: theme folder
		public DirectoryInfo OutputRootFolder;				// output: root album page folder
		public DirectoryInfo OutputScriptFolder;			// output: script folder
		public DirectoryInfo OutputImageFolder;				// output: image folder
		public DirectoryInfo OutputMediaFolder;				// output: media folder
		public DirectoryInfo OutputEngineFolder;			// output: engine folder
		public DirectoryInfo OutputThemeFolder;				// output: theme folder
		public string AlbumPagePreviewName;					// current preview album page wrapper file name
		private string albumPageOutputName;					// name of output album page wrapper file
		public string AlbumScriptPreviewName;				// current preview album script file name
		private string albumScriptOutputName;				// name of output album script file
		private string audioFileSourcePath;					// path to audio file source
		public string AudioFilePreviewName;					// name of preview version of background audio file
		private string audioFileOutputName;					// name of audio file on server
		public string AlbumScriptPath;						// path from album root folder to script folder
		public string AlbumImagePath;						// path from album root folder to image folder
		public string AlbumMediaPath;						// path from album root folder to media folder
		public string AlbumThemePath;						// path from album root folder to theme folder
		public string AlbumEnginePath;						// path from album root folder to engine folder

		// Album page byte counts (major folders)
		public int[] PageImageBytes;						// byte length of images folder for each page
		public int[] PageMediaBytes;						// byte length of media folder for each page
		public int[] VariantBytes;							// byte length of images folder for each page, by variant
		public int[] ThemeBytes;							// byte length of each theme folder
		public int AlbumScriptBytes;						// byte length of album script file
		public int AlbumPageBytes;							// byte length of album page file
		public int AudioFileBytes;							// byte length of background audio file
		public int TotalImageBytes;							// byte length of images folder
		public int TotalMediaBytes;							// byte length of media folder
		public int TotalThemeBytes;							// byte length of theme folder
		public int TotalEngineBytes;						// byte length of engine folder
		public int TotalBytes;								// total byte length

		// Common engine file references (not a complete list)
		public AlbumEngineFile EngineLite;
		public AlbumEngineFile EngineMain;
		public AlbumEngineFile BaseStylesheet;
		public AlbumEngineFile IconCompany;
		public AlbumEngineFile IconProduct;
		public AlbumEngineFile IconMedia;

		// Theme page references (not a complete list)
		public ListViewItem albTitlePage;
		public ListViewItem albDefaultTheme;
		public ListViewItem albSmallVariant;
		public ListViewItem albLargeVariant;
		public ListViewItem albPageVariant;
		public ListViewItem albBestVariant;

		public Album(frmMain MainForm)
		{
			this.MainForm = MainForm;
			this.Settings = MainForm.Settings;

			this.Format = "";
			this.NewAlbum = true;
			this.Changed = false;
			this.SuspendUpdate = false;
		}

		// Public methods
		public string New()											// initialize pristine new album
		{
			try
			{
				// Keeps the Clear and Initialize calls from rebuilding the preview script halfway
				// through. If a step throws, the flag stays set and later Update calls do nothing.
				SuspendUpdate = true;
				// Cleared so that a new album has no save location carried over from the last one.
				OutputRootFolder = null;
				InitializePreviewFolders();
				ClearDescription();
				ClearPagesAndVariants();
				ClearThemes();
				ClearSettingsHard();
				ClearSettingsUser();
				ClearSettingsLayout();
				ClearPaths();
				ClearFiles();
				BuildColumns();
				InitializePreviewFiles();
				SuspendUpdate = false;

				return "";
			}
			catch (Exception E)
			{
				return "Unable to initialize new album: " + E.Message;
			}
		}
		public string Update()										// update album preview
		{
			if (! SuspendUpdate)
			{
				// The preview is always overwritten without asking the user.
				string OverwriteMode = "Replace All";
				BuildAlbumScript(Path.Combine(PreviewScriptFolder.FullName, AlbumScriptPreviewName), AlbumPagePreviewName, "Preview", Format, ref OverwriteMode);
			}

			return "";
		}
		public void Save()											// save completed album in specified output format
		{
			MainForm.ProgressDialog.Refresh();

			// Parse and store OverwriteMode option
			string PagesOverwriteMode, ThemesOverwriteMode, EngineOverwriteMode, FilesOverwriteMode;

			// "Keep All" still replaces the audio file, album script and album page, so those
			// always match the current album. Any other setting leaves every mode blank, which
			// CopyFile and the builders receive by reference and can change, so a choice made
			// while copying one file carries over to the ones that follow.
			switch (Settings.OverwriteMode)
			{
				case "Replace All":
					PagesOverwriteMode = "Replace All";
					ThemesOverwriteMode = "Replace All";
					EngineOverwriteMode = "Replace All";
					FilesOverwriteMode = "Replace All";
					break;

				case "Keep All":
					PagesOverwriteMode = "Keep All";
					ThemesOverwriteMode = "Keep All";
					EngineOverwriteMode = "Keep All";
					FilesOverwriteMode = "Replace All";
					break;

				default:
					PagesOverwriteMode = "";
					ThemesOverwriteMode = "";
					EngineOverwriteMode = "";
					FilesOverwriteMode = "";
					break;
			}

			// Execute pre-branch save actions

			string Status = "";
			// Runs before any folder is created so the save starts from an empty target. A folder
			// that cannot be deleted stops the save.
			if (Settings.DeleteOnSave == 1)
			{
				Status = DeleteSavedAlbum();
			}

			// Execute save actions

			if (Status == "")
			{
				Status = SaveSupportFolder();
			}
			if (Status == "")
			{
				Status = SavePages(ref PagesOverwriteMode);
			}
			if (Status == "")
			{
				Status = SaveThemes(ref ThemesOverwriteMode);
			}
			if (Status == "")
			{
				Status = SaveEngine(ref EngineOverwriteMode);
			}
			if (Status == "")
			{
				Status = SaveAudioFile(ref FilesOverwriteMode);
			}
			if (Status == "")
			{
				Status = SaveAlbumScript(ref FilesOverwriteMode);
			}
			if (Status == "")
			{
				Status = SaveAlbumPage(ref FilesOverwriteMode);
			}

			if (Status == "")
			{
				Changed = false;
			}
			else
			{
				// Save runs on the worker thread; the message is shown by the window's thread.
				MainForm.Invoke(new MethodInvoker(delegate { MessageBox.Show(MainForm, "Unable to save album: " + Status, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation); }));
			}

			// Clean up
			MainForm.ProgressDialog.Close();
		}
		private string DeleteSavedAlbum()							// delete saved album
		{
			string Status = "";

			// Delete album wrapper page
			try
			{
				FileInfo Throwaway = new FileInfo(Path.Combine(OutputRootFolder.FullName, AlbumPageOutputName));
				Throwaway.Delete();
			}
			catch {}

			// Delete other files
			if (Format == "Web Page, complete")
			{
				// In "Web Page, complete" format every support file lives under "<page
				// name>_files", so removing that one folder clears the whole saved album apart
				// from the wrapper page.
				Status += DeleteSavedAlbumFolder(Path.Combine(OutputRootFolder.FullName, Path.GetFileNameWithoutExtension(AlbumPageOutputName) + "_files"));
			}
			else
			{
				string ImageFolderPath = Path.Combine(OutputRootFolder.FullName, AlbumImagePath);
				string MediaFolderPath = Path.Combine(OutputRootFolder.FullName, AlbumMediaPath);
				string ImageMediaCommonPath = getCommonPath(ImageFolderPath, MediaFolderPath);
				// getCommonPath ends in a separator, so the root is compared with one as well.
				string RootPath = OutputRootFolder.FullName.Replace("/", "\\").TrimEnd('\\') + "\\";

				// A shared parent is deleted as a single folder only when it lies strictly inside
				// the output root, so the root itself or a folder outside it is never removed
				// whole. With root C:\out and paths img\a and img\b, the common path C:\out\img
				// qualifies; with paths a and b, the common path equals the root and each folder
				// is deleted on its own.
				if ((ImageMediaCommonPath.Replace("/", "\\").IndexOf(RootPath) == 0) && (ImageMediaCommonPath.Length > RootPath.Length))
				{
					Status += DeleteSavedAlbumFolder(ImageMediaCommonPath);
				}
				else
				{
					Status += DeleteSavedAlbumFolder(ImageFolderPath);
					Status += DeleteSavedAlbumFolder(MediaFolderPath);
				}

				string EngineFolderPath = Path.Combine(OutputRootFolder.FullName, AlbumEnginePath);
				string ThemeFolderPath = Path.Combine(OutputRootFolder.FullName, AlbumThemePath);
				string EngineThemeCommonPath = getCommonPath(EngineFolderPath, ThemeFolderPath);

				// Same rule for the engine and theme folders.
				if ((EngineThemeCommonPath.Replace("/", "\\").IndexOf(RootPath) == 0) && (EngineThemeCommonPath.Length > RootPath.Length))
				{
					Status += DeleteSavedAlbumFolder(EngineThemeCommonPath);
				}
				else
				{
					Status += DeleteSavedAlbumFolder(EngineFolderPath);
					Status += DeleteSavedAlbumFolder(ThemeFolderPath);
				}
			}

			// A folder that could not be deleted stops the save, so no stale files are mixed in.
			return Status;
		}
		private string DeleteSavedAlbumFolder(string FolderPath)	// delete a folder from a saved album recursively
		{
			try
			{
				DirectoryInfo AlbumFolder = new DirectoryInfo(FolderPath);
				// An empty image, media, engine or theme path names the output root itself, which
				// also holds files that are not the album's.
				if (AlbumFolder.Exists && AlbumFolder.FullName.TrimEnd('/', '\\') != OutputRootFolder.FullName.TrimEnd('/', '\\'))
				{
					try
					{
						AlbumFolder.Delete(true);
					}
					catch (Exception E)
					{
						return "Unable to delete saved album folder \"" + FolderPath + "\": " + E.Message;
					}
				}
			}
			catch {}

			return "";
		}
		private string SaveSupportFolder()							// create and set attributes of 'Web Page, complete' master support folder
		{
			if (Format == "Web Page, complete")
			{
				try
				{
					// The "_files" suffix is added to the page name without its extension, so
					// "album.htm" gets "album_files". Hiding it keeps the single page as what the
					// user sees in the folder.
					DirectoryInfo MasterFolder = new DirectoryInfo(Path.Combine(OutputRootFolder.FullName, Path.GetFileNameWithoutExtension(AlbumPageOutputName) + "_files"));
					MasterFolder.Create();
					MasterFolder.Attributes = MasterFolder.Attributes | FileAttributes.Hidden;
				}
				catch (Exception E)
				{
					return "Unable to create 'Web Page, Complete' master support folder: " + E.Message;
				}
			}

			return "";
		}
		private string SavePages(ref string OverwriteMode)			// save all pages
		{
			MainForm.ProgressDialog.Message = "Creating page folders";
			if (MainForm.ProgressDialog.Stop)
			{
				return "Cancelled by user";
			}

			// Create global image folder
			try
			{
				if (Format == "Web Page, complete")
				{
					// The image folder is placed under the hidden support folder in that format
					// and directly under the output root otherwise. The theme, engine, media and
					// script folders follow the same rule.
					OutputImageFolder = new DirectoryInfo(Path.Combine(OutputRootFolder.FullName, Path.Combine(Path.GetFileNameWithoutExtension(AlbumPageOutputName) + "_files", AlbumImagePath)));
				}
				else
				{
					OutputImageFolder = new DirectoryInfo(Path.Combine(OutputRootFolder.FullName, AlbumImagePath));
				}
				OutputImageFolder.Create();
			}
			catch (Exception E)
			{
				return "Unable to create master image folder: " + E.Message;
			}

			// Create global media folder
			try
			{
				if (Format == "Web Page, complete")
				{
					OutputMediaFolder = new DirectoryInfo(Path.Combine(OutputRootFolder.FullName, Path.Combine(Path.GetFileNameWithoutExtension(AlbumPageOutputName) + "_files", AlbumMediaPath)));
				}
				else
				{
					OutputMediaFolder = new DirectoryInfo(Path.Combine(OutputRootFolder.FullName, AlbumMediaPath));
				}
				OutputMediaFolder.Create();
			}
			catch (Exception E)
			{
				return "Unable to create media folder: " + E.Message;
			}

			// Create subfolders for each variant
			AlbumVariant[] Variants = new AlbumVariant[MainForm.lvwVariants.Items.Count];								// array of album variants
			DirectoryInfo[] VariantFolders = new DirectoryInfo[MainForm.lvwVariants.Items.Count];						// array of variant subfolders
			for (int LoopVariant = 0; LoopVariant < MainForm.lvwVariants.Items.Count; LoopVariant++)
			{
				if (MainForm.ProgressDialog.Stop)
				{
					return "Cancelled by user";
				}

				try
				{
					Variants[LoopVariant] = new AlbumVariant(MainForm.lvwVariants.Items[LoopVariant]);
					VariantFolders[LoopVariant] = OutputImageFolder.CreateSubdirectory(Variants[LoopVariant].Path);
				}
				catch (Exception E)
				{
					return "Unable to create variant folder: " + E.Message;
				}
			}

			// One progress step for each page image variant; Value below reaches Maximum at the
			// last variant of the last page. Media copies do not add steps.
			MainForm.ProgressDialog.Maximum = MainForm.lvwPages.Items.Count * MainForm.lvwVariants.Items.Count;

			// Create all output variant + media files
			FileInfo SourceFile, DestinationFile;										// temporary working variables
			AlbumPage CurrentPage;														// page being operated on
			string Status, ImageExtension;												// temporary strings
			for (int LoopPage = 0; LoopPage < MainForm.lvwPages.Items.Count; LoopPage++) 
			{
				if (MainForm.ProgressDialog.Stop)
				{
					return "Cancelled by user";
				}

				MainForm.ProgressDialog.Message = "Saving pages: " + (LoopPage + 1).ToString() + "/" + MainForm.lvwPages.Items.Count.ToString();
				CurrentPage = new AlbumPage(MainForm.lvwPages.Items[LoopPage]);

				// Save variant copies
				for (int LoopVariant = 0; LoopVariant < MainForm.lvwVariants.Items.Count; LoopVariant++)
				{
					if (MainForm.ProgressDialog.Stop)
					{
						return "Cancelled by user";
					}

					try
					{
						ImageExtension = Variants[LoopVariant].Extension;
						// An empty variant extension means the page keeps the extension of its
						// source image.
						if (ImageExtension == "")
						{
							ImageExtension = Path.GetExtension(CurrentPage.ImageSourcePath);
						}
					}
					catch (Exception E)
					{
						return "Invalid page image file source path: " + CurrentPage.ImageSourcePath + ": " + E.Message;
					}

					try
					{
						// The preview copy is looked up by the page's preview name with the
						// variant extension applied, in that variant's preview subfolder.
						SourceFile = new FileInfo(Path.Combine(Path.Combine(PreviewImageFolder.FullName, Variants[LoopVariant].PreviewPath), Path.ChangeExtension(CurrentPage.ImagePreviewName, ImageExtension)));
						if (! SourceFile.Exists)
						{
							return "Can't find image source file for Page " + (LoopPage + 1).ToString() + ": " + SourceFile.FullName;
						}
					}
					catch (Exception E)
					{
						return "Invalid page image file source path: " + CurrentPage.ImageSourcePath + ": " + E.Message;
					}
					try
					{
						DestinationFile = new FileInfo(Path.Combine(VariantFolders[LoopVariant].FullName, Path.ChangeExtension(CurrentPage.ImageOutputName, ImageExtension)));
					}
					catch (Exception E)
					{
						return "Invalid page image file output name:" + CurrentPage.ImageOutputName + ": " + E.Message;
					}

					Status = CopyFile("Page Image", ref OverwriteMode, SourceFile.FullName, DestinationFile.FullName);
					if (Status != "")
					{
						return "Unable to save \"" + Variants[LoopVariant].Name + "\" image for Page " + (LoopPage + 1).ToString() + ": " + Status;
					}

					MainForm.ProgressDialog.Value = LoopPage * MainForm.lvwVariants.Items.Count + LoopVariant + 1;
				}

				// Save media
				if (MainForm.ProgressDialog.Stop)
				{
					return "Cancelled by user";
				}

				// Pages without a media source are skipped; an empty string is the "none" value
				// here.
				if (CurrentPage.MediaSourcePath != "")
				{
					// Save page audio/video
					try
					{
						SourceFile = new FileInfo(Path.Combine(PreviewMediaFolder.FullName, CurrentPage.MediaPreviewName));
						if (! SourceFile.Exists)
						{
							return "Can't find audio/video source file for Page " + (LoopPage + 1).ToString() + ": " + SourceFile.FullName;
						}
					}
					catch (Exception E)
					{
						return "Invalid page audio/video file source path: " + CurrentPage.MediaSourcePath + ": " + E.Message;
					}
					try
					{
						DestinationFile = new FileInfo(Path.Combine(OutputMediaFolder.FullName, CurrentPage.MediaOutputName));
						Status = CopyFile("Audio/Video File", ref OverwriteMode, SourceFile.FullName, DestinationFile.FullName);
						if (Status != "")
						{
							return "Unable to create page audio/video file: " + Status;
						}
					}
					catch (Exception E)
					{
						return "Invalid page audio/video file output name: " + E.Message;
					}
				}
			}

			return "";
		}
		private string SaveThemes(ref string OverwriteMode)			// save themes
		{
			MainForm.ProgressDialog.Message = "Saving themes";
			if (MainForm.ProgressDialog.Stop)
			{
				return "Cancelled by user";
			}

			// Create theme folder, if needed
			try
			{
				if (Format == "Web Page, complete")
				{
					OutputThemeFolder = new DirectoryInfo(Path.Combine(OutputRootFolder.FullName, Path.Combine(Path.GetFileNameWithoutExtension(AlbumPageOutputName) + "_files", AlbumThemePath)));
				}
				else
				{
					OutputThemeFolder = new DirectoryInfo(Path.Combine(OutputRootFolder.FullName, AlbumThemePath));
				}
				OutputThemeFolder.Create();
			}
			catch (Exception E)
			{
				return "Unable to create Theme folder: " + E.Message;
			}

			// Create script and stylesheet files, avoiding double-saving (can't save same theme source twice)
			AlbumTheme CurrentTheme;											// theme being operated on
			string SourcePath, DestinationPath;									// full paths for source and destination files
			// Records pairs already copied, as "|source>destination|", so themes that share a
			// script or stylesheet copy it only once. A second copy would pass through overwrite
			// handling again for a file written moments before.
			StringBuilder SavedFiles = new StringBuilder(1024 * 8);
			SavedFiles.Append("|");
			string Status;														// temporary string
			for (int LoopTheme = 0; LoopTheme < MainForm.lvwThemes.Items.Count; LoopTheme++)
			{
				if (MainForm.ProgressDialog.Stop)
				{
					return "Cancelled by user";
				}

				CurrentTheme = new AlbumTheme(MainForm.lvwThemes.Items[LoopTheme]);

				if ((CurrentTheme.ScriptPreviewName.Length > 0) && (CurrentTheme.ScriptOutputName.Length > 0))
				{
					try
					{
						SourcePath = Path.Combine(PreviewThemeFolder.FullName, CurrentTheme.ScriptPreviewName);
						DestinationPath = Path.Combine(OutputThemeFolder.FullName, CurrentTheme.ScriptOutputName);

						if (SavedFiles.ToString().IndexOf( "|" + SourcePath + ">" + DestinationPath + "|") == -1)
						{
							Status = CopyFile("Theme File", ref OverwriteMode, SourcePath, DestinationPath);
							if (Status != "")
							{
								return "Unable to create theme script: " + Status;
							}
							SavedFiles.Append(SourcePath + ">" + DestinationPath + "|");
						}
					}
					catch (Exception E)
					{
						return "Invalid theme script output name: " + CurrentTheme.ScriptOutputName + ": " + E.Message;
					}
				}

				// This check looks at the stylesheet source path, but the copy reads the preview
				// name.
				if ((CurrentTheme.StylesheetSourcePath.Length > 0) && (CurrentTheme.StylesheetOutputName.Length > 0))
				{
					try
					{
						SourcePath = Path.Combine(PreviewThemeFolder.FullName, CurrentTheme.StylesheetPreviewName);
						DestinationPath = Path.Combine(OutputThemeFolder.FullName, CurrentTheme.StylesheetOutputName);

						if (SavedFiles.ToString().IndexOf( "|" + SourcePath + ">" + DestinationPath + "|") == -1)
						{
							Status = CopyFile("Theme File", ref OverwriteMode, SourcePath, DestinationPath);
							if (Status != "")
							{
								return "Unable to create theme stylesheet: " + Status;
							}
							SavedFiles.Append(SourcePath + ">" + DestinationPath + "|");
						}
					}
					catch (Exception E)
					{
						return "Invalid theme stylesheet output name: " + CurrentTheme.StylesheetOutputName + ": " + E.Message;
					}
				}
			}

			return "";
		}
		private string SaveEngine(ref string OverwriteMode)			// save engine files
		{
			MainForm.ProgressDialog.Message = "Saving engine files";
			if (MainForm.ProgressDialog.Stop)
			{
				return "Cancelled by user";
			}

			// Create engine folder, if needed
			try
			{
				if (Format == "Web Page, complete")
				{
					OutputEngineFolder = new DirectoryInfo(Path.Combine(OutputRootFolder.FullName, Path.Combine(Path.GetFileNameWithoutExtension(AlbumPageOutputName) + "_files", AlbumEnginePath)));
				}
				else
				{
					OutputEngineFolder = new DirectoryInfo(Path.Combine(OutputRootFolder.FullName, AlbumEnginePath));
				}
				OutputEngineFolder.Create();
			}
			catch (Exception E)
			{
				return "Unable to create Engine folder: " + E.Message;
			}

			// Create files
			string Status;															// temporary string

			// The order here sets which error is reported first. A failure stops the remaining
			// engine files.
			Status = EngineLite.Save(ref OverwriteMode);
			if (Status != "")
			{
				return "Unable to save Lite engine script: " + Status;
			}

			Status = EngineMain.Save(ref OverwriteMode);
			if (Status != "")
			{
				return "Unable to save Main engine script: " + Status;
			}

			Status = BaseStylesheet.Save(ref OverwriteMode);
			if (Status != "")
			{
				return "Unable to save Base Stylesheet: " + Status;
			}

			Status = IconCompany.Save(ref OverwriteMode);
			if (Status != "")
			{
				return "Unable to save Company icon: " + Status;
			}

			Status = IconProduct.Save(ref OverwriteMode);
			if (Status != "")
			{
				return "Unable to save Product icon: " + Status;
			}

			Status = IconMedia.Save(ref OverwriteMode);
			if (Status != "")
			{
				return "Unable to save Media icon: " + Status;
			}

			return "";
		}
		private string SaveAudioFile(ref string OverwriteMode)		// save background audio file, if any
		{
			// An empty source path means no background audio, and the step succeeds without
			// creating anything.
			if (AudioFileSourcePath != "") 
			{
				MainForm.ProgressDialog.Message = "Saving background audio";
				if (MainForm.ProgressDialog.Stop)
				{
					return "Cancelled by user";
				}

				// Create media folder, if needed
				try
				{
					// The media folder is recreated in case SavePages left it unset. Create does
					// nothing when the folder already exists.
					if (Format == "Web Page, complete")
					{
						OutputMediaFolder = new DirectoryInfo(Path.Combine(OutputRootFolder.FullName, Path.Combine(Path.GetFileNameWithoutExtension(AlbumPageOutputName) + "_files", AlbumMediaPath)));
					}
					else
					{
						OutputMediaFolder = new DirectoryInfo(Path.Combine(OutputRootFolder.FullName, AlbumMediaPath));
					}
					OutputMediaFolder.Create();
				}
				catch (Exception E)
				{
					return "Unable to create media folder: " + E.Message;
				}

				// Create output file
				if (MainForm.ProgressDialog.Stop)
				{
					return "Cancelled by user";
				}

				FileInfo SourceFile;
				try
				{
					SourceFile = new FileInfo(Path.Combine(PreviewMediaFolder.FullName, AudioFilePreviewName));
					if (! SourceFile.Exists)
					{
						return "Can't find background audio file: " + SourceFile.FullName;
					}
				}
				catch (Exception E)
				{
					return "Invalid background audio file source path: " + AudioFileSourcePath + ": " + E.Message;
				}
				try
				{
					FileInfo DestinationFile = new FileInfo(Path.Combine(OutputMediaFolder.FullName, AudioFileOutputName));
					string Status = CopyFile("Audio/Video File", ref OverwriteMode, SourceFile.FullName, DestinationFile.FullName);
					if (Status != "")
					{
						return "Unable to save background audio file: " + Status;
					}
				}
				catch (Exception E)
				{
					return "Invalid background audio file output name: " + E.Message;
				}
			}

			return "";
		}
		private string SaveAlbumScript(ref string OverwriteMode)	// save album script file
		{
			MainForm.ProgressDialog.Message = "Saving album script";
			if (MainForm.ProgressDialog.Stop)
			{
				return "Cancelled by user";
			}

			// Create script folder, if needed
			try
			{
				if (Format == "Web Page, complete")
				{
					OutputScriptFolder = new DirectoryInfo(Path.Combine(OutputRootFolder.FullName, Path.Combine(Path.GetFileNameWithoutExtension(AlbumPageOutputName) + "_files", AlbumScriptPath)));
				}
				else
				{
					OutputScriptFolder = new DirectoryInfo(Path.Combine(OutputRootFolder.FullName, AlbumScriptPath));
				}
				OutputScriptFolder.Create();
			}
			catch (Exception E)
			{
				return "Unable to create Script folder: " + E.Message;
			}

			FileInfo AlbumScript;
			try
			{
				AlbumScript = new FileInfo(Path.Combine(OutputScriptFolder.FullName, AlbumScriptOutputName));
			}
			catch (Exception E)
			{
				return "Invalid Script filename \"" + AlbumScriptOutputName + "\": " + E.Message;
			}

			FileInfo AlbumPage;
			try
			{
				AlbumPage = new FileInfo(Path.Combine(OutputRootFolder.FullName, AlbumPageOutputName));
			}
			catch (Exception E)
			{
				return "Invalid page filename \"" + AlbumPageOutputName + "\": " + E.Message;
			}

			try
			{
				// The script receives only the page's file name, not its full path.
				return BuildAlbumScript(AlbumScript.FullName, AlbumPage.Name, "Save", Format, ref OverwriteMode);
			}
			catch (Exception E)
			{
				return "Unable to save album script: " + E.Message;
			}
		}
		private string SaveAlbumPage(ref string OverwriteMode)		// save album page file
		{
			MainForm.ProgressDialog.Message = "Saving album page";
			if (MainForm.ProgressDialog.Stop)
			{
				return "Cancelled by user";
			}

			// Determine script path
			string FilePath;

			try
			{
				if (Format == "Web Page, complete")
				{
					// The path stays relative to the page's folder so the wrapper page can
					// reference the script wherever the album is uploaded.
					FilePath = Path.Combine(Path.GetFileNameWithoutExtension(AlbumPageOutputName) + "_files", Path.Combine(AlbumScriptPath, AlbumScriptOutputName));
				}
				else
				{
					FilePath = Path.Combine(AlbumScriptPath, AlbumScriptOutputName);
				}
			}
			catch (Exception E)
			{
				return "Invalid script filename \"" + AlbumScriptOutputName + "\": " + E.Message;
			}

			// Create album page object reference
			FileInfo AlbumPage;
			try
			{
				AlbumPage = new FileInfo(Path.Combine(OutputRootFolder.FullName, AlbumPageOutputName));
			}
			catch (Exception E)
			{
				return "Invalid page filename \"" + AlbumPageOutputName + "\": " + E.Message;
			}

			// Create and save album wrapper page
			try
			{
				return BuildAlbumPage(AlbumPage.FullName, FilePath, ref OverwriteMode);
			}
			catch (Exception E)
			{
				return "Unable to save album page: " + E.Message;
			}
		}

		// File access management functions
		public bool Delete()		// remove album preview folder
		{
			try
			{
				// Removes the whole preview tree recursively. Returns false instead of throwing,
				// for example when files are still locked.
				PreviewRootFolder.Delete(true);
				return true;
			}
			catch
			{
				return false;
			}
		}
		public void Import(string Items, frmImport ImportForm, 
			FileInfo AlbumPage, string Script, 
			int VersionMajor, int VersionMinor, DateTime VersionDate, 
			string LoadPagesDialogTitle)					// import administrative properties and/or pages and variants from album script string
		{
			// Conditional preparation
			if (Items == "Open")
			{
				// Albums older than major version 3, or version 3 dated before the cutoff, are
				// rebuilt from a fresh album and the default template before anything is parsed
				// over them.
				if ((VersionMajor < 3) || ((VersionMajor == 3) && (VersionDate < new DateTime(2004, 10, 31))))
				{
					New();
					ApplyTemplate(Settings.DefaultTemplate);
				}
			}

			// Set after the optional New(), which itself clears the flag on success, so the
			// property setters reached while parsing do not rebuild the preview script each time.
			SuspendUpdate = true;

			// Parse description first

			if (ImportForm.chbDescription.Checked)
			{
				if (ImportForm.rdbNew.Checked)
				{
					ClearDescription();
				}
				// Parsed first because its setters write straight into the form's text boxes.
				ScriptParseDescription(Script);
			}

			// Paths are used for page files, so parse them, too

			if (ImportForm.chbPaths.Checked)
			{
				if (ImportForm.rdbNew.Checked)
				{
					ClearPaths();
				}
				// Parsed before files, themes and pages, which combine these paths when they
				// locate page files.
				ScriptParsePaths(Script);
			}

			// unless opening, the current album page output name is kept

			if (ImportForm.chbFiles.Checked)
			{
				// Parsing the files section can overwrite the page output name; it is captured
				// first so that a non-"Open" import can put it back.
				string SaveOutputName = AlbumPageOutputName;

				if (ImportForm.rdbNew.Checked)
				{
					ClearFiles();
					InitializePreviewFiles();
				}

				ScriptParseFiles(Script, AlbumPage.DirectoryName);

				if (Items != "Open")
				{
					AlbumPageOutputName = SaveOutputName;
				}
			}

			if (ImportForm.chbSettingsHard.Checked)
			{
				if (ImportForm.rdbNew.Checked)
				{
					ClearSettingsHard();
				}
				ScriptParseHardSettings(Script, ref albHardSettings);
			}
			if (ImportForm.chbSettingsLanguage.Checked)
			{
				if (ImportForm.rdbNew.Checked)
				{
					ClearSettingsLanguage();
				}
				ScriptParseLanguageSettings(Script, ref albLanguageSettings);
			}
			if (ImportForm.chbSettingsUser.Checked)
			{
				if (ImportForm.rdbNew.Checked)
				{
					ClearSettingsUser();
				}
				ScriptParseUserSettings(Script, ref albUserSettings, "album");
			}
			if (ImportForm.chbSettingsLayout.Checked)
			{
				if (ImportForm.rdbNew.Checked)
				{
					ClearSettingsLayout();
				}
				ScriptParseLayoutSettings(Script, ref albLayoutSettings, "album");
			}
			if (ImportForm.chbThemes.Checked)
			{
				if (ImportForm.rdbNew.Checked)
				{
					ClearThemes();
				}
				ScriptParseThemes(Script, AlbumPage.DirectoryName);
			}
			// Pages and variants are cleared together and re-parsed in one pass only when both are
			// imported as new; pages are parsed with "Open" here and "Import" in the separate
			// branch below.
			if (ImportForm.chbVariants.Checked && ImportForm.chbPages.Checked && ImportForm.rdbNew.Checked)
			{
				ClearPagesAndVariants();
				ScriptParseVariants(Script, ImportForm.SourceVariantIndex);
				ScriptParsePages(Script, AlbumPage.DirectoryName, ImportForm.SourceVariant, LoadPagesDialogTitle, "Open");
			}
			else
			{
				if (ImportForm.chbVariants.Checked)
				{
					if (ImportForm.rdbNew.Checked)
					{
						ClearVariants();
					}
					ScriptParseVariants(Script, ImportForm.SourceVariantIndex);
				}
				if (ImportForm.chbPages.Checked)
				{
					if (ImportForm.rdbNew.Checked)
					{
						ClearPages();
					}
					ScriptParsePages(Script, AlbumPage.DirectoryName, ImportForm.SourceVariant, LoadPagesDialogTitle, "Import");
				}
			}
			// Not reached if a parse step throws, which would leave preview updates switched off.
			SuspendUpdate = false;
		}
	}
}
