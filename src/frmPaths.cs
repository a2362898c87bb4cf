/*
 * Edits the five support-folder paths of MainForm's album. MainForm must be set first. GetData
 * copies the album's paths into the boxes, and OK runs SetData, which normalises each box through
 * getAlbumPath before storing it. OK then refreshes the main form's status and preview, while
 * Cancel writes nothing back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telvovik
{
	public class frmPaths : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblPaths;
		private System.Windows.Forms.Label lblScriptPath;
		private System.Windows.Forms.TextBox txtScriptPath;
		private System.Windows.Forms.Label lblImagePath;
		private System.Windows.Forms.TextBox txtImagePath;
		private System.Windows.Forms.Label lblMediaPath;
		private System.Windows.Forms.TextBox txtMediaPath;
		private System.Windows.Forms.Label lblThemePath;
		private System.Windows.Forms.TextBox txtThemePath;
		private System.Windows.Forms.Label lblEnginePath;
		private System.Windows.Forms.TextBox txtEnginePath;

		/// <summary>
		/// Read by GetData, SetData, getAlbumPath and the OK handler without a null check.
		/// </summary>
		public frmMain MainForm;
		private System.ComponentModel.Container components = null;

		public frmPaths()
		{
			InitializeComponent();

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
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblPaths = new System.Windows.Forms.Label();
			this.lblScriptPath = new System.Windows.Forms.Label();
			this.txtScriptPath = new System.Windows.Forms.TextBox();
			this.lblImagePath = new System.Windows.Forms.Label();
			this.txtImagePath = new System.Windows.Forms.TextBox();
			this.lblMediaPath = new System.Windows.Forms.Label();
			this.txtMediaPath = new System.Windows.Forms.TextBox();
			this.lblThemePath = new System.Windows.Forms.Label();
			this.txtThemePath = new System.Windows.Forms.TextBox();
			this.lblEnginePath = new System.Windows.Forms.Label();
			this.txtEnginePath = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(228, 172);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 24);
			this.btnOK.TabIndex = 5;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(304, 172);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 24);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			// 
			// lblPaths
			// 
			this.lblPaths.Location = new System.Drawing.Point(8, 8);
			this.lblPaths.Name = "lblPaths";
			this.lblPaths.Size = new System.Drawing.Size(368, 16);
			this.lblPaths.TabIndex = 7;
			this.lblPaths.Text = "Folders of the saved album, relative to its page:";
			// 
			// lblScriptPath
			// 
			this.lblScriptPath.Location = new System.Drawing.Point(8, 35);
			this.lblScriptPath.Name = "lblScriptPath";
			this.lblScriptPath.Size = new System.Drawing.Size(80, 16);
			this.lblScriptPath.TabIndex = 8;
			this.lblScriptPath.Text = "Album script:";
			// 
			// txtScriptPath
			// 
			this.txtScriptPath.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.txtScriptPath.Location = new System.Drawing.Point(92, 32);
			this.txtScriptPath.Name = "txtScriptPath";
			this.txtScriptPath.Size = new System.Drawing.Size(284, 21);
			this.txtScriptPath.TabIndex = 0;
			this.txtScriptPath.Text = "";
			// 
			// lblImagePath
			// 
			this.lblImagePath.Location = new System.Drawing.Point(8, 63);
			this.lblImagePath.Name = "lblImagePath";
			this.lblImagePath.Size = new System.Drawing.Size(80, 16);
			this.lblImagePath.TabIndex = 9;
			this.lblImagePath.Text = "Photos:";
			// 
			// txtImagePath
			// 
			this.txtImagePath.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.txtImagePath.Location = new System.Drawing.Point(92, 60);
			this.txtImagePath.Name = "txtImagePath";
			this.txtImagePath.Size = new System.Drawing.Size(284, 21);
			this.txtImagePath.TabIndex = 1;
			this.txtImagePath.Text = "";
			// 
			// lblMediaPath
			// 
			this.lblMediaPath.Location = new System.Drawing.Point(8, 91);
			this.lblMediaPath.Name = "lblMediaPath";
			this.lblMediaPath.Size = new System.Drawing.Size(80, 16);
			this.lblMediaPath.TabIndex = 10;
			this.lblMediaPath.Text = "Audio/video:";
			// 
			// txtMediaPath
			// 
			this.txtMediaPath.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.txtMediaPath.Location = new System.Drawing.Point(92, 88);
			this.txtMediaPath.Name = "txtMediaPath";
			this.txtMediaPath.Size = new System.Drawing.Size(284, 21);
			this.txtMediaPath.TabIndex = 2;
			this.txtMediaPath.Text = "";
			// 
			// lblThemePath
			// 
			this.lblThemePath.Location = new System.Drawing.Point(8, 119);
			this.lblThemePath.Name = "lblThemePath";
			this.lblThemePath.Size = new System.Drawing.Size(80, 16);
			this.lblThemePath.TabIndex = 11;
			this.lblThemePath.Text = "Themes:";
			// 
			// txtThemePath
			// 
			this.txtThemePath.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.txtThemePath.Location = new System.Drawing.Point(92, 116);
			this.txtThemePath.Name = "txtThemePath";
			this.txtThemePath.Size = new System.Drawing.Size(284, 21);
			this.txtThemePath.TabIndex = 3;
			this.txtThemePath.Text = "";
			// 
			// lblEnginePath
			// 
			this.lblEnginePath.Location = new System.Drawing.Point(8, 147);
			this.lblEnginePath.Name = "lblEnginePath";
			this.lblEnginePath.Size = new System.Drawing.Size(80, 16);
			this.lblEnginePath.TabIndex = 12;
			this.lblEnginePath.Text = "Engine:";
			// 
			// txtEnginePath
			// 
			this.txtEnginePath.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.txtEnginePath.Location = new System.Drawing.Point(92, 144);
			this.txtEnginePath.Name = "txtEnginePath";
			this.txtEnginePath.Size = new System.Drawing.Size(284, 21);
			this.txtEnginePath.TabIndex = 4;
			this.txtEnginePath.Text = "";
			// 
			// frmPaths
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(384, 204);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lblPaths,
																		  this.lblScriptPath,
																		  this.txtScriptPath,
																		  this.lblImagePath,
																		  this.txtImagePath,
																		  this.lblMediaPath,
																		  this.txtMediaPath,
																		  this.lblThemePath,
																		  this.txtThemePath,
																		  this.lblEnginePath,
																		  this.txtEnginePath,
																		  this.btnOK,
																		  this.btnCancel});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmPaths";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Support Paths";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Copies the stored values unchanged; normalising happens only on the way back in, in
		/// SetData.
		/// </summary>
		public void GetData()
		{
			txtScriptPath.Text = MainForm.Album.AlbumScriptPath;
			txtImagePath.Text = MainForm.Album.AlbumImagePath;
			txtMediaPath.Text = MainForm.Album.AlbumMediaPath;
			txtThemePath.Text = MainForm.Album.AlbumThemePath;
			txtEnginePath.Text = MainForm.Album.AlbumEnginePath;
		}

		public void SetData()
		{
			MainForm.Album.AlbumScriptPath = getAlbumPath(txtScriptPath.Text);
			MainForm.Album.AlbumImagePath = getAlbumPath(txtImagePath.Text);
			MainForm.Album.AlbumMediaPath = getAlbumPath(txtMediaPath.Text);
			MainForm.Album.AlbumThemePath = getAlbumPath(txtThemePath.Text);
			MainForm.Album.AlbumEnginePath = getAlbumPath(txtEnginePath.Text);
		}

		private string getAlbumPath(string Path)
		{
			// Names follow the album's folder rules. Paths are joined to file names by plain
			// concatenation, so each ends with "/"; a leading "/" would root it outside the album.
			string AlbumPath = Album.getInternetPath(Path, MainForm.Settings.PathSafe, MainForm.Settings.PathCase).TrimStart('/');
			// Empty text stays empty, which joins files straight onto the page's folder. If
			// getInternetPath returns "/img" the result is "img/", and a lone "/" trims to empty.
			if (AlbumPath != "" && !AlbumPath.EndsWith("/"))
			{
				AlbumPath += "/";
			}
			return AlbumPath;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			SetData();
			// The caller refreshes nothing, and an unchanged album would be published from its
			// old output under the new paths.
			MainForm.UpdateStatus(true);
			// Runs after the album already holds the new paths, so the preview is built from them.
			MainForm.UpdatePreview();
		}
	}
}
