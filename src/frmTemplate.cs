using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Telvovik
{
	/// <summary>
	/// Lets the user pick a template from the template list, or browse for any template or album.
	/// </summary>
	public class frmTemplate : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblInstructions;
		private System.Windows.Forms.ListBox lbxTemplates;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmMain MainForm;

		// The files behind lbxTemplates, in the same order as its entries.
		private ArrayList templates = new ArrayList();

		public frmTemplate()
		{
			InitializeComponent();
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblInstructions = new System.Windows.Forms.Label();
			this.lbxTemplates = new System.Windows.Forms.ListBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblInstructions
			// 
			this.lblInstructions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblInstructions.Location = new System.Drawing.Point(8, 8);
			this.lblInstructions.Name = "lblInstructions";
			this.lblInstructions.Size = new System.Drawing.Size(284, 16);
			this.lblInstructions.TabIndex = 0;
			this.lblInstructions.Text = "Select a template:";
			// 
			// lbxTemplates
			// 
			this.lbxTemplates.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lbxTemplates.IntegralHeight = false;
			this.lbxTemplates.Location = new System.Drawing.Point(8, 28);
			this.lbxTemplates.Name = "lbxTemplates";
			this.lbxTemplates.Size = new System.Drawing.Size(284, 172);
			this.lbxTemplates.TabIndex = 1;
			this.lbxTemplates.SelectedIndexChanged += new System.EventHandler(this.lbxTemplates_SelectedIndexChanged);
			// 
			// btnBrowse
			// 
			this.btnBrowse.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btnBrowse.Location = new System.Drawing.Point(8, 208);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(72, 24);
			this.btnBrowse.TabIndex = 2;
			this.btnBrowse.Text = "Browse...";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Enabled = false;
			this.btnOK.Location = new System.Drawing.Point(144, 208);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 24);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(220, 208);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 24);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			// 
			// frmTemplate
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(300, 240);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lblInstructions,
																		  this.lbxTemplates,
																		  this.btnBrowse,
																		  this.btnOK,
																		  this.btnCancel});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(240, 200);
			this.Name = "frmTemplate";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Template";
			this.Load += new System.EventHandler(this.frmTemplate_Load);
			this.ResumeLayout(false);

		}

		public string Title
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		public string Instructions
		{
			get { return lblInstructions.Text; }
			set { lblInstructions.Text = value; }
		}

		/// <summary>
		/// The selected template; OK is enabled only while one is selected.
		/// </summary>
		public FileInfo Template
		{
			get { return (FileInfo)templates[lbxTemplates.SelectedIndex]; }
		}

		private void frmTemplate_Load(object sender, System.EventArgs e)
		{
			// The list names one template per <template> element, by a path that may be relative
			// to the list's own folder. A missing or unreadable list leaves only Browse.
			try
			{
				FileInfo ListFile = new FileInfo(MainForm.Settings.TemplateListPath);
				XmlDocument List = new XmlDocument();
				List.Load(ListFile.FullName);
				foreach (XmlNode Node in List.DocumentElement.SelectNodes("template"))
				{
					// ApplyTemplate opens the file unguarded, so only existing files are offered.
					FileInfo File = new FileInfo(Path.Combine(ListFile.DirectoryName, Node.InnerText.Trim()));
					if (File.Exists) AddTemplate(File);
				}
			}
			catch {}
			if (lbxTemplates.Items.Count > 0) lbxTemplates.SelectedIndex = 0;
		}

		private void AddTemplate(FileInfo File)
		{
			templates.Add(File);
			lbxTemplates.Items.Add(File.Name);
		}

		private void lbxTemplates_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			btnOK.Enabled = (lbxTemplates.SelectedIndex > -1);
		}

		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			// GetFile returns only an existing file, or null when cancelled.
			FileInfo File = MainForm.GetFile("Template", (lbxTemplates.SelectedIndex > -1) ? Template.FullName : "");
			if (File != null)
			{
				AddTemplate(File);
				lbxTemplates.SelectedIndex = lbxTemplates.Items.Count - 1;
			}
		}
	}
}
