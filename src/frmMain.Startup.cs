using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Telvovik
{
	public partial class frmMain : System.Windows.Forms.Form
	{
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, never from the
			// finalizer path.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Windows Forms and the common file and folder dialogs need a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new frmMain());
        }

        public bool SuspendStatus = false;
        public bool StopLoading = false;

        public frmMain()
        {
            InitializeComponent();

            Settings = new ApplicationSettings();
            // Saved settings are loaded from the registry and applied to the window before it is
            // first shown.
            Settings.ReadRegistry();
            Settings.WriteWindow(this);
        }

        // Event Handlers
        private void frmMain_Load(object sender, System.EventArgs e)
        {
            // Set up our form - the actual initialization is done on a separate thread for faster app launching
            this.Text = Application.ProductName;
            lvwPagesSorter = new ListViewSorter();
            lvwPages.ListViewItemSorter = lvwPagesSorter;
			toolBar.DropDownArrows = false;

            Settings.WriteForm(this);
            UpdateLayout();

            Graphics g = Graphics.FromHwnd(this.Handle);
            // Any DPI other than 96 on either axis shows the warning. It is only a warning, and
            // loading continues.
            if (g.DpiX != 96 || g.DpiY != 96)
            {
                MessageBox.Show("Your display is currently set to a non-standard DPI setting. This won't affect any Telvovik albums you create, but it may cause some " + Application.ProductName + " forms to display incorrectly. You can restore a standard DPI setting as follows:\n\nControl Panel -> Display -> Settings -> Advanced -> DPI setting -> Normal size (96 dpi)", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            g.Dispose();

            // Do long operations on a background thread for faster app launching
            System.Threading.Thread thrdLoadApp = new System.Threading.Thread(new System.Threading.ThreadStart(this.frmMain_LoadAsync));
            // Album creation and the update check run on this thread, so the load handler returns
            // without waiting for them.
            thrdLoadApp.Start();
        }

        private void frmMain_LoadAsync()
        {
            // The menus, lists and dialogs belong to the window's thread, so the album is built there.
            // Mono records that thread only after Load returns; until then Invoke would run here.
            while (!this.InvokeRequired)
            {
                System.Threading.Thread.Sleep(10);
            }
            this.Invoke(new MethodInvoker(this.LoadAlbum));

            // Any value above zero turns on the automatic check. Zero or a negative value leaves
            // it off.
            if (Settings.AutoCheckUpdates > 0)
            {
                checkUpdates(true);
            }
        }

        private void LoadAlbum()
        {
			// Add dynamic items to the drop-down rotate menu
			int ItemWidth = 60;
			int TabWidth = 30;
			// The image list must hold at least 12 images, because indexes 9 to 11 are read here
			// and a smaller list throws. Reset has no icon.
			mnuRotate.MenuItems.Add(new IconMenuItem("Left", Shortcut.None, imlObjectSmall.Images[9], ItemWidth, TabWidth, new System.EventHandler(this.mnuListRotate_Click)));
			mnuRotate.MenuItems.Add(new IconMenuItem("Right", Shortcut.None, imlObjectSmall.Images[10], ItemWidth, TabWidth, new System.EventHandler(this.mnuListRotate_Click)));
			mnuRotate.MenuItems.Add(new IconMenuItem("Mirror", Shortcut.None, imlObjectSmall.Images[11], ItemWidth, TabWidth, new System.EventHandler(this.mnuListRotate_Click)));
			mnuRotate.MenuItems.Add(new IconMenuItem("Reset", Shortcut.None, null, ItemWidth, TabWidth, new System.EventHandler(this.mnuListRotate_Click)));
			// The list menu gets the same four items as mnuRotate, all wired to the same handler,
			// so keep the two blocks in step.
			mnuListRotate.MenuItems.Add(new IconMenuItem("Left", Shortcut.None, imlObjectSmall.Images[9], ItemWidth, TabWidth, new System.EventHandler(this.mnuListRotate_Click)));
			mnuListRotate.MenuItems.Add(new IconMenuItem("Right", Shortcut.None, imlObjectSmall.Images[10], ItemWidth, TabWidth, new System.EventHandler(this.mnuListRotate_Click)));
			mnuListRotate.MenuItems.Add(new IconMenuItem("Mirror", Shortcut.None, imlObjectSmall.Images[11], ItemWidth, TabWidth, new System.EventHandler(this.mnuListRotate_Click)));
			mnuListRotate.MenuItems.Add(new IconMenuItem("Reset", Shortcut.None, null, ItemWidth, TabWidth, new System.EventHandler(this.mnuListRotate_Click)));

            // Allow access to the engine, background, etc.
            Album = new Album(this);

            // Set up a new album using the default template
            if (AlbumNew(false))
            {
                this.Enabled = true;
            }
            else
            {
                // If no template is chosen, there is no album to show, so the application exits
                // instead of staying disabled.
                Application.Exit();
            }
        }

        // Close the application
        private void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Check if okay to close the current album
            bool PublishTip = Settings.SessionPublishTip;
            // OkayToClear runs with the publish tip turned off. The original value is restored at
            // the end whether or not closing is cancelled.
            Settings.SessionPublishTip = false;
            if (OkayToClear())
            {
                // The preview worker is aborted, and has ended, before the album deletes the preview
                // files it writes.
                Cursor.Current = Cursors.WaitCursor;

                // Kill the background worker thread that is updating the previews
                if (LoadThread != null) { LoadThread.Abort(); LoadThread.Join(); }

                // Delete the album and all the preview files to clean up the disk
                this.Album.Delete();

                // Save the settings for next time
                Settings.ReadWindow(this);
                // Window and form state are captured first and then written to the registry in one
                // step. Reversing this order would save stale values.
                Settings.ReadForm(this);
                Settings.WriteRegistry();
            }
            else
            {
                // Cancelling keeps the form open and leaves the album and settings untouched.
                e.Cancel = true;
            }
            Settings.SessionPublishTip = PublishTip;
        }

        // Helper to browse for a file and update a get textbox with the selection
        public void BrowseFile(TextBox txtPath, string Type)
        {
            FileInfo File = GetFile(Type, txtPath.Text);
            if (File != null) txtPath.Text = File.FullName;
        }
		
		// Helper function to browse for a file
		public FileInfo GetFile(string Type, string PreviousFilename)
		{
            // Determine registry fields to read and write for initial directory
			string InitialDirectoryDefault = Application.StartupPath;

			// Show dialog with file filter appropriate for the request type
			OpenFileDialog dlgOpen = new OpenFileDialog();
			dlgOpen.CheckFileExists = true;
			dlgOpen.CheckPathExists = true;
			dlgOpen.DereferenceLinks = true;
			dlgOpen.Multiselect = false;
			// Type is trimmed and lower-cased, so " Image" and "IMAGE" both match the "image"
			// case. Unknown types fall to the default case and show all files.
			string TypeLower = Type.Trim().ToLower();
			switch (TypeLower)
			{
				case "album":
					dlgOpen.Title = "Open Album";
					dlgOpen.Filter = "HTML Files (*.html;*.htm)|*.html;*.htm|All Files (*.*)|*.*";
					InitialDirectoryDefault = Settings.SourcePath;
					break;
				case "album script":
					dlgOpen.Title = "Select Album Script";
					dlgOpen.Filter = "JavaScript Files (*.js)|*.js|All Files (*.*)|*.*";
					InitialDirectoryDefault = Settings.SourcePath;
					break;
				case "template":
					dlgOpen.Title = "Select Template Album";
					dlgOpen.Filter = "HTML Files (*.html;*.htm)|*.html;*.htm|All Files (*.*)|*.*";
					InitialDirectoryDefault = Settings.TemplatePath;
					break;
				case "web page":
					dlgOpen.Title = "Select Web Page";
					dlgOpen.Filter = "HTML Files (*.html;*.htm)|*.html;*.htm|All Files (*.*)|*.*";
					InitialDirectoryDefault = Settings.TemplatePath;
					break;
				case "engine script":
					dlgOpen.Title = "Select Engine Script";
					dlgOpen.Filter = "JavaScript Files (*.js)|*.js|All Files (*.*)|*.*";
					InitialDirectoryDefault = Settings.EnginePath;
					break;
				case "base stylesheet":
					dlgOpen.Title = "Select Base Stylesheet";
					dlgOpen.Filter = "Cascading Stylesheets (*.css)|*.css|All Files (*.*)|*.*";
					InitialDirectoryDefault = Settings.EnginePath;
					break;
				case "theme script":
					dlgOpen.Title = "Select Theme Script";
					dlgOpen.Filter = "JavaScript Files (*.js)|*.js|All Files (*.*)|*.*";
					InitialDirectoryDefault = Settings.ThemePath;
					break;
				case "theme stylesheet":
					dlgOpen.Title = "Select Theme Stylesheet";
					dlgOpen.Filter = "Cascading Stylesheets (*.css)|*.css|All Files (*.*)|*.*";
					InitialDirectoryDefault = Settings.ThemePath;
					break;
				case "image":
					dlgOpen.Title = "Select Photo";
					dlgOpen.Filter = "Image Files (*.jpg;*.tif;*.png;*.bmp;*.gif)|*.jpg;*.jpeg;*.tif;*.tiff;*.png;*.bmp;*.gif|All Files (*.*)|*.*";
					InitialDirectoryDefault = Settings.ImagePath;
					break;
				case "audio/video":
					dlgOpen.Title = "Select Audio/Video File";
					dlgOpen.Filter = "Audio/Video Files (*.avi;*.mpg;*.mov;*.wav;*.mp3;*.wma;*.mid)|*.avi;*.mpg;*.mpeg;*.mov;*.wav;*.mp3;*.wma;*.mid|All Files (*.*)|*.*";
					InitialDirectoryDefault = Settings.MediaPath;
					break;
                case "xml file":
                    dlgOpen.Title = "Select XML File";
                    dlgOpen.Filter = "XML Files (*.xml)|*.xml|All Files (*.*)|*.*";
                    InitialDirectoryDefault = Application.StartupPath;
                    break;
                default:
					dlgOpen.Title = "Select File";
					dlgOpen.Filter = "All Files (*.*)|*.*";
					InitialDirectoryDefault = Settings.SourcePath;
					break;
			}
			dlgOpen.FilterIndex = 0;

            // Determine the default file path
            try
            {
                // An empty or malformed previous path makes FileInfo throw, and so does a root
                // path with no parent directory. Each of these falls back to the type's default
                // folder.
                FileInfo PreviousFile = new FileInfo(PreviousFilename);
                DirectoryInfo PreviousDirectory = new DirectoryInfo(PreviousFile.DirectoryName);
                if (PreviousDirectory.Exists)
                {
                    dlgOpen.InitialDirectory = PreviousDirectory.FullName;
                }
                else
                {
                    dlgOpen.InitialDirectory = InitialDirectoryDefault;
                }
                if (PreviousFile.Exists)
                {
                    // Only the name is set, because the folder comes from InitialDirectory. A
                    // missing file leaves the name box empty.
                    dlgOpen.FileName = PreviousFile.Name;
                }
            }
            catch
            {
                dlgOpen.InitialDirectory = InitialDirectoryDefault;
            }

            // Show the dialog
			if (dlgOpen.ShowDialog() != DialogResult.OK)
			{
				dlgOpen.Dispose();
				return null;
			}

            // Return the file
            FileInfo File = new FileInfo(dlgOpen.FileName);
            dlgOpen.Dispose();
            // Returns null on cancel, and also when the chosen file no longer exists.
            if (!File.Exists)
            {
                return null;
            }

            // Save this path for future use
            // Only these types remember their folder. "web page", "xml file" and unknown types
            // never update a saved path.
            switch (TypeLower) 
			{
				case "album":
					Settings.SourcePath = File.DirectoryName;
					break;
				case "album script":
					Settings.SourcePath = File.DirectoryName;
					break;
				case "template":
					Settings.TemplatePath = File.DirectoryName;
					break;
				case "engine script":
					Settings.EnginePath = File.DirectoryName;
					break;
				case "base stylesheet":
					Settings.EnginePath = File.DirectoryName;
					break;
				case "theme script":
					Settings.ThemePath = File.DirectoryName;
					break;
				case "theme stylesheet":
					Settings.ThemePath = File.DirectoryName;
					break;
				case "image":
					Settings.ImagePath = File.DirectoryName;
					break;
				case "audio/video":
					Settings.MediaPath = File.DirectoryName;
					break;
			}

            return File;
		}

        // Helper function to prompt the user to select a template
        public FileInfo GetTemplate(string Title, string Instructions)
        {
            // Display form
            frmTemplate frm = new frmTemplate();
            frm.MainForm = this;
            // An empty Title or Instructions leaves the template form's own text in place.
            if (Title.Length > 0) frm.Title = Title;
            if (Instructions.Length > 0) frm.Instructions = Instructions;
            frm.ShowDialog(this);

            // Return the selected file
            if (frm.DialogResult == DialogResult.OK) 
            {
                // Any result other than OK, including closing the window, yields null.
                FileInfo Template = frm.Template;
                frm.Dispose();
                return Template;
            }
            else 
            {
                frm.Dispose();
                return null;
            }
        }

		// Helper to pick a folder and update a get textbox with the selection
		public static void GetFolder(TextBox txtPath)
		{
			FolderBrowserDialog FolderBrow = new FolderBrowserDialog();
			FolderBrow.Description = "Select Folder";
			string Foldername = FolderBrow.GetFolder();
			// An empty result means nothing was picked, and the textbox keeps its text. A folder
			// that does not exist shows a warning and also leaves the text unchanged.
			if (Foldername != string.Empty) 
			{
				DirectoryInfo Folder = new DirectoryInfo(Foldername);
				if (!Folder.Exists) 
				{
                    MessageBox.Show("\"" + Foldername + "\" is not a valid folder.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				txtPath.Text = Folder.FullName;
			}
		}
		
		// File | New
        private void mnuNew_Click(object sender, System.EventArgs e)
        {
            // Check if okay to clear the current album
            if (OkayToClear())
            {
                // Any PromptTemplate value above zero asks the user. Otherwise the saved default
                // template is used.
                AlbumNew(Settings.PromptTemplate > 0);
            }
        }

        // Create a new album using the default template
        private bool AlbumNew(bool PromptForTemplate)
        {
            // Read template
            FileInfo Template = null;
            if (PromptForTemplate)
            {
                // Prompt for the template
                Template = GetTemplate("Select Template", "What kind of album would you like to create?");
            }
            else
            {
                // Get the user-defined default template from the registry or prompt if not found
                try
                {
                    Template = new FileInfo(Settings.DefaultTemplate);
                    // A missing default file, or an invalid stored path caught below, leads to a
                    // prompt. The template picked there becomes the new saved default.
                    if (!Template.Exists) Template = null;
                }
                catch { }
                if (Template == null)
                {
                    Template = GetTemplate("Select Default Template", "");
                    if (Template != null) Settings.DefaultTemplate = Template.FullName;
                }
            }
            if (Template == null)
            {
                // Returning false when no template is chosen leaves the current album unchanged,
                // since nothing has been cleared yet.
                return false;
            }

            // Show hour glass
            Cursor.Current = Cursors.WaitCursor;

            // Suspend status updates for speed
            SuspendStatus = true;

            // Clear the album
            this.Album.New();

            // Apply the template
            this.Album.ApplyTemplate(Template.FullName);

            // Clear user settings 
            Settings.WatermarkText = false;
            Settings.WatermarkImage = false;

            // Reset previews
            PreviewParameters.PageNumber = 0;
            PreviewParameters.ThumbNumber = 0;
            PreviewParameters.ThemeNumber = 0;
            PreviewParameters.VariantNumber = 0;

            // Focus on the title
            if (txtTitle.Visible)
            {
                txtTitle.Focus();
            }

            // Revert to immediate status update mode
            SuspendStatus = false;

            // Update the changed state
            this.Album.NewAlbum = true;
            // Changed is reset after the template is applied, so a fresh album starts as
            // unchanged. NewAlbum marks it as not yet saved anywhere.
            this.Album.Changed = false;
            
            // Update preview
            UpdatePreview();
            // Status updates are resumed before this point so that this update takes effect.
            UpdateStatus(false);

            // Show normal cursor
            Cursor.Current = Cursors.Default;

            return true;
        }
		
        // File | Open
        private void mnuOpen_Click(object sender, System.EventArgs e)
        {
            // Check if okay to clear the current album
            if (OkayToClear())
            {
                // Reset user settings 
                Settings.WatermarkText = false;
                Settings.WatermarkImage = false;

                // Open album
                AlbumImport("Open");
            }
        }

        // File | Apply
        private void mnuApply_Click(object sender, System.EventArgs e)
        {
            // Apply and Import keep the watermark settings. Only New and Open reset them.
            AlbumImport("Apply");
        }

        // File | Import
        private void mnuImport_Click(object sender, System.EventArgs e)
        {
            AlbumImport("Import");
        }
    }
}
