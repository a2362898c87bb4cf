/*
 * Saves an album and runs the main window's File, Edit, Sort, Tools and Help menu commands. Save
 * checks the album, settles the output file (reusing the existing page file or asking through a
 * Save As dialog), sets Settings.OverwriteMode, and then runs Album.Save on a worker thread inside
 * a modal progress dialog. OkayToClear, the save path and the publish command all use the same
 * rule that Album.Changed is false once a save has succeeded. ShowOverwriteDialog and
 * ShowCustomDialog build message boxes in code with hand-computed layout, and the first can be
 * called from a worker thread. The remaining handlers enable edit items, change the selection,
 * sort lvwPages and open secondary forms.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Telvovik;

namespace Telvovik
{
	public partial class frmMain : System.Windows.Forms.Form
	{
		#region " Functions "
		/// <summary>
		/// Mode "Save" reuses the current output file when it exists; any other mode, or a missing
		/// file, goes through the Save As dialog. Returns true only when the album is no longer
		/// Changed after the worker finishes, and false on every refusal or cancel.
		/// </summary>
		private bool Save(string Mode)
		{
			// Saving is refused while a LoadThread reference is still set.
			if (LoadThread != null)
			{
				MessageBox.Show(Application.ProductName + " needs to finish loading images before the album can be saved.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			//Check album
			ValidateResult VResult = this.Album.Validate();
			// "Good" passes without a prompt. "Info" and "Warn" differ only in wording and icon,
			// and continue only on Yes. "Fail" always stops. Any other string matches no case, so
			// the save goes on.
			if (VResult.Result != "Good")
			{
				switch (VResult.Result)
				{
					case "Info":
						ShowProblem();
						if (MessageBox.Show("Your album may not function properly because of the following issue: " + VResult.ProblemDescription + ".\n\nDo you want to save anyway?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) != DialogResult.Yes)
						{
							return false;
						}
						break;
					case "Warn":
						ShowProblem();
						if (MessageBox.Show("Your album may not function properly because of the following problem: " + VResult.ProblemDescription + ".\n\nDo you want to save anyway?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
						{
							return false;
						}
						break;
					case "Fail":
						ShowProblem();
						MessageBox.Show("Your album can't be saved until you correct the following problem: " + VResult.ProblemDescription + ".\n\nSolution: " + VResult.ProblemResolution + ".", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
				}
			}
			//Get filename on Save or Save As
			if (Mode == "Save")
			{
				// Any exception here, including a null OutputRootFolder and the deliberate throw
				// when the file is missing, turns the request into Save As with OverwriteMode
				// "Ask". When the page file exists, the quick save keeps Mode and uses "Replace
				// All".
				try
				{
					FileInfo OutputFile = new FileInfo(Path.Combine(this.Album.OutputRootFolder.FullName, this.Album.AlbumPageOutputName));
					if (OutputFile.Exists)
					{
						Mode = "Save";
						Settings.OverwriteMode = "Replace All";
					}
					else
					{
						throw new Exception();
					}
				}
				catch
				{
					Mode = "Save As";
					Settings.OverwriteMode = "Ask";
				}
			}
			if (Mode != "Save")
			{
				// OverwritePrompt is off because the overwrite question is asked below through
				// frmOverwrite, which also lets the user choose an overwrite mode.
				SaveFileDialog dialog = new SaveFileDialog();
				dialog.CreatePrompt = false;
				dialog.OverwritePrompt = false;
				dialog.AddExtension = true;
				dialog.ValidateNames = true;
				dialog.CheckFileExists = false;
				dialog.CheckPathExists = true;
				dialog.DereferenceLinks = true;
				dialog.Title = "Save Album As";
				// DefaultExtension 0 lists .htm first and uses it as the default; any other value
				// prefers .html. FilterIndex is 1-based: 1 is complete, 2 is folders, 3 is all
				// files.
				if (Settings.DefaultExtension == 0)
				{
					dialog.Filter = "Web Page, complete (*.htm;*.html)|*.htm;*.html|Web Page + folders (*.htm;*.html)|*.htm;*.html|All Files (*.*)|*.*";
					dialog.DefaultExt = "htm";
				}
				else
				{
					dialog.Filter = "Web Page, complete (*.html;*.htm)|*.html;*.htm|Web Page + folders (*.html;*.htm)|*.html;*.htm|All Files (*.*)|*.*";
					dialog.DefaultExt = "html";
				}
				// A Format that is neither known string falls back to Settings.DefaultFormat,
				// where 0 picks filter 1 and any other value picks filter 2.
				if (this.Album.Format == "Web Page, complete")
				{
					dialog.FilterIndex = 1;
				}
				else if (this.Album.Format == "Web Page + folders")
				{
					dialog.FilterIndex = 2;
				}
				else if (Settings.DefaultFormat == 0)
				{
					dialog.FilterIndex = 1;
				}
				else
				{
					dialog.FilterIndex = 2;
				}
				// The starting folder is the album's root when it exists, otherwise
				// Settings.OutputPath. Failures to create it are ignored, and any other exception
				// falls back to the application's startup folder.
				try
				{
					if (this.Album.OutputRootFolder == null)
					{
						dialog.InitialDirectory = Settings.OutputPath;
					}
					else if (this.Album.OutputRootFolder.Exists)
					{
						dialog.InitialDirectory = this.Album.OutputRootFolder.FullName;
					}
					else
					{
						dialog.InitialDirectory = Settings.OutputPath;
					}
					try
					{
						Directory.CreateDirectory(dialog.InitialDirectory);
					}
					catch
					{
					}
				}
				catch
				{
					dialog.InitialDirectory = Application.StartupPath;
				}
				try
				{
					// The existing page name is offered only when the root is set, exists and the
					// name is non-empty. Otherwise a name is built from the album title using the
					// filename settings, and an exception leaves the name empty.
					bool Found = false;
					if (this.Album.OutputRootFolder != null)
					{
						if (this.Album.OutputRootFolder.Exists)
						{
							if (this.Album.AlbumPageOutputName.Length > 0)
							{
								Found = true;
							}
						}
					}
					if (Found)
					{
						dialog.FileName = this.Album.AlbumPageOutputName;
					}
					else
					{
						dialog.FileName = Album.getInternetFilename(this.Album.Title, Settings.ResourceFilenameSafe, Settings.ResourceFilenameCase, Settings.ResourceExtensionCase);
					}
				}
				catch
				{
					dialog.FileName = "";
				}
				// Every early return from here on disposes the dialog first.
				if (dialog.ShowDialog() != DialogResult.OK)
				{
					dialog.Dispose();
					return false;
				}
				// The chosen folder is created before the existence check, so a path that can't be
				// created ends the save with a warning.
				try
				{
					FileInfo OutputFile = new FileInfo(dialog.FileName);
					OutputFile.Directory.Create(); //Create folder
				}
				catch (Exception ex)
				{
					MessageBox.Show("Unable to save album to: " + dialog.FileName + ": " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					dialog.Dispose();
					return false;
				}
				FileInfo OutputFileInfo = new FileInfo(dialog.FileName); //File object for checking existence
				// For an existing file, frmOverwrite starts at "Ask", and its chosen mode is
				// copied to Settings only on OK; any other result cancels. A new file resets the
				// mode to "Ask".
				if (OutputFileInfo.Exists)
				{
					frmOverwrite frmOverwriteInstance = new frmOverwrite();
					frmOverwriteInstance.Title = "Confirm Album Overwrite";
					frmOverwriteInstance.Message = "The album '" + OutputFileInfo.FullName + "' already exists. Do you want to overwrite it?";
					frmOverwriteInstance.OverwriteMode = "Ask";
					frmOverwriteInstance.ShowDialog(this);
					if (frmOverwriteInstance.DialogResult == DialogResult.OK)
					{
						Settings.OverwriteMode = frmOverwriteInstance.OverwriteMode;
						frmOverwriteInstance.Dispose();
					}
					else
					{
						frmOverwriteInstance.Dispose();
						dialog.Dispose();
						return false;
					}
				}
				else
				{
					Settings.OverwriteMode = "Ask";
				}
				// The chosen location becomes both the next default output path and the album's
				// root and page name. Filter index 2 means folders; index 1 or 3 means complete.
				Settings.OutputPath = OutputFileInfo.DirectoryName;
				this.Album.OutputRootFolder = OutputFileInfo.Directory;
				this.Album.AlbumPageOutputName = OutputFileInfo.Name;
				this.Album.Format = dialog.FilterIndex == 2 ? "Web Page + folders" : "Web Page, complete";
				dialog.Dispose();
			}
			//Execute save with progress window
			Cursor.Current = Cursors.WaitCursor;
			ProgressDialog = new frmProgress();
			ProgressDialog.Text = Application.ProductName;
			ProgressDialog.Title = "Saving Album";
			// ShowDialog blocks until the progress dialog closes, so the code after it runs once
			// the worker's dialog has finished, and only then is ProgressDialog cleared.
			ProgressDialog.WorkerThread = new Thread(new ThreadStart(this.Album.Save));
			ProgressDialog.ShowDialog(this);
			ProgressDialog = null;
			UpdateStatus(false);
			Cursor.Current = Cursors.Default;
			//Show after save action
			if (!this.Album.Changed && Settings.AfterSaveDialog)
			{
				// Shown only when the save cleared Changed and the setting is on. OK opens the
				// saved page, Abort starts publishing, and any other result does nothing. The
				// suppress box is read whatever the result.
				frmAfterSave frmAfterSaveInstance = new frmAfterSave();
				switch (frmAfterSaveInstance.ShowDialog(this))
				{
					case DialogResult.OK:
						FileInfo fileToOpen = null;
						try
						{
							fileToOpen = new FileInfo(Path.Combine(this.Album.OutputRootFolder.FullName, this.Album.AlbumPageOutputName));
						}
						catch
						{
						}
						// fileToOpen stays null when building the path threw, for example with no
						// root folder; both failures get the same message.
						if (fileToOpen == null)
						{
							MessageBox.Show("Unable to locate album.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
						else if (!fileToOpen.Exists)
						{
							MessageBox.Show("Unable to locate album.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
						else
						{
							try
							{
								OpenWithDesktop(fileToOpen.FullName);
							}
							catch (Exception ex)
							{
								MessageBox.Show("Unable to open album: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						}
						break;
					case DialogResult.Abort:
						// mnuPublish_Click reads neither argument, so placeholder values are
						// enough.
						mnuPublish_Click(new Object(), new EventArgs());
						break;
				}
				Settings.AfterSaveDialog = !frmAfterSaveInstance.chbSuppress.Checked;
				frmAfterSaveInstance.Dispose();
			}
			//Return
			return !this.Album.Changed;
		}
		/// <summary>
		/// Returns true when nothing is unsaved, when the user answers No, or when they answer Yes
		/// and the save succeeds. Returns false on Cancel or on a failed or cancelled save. Yes
		/// becomes Save As when no page file exists yet.
		/// </summary>
		private bool OkayToClear()
		{
			if (this.Album.Changed)
			{
				DialogResult Response = MessageBox.Show("Do you want to save the changes you made to this album?", Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
				if (Response == DialogResult.Cancel)
				{
					return false;
				}
				else if (Response == DialogResult.Yes)
				{
					return Save("Save");
				}
				else
				{
					return true;
				}
			}
			else
			{
				return true;
			}
		}
		/// <summary>
		/// Returns one of "Replace", "Replace All", "Keep", "Keep All" or "Cancel". Closing the
		/// window, or any unmapped result, yields "Cancel". The Keep buttons appear only when
		/// ShowKeepButtons is true.
		/// </summary>
		public string ShowOverwriteDialog(System.Windows.Forms.Form OwnerForm, string Text, string Caption, bool ShowKeepButtons)
		{
			// The save worker asks from its own thread; the question is shown by the window's thread.
			if (InvokeRequired)
			{
				// Invoke blocks the calling worker until the window thread has shown the dialog
				// and returned its string.
				return (string)Invoke(new Func<System.Windows.Forms.Form, string, string, bool, string>(ShowOverwriteDialog), OwnerForm, Text, Caption, ShowKeepButtons);
			}
			System.Windows.Forms.Form f = new System.Windows.Forms.Form();
			f.ShowInTaskbar = false;
			f.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			f.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			f.MaximizeBox = false;
			f.MinimizeBox = false;
			f.Font = new System.Drawing.Font("Tahoma", 8.25f);
			f.Text = Caption;
			System.Windows.Forms.PictureBox Icon = new System.Windows.Forms.PictureBox();
			Icon.Width = 32;
			Icon.Height = 32;
			// Image 2 is the same image ShowCustomDialog uses for "Question".
			Icon.Image = this.imlStatesLarge.Images[2];
			f.Controls.Add(Icon);
			int MaxWidth = 544;
			System.Windows.Forms.Label Label1 = new System.Windows.Forms.Label();
			Label1.AutoSize = true;
			Label1.Text = Text;
			if (Label1.Width > MaxWidth)
			{
				int newHeight = Label1.Height * (Label1.Width / MaxWidth + 1);
				Label1.AutoSize = false;
				Label1.Width = MaxWidth;
				Label1.Height = newHeight;
			}
			f.Controls.Add(Label1);
			// There are five slots with the Keep buttons and three without; the last slot is
			// always Cancel, so the fill below never leaves a gap.
			System.Windows.Forms.Button[] Buttons;
			if (ShowKeepButtons)
			{
				Buttons = new System.Windows.Forms.Button[5];
			}
			else
			{
				Buttons = new System.Windows.Forms.Button[3];
			}
			Buttons[0] = new System.Windows.Forms.Button();
			Buttons[0].Text = "Replace";
			Buttons[0].DialogResult = System.Windows.Forms.DialogResult.OK;
			Buttons[1] = new System.Windows.Forms.Button();
			Buttons[1].Text = "Replace All";
			Buttons[1].DialogResult = System.Windows.Forms.DialogResult.Yes;
			if (ShowKeepButtons)
			{
				Buttons[2] = new System.Windows.Forms.Button();
				Buttons[2].Text = "Keep";
				Buttons[2].DialogResult = System.Windows.Forms.DialogResult.Retry;
				Buttons[3] = new System.Windows.Forms.Button();
				Buttons[3].Text = "Keep All";
				Buttons[3].DialogResult = System.Windows.Forms.DialogResult.Ignore;
			}
			Buttons[Buttons.Length - 1] = new System.Windows.Forms.Button();
			Buttons[Buttons.Length - 1].Text = "Cancel";
			Buttons[Buttons.Length - 1].DialogResult = System.Windows.Forms.DialogResult.Cancel;
			// Enter picks Replace and Escape picks Cancel.
			f.AcceptButton = Buttons[0];
			f.CancelButton = Buttons[Buttons.Length - 1];
			int Pad1 = 12;
			int Pad2 = 6;
			int ButtonWidth = 72;
			int ButtonHeight = 24;
			int ButtonPad = 6;
			// Width is the wider of the icon-and-label row and the button row, plus 12 on each
			// side. Five buttons need 5*72+4*6=384; a 300-wide label needs 32+12+6+300=350; so the
			// width is 384+24=408.
			f.ClientSize = new System.Drawing.Size(Math.Max(Icon.Width + Pad1 + Pad2 + Label1.Width, Buttons.Length * ButtonWidth + (Buttons.Length - 1) * ButtonPad) + Pad1 * 2, Label1.Height + ButtonHeight + Pad1 * 3 + Pad2 * 2);
			Icon.Left = Pad1;
			Icon.Top = Pad1;
			Label1.Left = Pad1 + Icon.Width + Pad1 + Pad2;
			Label1.Top = Pad1 + Pad2;
			for (int i = 0; i < Buttons.Length; i++)
			{
				// Buttons are centred as a block. At width 408 with five buttons, (408-384)/2=12,
				// so button i sits at 12+78*i.
				Buttons[i].Left = (f.ClientSize.Width - ButtonWidth * Buttons.Length - ButtonPad * (Buttons.Length - 1)) / 2 + i * (ButtonWidth + ButtonPad);
				Buttons[i].Top = Pad1 * 2 + Label1.Height + Pad2 * 2;
				Buttons[i].Width = ButtonWidth;
				Buttons[i].Height = ButtonHeight;
				f.Controls.Add(Buttons[i]);
			}
			f.ShowDialog(OwnerForm);
			System.Windows.Forms.DialogResult Result = f.DialogResult;
			// Disposing the form disposes its controls, but not the font it was given.
			System.Drawing.Font FormFont = f.Font;
			f.Dispose();
			FormFont.Dispose();
			switch (Result)
			{
				case System.Windows.Forms.DialogResult.OK: return "Replace";
				case System.Windows.Forms.DialogResult.Yes: return "Replace All";
				case System.Windows.Forms.DialogResult.Retry: return "Keep";
				case System.Windows.Forms.DialogResult.Ignore: return "Keep All";
				default: return "Cancel";
			}
		}
		/// <summary>
		/// Returns the DialogResult of the clicked button. CheckBoxText must not be null: when it
		/// is non-empty a checkbox is shown, and its final state is written back to
		/// CheckBoxChecked; when it is empty CheckBoxChecked is untouched. An unknown Image string
		/// shows no icon, but the label still leaves the icon's space.
		/// </summary>
		public System.Windows.Forms.DialogResult ShowCustomDialog(System.Windows.Forms.Form OwnerForm, string Message, string Caption, string CheckBoxText, ref bool CheckBoxChecked, System.Windows.Forms.MessageBoxButtons Buttons, string Image)
		{
			System.Windows.Forms.Form f = new System.Windows.Forms.Form();
			f.ShowInTaskbar = false;
			f.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			f.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			f.MaximizeBox = false;
			f.MinimizeBox = false;
			// With no control box, the window can only close through its buttons or the
			// Accept/Cancel keys.
			f.ControlBox = false;
			f.Font = new System.Drawing.Font("Tahoma", 8.25f);
			f.Text = Caption;
			System.Windows.Forms.PictureBox Icon = new System.Windows.Forms.PictureBox();
			Icon.Width = 32;
			Icon.Height = 32;
			switch (Image)
			{
				case "Information": Icon.Image = this.imlStatesLarge.Images[1]; break;
				case "Question": Icon.Image = this.imlStatesLarge.Images[2]; break;
				case "Exclamation": Icon.Image = this.imlStatesLarge.Images[3]; break;
				case "Stop": Icon.Image = this.imlStatesLarge.Images[4]; break;
				case "Bulb": Icon.Image = this.imlStatesLarge.Images[6]; break;
                default: Icon.Image = null; break;
			}
			if (Icon.Image != null)
			{
				f.Controls.Add(Icon);
			}
			int MaxWidth = 544;
			int Pad = 4;
			System.Windows.Forms.Label Label1 = new System.Windows.Forms.Label();
			Label1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			Label1.AutoSize = true;
			Label1.Text = Message;
			// Pad keeps the text from touching the label edge. Short text is widened by the same 4
			// px below. The preferred size is known before the label is shown; its Width is not.
			if (Label1.PreferredWidth + Pad > MaxWidth)
			{
				// Wrapped text keeps a 544 width and gets one line per 544 pixels, rounded up past
				// the last. A preferred width of 1200 at height 13 gives 1200/544+1=3 lines, so
				// the height is 39.
				int newHeight = Label1.PreferredHeight * (Label1.PreferredWidth / MaxWidth + 1);
				Label1.AutoSize = false;
				Label1.Width = MaxWidth;
				Label1.Height = newHeight;
			}
			else
			{
				int newWidth = Label1.PreferredWidth + Pad;
				int newHeight = Label1.PreferredHeight;
				Label1.AutoSize = false;
				Label1.Width = newWidth;
				Label1.Height = newHeight;
			}
			f.Controls.Add(Label1);
			System.Windows.Forms.Button[] DialogButtons;
			// OKCancel maps Enter to OK and Escape to Cancel. YesNo has neither key, so a button
			// must be clicked. YesNoCancel maps only Escape. Any other value, including OK, shows
			// one OK button for both keys.
			switch (Buttons)
			{
				case System.Windows.Forms.MessageBoxButtons.OKCancel:
					DialogButtons = new System.Windows.Forms.Button[2];
					DialogButtons[0] = new System.Windows.Forms.Button();
					DialogButtons[0].Text = "OK";
					DialogButtons[0].DialogResult = System.Windows.Forms.DialogResult.OK;
					f.AcceptButton = DialogButtons[0];
					DialogButtons[1] = new System.Windows.Forms.Button();
					DialogButtons[1].Text = "Cancel";
					DialogButtons[1].DialogResult = System.Windows.Forms.DialogResult.Cancel;
					f.CancelButton = DialogButtons[1];
					break;
				case System.Windows.Forms.MessageBoxButtons.YesNo:
					DialogButtons = new System.Windows.Forms.Button[2];
					DialogButtons[0] = new System.Windows.Forms.Button();
					DialogButtons[0].Text = "Yes";
					DialogButtons[0].DialogResult = System.Windows.Forms.DialogResult.Yes;
					DialogButtons[1] = new System.Windows.Forms.Button();
					DialogButtons[1].Text = "No";
					DialogButtons[1].DialogResult = System.Windows.Forms.DialogResult.No;
					break;
				case System.Windows.Forms.MessageBoxButtons.YesNoCancel:
					DialogButtons = new System.Windows.Forms.Button[3];
					DialogButtons[0] = new System.Windows.Forms.Button();
					DialogButtons[0].Text = "Yes";
					DialogButtons[0].DialogResult = System.Windows.Forms.DialogResult.Yes;
					DialogButtons[1] = new System.Windows.Forms.Button();
					DialogButtons[1].Text = "No";
					DialogButtons[1].DialogResult = System.Windows.Forms.DialogResult.No;
					DialogButtons[2] = new System.Windows.Forms.Button();
					DialogButtons[2].Text = "Cancel";
					DialogButtons[2].DialogResult = System.Windows.Forms.DialogResult.Cancel;
					f.CancelButton = DialogButtons[2];
					break;
				default:
					DialogButtons = new System.Windows.Forms.Button[1];
					DialogButtons[0] = new System.Windows.Forms.Button();
					DialogButtons[0].Text = "OK";
					DialogButtons[0].DialogResult = System.Windows.Forms.DialogResult.OK;
					f.AcceptButton = DialogButtons[0];
					f.CancelButton = DialogButtons[0];
					break;
			}
			System.Windows.Forms.CheckBox CheckBox = null;
			if (CheckBoxText.Length > 0)
			{
				CheckBox = new System.Windows.Forms.CheckBox();
				CheckBox.Text = CheckBoxText;
				CheckBox.Checked = CheckBoxChecked;
				CheckBox.Visible = CheckBoxText.Length > 0;
				f.Controls.Add(CheckBox);
			}
			int Pad1 = 12;
			int Pad2 = 6;
			int ButtonWidth = 72;
			int ButtonHeight = 24;
			int ButtonPad = 6;
			// The checkbox adds height only when it exists, matching the null check used below.
			int CheckBoxHeight = (CheckBoxText.Length > 0 ? CheckBox.Height : 0);
			f.ClientSize = new System.Drawing.Size(Math.Max(Icon.Width + Pad1 + Pad2 + Label1.Width, DialogButtons.Length * ButtonWidth + (DialogButtons.Length - 1) * ButtonPad) + Pad1 * 2, Pad1 * 2 + Pad2 * 2 + Label1.Height + ButtonHeight + CheckBoxHeight);
			Icon.Left = Pad1;
			Icon.Top = Pad1;
			Label1.Left = Pad1 + Icon.Width + Pad1 + Pad2;
			Label1.Top = Pad1 + Pad2;
			for (int i = 0; i < DialogButtons.Length; i++)
			{
				DialogButtons[i].Left = (f.ClientSize.Width - ButtonWidth * DialogButtons.Length - ButtonPad * (DialogButtons.Length - 1)) / 2 + i * (ButtonWidth + ButtonPad);
				// One Pad2 less than the overwrite dialog. The form is label+60 plus the checkbox
				// tall, and the buttons end at label+54, leaving a 6-pixel gap above the checkbox
				// row.
				DialogButtons[i].Top = Pad1 * 2 + Label1.Height + Pad2;
				DialogButtons[i].Width = ButtonWidth;
				DialogButtons[i].Height = ButtonHeight;
				DialogButtons[i].TabIndex = i;
				f.Controls.Add(DialogButtons[i]);
			}
			if (CheckBox != null)
			{
				// The checkbox sits flush with the bottom edge, spans the full width and comes
				// after the buttons in tab order.
				CheckBox.Left = 6;
				CheckBox.Top = f.ClientSize.Height - CheckBox.Height;
				CheckBox.Width = f.ClientSize.Width;
				CheckBox.SendToBack();
				CheckBox.TabIndex = DialogButtons.Length;
			}
			f.ShowDialog(OwnerForm);
			// The state is read after the dialog closes but before Dispose releases the control.
			if (CheckBox != null)
			{
				CheckBoxChecked = CheckBox.Checked;
			}
			System.Windows.Forms.DialogResult Result = f.DialogResult;
			System.Drawing.Font FormFont = f.Font;
			f.Dispose();
			FormFont.Dispose();
			return Result;
		}
		#endregion
		#region " Menu Handlers - File Menu "
		private void mnuExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion
		#region " Menu Handlers - File Menu - Publish "
        /// <summary>
        /// Runs from the menu and from Save's after-save dialog.
        /// </summary>
        private void mnuPublish_Click(object sender, System.EventArgs e)
        {
			//Ensure saved
			bool Saved = false;
			try
			{
				FileInfo OutputFile = new FileInfo(Path.Combine(this.Album.OutputRootFolder.FullName, this.Album.AlbumPageOutputName));
				if (OutputFile.Exists)
				{
					Saved = true;
				}
			}
			catch
			{
			}
			// Saved is true only when the saved page file exists. Publishing needs that file
			// and no unsaved changes.
			if (!Saved || this.Album.Changed)
			{
				MessageBox.Show("Please save your album before publishing.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
            // The publish form receives this window and loads its data through GetData before it
            // is shown, and is disposed afterwards.
            frmPublish publishDialogForm = new frmPublish();
			publishDialogForm.MainForm = this;
			publishDialogForm.GetData();
			publishDialogForm.ShowDialog(this);
			publishDialogForm.Dispose();
        }
		/// <summary>
		/// Unlike publishing, there is no check that the album is saved first.
		/// </summary>
		private void mnuUnpublish_Click(object sender, System.EventArgs e)
        {
            frmUnpublish unpublishDialogForm = new frmUnpublish();
			unpublishDialogForm.MainForm = this;
			unpublishDialogForm.GetData();
			unpublishDialogForm.ShowDialog(this);
			unpublishDialogForm.Dispose();
        }
		#endregion
		#region " Menu Handlers - Edit Menu "
        private void mnuEdit_Popup(object sender, System.EventArgs e)
        {
			UpdateMenuEdit();
        }
		/// <summary>
		/// Select All and Invert need a current list with items. Sort needs lvwPages with items,
		/// and both rotate items need a selection in lvwPages. With no current list, Sort and
		/// rotate keep their previous state. Watermark depends only on both lists having items,
		/// whichever list is current.
		/// </summary>
		private void UpdateMenuEdit()
		{
			ListView lvw = getCurrentListView();
			if (lvw == null)
			{
				this.mnuSelectAll.Enabled = false;
				this.mnuInvertSelection.Enabled = false;
			}
			else
			{
				if (lvw.Items.Count == 0)
				{
					this.mnuSelectAll.Enabled = false;
					this.mnuInvertSelection.Enabled = false;
				}
				else
				{
					this.mnuSelectAll.Enabled = true;
					this.mnuInvertSelection.Enabled = true;
				}
				if (lvw.Name == "lvwPages")
				{
					if (lvw.Items.Count > 0)
					{
						this.mnuSort.Enabled = true;
					}
					else
					{
						this.mnuSort.Enabled = false;
					}
					if (lvw.SelectedItems.Count > 0)
					{
						this.mnuRotate.Enabled = true;
						this.mnuListRotate.Enabled = true;
					}
					else
					{
						this.mnuRotate.Enabled = false;
						this.mnuListRotate.Enabled = false;
					}
				}
				else
				{
					this.mnuSort.Enabled = false;
					this.mnuRotate.Enabled = false;
					this.mnuListRotate.Enabled = false;
				}
			}
			if (this.lvwPages.Items.Count > 0 && this.lvwVariants.Items.Count > 0)
			{
				this.mnuWatermark.Enabled = true;
			}
			else
			{
				this.mnuWatermark.Enabled = false;
			}
		}
		private void mnuSelectAll_Click(object sender, System.EventArgs e)
		{
			ListView lvw = getCurrentListView();
			if (lvw != null)
			{
				if (lvw.Items.Count > 0)
				{
					Cursor.Current = Cursors.WaitCursor;
					lvw.Focus();
					// Selection is set item by item; an empty list is skipped by the check above.
					for (int i = 0; i < lvw.Items.Count; i++)
					{
						lvw.Items[i].Selected = true;
					}
					Cursor.Current = Cursors.Default;
				}
			}
		}
		private void mnuInvertSelection_Click(object sender, System.EventArgs e)
		{
			ListView lvw = getCurrentListView();
			if (lvw != null)
			{
				if (lvw.Items.Count > 0)
				{
					Cursor.Current = Cursors.WaitCursor;
					lvw.Focus();
					for (int i = 0; i < lvw.Items.Count; i++)
					{
						// Each item's selection is flipped, so selected and unselected items swap.
						lvw.Items[i].Selected = !lvw.Items[i].Selected;
					}
					Cursor.Current = Cursors.Default;
				}
			}
		}
		#endregion
		#region " Menu Handlers - Sort Menu "
		private void mnuSortCaption_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			// Column 0 ascending; the filename command below uses column 1.
			sortPages(0, SortOrder.Ascending);
			this.UpdatePreview();
			this.UpdateStatus(true);
			Cursor.Current = Cursors.Default;
		}
		private void mnuSortFilename_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			sortPages(1, SortOrder.Ascending);
			this.UpdatePreview();
			this.UpdateStatus(true);
			Cursor.Current = Cursors.Default;
		}
		/// <summary>
		/// Setting Sorting to the order makes the list sort with the sorter. Both are then reset to
		/// None, which leaves the items in their new order without re-sorting later additions.
		/// Returns false if any step throws.
		/// </summary>
		private bool sortPages(int ColumnIndex, SortOrder Order)
		{
			try
			{
				this.lvwPagesSorter.SortColumn = ColumnIndex;
				this.lvwPagesSorter.Order = Order;
				// Outside the icon views, Sorting None also drops the sorter, so it is attached
				// again before each sort.
				this.lvwPages.ListViewItemSorter = this.lvwPagesSorter;
				this.lvwPages.Sorting = Order;
				this.lvwPagesSorter.Order = SortOrder.None;
				this.lvwPages.Sorting = System.Windows.Forms.SortOrder.None;
				return true;
			}
			catch
			{
				return false;
			}
		}
		#endregion
		#region " Menu Handlers - Tools Menu "
		private void mnuToolsOptions_Click(object sender, System.EventArgs e)
		{
			frmOptions frmOptionsInstance = new frmOptions();
			frmOptionsInstance.ParentWindow = this;
			// The options form is handed the live Settings object, and the status is refreshed
			// once it closes.
			frmOptionsInstance.GetData(this.Settings);
			frmOptionsInstance.ShowDialog(this);
			this.UpdateStatus(false);
		}
		#endregion
		#region " Menu Handlers - Help Menu "
		private void mnuHelpAbout_Click(object sender, System.EventArgs e)
		{
			frmAbout frmAboutInstance = new frmAbout();
			frmAboutInstance.ShowDialog(this);

		}
		private void mnuCheckUpdates_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			// checkUpdates is called with false from this menu command.
			checkUpdates(false);
			Cursor.Current = Cursors.Default;
		}
		#endregion
    }
}
