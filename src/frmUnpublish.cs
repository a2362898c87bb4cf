/*
 * Lets the user pick an album from the publish log and remove it from its server. GetData fills
 * the list from the log XML and keeps each entry's element on its item. Selecting an item fills in
 * that entry's stored password. The Unpublish button borrows the main window's publish settings
 * and album fields to carry the entry to the album's Unpublish, which runs on a progress dialog's
 * worker thread; afterwards it puts the user's values back and reports the outcome. MainForm must
 * be set before GetData or any click.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace Telvovik
{
	public class frmUnpublish : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblAlbums;
		private System.Windows.Forms.ListView lvwAlbums;
		private System.Windows.Forms.ColumnHeader colTitle;
		private System.Windows.Forms.ColumnHeader colTarget;
		private System.Windows.Forms.ColumnHeader colDate;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public frmMain MainForm;

		private System.ComponentModel.Container components = null;

		public frmUnpublish()
		{
			InitializeComponent();
			// Closing by the title bar or Escape reports Cancel. The Unpublish button sets no
			// DialogResult, so the dialog stays open after each run.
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
			this.lblAlbums = new System.Windows.Forms.Label();
			this.lvwAlbums = new System.Windows.Forms.ListView();
			this.colTitle = new System.Windows.Forms.ColumnHeader();
			this.colTarget = new System.Windows.Forms.ColumnHeader();
			this.colDate = new System.Windows.Forms.ColumnHeader();
			this.lblPassword = new System.Windows.Forms.Label();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblAlbums
			// 
			this.lblAlbums.Location = new System.Drawing.Point(8, 8);
			this.lblAlbums.Name = "lblAlbums";
			this.lblAlbums.Size = new System.Drawing.Size(300, 16);
			this.lblAlbums.TabIndex = 0;
			this.lblAlbums.Text = "Published albums:";
			// 
			// lvwAlbums
			// 
			this.lvwAlbums.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvwAlbums.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.colTitle,
																						this.colTarget,
																						this.colDate});
			this.lvwAlbums.FullRowSelect = true;
			this.lvwAlbums.HideSelection = false;
			this.lvwAlbums.Location = new System.Drawing.Point(8, 28);
			this.lvwAlbums.MultiSelect = false;
			this.lvwAlbums.Name = "lvwAlbums";
			this.lvwAlbums.Size = new System.Drawing.Size(464, 176);
			this.lvwAlbums.TabIndex = 1;
			this.lvwAlbums.View = System.Windows.Forms.View.Details;
			this.lvwAlbums.SelectedIndexChanged += new System.EventHandler(this.lvwAlbums_SelectedIndexChanged);
			// 
			// colTitle
			// 
			this.colTitle.Text = "Title";
			this.colTitle.Width = 140;
			// 
			// colTarget
			// 
			this.colTarget.Text = "Target";
			this.colTarget.Width = 190;
			// 
			// colDate
			// 
			this.colDate.Text = "Published";
			this.colDate.Width = 120;
			// 
			// lblPassword
			// 
			this.lblPassword.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.lblPassword.Location = new System.Drawing.Point(8, 212);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(64, 21);
			this.lblPassword.TabIndex = 2;
			this.lblPassword.Text = "Password:";
			this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtPassword
			// 
			this.txtPassword.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.txtPassword.Location = new System.Drawing.Point(76, 212);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(160, 21);
			this.txtPassword.TabIndex = 3;
			this.txtPassword.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnOK.Enabled = false;
			this.btnOK.Location = new System.Drawing.Point(324, 240);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 24);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "Unpublish";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(400, 240);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 24);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Close";
			// 
			// frmUnpublish
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(480, 272);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lblAlbums,
																		  this.lvwAlbums,
																		  this.lblPassword,
																		  this.txtPassword,
																		  this.btnOK,
																		  this.btnCancel});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.MinimumSize = new System.Drawing.Size(360, 240);
			this.Name = "frmUnpublish";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FTP Unpublish";
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Lists the albums of the publish log.
		/// </summary>
		public void GetData()
		{
			XmlDocument oXML = new XmlDocument();
			Uri Target;
			ListViewItem Item;

			lvwAlbums.Items.Clear();
			btnOK.Enabled = false;
			txtPassword.Text = "";
			try
			{
				// A missing or malformed log ends up here, leaving the list empty and the button
				// disabled.
				oXML.Load(MainForm.Settings.PublishLogPath);
			}
			catch
			{
				// No log yet: nothing has been published.
				return;
			}
			foreach (XmlElement oLogPUB in oXML.SelectNodes("/publishlog/publish"))
			{
				// The logged address carries port 80, which is not the port used, so only the host and path are shown.
				Target = new Uri(oLogPUB.GetAttribute("targetpath"));
				Item = new ListViewItem(new string[] { oLogPUB.GetAttribute("title"), Target.Host + Target.AbsolutePath, oLogPUB.GetAttribute("datetime") });
				// The element is kept on the item, so the selection and Unpublish handlers can
				// read its attributes without searching the log again.
				Item.Tag = oLogPUB;
				lvwAlbums.Items.Add(Item);
			}
		}

		private void lvwAlbums_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// MultiSelect is off, so at most one item is selected and index 0 is that item.
			btnOK.Enabled = lvwAlbums.SelectedItems.Count > 0;
			if (btnOK.Enabled)
			{
				// Publish logs the password encrypted and hex-encoded; it may not decrypt, so it stays editable.
				XmlElement oLogPUB = (XmlElement)lvwAlbums.SelectedItems[0].Tag;
				txtPassword.Text = MainForm.Settings.Decrypt(MainForm.Settings.ConvertHexToUnicode(oLogPUB.GetAttribute("password")));
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			XmlElement oLogPUB = (XmlElement)lvwAlbums.SelectedItems[0].Tag;
			// The user's own values are saved here and restored after the run, because the lines
			// below overwrite them. PublishResult is not saved because it comes back holding the
			// outcome.
			string Host = MainForm.Settings.PublishHost;
			string Username = MainForm.Settings.PublishUsername;
			string Password = MainForm.Settings.PublishPassword;
			string Filename = MainForm.Album.PublishFilename;
			string Format = MainForm.Album.PublishFormat;

			// Unpublish finds the log entry by these three keys and logs in with the publish settings.
			MainForm.Album.PublishFilename = oLogPUB.GetAttribute("datetime");
			MainForm.Album.PublishFormat = oLogPUB.GetAttribute("sourcepath");
			MainForm.Album.PublishResult = oLogPUB.GetAttribute("targetpath");
			MainForm.Settings.PublishHost = new Uri(oLogPUB.GetAttribute("targetpath")).Host;
			MainForm.Settings.PublishUsername = oLogPUB.GetAttribute("username");
			// The text box value is used, so a password the user corrected is the one sent.
			MainForm.Settings.PublishPassword = txtPassword.Text;

			// Unpublish runs on the progress dialog's worker thread and hides the dialog when done.
			MainForm.ProgressDualDialog = new frmProgressDual();
			MainForm.ProgressDualDialog.Text = Application.ProductName;
			MainForm.ProgressDualDialog.Title = "Unpublishing Album";
			MainForm.ProgressDualDialog.WorkerThread = new Thread(new ThreadStart(MainForm.Album.Unpublish));
			// ShowDialog blocks until the progress dialog closes, so the restores below run only
			// after Unpublish has ended.
			MainForm.ProgressDualDialog.ShowDialog(this);
			MainForm.ProgressDualDialog.Dispose();
			MainForm.ProgressDualDialog = null;

			// The user's own publish settings come back.
			MainForm.Settings.PublishHost = Host;
			MainForm.Settings.PublishUsername = Username;
			MainForm.Settings.PublishPassword = Password;
			MainForm.Album.PublishFilename = Filename;
			MainForm.Album.PublishFormat = Format;

			// "Good" is success and "Cancel" is passed over silently; any other text is shown as a
			// warning.
			if (MainForm.Album.PublishResult == "Good")
			{
				MessageBox.Show("Album unpublished successfully.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				// The entry has left the log.
				GetData();
			}
			else if (MainForm.Album.PublishResult != "Cancel")
			{
				MessageBox.Show(MainForm.Album.PublishResult, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
	}
}
