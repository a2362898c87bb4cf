/*
 * Edits the album's background audio or video file. GetData loads the current source path into the
 * text box; Browse and Clear change only that box; OK writes the result back to the album. The
 * Album field is set only in GetData, so GetData must run before OK is clicked.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Telvovik
{
	public class frmAudio : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblAudioFile;
		private System.Windows.Forms.TextBox txtAudioFile;
		private System.Windows.Forms.Button btnBrowseAudio;
		private System.Windows.Forms.Button btnClear;

		public frmMain MainForm;
		private Album Album;
		private System.ComponentModel.Container components = null;

		public frmAudio(frmMain MainForm)
		{
			this.MainForm = MainForm;
			this.Owner = MainForm;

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
			this.lblAudioFile = new System.Windows.Forms.Label();
			this.txtAudioFile = new System.Windows.Forms.TextBox();
			this.btnBrowseAudio = new System.Windows.Forms.Button();
			this.btnClear = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(228, 68);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 24);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(304, 68);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 24);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			// 
			// lblAudioFile
			// 
			this.lblAudioFile.Location = new System.Drawing.Point(8, 12);
			this.lblAudioFile.Name = "lblAudioFile";
			this.lblAudioFile.Size = new System.Drawing.Size(368, 16);
			this.lblAudioFile.TabIndex = 5;
			this.lblAudioFile.Text = "Audio or video file played in the background (none if empty):";
			// 
			// txtAudioFile
			// 
			this.txtAudioFile.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.txtAudioFile.Location = new System.Drawing.Point(8, 32);
			this.txtAudioFile.Name = "txtAudioFile";
			this.txtAudioFile.Size = new System.Drawing.Size(232, 21);
			this.txtAudioFile.TabIndex = 0;
			this.txtAudioFile.Text = "";
			// 
			// btnBrowseAudio
			// 
			this.btnBrowseAudio.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnBrowseAudio.Location = new System.Drawing.Point(248, 32);
			this.btnBrowseAudio.Name = "btnBrowseAudio";
			this.btnBrowseAudio.Size = new System.Drawing.Size(60, 22);
			this.btnBrowseAudio.TabIndex = 1;
			this.btnBrowseAudio.Text = "Browse...";
			this.btnBrowseAudio.Click += new System.EventHandler(this.btnBrowseAudio_Click);
			// 
			// btnClear
			// 
			this.btnClear.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnClear.Location = new System.Drawing.Point(316, 32);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(60, 22);
			this.btnClear.TabIndex = 2;
			this.btnClear.Text = "Clear";
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// frmAudio
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(384, 100);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lblAudioFile,
																		  this.txtAudioFile,
																		  this.btnBrowseAudio,
																		  this.btnClear,
																		  this.btnOK,
																		  this.btnCancel});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAudio";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Background Audio";
			this.ResumeLayout(false);
		}

		public void GetData(Album Album)
		{
			this.Album = Album;
			txtAudioFile.Text = Album.AudioFileSourcePath;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Setting the source copies the file into the preview at once, so the album changes
			// only here. Both names are set or cleared together: Save tests the source, Publish
			// the output name.
			if (txtAudioFile.Text == "")
			{
				Album.AudioFileOutputName = "";
				Album.AudioFileSourcePath = "";
			}
			else
			{
				// FileInfo turns a relative entry into a full path based on the current directory,
				// and Name keeps only the file name; e.g. "C:\music\song.mp3" gives the output
				// name "song.mp3".
				FileInfo AudioFile = new FileInfo(txtAudioFile.Text);
				Album.AudioFileOutputName = AudioFile.Name;
				Album.AudioFileSourcePath = AudioFile.FullName;
			}
		}

		private void btnBrowseAudio_Click(object sender, System.EventArgs e)
		{
			MainForm.BrowseFile(txtAudioFile, "Audio/Video");
		}

		private void btnClear_Click(object sender, System.EventArgs e)
		{
			// Clearing only empties the box: OK then removes the audio from the album, while
			// Cancel leaves it unchanged.
			txtAudioFile.Text = "";
		}
	}
}
