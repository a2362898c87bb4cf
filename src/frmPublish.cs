/*
 * Shows a modal dialog for the FTP publish settings and the album's publish name and format, then
 * runs the album publish and reports its outcome. GetData fills the fields from MainForm's
 * settings and album, and SetData writes them back. When Publish is clicked, btnOK_Click validates
 * the fields, saves them, runs the publish on a progress dialog's worker thread and waits for it.
 * It then shows a message based on the result the album leaves behind.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Telvovik
{
	public class frmPublish : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblHost;
		private System.Windows.Forms.TextBox txtHost;
		private System.Windows.Forms.Label lblPath;
		private System.Windows.Forms.TextBox txtPath;
		private System.Windows.Forms.Label lblUsername;
		private System.Windows.Forms.TextBox txtUsername;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Label lblFilename;
		private System.Windows.Forms.TextBox txtFilename;
		private System.Windows.Forms.GroupBox gbxFormat;
		private System.Windows.Forms.RadioButton rdbComplete;
		private System.Windows.Forms.RadioButton rdbFolders;
		private System.Windows.Forms.CheckBox chbSkipUnchanged;
		private System.Windows.Forms.CheckBox chbDeleteOrphan;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// GetData, SetData and btnOK_Click all read or write through this, so it must be assigned
		/// before any of them runs.
		/// </summary>
		public frmMain MainForm;

		private System.ComponentModel.Container components = null;

		public frmPublish()
		{
			InitializeComponent();
			// Closing the window any other way leaves Cancel; only btnOK_Click sets OK.
			this.DialogResult = DialogResult.Cancel;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lblHost = new System.Windows.Forms.Label();
			this.txtHost = new System.Windows.Forms.TextBox();
			this.lblPath = new System.Windows.Forms.Label();
			this.txtPath = new System.Windows.Forms.TextBox();
			this.lblUsername = new System.Windows.Forms.Label();
			this.txtUsername = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.lblFilename = new System.Windows.Forms.Label();
			this.txtFilename = new System.Windows.Forms.TextBox();
			this.gbxFormat = new System.Windows.Forms.GroupBox();
			this.rdbComplete = new System.Windows.Forms.RadioButton();
			this.rdbFolders = new System.Windows.Forms.RadioButton();
			this.chbSkipUnchanged = new System.Windows.Forms.CheckBox();
			this.chbDeleteOrphan = new System.Windows.Forms.CheckBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.gbxFormat.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblHost
			// 
			this.lblHost.Location = new System.Drawing.Point(8, 8);
			this.lblHost.Name = "lblHost";
			this.lblHost.Size = new System.Drawing.Size(88, 21);
			this.lblHost.TabIndex = 0;
			this.lblHost.Text = "FTP host:";
			this.lblHost.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtHost
			// 
			this.txtHost.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtHost.Location = new System.Drawing.Point(100, 8);
			this.txtHost.Name = "txtHost";
			this.txtHost.Size = new System.Drawing.Size(252, 21);
			this.txtHost.TabIndex = 1;
			this.txtHost.Text = "";
			// 
			// lblPath
			// 
			this.lblPath.Location = new System.Drawing.Point(8, 36);
			this.lblPath.Name = "lblPath";
			this.lblPath.Size = new System.Drawing.Size(88, 21);
			this.lblPath.TabIndex = 2;
			this.lblPath.Text = "Remote folder:";
			this.lblPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtPath
			// 
			this.txtPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtPath.Location = new System.Drawing.Point(100, 36);
			this.txtPath.Name = "txtPath";
			this.txtPath.Size = new System.Drawing.Size(252, 21);
			this.txtPath.TabIndex = 3;
			this.txtPath.Text = "";
			// 
			// lblUsername
			// 
			this.lblUsername.Location = new System.Drawing.Point(8, 64);
			this.lblUsername.Name = "lblUsername";
			this.lblUsername.Size = new System.Drawing.Size(88, 21);
			this.lblUsername.TabIndex = 4;
			this.lblUsername.Text = "User name:";
			this.lblUsername.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtUsername
			// 
			this.txtUsername.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtUsername.Location = new System.Drawing.Point(100, 64);
			this.txtUsername.Name = "txtUsername";
			this.txtUsername.Size = new System.Drawing.Size(252, 21);
			this.txtUsername.TabIndex = 5;
			this.txtUsername.Text = "";
			// 
			// lblPassword
			// 
			this.lblPassword.Location = new System.Drawing.Point(8, 92);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(88, 21);
			this.lblPassword.TabIndex = 6;
			this.lblPassword.Text = "Password:";
			this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtPassword
			// 
			this.txtPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtPassword.Location = new System.Drawing.Point(100, 92);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(252, 21);
			this.txtPassword.TabIndex = 7;
			this.txtPassword.Text = "";
			// 
			// lblFilename
			// 
			this.lblFilename.Location = new System.Drawing.Point(8, 120);
			this.lblFilename.Name = "lblFilename";
			this.lblFilename.Size = new System.Drawing.Size(88, 21);
			this.lblFilename.TabIndex = 8;
			this.lblFilename.Text = "Page name:";
			this.lblFilename.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtFilename
			// 
			this.txtFilename.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtFilename.Location = new System.Drawing.Point(100, 120);
			this.txtFilename.Name = "txtFilename";
			this.txtFilename.Size = new System.Drawing.Size(252, 21);
			this.txtFilename.TabIndex = 9;
			this.txtFilename.Text = "";
			// 
			// gbxFormat
			// 
			this.gbxFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbxFormat.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.rdbComplete,
																					this.rdbFolders});
			this.gbxFormat.Location = new System.Drawing.Point(8, 148);
			this.gbxFormat.Name = "gbxFormat";
			this.gbxFormat.Size = new System.Drawing.Size(344, 64);
			this.gbxFormat.TabIndex = 10;
			this.gbxFormat.TabStop = false;
			this.gbxFormat.Text = "Format";
			// 
			// rdbComplete
			// 
			this.rdbComplete.Location = new System.Drawing.Point(8, 16);
			this.rdbComplete.Name = "rdbComplete";
			this.rdbComplete.Size = new System.Drawing.Size(328, 20);
			this.rdbComplete.TabIndex = 0;
			this.rdbComplete.Text = "Web Page, complete";
			// 
			// rdbFolders
			// 
			this.rdbFolders.Location = new System.Drawing.Point(8, 38);
			this.rdbFolders.Name = "rdbFolders";
			this.rdbFolders.Size = new System.Drawing.Size(328, 20);
			this.rdbFolders.TabIndex = 1;
			this.rdbFolders.Text = "Web Page + folders";
			// 
			// chbSkipUnchanged
			// 
			this.chbSkipUnchanged.Location = new System.Drawing.Point(8, 220);
			this.chbSkipUnchanged.Name = "chbSkipUnchanged";
			this.chbSkipUnchanged.Size = new System.Drawing.Size(344, 20);
			this.chbSkipUnchanged.TabIndex = 11;
			this.chbSkipUnchanged.Text = "Skip files unchanged since the last publish";
			// 
			// chbDeleteOrphan
			// 
			this.chbDeleteOrphan.Location = new System.Drawing.Point(8, 240);
			this.chbDeleteOrphan.Name = "chbDeleteOrphan";
			this.chbDeleteOrphan.Size = new System.Drawing.Size(344, 20);
			this.chbDeleteOrphan.TabIndex = 12;
			this.chbDeleteOrphan.Text = "Delete files no longer in the album";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnOK.Location = new System.Drawing.Point(204, 268);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 24);
			this.btnOK.TabIndex = 13;
			this.btnOK.Text = "Publish";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(280, 268);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 24);
			this.btnCancel.TabIndex = 14;
			this.btnCancel.Text = "Cancel";
			// 
			// frmPublish
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(360, 300);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lblHost,
																		  this.txtHost,
																		  this.lblPath,
																		  this.txtPath,
																		  this.lblUsername,
																		  this.txtUsername,
																		  this.lblPassword,
																		  this.txtPassword,
																		  this.lblFilename,
																		  this.txtFilename,
																		  this.gbxFormat,
																		  this.chbSkipUnchanged,
																		  this.chbDeleteOrphan,
																		  this.btnOK,
																		  this.btnCancel});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmPublish";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FTP Publish";
			this.gbxFormat.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		public void GetData()
		{
			txtHost.Text = MainForm.Settings.PublishHost;
			txtPath.Text = MainForm.Settings.PublishPath;
			txtUsername.Text = MainForm.Settings.PublishUsername;
			txtPassword.Text = MainForm.Settings.PublishPassword;
			// Until published otherwise, the album goes up under its own page name and format.
			txtFilename.Text = MainForm.Album.PublishFilename == null ? MainForm.Album.AlbumPageOutputName : MainForm.Album.PublishFilename;
			// Only the exact string "Web Page, complete" checks this box; any other value, null
			// included, selects the folders format.
			rdbComplete.Checked = (MainForm.Album.PublishFormat == null ? MainForm.Album.Format : MainForm.Album.PublishFormat) == "Web Page, complete";
			rdbFolders.Checked = !rdbComplete.Checked;
			chbSkipUnchanged.Checked = MainForm.Settings.PublishSkipUnchanged;
			chbDeleteOrphan.Checked = MainForm.Settings.PublishDeleteOrphan;
		}

		public void SetData()
		{
			// The connection resolves a plain host name.
			string Host = txtHost.Text.Trim();
			if (Host.ToLower().StartsWith("ftp://"))
			{
				Host = Host.Substring(6);
			}
			MainForm.Settings.PublishHost = Host.TrimEnd('/');
			// Remote paths are resolved against the login folder, so the folder has no leading slash.
			MainForm.Settings.PublishPath = txtPath.Text.Trim().TrimStart('/', '\\');
			MainForm.Settings.PublishUsername = txtUsername.Text;
			MainForm.Settings.PublishPassword = txtPassword.Text;
			MainForm.Settings.PublishSkipUnchanged = chbSkipUnchanged.Checked;
			MainForm.Settings.PublishDeleteOrphan = chbDeleteOrphan.Checked;
			MainForm.Album.PublishFilename = txtFilename.Text.Trim();
			MainForm.Album.PublishFormat = rdbComplete.Checked ? "Web Page, complete" : "Web Page + folders";
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Nothing is saved when the host or page name is blank; the path, user name and
			// password may stay empty.
			if (txtHost.Text.Trim() == "" || txtFilename.Text.Trim() == "")
			{
				MessageBox.Show("Please enter the FTP host and the page name.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			SetData();

			// Publish runs on the progress dialog's worker thread and hides the dialog when done.
			MainForm.Album.PublishResult = "";
			MainForm.ProgressDualDialog = new frmProgressDual();
			MainForm.ProgressDualDialog.Text = Application.ProductName;
			MainForm.ProgressDualDialog.Title = "Publishing Album";
			MainForm.ProgressDualDialog.WorkerThread = new Thread(new ThreadStart(MainForm.Album.Publish));
			// This blocks until the progress dialog closes, so the result checks below run after
			// the publish.
			MainForm.ProgressDualDialog.ShowDialog(this);
			MainForm.ProgressDualDialog.Dispose();
			MainForm.ProgressDualDialog = null;

			// "Cancel" means the user stopped it; any result but these two is the problem, ready to show.
			if (MainForm.Album.PublishResult == "Good")
			{
				MessageBox.Show("Album published successfully.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else if (MainForm.Album.PublishResult != "Cancel")
			{
				MessageBox.Show(MainForm.Album.PublishResult, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			// On a modal form this closes the dialog, with OK even after a failed publish, because
			// the settings were already saved.
			this.DialogResult = DialogResult.OK;
		}
	}
}
