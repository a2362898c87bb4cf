/*
 * Edits the album script name and the six engine and icon files. GetData fills the boxes from the
 * album, and each Browse button hands its own box to the main form's BrowseFile. OK refuses an
 * empty box, writes everything back through SetData, and then refreshes status and preview. The
 * constructor does not set MainForm, so the caller must assign it before GetData or OK.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Telvovik
{
	public class frmFiles : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblAlbumScript;
		private System.Windows.Forms.TextBox txtAlbumScript;
		private System.Windows.Forms.Label lblEngineLite;
		private System.Windows.Forms.TextBox txtEngineLite;
		private System.Windows.Forms.Button btnBrowseEngineLite;
		private System.Windows.Forms.Label lblEngineMain;
		private System.Windows.Forms.TextBox txtEngineMain;
		private System.Windows.Forms.Button btnBrowseEngineMain;
		private System.Windows.Forms.Label lblBaseStylesheet;
		private System.Windows.Forms.TextBox txtBaseStylesheet;
		private System.Windows.Forms.Button btnBrowseBaseStylesheet;
		private System.Windows.Forms.Label lblIconCompany;
		private System.Windows.Forms.TextBox txtIconCompany;
		private System.Windows.Forms.Button btnBrowseIconCompany;
		private System.Windows.Forms.Label lblIconProduct;
		private System.Windows.Forms.TextBox txtIconProduct;
		private System.Windows.Forms.Button btnBrowseIconProduct;
		private System.Windows.Forms.Label lblIconMedia;
		private System.Windows.Forms.TextBox txtIconMedia;
		private System.Windows.Forms.Button btnBrowseIconMedia;

		public frmMain MainForm;
		private System.ComponentModel.Container components = null;

		public frmFiles()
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
			this.lblAlbumScript = new System.Windows.Forms.Label();
			this.txtAlbumScript = new System.Windows.Forms.TextBox();
			this.lblEngineLite = new System.Windows.Forms.Label();
			this.txtEngineLite = new System.Windows.Forms.TextBox();
			this.btnBrowseEngineLite = new System.Windows.Forms.Button();
			this.lblEngineMain = new System.Windows.Forms.Label();
			this.txtEngineMain = new System.Windows.Forms.TextBox();
			this.btnBrowseEngineMain = new System.Windows.Forms.Button();
			this.lblBaseStylesheet = new System.Windows.Forms.Label();
			this.txtBaseStylesheet = new System.Windows.Forms.TextBox();
			this.btnBrowseBaseStylesheet = new System.Windows.Forms.Button();
			this.lblIconCompany = new System.Windows.Forms.Label();
			this.txtIconCompany = new System.Windows.Forms.TextBox();
			this.btnBrowseIconCompany = new System.Windows.Forms.Button();
			this.lblIconProduct = new System.Windows.Forms.Label();
			this.txtIconProduct = new System.Windows.Forms.TextBox();
			this.btnBrowseIconProduct = new System.Windows.Forms.Button();
			this.lblIconMedia = new System.Windows.Forms.Label();
			this.txtIconMedia = new System.Windows.Forms.TextBox();
			this.btnBrowseIconMedia = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnOK.Location = new System.Drawing.Point(228, 212);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 24);
			this.btnOK.TabIndex = 20;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(304, 212);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 24);
			this.btnCancel.TabIndex = 21;
			this.btnCancel.Text = "Cancel";
			// 
			// lblAlbumScript
			// 
			this.lblAlbumScript.Location = new System.Drawing.Point(8, 11);
			this.lblAlbumScript.Name = "lblAlbumScript";
			this.lblAlbumScript.Size = new System.Drawing.Size(92, 16);
			this.lblAlbumScript.TabIndex = 22;
			this.lblAlbumScript.Text = "Album script:";
			// 
			// txtAlbumScript
			// 
			this.txtAlbumScript.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.txtAlbumScript.Location = new System.Drawing.Point(104, 8);
			this.txtAlbumScript.Name = "txtAlbumScript";
			this.txtAlbumScript.Size = new System.Drawing.Size(272, 21);
			this.txtAlbumScript.TabIndex = 0;
			this.txtAlbumScript.Text = "";
			// 
			// lblEngineLite
			// 
			this.lblEngineLite.Location = new System.Drawing.Point(8, 39);
			this.lblEngineLite.Name = "lblEngineLite";
			this.lblEngineLite.Size = new System.Drawing.Size(92, 16);
			this.lblEngineLite.TabIndex = 23;
			this.lblEngineLite.Text = "Lite engine:";
			// 
			// txtEngineLite
			// 
			this.txtEngineLite.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.txtEngineLite.Location = new System.Drawing.Point(104, 36);
			this.txtEngineLite.Name = "txtEngineLite";
			this.txtEngineLite.Size = new System.Drawing.Size(204, 21);
			this.txtEngineLite.TabIndex = 1;
			this.txtEngineLite.Text = "";
			// 
			// btnBrowseEngineLite
			// 
			this.btnBrowseEngineLite.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnBrowseEngineLite.Location = new System.Drawing.Point(316, 36);
			this.btnBrowseEngineLite.Name = "btnBrowseEngineLite";
			this.btnBrowseEngineLite.Size = new System.Drawing.Size(60, 22);
			this.btnBrowseEngineLite.TabIndex = 2;
			this.btnBrowseEngineLite.Text = "Browse...";
			this.btnBrowseEngineLite.Click += new System.EventHandler(this.btnBrowseEngineLite_Click);
			// 
			// lblEngineMain
			// 
			this.lblEngineMain.Location = new System.Drawing.Point(8, 67);
			this.lblEngineMain.Name = "lblEngineMain";
			this.lblEngineMain.Size = new System.Drawing.Size(92, 16);
			this.lblEngineMain.TabIndex = 24;
			this.lblEngineMain.Text = "Main engine:";
			// 
			// txtEngineMain
			// 
			this.txtEngineMain.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.txtEngineMain.Location = new System.Drawing.Point(104, 64);
			this.txtEngineMain.Name = "txtEngineMain";
			this.txtEngineMain.Size = new System.Drawing.Size(204, 21);
			this.txtEngineMain.TabIndex = 3;
			this.txtEngineMain.Text = "";
			// 
			// btnBrowseEngineMain
			// 
			this.btnBrowseEngineMain.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnBrowseEngineMain.Location = new System.Drawing.Point(316, 64);
			this.btnBrowseEngineMain.Name = "btnBrowseEngineMain";
			this.btnBrowseEngineMain.Size = new System.Drawing.Size(60, 22);
			this.btnBrowseEngineMain.TabIndex = 4;
			this.btnBrowseEngineMain.Text = "Browse...";
			this.btnBrowseEngineMain.Click += new System.EventHandler(this.btnBrowseEngineMain_Click);
			// 
			// lblBaseStylesheet
			// 
			this.lblBaseStylesheet.Location = new System.Drawing.Point(8, 95);
			this.lblBaseStylesheet.Name = "lblBaseStylesheet";
			this.lblBaseStylesheet.Size = new System.Drawing.Size(92, 16);
			this.lblBaseStylesheet.TabIndex = 25;
			this.lblBaseStylesheet.Text = "Stylesheet:";
			// 
			// txtBaseStylesheet
			// 
			this.txtBaseStylesheet.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.txtBaseStylesheet.Location = new System.Drawing.Point(104, 92);
			this.txtBaseStylesheet.Name = "txtBaseStylesheet";
			this.txtBaseStylesheet.Size = new System.Drawing.Size(204, 21);
			this.txtBaseStylesheet.TabIndex = 5;
			this.txtBaseStylesheet.Text = "";
			// 
			// btnBrowseBaseStylesheet
			// 
			this.btnBrowseBaseStylesheet.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnBrowseBaseStylesheet.Location = new System.Drawing.Point(316, 92);
			this.btnBrowseBaseStylesheet.Name = "btnBrowseBaseStylesheet";
			this.btnBrowseBaseStylesheet.Size = new System.Drawing.Size(60, 22);
			this.btnBrowseBaseStylesheet.TabIndex = 6;
			this.btnBrowseBaseStylesheet.Text = "Browse...";
			this.btnBrowseBaseStylesheet.Click += new System.EventHandler(this.btnBrowseBaseStylesheet_Click);
			// 
			// lblIconCompany
			// 
			this.lblIconCompany.Location = new System.Drawing.Point(8, 123);
			this.lblIconCompany.Name = "lblIconCompany";
			this.lblIconCompany.Size = new System.Drawing.Size(92, 16);
			this.lblIconCompany.TabIndex = 26;
			this.lblIconCompany.Text = "Company icon:";
			// 
			// txtIconCompany
			// 
			this.txtIconCompany.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.txtIconCompany.Location = new System.Drawing.Point(104, 120);
			this.txtIconCompany.Name = "txtIconCompany";
			this.txtIconCompany.Size = new System.Drawing.Size(204, 21);
			this.txtIconCompany.TabIndex = 7;
			this.txtIconCompany.Text = "";
			// 
			// btnBrowseIconCompany
			// 
			this.btnBrowseIconCompany.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnBrowseIconCompany.Location = new System.Drawing.Point(316, 120);
			this.btnBrowseIconCompany.Name = "btnBrowseIconCompany";
			this.btnBrowseIconCompany.Size = new System.Drawing.Size(60, 22);
			this.btnBrowseIconCompany.TabIndex = 8;
			this.btnBrowseIconCompany.Text = "Browse...";
			this.btnBrowseIconCompany.Click += new System.EventHandler(this.btnBrowseIconCompany_Click);
			// 
			// lblIconProduct
			// 
			this.lblIconProduct.Location = new System.Drawing.Point(8, 151);
			this.lblIconProduct.Name = "lblIconProduct";
			this.lblIconProduct.Size = new System.Drawing.Size(92, 16);
			this.lblIconProduct.TabIndex = 27;
			this.lblIconProduct.Text = "Product icon:";
			// 
			// txtIconProduct
			// 
			this.txtIconProduct.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.txtIconProduct.Location = new System.Drawing.Point(104, 148);
			this.txtIconProduct.Name = "txtIconProduct";
			this.txtIconProduct.Size = new System.Drawing.Size(204, 21);
			this.txtIconProduct.TabIndex = 9;
			this.txtIconProduct.Text = "";
			// 
			// btnBrowseIconProduct
			// 
			this.btnBrowseIconProduct.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnBrowseIconProduct.Location = new System.Drawing.Point(316, 148);
			this.btnBrowseIconProduct.Name = "btnBrowseIconProduct";
			this.btnBrowseIconProduct.Size = new System.Drawing.Size(60, 22);
			this.btnBrowseIconProduct.TabIndex = 10;
			this.btnBrowseIconProduct.Text = "Browse...";
			this.btnBrowseIconProduct.Click += new System.EventHandler(this.btnBrowseIconProduct_Click);
			// 
			// lblIconMedia
			// 
			this.lblIconMedia.Location = new System.Drawing.Point(8, 179);
			this.lblIconMedia.Name = "lblIconMedia";
			this.lblIconMedia.Size = new System.Drawing.Size(92, 16);
			this.lblIconMedia.TabIndex = 28;
			this.lblIconMedia.Text = "Media icon:";
			// 
			// txtIconMedia
			// 
			this.txtIconMedia.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.txtIconMedia.Location = new System.Drawing.Point(104, 176);
			this.txtIconMedia.Name = "txtIconMedia";
			this.txtIconMedia.Size = new System.Drawing.Size(204, 21);
			this.txtIconMedia.TabIndex = 11;
			this.txtIconMedia.Text = "";
			// 
			// btnBrowseIconMedia
			// 
			this.btnBrowseIconMedia.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnBrowseIconMedia.Location = new System.Drawing.Point(316, 176);
			this.btnBrowseIconMedia.Name = "btnBrowseIconMedia";
			this.btnBrowseIconMedia.Size = new System.Drawing.Size(60, 22);
			this.btnBrowseIconMedia.TabIndex = 12;
			this.btnBrowseIconMedia.Text = "Browse...";
			this.btnBrowseIconMedia.Click += new System.EventHandler(this.btnBrowseIconMedia_Click);
			// 
			// frmFiles
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(384, 244);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
														  this.lblAlbumScript,
														  this.txtAlbumScript,
														  this.lblEngineLite,
														  this.txtEngineLite,
														  this.btnBrowseEngineLite,
														  this.lblEngineMain,
														  this.txtEngineMain,
														  this.btnBrowseEngineMain,
														  this.lblBaseStylesheet,
														  this.txtBaseStylesheet,
														  this.btnBrowseBaseStylesheet,
														  this.lblIconCompany,
														  this.txtIconCompany,
														  this.btnBrowseIconCompany,
														  this.lblIconProduct,
														  this.txtIconProduct,
														  this.btnBrowseIconProduct,
														  this.lblIconMedia,
														  this.txtIconMedia,
														  this.btnBrowseIconMedia,
														  this.btnOK,
														  this.btnCancel});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmFiles";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Support Files";
			this.ResumeLayout(false);
		}

		public void GetData()
		{
			// The script box shows the stored output name, while the six engine boxes show source
			// paths.
			txtAlbumScript.Text = MainForm.Album.AlbumScriptOutputName;
			txtEngineLite.Text = MainForm.Album.EngineLite.SourcePath;
			txtEngineMain.Text = MainForm.Album.EngineMain.SourcePath;
			txtBaseStylesheet.Text = MainForm.Album.BaseStylesheet.SourcePath;
			txtIconCompany.Text = MainForm.Album.IconCompany.SourcePath;
			txtIconProduct.Text = MainForm.Album.IconProduct.SourcePath;
			txtIconMedia.Text = MainForm.Album.IconMedia.SourcePath;
		}

		public void SetData()
		{
			MainForm.Album.AlbumScriptOutputName = txtAlbumScript.Text;
			setEngineFile(MainForm.Album.EngineLite, txtEngineLite);
			setEngineFile(MainForm.Album.EngineMain, txtEngineMain);
			setEngineFile(MainForm.Album.BaseStylesheet, txtBaseStylesheet);
			setEngineFile(MainForm.Album.IconCompany, txtIconCompany);
			setEngineFile(MainForm.Album.IconProduct, txtIconProduct);
			setEngineFile(MainForm.Album.IconMedia, txtIconMedia);
		}

		private void setEngineFile(AlbumEngineFile EngineFile, TextBox txtPath)
		{
			// The saved file keeps the name of its source, so both are set together.
			FileInfo Source = new FileInfo(txtPath.Text);
			// A full path equal to the stored one keeps the current preview copy. A different path
			// deletes the old copy and copies the new source into the preview engine folder under
			// a fresh unique name. FileInfo expands a relative entry first, so the comparison uses
			// the full path.
			EngineFile.SourcePath = Source.FullName;
			// The OutputName setter reshapes the name according to the album's resource filename
			// settings before storing it.
			EngineFile.OutputName = Source.Name;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Save and Publish write every slot, so none may be left empty.
			foreach (TextBox txtFile in new TextBox[] {txtAlbumScript, txtEngineLite, txtEngineMain, txtBaseStylesheet, txtIconCompany, txtIconProduct, txtIconMedia})
			{
				// Only an empty box is refused; this check does not test whether the path names an
				// existing file.
				if (txtFile.Text == "")
				{
					MessageBox.Show("Please specify every support file.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					txtFile.Focus();
					// btnOK has no DialogResult of its own, so returning here keeps the dialog
					// open with the empty box focused.
					return;
				}
			}
			// The album is updated before the status and preview are refreshed, so both see the
			// new files.
			SetData();
			MainForm.UpdateStatus(true);
			MainForm.UpdatePreview();
			// This is the only place that closes the dialog with OK.
			this.DialogResult = DialogResult.OK;
		}

		private void btnBrowseEngineLite_Click(object sender, System.EventArgs e)
		{
			MainForm.BrowseFile(txtEngineLite, "Engine Script");
		}

		private void btnBrowseEngineMain_Click(object sender, System.EventArgs e)
		{
			MainForm.BrowseFile(txtEngineMain, "Engine Script");
		}

		private void btnBrowseBaseStylesheet_Click(object sender, System.EventArgs e)
		{
			MainForm.BrowseFile(txtBaseStylesheet, "Base Stylesheet");
		}

		// Icons have no file type of their own, so their dialog shows all files.
		private void btnBrowseIconCompany_Click(object sender, System.EventArgs e)
		{
			MainForm.BrowseFile(txtIconCompany, "Icon");
		}

		private void btnBrowseIconProduct_Click(object sender, System.EventArgs e)
		{
			MainForm.BrowseFile(txtIconProduct, "Icon");
		}

		private void btnBrowseIconMedia_Click(object sender, System.EventArgs e)
		{
			MainForm.BrowseFile(txtIconMedia, "Icon");
		}
	}
}
