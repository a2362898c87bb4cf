/*
 * Holds the main form's update check, machine-ID lookup, launching of outside documents, and the
 * View, panel, tool-bar and editing-dialog menu handlers. The update check, the User Guide and the
 * external preview all hand their final file or address to OpenWithDesktop. switchView drives the
 * other menu handlers through PerformClick, so each preset gets the same side effects as a click
 * by the user. Most handlers finish with UpdateStatus: they pass true after album content was
 * changed through a dialog, a theme or watermarks, and false after a view-only change or a
 * cancelled dialog.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Telvovik {
	public partial class frmMain : Form {
		/// <summary>
		/// Fetches a redirect document, finds this product's update address in it, then requests
		/// that address with details of the running copy. If the response lists an update, it asks
		/// whether to open the download page. Any failure along the way, including a missing node
		/// that throws a NullReferenceException, lands in the outer catch. That catch reports the
		/// failure only when BackgroundMode is false, so an automatic check stays silent.
		/// </summary>
		private void checkUpdates(bool BackgroundMode) {
			try {
				// --- get the XML redirect file
				XmlDocument recRedirect = new XmlDocument();
				XmlReaderSettings recReaderSettings = new XmlReaderSettings();
				// DTDs in the downloaded documents are skipped rather than processed or rejected.
				recReaderSettings.DtdProcessing = DtdProcessing.Ignore;
				using (XmlReader rdrRedirect = XmlReader.Create("http://www.photoalbum.example/tempest/redirect.xml", recReaderSettings)) {
					recRedirect.Load(rdrRedirect);
				}
				// --- get my_product's update XML URL
				XmlNode nodApplication = recRedirect.DocumentElement.SelectSingleNode("descendant::application[name='" + Application.ProductName + "']");
				string strUpdateURL = nodApplication.SelectSingleNode("descendant::update").FirstChild.Value;
				// --- build our update request
				string strRequest = strUpdateURL;
				// ctm is the local time as fourteen digits, crg the three-letter region code, rmd
				// is Auto or Manual depending on BackgroundMode, and app and ver identify this
				// build.
				strRequest = strRequest + "?ctm=" + DateTime.Now.ToString("yyyyMMddHHmmss");
				strRequest = strRequest + "&crg=" + RegionInfo.CurrentRegion.ThreeLetterISORegionName;
				strRequest = strRequest + "&rmd=" + (BackgroundMode ? "Auto" : "Manual");
				strRequest = strRequest + "&app=" + Application.ProductName;
				strRequest = strRequest + "&ver=" + Application.ProductVersion;
				// --- get the update XML file
				using (XmlReader rdrUpdate = XmlReader.Create(strRequest, recReaderSettings)) {
					// The same XmlDocument is reloaded, which replaces the redirect content with
					// the update response.
					recRedirect.Load(rdrUpdate);
				}
				// --- evaluate the update XML file
				XmlNode nodResponse = recRedirect.DocumentElement.SelectSingleNode("descendant-or-self::response");
				XmlNodeList lstUpdates = nodResponse.SelectNodes("descendant::update");
				// Only the presence of an update element decides the outcome; the version is not
				// compared with Application.ProductVersion here.
				if (lstUpdates.Count > 0) {
					XmlNodeList lstChanges = nodResponse.SelectNodes("descendant::change");
					// Each of these reads the first matching update element; a missing child
					// throws and is handled by the outer catch.
					string strCurrentVersion = nodResponse.SelectSingleNode("descendant::update/version").FirstChild.Value;
					string strReleaseDate = nodResponse.SelectSingleNode("descendant::update/releasedate").FirstChild.Value;
					// The date text is parsed with the current culture and shown again below in
					// that culture's short date format.
					DateTime recReleaseDate = DateTime.Parse(strReleaseDate);
					string strUpdateType = nodResponse.SelectSingleNode("descendant::update/type").FirstChild.Value;
					string strDownloadPage = nodResponse.SelectSingleNode("descendant::update/downloadpage").FirstChild.Value;
					// --- prepare the message
					string strMessage = "";
					strMessage = strMessage + "A newer version of " + Application.ProductName + " is available:" + "\n";
					strMessage += "\n";
					strMessage = strMessage + "    New Version:\t" + strCurrentVersion + "\n";
					strMessage = strMessage + "    Release Date:\t" + recReleaseDate.ToString("d") + "\n";
					strMessage = strMessage + "    Update Type:\t" + strUpdateType + "\n";
					strMessage += "\n";
					strMessage += "    What's New:\t";
					for (int i = 0; i < lstChanges.Count; i++) {
						// The first change follows the "What's New:" label's tab; later ones get
						// two tabs so the bullets line up under it.
						if (i > 0) {
							strMessage += "\t\t";
						}
						strMessage = strMessage + "• " + lstChanges[i].FirstChild.Value + "\n";
						// The test comes after the line is added, so up to eleven changes (indexes
						// 0 to 10) are listed before "(and more)", which appears only when more
						// changes follow.
						if (i > 9 && i < lstChanges.Count - 1) {
							strMessage += "\t\t(and more)" + "\n";
							break;
						}
					}
					strMessage += "\n";
					strMessage += "Would you like to open the download page for this new version?";
					// --- show the update
					// The check at start runs on its own thread; the question is shown by the window's thread.
					if ((DialogResult)Invoke(new Func<DialogResult>(delegate { return MessageBox.Show(this, strMessage, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Information); })) == DialogResult.Yes) {
						try {
							Uri recDownloadPage;
							// Only absolute http or https addresses are passed on, because
							// the desktop would otherwise run or open whatever the response
							// named.
							if (!Uri.TryCreate(strDownloadPage, UriKind.Absolute, out recDownloadPage) || (recDownloadPage.Scheme != Uri.UriSchemeHttp && recDownloadPage.Scheme != Uri.UriSchemeHttps)) {
								throw new ArgumentException("Invalid download page address.");
							}
							OpenWithDesktop(recDownloadPage.AbsoluteUri);
						} catch (Exception ex) {
							Invoke(new MethodInvoker(delegate { MessageBox.Show(this, "Unable to open the " + Application.ProductName + " download page:\n\n" + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning); }));
						}
					}
				} else {
					// An empty response is reported only for a manual check.
					if (!BackgroundMode) {
						MessageBox.Show(this, "Your version of " + Application.ProductName + " appears to be up-to-date. No updates are available at this time.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			} catch (Exception ex) {
				if (!BackgroundMode) {
					MessageBox.Show(this, "Unable to check for updates: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}
		/// <summary>
		/// Returns the creation time of a system folder as an 18-digit string: four-digit year,
		/// then month, day, hour, minute, second and ten-thousandths of a second. Each candidate
		/// folder is tried in turn: the system directory, then the windir variable, then the root
		/// of the startup path. A null or invalid path makes the DirectoryInfo constructor throw,
		/// which moves the search on to the next candidate. If no folder is found, or its time
		/// can't be read, the preset default string is returned.
		/// </summary>
		internal string GetMachineID() {
			// --- locate folder as close to C:\Windows as possible
			DirectoryInfo recWindowsFolder = null;
			try {
				recWindowsFolder = new DirectoryInfo(Environment.SystemDirectory);
			} catch {
				try {
					recWindowsFolder = new DirectoryInfo(Environment.GetEnvironmentVariable("windir"));
				} catch {
					try {
						recWindowsFolder = new DirectoryInfo(Path.GetPathRoot(Application.StartupPath));
					} catch {
						// --- oops
					}
				}
			}
			// --- get the creation time of the folder as the Machine ID
			string strMachineID = "000000000000000000";
			if (recWindowsFolder != null) {
				try {
					strMachineID = recWindowsFolder.CreationTime.ToString("yyyyMMddHHmmssffff");
				} catch {
					// --- oops
				}
			}
			return strMachineID;
		}
		private void mnuUserGuide_Click(object sender, EventArgs e) {
			ShowUserGuide("");
		}
		/// <summary>
		/// Opens the User Guide file named in Settings with the desktop's default program. An
		/// unusable path and a missing file each give their own warning before any launch is tried.
		/// </summary>
		internal void ShowUserGuide(string Bookmark) {
			FileInfo recUserGuide = null;
			try {
				// The FileInfo constructor throws on a malformed path, leaving recUserGuide null
				// for the check below.
				recUserGuide = new FileInfo(Settings.UserGuidePath);
			} catch {
				// --- oops
			}
			if (recUserGuide == null) {
				MessageBox.Show("Invalid User Guide path." + "\n\n" + "Please go to the Options form and specify a valid location for the User Guide.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (!recUserGuide.Exists) {
				MessageBox.Show("Can't find the User Guide." + "\n\n" + "Please go to the Options form and specify a valid location for the User Guide.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			try {
				OpenWithDesktop(recUserGuide.FullName);
			} catch (Exception ex) {
				MessageBox.Show(this, "Unable to open User Guide:\n\n" + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		/// <summary>
		/// Opens a file or address with the desktop's default program, as double-clicking it would.
		/// </summary>
		internal static void OpenWithDesktop(string Target) {
			// Mono's Process.Start does not pass a document or address on to the desktop's opener
			// on Unix, so xdg-open is started directly there.
			if (Environment.OSVersion.Platform == PlatformID.Unix) {
				// The target is wrapped in double quotes so a path containing spaces reaches
				// xdg-open as one argument.
				ProcessStartInfo recStartInfo = new ProcessStartInfo("xdg-open", "\"" + Target + "\"");
				// With shell execution off, xdg-open is run as a program and does the opening
				// itself.
				recStartInfo.UseShellExecute = false;
				Process.Start(recStartInfo);
			} else {
				Process.Start(Target);
			}
		}
		private void mnuViewList_Click(object sender, EventArgs e) {
			Cursor.Current = Cursors.WaitCursor;
			// The view mode applies to whichever list view getCurrentListView returns.
			getCurrentListView().View = View.List;
			UpdateStatus(false);
			Cursor.Current = Cursors.Default;
		}
		private void mnuViewDetails_Click(object sender, EventArgs e) {
			Cursor.Current = Cursors.WaitCursor;
			getCurrentListView().View = View.Details;
			UpdateStatus(false);
			Cursor.Current = Cursors.Default;
		}
		private void mnuViewLargeIcon_Click(object sender, EventArgs e) {
			Cursor.Current = Cursors.WaitCursor;
			getCurrentListView().View = View.LargeIcon;
			UpdateStatus(false);
			Cursor.Current = Cursors.Default;
		}
		private void mnuView16_Click(object sender, EventArgs e) {
			Cursor.Current = Cursors.WaitCursor;
			// The icon-size items always change lvwPages, not the current list view. They set the
			// small and large image lists to the same size so every view mode uses it.
			lvwPages.SmallImageList = this.iml016;
			lvwPages.LargeImageList = this.iml016;
			UpdateStatus(false);
			Cursor.Current = Cursors.Default;
		}
		private void mnuView32_Click(object sender, EventArgs e) {
			Cursor.Current = Cursors.WaitCursor;
			lvwPages.SmallImageList = this.iml032;
			lvwPages.LargeImageList = this.iml032;
			UpdateStatus(false);
			Cursor.Current = Cursors.Default;
		}
		private void mnuView64_Click(object sender, EventArgs e) {
			Cursor.Current = Cursors.WaitCursor;
			lvwPages.SmallImageList = this.iml064;
			lvwPages.LargeImageList = this.iml064;
			UpdateStatus(false);
			Cursor.Current = Cursors.Default;
		}
		private void mnuView128_Click(object sender, EventArgs e) {
			Cursor.Current = Cursors.WaitCursor;
			lvwPages.SmallImageList = this.iml128;
			lvwPages.LargeImageList = this.iml128;
			UpdateStatus(false);
			Cursor.Current = Cursors.Default;
		}
		private void mnuView256_Click(object sender, EventArgs e) {
			Cursor.Current = Cursors.WaitCursor;
			lvwPages.SmallImageList = this.iml256;
			lvwPages.LargeImageList = this.iml256;
			UpdateStatus(false);
			Cursor.Current = Cursors.Default;
		}
		private void mnuViewGridlines_Click(object sender, EventArgs e) {
			ListView lvwCurrent = getCurrentListView();
			// With no current list view, the menu check mark is left as it was.
			if (lvwCurrent != null) {
				mnuViewGridlines.Checked = !mnuViewGridlines.Checked;
				lvwCurrent.GridLines = mnuViewGridlines.Checked;
			}
		}
		private void mnuViewBasic_Click(object sender, EventArgs e) {
			this.switchView(1);
		}
		private void mnuViewAdvanced_Click(object sender, EventArgs e) {
			this.switchView(2);
		}
		private void mnuViewExpert_Click(object sender, EventArgs e) {
			this.switchView(3);
		}
		/// <summary>
		/// Applies one of three layout presets: 1 from Basic, 2 from Advanced, 3 from Expert. Each
		/// block clicks a menu item only when its check state differs from the preset, so the
		/// item's own handler toggles it and updates the layout. Any other Mode matches no case and
		/// only refreshes the status. In short, 1 shows the quick-start panel and hides the tool
		/// bar; 2 adds the tool bar with text, album titles, page count and album size; 3 also
		/// shows the advanced tabs and exit link, with icon-only 32-pixel buttons.
		/// </summary>
		private void switchView(int Mode) {
			// --- preview window
			switch (Mode) {
			    case 1:
					if (!this.mnuPreview.Checked) {
						this.mnuPreview.PerformClick();
					}
					break;
				case 2:
					if (!this.mnuPreview.Checked) {
						this.mnuPreview.PerformClick();
					}
					break;
				case 3:
					if (!this.mnuPreview.Checked) {
						this.mnuPreview.PerformClick();
					}
					break;
			}
			// --- advanced tabs
			switch (Mode) {
				case 1:
					if (this.mnuAdvancedTabs.Checked) {
						this.mnuAdvancedTabs.PerformClick();
					}
					break;
				case 2:
					if (this.mnuAdvancedTabs.Checked) {
						this.mnuAdvancedTabs.PerformClick();
					}
					break;
				case 3:
					if (!this.mnuAdvancedTabs.Checked) {
						this.mnuAdvancedTabs.PerformClick();
					}
					break;
			}
			// --- quick start panel
			switch (Mode) {
				case 1:
					if (!this.mnuQuickStart.Checked) {
						this.mnuQuickStart.PerformClick();
					}
					break;
				case 2:
					if (this.mnuQuickStart.Checked) {
						this.mnuQuickStart.PerformClick();
					}
					break;
				case 3:
					if (this.mnuQuickStart.Checked) {
						this.mnuQuickStart.PerformClick();
					}
					break;
			}
			// --- album titles panel
			switch (Mode) {
				case 1:
					if (this.mnuAlbumTitles.Checked) {
						this.mnuAlbumTitles.PerformClick();
					}
					break;
				case 2:
					if (!this.mnuAlbumTitles.Checked) {
						this.mnuAlbumTitles.PerformClick();
					}
					break;
				case 3:
					if (!this.mnuAlbumTitles.Checked) {
						this.mnuAlbumTitles.PerformClick();
					}
					break;
			}
			// --- exit link panel
			switch (Mode) {
				case 1:
					if (this.mnuExitLink.Checked) {
						this.mnuExitLink.PerformClick();
					}
					break;
				case 2:
					if (this.mnuExitLink.Checked) {
						this.mnuExitLink.PerformClick();
					}
					break;
				case 3:
					if (!this.mnuExitLink.Checked) {
						this.mnuExitLink.PerformClick();
					}
					break;
			}
			// --- tool bar
			switch (Mode) {
				case 1:
					if (this.mnuToolBar.Checked) {
						this.mnuToolBar.PerformClick();
					}
					if (!this.mnuToolBarTextBelow.Checked) {
						this.mnuToolBarTextBelow.PerformClick();
					}
					break;
				case 2:
					if (!this.mnuToolBar.Checked) {
						this.mnuToolBar.PerformClick();
					}
					if (!this.mnuToolBarTextBelow.Checked) {
						this.mnuToolBarTextBelow.PerformClick();
					}
					break;
				case 3:
					if (!this.mnuToolBar.Checked) {
						this.mnuToolBar.PerformClick();
					}
					if (!this.mnuToolBarTextNone.Checked) {
						this.mnuToolBarTextNone.PerformClick();
					}
					break;
			}
			// --- status bar
			switch (Mode) {
				// This block runs before the page-count and album-size blocks; the status-bar
				// handler enables or disables those two menu items.
				case 1:
					if (!this.mnuStatusBar.Checked) {
						this.mnuStatusBar.PerformClick();
					}
					break;
				case 2:
					if (!this.mnuStatusBar.Checked) {
						this.mnuStatusBar.PerformClick();
					}
					break;
				case 3:
					if (!this.mnuStatusBar.Checked) {
						this.mnuStatusBar.PerformClick();
					}
					break;
			}
			// --- page count
			switch (Mode) {
				case 1:
					if (this.mnuPageCount.Checked) {
						this.mnuPageCount.PerformClick();
					}
					break;
				case 2:
					if (!this.mnuPageCount.Checked) {
						this.mnuPageCount.PerformClick();
					}
					break;
				case 3:
					if (!this.mnuPageCount.Checked) {
						this.mnuPageCount.PerformClick();
					}
					break;
			}
			// --- album size
			switch (Mode) {
				case 1:
					if (this.mnuAlbumSize.Checked) {
						this.mnuAlbumSize.PerformClick();
					}
					break;
				case 2:
					if (!this.mnuAlbumSize.Checked) {
						this.mnuAlbumSize.PerformClick();
					}
					break;
				case 3:
					if (!this.mnuAlbumSize.Checked) {
						this.mnuAlbumSize.PerformClick();
					}
					break;
			}
			// --- view/icon size
			switch (Mode) {
				case 1:
					if (!this.mnuViewLargeIcon.Checked) {
						this.mnuViewLargeIcon.PerformClick();
					}
					break;
				case 2:
					if (!this.mnuViewLargeIcon.Checked) {
						this.mnuViewLargeIcon.PerformClick();
					}
					break;
				case 3:
					if (!this.mnuViewLargeIcon.Checked) {
						this.mnuViewLargeIcon.PerformClick();
					}
					break;
			}
			switch (Mode) {
				case 1:
					if (!this.mnuView64.Checked) {
						this.mnuView64.PerformClick();
					}
					break;
				case 2:
					if (!this.mnuView64.Checked) {
						this.mnuView64.PerformClick();
					}
					break;
				case 3:
					if (!this.mnuView32.Checked) {
						this.mnuView32.PerformClick();
					}
					break;
			}
			// --- done
			UpdateStatus(false);
		}
		/// <summary>
		/// When turned on, each control is brought to the front and then docked. This leaves
		/// tclPreview frontmost, and WinForms lays out docked controls from the back. So tclEdit
		/// takes the left edge first, the splitter sits beside it, and tclPreview fills the rest.
		/// When turned off, the preview and splitter are hidden and tclEdit fills the panel alone.
		/// </summary>
		private void mnuPreview_Click(object sender, EventArgs e) {
			mnuPreview.Checked = !mnuPreview.Checked;
			if (mnuPreview.Checked) {
				this.SuspendLayout();
				tclEdit.BringToFront();
				tclEdit.Dock = DockStyle.Left;
				tclEdit.Width = 100;
				splPreview.BringToFront();
				splPreview.Dock = DockStyle.Left;
				tclPreview.BringToFront();
				tclPreview.Dock = DockStyle.Fill;
				tclEdit.Width = 353;
				splPreview.Visible = true;
				tclPreview.Visible = true;
				ResizeTabs();
				this.ResumeLayout();
				this.Refresh();
				// The preview content is refreshed only after layout resumes and the form
				// repaints, so it is drawn at its final size.
				UpdatePreview();
			} else {
				this.SuspendLayout();
				tclPreview.Visible = false;
				tclPreview.Dock = DockStyle.None;
				splPreview.Visible = false;
				splPreview.Dock = DockStyle.Right;
				tclEdit.Dock = DockStyle.Fill;
				ResizeTabs();
				this.ResumeLayout();
				this.Refresh();
			}
		}
		/// <summary>
		/// Opens the generated preview page in the preview root folder with the desktop's default
		/// program. If building the path throws, for example because the album has no preview
		/// folder, recPreview stays null and the same message as for a missing file is shown.
		/// </summary>
		private void mnuPreviewExternal_Click(object sender, EventArgs e) {
			FileInfo recPreview = null;
			try {
				recPreview = new FileInfo(Path.Combine(Album.PreviewRootFolder.FullName, Album.AlbumPagePreviewName));
			} catch {
				// --- oops
			}
			if (recPreview == null) {
				MessageBox.Show("Unable to locate preview. Please try again later.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (!recPreview.Exists) {
				MessageBox.Show("Unable to locate preview. Please try again later.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			try {
				OpenWithDesktop(recPreview.FullName);
			} catch (Exception ex) {
				MessageBox.Show("Unable to launch preview: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		/// <summary>
		/// Copies SourceFolder into TargetFolder recursively: first its files, overwriting any
		/// existing copies, then each subfolder under the same name. It returns false on the first
		/// exception at any depth, and stops there. Files already copied stay in place.
		/// </summary>
		public bool CopyFolderTree(DirectoryInfo SourceFolder, DirectoryInfo TargetFolder) {
			try {
				TargetFolder.Create();
				FileInfo[] lstFiles = SourceFolder.GetFiles();
				foreach (FileInfo recFile in lstFiles) {
					recFile.CopyTo(Path.Combine(TargetFolder.FullName, recFile.Name), true);
				}
				DirectoryInfo[] lstFolders = SourceFolder.GetDirectories();
				foreach (DirectoryInfo recSourceFolder in lstFolders) {
					DirectoryInfo recTargetFolder = new DirectoryInfo(Path.Combine(TargetFolder.FullName, recSourceFolder.Name));
					if (!CopyFolderTree(recSourceFolder, recTargetFolder)) {
						return false;
					}
				}
				return true;
			} catch {
				return false;
			}
		}
		private void mnuQuickStart_Click(object sender, EventArgs e) {
			mnuQuickStart.Checked = !mnuQuickStart.Checked;
			UpdateLayout();
		}
		/// <summary>
		/// Hides or restores the second and third edit tabs and the second preview tab. Hiding
		/// moves them into a new invisible TabControl, tclHidden, so they keep their contents.
		/// Showing moves them back and disposes of that holder, so the two branches must alternate.
		/// tclHidden is non-null only while the tabs are hidden. Layout is suspended on the form,
		/// both tab controls and every page, and resumed in reverse order after ResizeTabs.
		/// </summary>
		private void mnuAdvancedTabs_Click(object sender, EventArgs e) {
			mnuAdvancedTabs.Checked = !mnuAdvancedTabs.Checked;
			this.SuspendLayout();
			tclEdit.SuspendLayout();
			tbpEdit0.SuspendLayout();
			tbpEdit1.SuspendLayout();
			tbpEdit2.SuspendLayout();
			tclPreview.SuspendLayout();
			tbpPreview0.SuspendLayout();
			tbpPreview1.SuspendLayout();
			if (mnuAdvancedTabs.Checked) {
				tbpEdit0.Text = "Photos";
				tbpEdit0.ImageIndex = 0;
				tclEdit.SizeMode = TabSizeMode.Normal;
				tclEdit.ItemSize = new Size(19, 19);
				tclEdit.ItemSize = new Size(0, 0);
				tbpPreview0.Text = "Preview";
				tbpPreview0.ImageIndex = 8;
				tclPreview.ItemSize = new Size(82, 19);
				// Reparenting appends the pages after the first tab, in the order given here.
				tbpEdit1.Parent = tclEdit;
				tbpEdit2.Parent = tclEdit;
				tbpPreview1.Parent = tclPreview;
				tclHidden.Dispose();
				tclHidden = null;
			} else {
				tclHidden = new TabControl();
				tclHidden.Visible = false;
				tclHidden.Parent = pnlMain;
				tbpEdit1.Parent = tclHidden;
				tbpEdit2.Parent = tclHidden;
				tbpPreview1.Parent = tclHidden;
				tbpEdit0.Text = "";
				// An image index of -1 removes the tab icon, and together with the empty text
				// leaves the first tab unlabelled.
				tbpEdit0.ImageIndex = -1;
				tclEdit.SizeMode = TabSizeMode.Fixed;
				tbpPreview0.Text = "";
				tbpPreview0.ImageIndex = -1;
			}
			ResizeTabs();
			tbpPreview0.ResumeLayout();
			tbpPreview1.ResumeLayout();
			tclPreview.ResumeLayout();
			tbpEdit0.ResumeLayout();
			tbpEdit1.ResumeLayout();
			tbpEdit2.ResumeLayout();
			tclEdit.ResumeLayout();
			this.ResumeLayout();
		}
		private void mnuStatusBar_Click(object sender, EventArgs e) {
			mnuStatusBar.Checked = !mnuStatusBar.Checked;
			// The progress bar is brought in front only while LoadThread is running and the status
			// bar is shown; otherwise it is sent behind.
			if (mnuStatusBar.Checked) {
				if (LoadThread != null) {
					progressBar.BringToFront();
				} else {
					progressBar.SendToBack();
				}
			} else {
				progressBar.SendToBack();
			}
			statusBar.Visible = mnuStatusBar.Checked;
			// Page count and album size live in status-bar panels, so their menu items are usable
			// only while the status bar is shown.
			mnuPageCount.Enabled = mnuStatusBar.Checked;
			mnuAlbumSize.Enabled = mnuStatusBar.Checked;
			ResizeProgressBar();
		}
		private void mnuPageCount_Click(object sender, EventArgs e) {
			mnuPageCount.Checked = !mnuPageCount.Checked;
			if (mnuPageCount.Checked) {
				statusBar.Panels[0].AutoSize = StatusBarPanelAutoSize.Contents;
			} else {
				// Turning off auto-sizing and setting the width to zero collapses panel 0 without
				// removing it.
				statusBar.Panels[0].AutoSize = StatusBarPanelAutoSize.None;
				statusBar.Panels[0].Width = 0;
			}
			ResizeProgressBar();
		}
		private void mnuAlbumSize_Click(object sender, EventArgs e) {
			mnuAlbumSize.Checked = !mnuAlbumSize.Checked;
			if (mnuAlbumSize.Checked) {
				statusBar.Panels[1].AutoSize = StatusBarPanelAutoSize.Contents;
			} else {
				statusBar.Panels[1].AutoSize = StatusBarPanelAutoSize.None;
				statusBar.Panels[1].Width = 0;
			}
			ResizeProgressBar();
		}
		private void mnuAlbumTitles_Click(object sender, EventArgs e) {
			mnuAlbumTitles.Checked = !mnuAlbumTitles.Checked;
			UpdateLayout();
		}
		private void mnuExitLink_Click(object sender, EventArgs e) {
			mnuExitLink.Checked = !mnuExitLink.Checked;
			UpdateLayout();
		}
		/// <summary>
		/// Shows the titles dialog and, unless it was cancelled, copies its title, description and
		/// exit link into the form's fields. It also stores the caption settings in the album.
		/// SuspendStatus stays set while the fields are assigned, and is cleared before the preview
		/// and status are refreshed.
		/// </summary>
		private void mnuEditTitles_Click(object sender, EventArgs e) {
			frmTitles frmForm = new frmTitles();
			frmForm.MainForm = this;
			frmForm.GetData();
			frmForm.ShowDialog(this);
			if (frmForm.Cancel) {
				frmForm.Dispose();
				UpdateStatus(false);
				return;
			}
			Cursor.Current = Cursors.WaitCursor;
			this.Refresh();
			SuspendStatus = true;
			txtTitle.Text = frmForm.txtTitle.Text;
			txtDescription.Text = frmForm.txtDescription.Text;
			txtExitLink.Text = frmForm.ExitLink;
			// The caption value is "*" when the override option is chosen, followed by On or Off.
			// For example, override chosen with the index caption ticked gives "*On", while no
			// override with it unticked gives "Off".
			Album.albUserSettings.IndexCaption = (frmForm.rdbCaptionOverride.Checked ? "*" : "") + (frmForm.chbCaptionIndex.Checked ? "On" : "Off");
			Album.albUserSettings.PageCaption = (frmForm.rdbCaptionOverride.Checked ? "*" : "") + (frmForm.chbCaptionPage.Checked ? "On" : "Off");
			frmForm.Dispose();
			SuspendStatus = false;
			UpdatePreview();
			UpdateStatus(true);
			Cursor.Current = Cursors.Default;
		}
		private void mnuEditAudio_Click(object sender, EventArgs e) {
			frmAudio frmForm = new frmAudio(this);
			frmForm.GetData(this.Album);
			frmForm.ShowDialog(this);
			if (frmForm.DialogResult == DialogResult.OK) {
				Cursor.Current = Cursors.WaitCursor;
				this.Refresh();
				UpdatePreview();
				UpdateStatus(true);
				Cursor.Current = Cursors.Default;
			} else {
				UpdateStatus(false);
			}
		}
		private void mnuSupportPaths_Click(object sender, EventArgs e) {
			frmPaths frmForm = new frmPaths();
			frmForm.MainForm = this;
			frmForm.GetData();
			frmForm.ShowDialog(this);
		}
		private void mnuSupportFiles_Click(object sender, EventArgs e) {
			frmFiles frmForm = new frmFiles();
			frmForm.MainForm = this;
			frmForm.GetData();
			frmForm.ShowDialog(this);
		}
		/// <summary>
		/// Watermarks need four things first: image loading must have finished, and the album needs
		/// at least one page and at least one quality variant. The album must also have been saved,
		/// which is shown by the main output page existing in the output folder. The dialog runs
		/// only when all four hold.
		/// </summary>
		private void mnuWatermark_Click(object sender, EventArgs e) {
			if (LoadThread != null) {
				MessageBox.Show(Application.ProductName + " needs to finish loading images before watermarks can be applied.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			if (lvwPages.Items.Count < 1) {
				MessageBox.Show(Application.ProductName + " can't apply watermarks unless your album contains at least one photo.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			if (lvwVariants.Items.Count < 1) {
				MessageBox.Show(Application.ProductName + " can't apply watermarks unless your album contains at least one quality variant.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			bool blnSaved = false;
			try {
				FileInfo recMainPage = new FileInfo(Path.Combine(Album.OutputRootFolder.FullName, Album.AlbumPageOutputName));
				if (recMainPage.Exists) {
					blnSaved = true;
				}
			} catch {
				// --- oops
			}
			if (!blnSaved) {
				MessageBox.Show("Please save your album before applying watermarks.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			frmWatermark frmForm = new frmWatermark();
			frmForm.Owner = this;
			frmForm.MainForm = this;
			frmForm.GetData();
			frmForm.ShowDialog(this);
			if (frmForm.DialogResult == DialogResult.OK) {
				// Images are reloaded only when the dialog reports that it changed them; otherwise
				// only the status is refreshed.
				if (frmForm.ReloadRequired) {
					UpdateImages();
					UpdateStatus(true);
				} else {
					UpdateStatus(false);
				}
			}
		}
		private void mnuToolBar_Click(object sender, EventArgs e) {
			mnuToolBar.Checked = !mnuToolBar.Checked;
			// The text-position items work only while the tool bar is visible.
			toolBar.Visible = mnuToolBar.Checked;
			mnuToolBarTextNone.Enabled = mnuToolBar.Checked;
			mnuToolBarTextBelow.Enabled = mnuToolBar.Checked;
			mnuToolBarTextRight.Enabled = mnuToolBar.Checked;
		}
		/// <summary>
		/// A theme menu item's position matches the item at the same index in lvwThemes. That theme
		/// is made the default only when its item is not already checked. This handler does not
		/// change the check mark itself.
		/// </summary>
		private void mnuThemeEntry_Click(object sender, EventArgs e) {
			MenuItem mni = (MenuItem)sender;
			if (!mni.Checked) {
				AlbumTheme recTheme = new AlbumTheme(lvwThemes.Items[mni.Index]);
				recTheme.DefaultTheme = true;
				UpdatePreview();
				UpdateStatus(true);
			}
		}
		/// <summary>
		/// Acts as a radio group: only the clicked text-position item stays checked. Buttons 3, 8
		/// and 11 keep their text unchanged while the others get a label or an empty string.
		/// </summary>
		private void mnuToolBarText_Click(object sender, EventArgs e) {
			MenuItem mni = (MenuItem)sender;
			mnuToolBarTextNone.Checked = (mnuToolBarTextNone == mni);
			mnuToolBarTextBelow.Checked = (mnuToolBarTextBelow == mni);
			mnuToolBarTextRight.Checked = (mnuToolBarTextRight == mni);
			this.SuspendLayout();
			toolBar.Buttons[0].Text = (mnuToolBarTextNone.Checked ? "" : "New");
			toolBar.Buttons[1].Text = (mnuToolBarTextNone.Checked ? "" : "Open");
			toolBar.Buttons[2].Text = (mnuToolBarTextNone.Checked ? "" : "Save");
			toolBar.Buttons[4].Text = (mnuToolBarTextNone.Checked ? "" : "Photos");
			toolBar.Buttons[5].Text = (mnuToolBarTextNone.Checked ? "" : "Titles");
			toolBar.Buttons[6].Text = (mnuToolBarTextNone.Checked ? "" : "Theme");
			toolBar.Buttons[7].Text = (mnuToolBarTextNone.Checked ? "" : "Template");
			toolBar.Buttons[9].Text = (mnuToolBarTextNone.Checked ? "" : "Preview");
			toolBar.Buttons[10].Text = (mnuToolBarTextNone.Checked ? "" : "Publish");
			toolBar.Buttons[12].Text = (mnuToolBarTextNone.Checked ? "" : "Stop");
			toolBar.Buttons[13].Text = (mnuToolBarTextNone.Checked ? "" : "Refresh");
			toolBar.TextAlign = (mnuToolBarTextRight.Checked ? ToolBarTextAlign.Right : ToolBarTextAlign.Underneath);
			// With no text, the buttons get a fixed 24 by 24 size; with text shown, a zero size is
			// assigned instead.
			if (mnuToolBarTextNone.Checked) {
				toolBar.ButtonSize = new Size(24, 24);
			} else {
				toolBar.ButtonSize = new Size(0, 0);
			}
			toolBar.Height = 24;
			this.ResumeLayout(true);
		}
	}
}
