using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;

namespace Telvovik {
	/// <summary>
	/// Summary description for frmAbout.
	/// </summary>
	public class frmAbout : Form {
		private Button btnOK;
		private PictureBox pbxProduct;
		private PictureBox pbxCompany;
		private Label lblProduct;
		private Label lblCopyright;
		private Label lblCompany;
		private LinkLabel lnkContact;
		private Label lblVersion;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmAbout() {
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmAbout));
			this.btnOK = new System.Windows.Forms.Button();
			this.pbxProduct = new System.Windows.Forms.PictureBox();
			this.pbxCompany = new System.Windows.Forms.PictureBox();
			this.lblProduct = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.lblCopyright = new System.Windows.Forms.Label();
			this.lblCompany = new System.Windows.Forms.Label();
			this.lnkContact = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnOK.Location = new System.Drawing.Point(119, 204);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 24);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(btnOK_Click);
			// 
			// pbxProduct
			// 
			this.pbxProduct.Image = ((System.Drawing.Bitmap)(resources.GetObject("pbxProduct.Image")));
			this.pbxProduct.Location = new System.Drawing.Point(8, 64);
			this.pbxProduct.Name = "pbxProduct";
			this.pbxProduct.Size = new System.Drawing.Size(48, 48);
			this.pbxProduct.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbxProduct.TabIndex = 2;
			this.pbxProduct.TabStop = false;
			// 
			// pbxCompany
			// 
			this.pbxCompany.Image = ((System.Drawing.Bitmap)(resources.GetObject("pbxCompany.Image")));
			this.pbxCompany.Location = new System.Drawing.Point(8, 8);
			this.pbxCompany.Name = "pbxCompany";
			this.pbxCompany.Size = new System.Drawing.Size(44, 48);
			this.pbxCompany.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbxCompany.TabIndex = 3;
			this.pbxCompany.TabStop = false;
			// 
			// lblProduct
			// 
			this.lblProduct.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblProduct.Location = new System.Drawing.Point(56, 16);
			this.lblProduct.Name = "lblProduct";
			this.lblProduct.Size = new System.Drawing.Size(252, 24);
			this.lblProduct.TabIndex = 4;
			this.lblProduct.Text = "[Product] [Major].[Minor]";
			// 
			// lblVersion
			// 
			this.lblVersion.Location = new System.Drawing.Point(56, 36);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(252, 20);
			this.lblVersion.TabIndex = 5;
			this.lblVersion.Text = "Version [Version]";
			this.lblVersion.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// lblCopyright
			// 
			this.lblCopyright.Location = new System.Drawing.Point(56, 88);
			this.lblCopyright.Name = "lblCopyright";
			this.lblCopyright.Size = new System.Drawing.Size(252, 20);
			this.lblCopyright.TabIndex = 7;
			this.lblCopyright.Text = "[Copyright]";
			this.lblCopyright.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// lblCompany
			// 
			this.lblCompany.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCompany.Location = new System.Drawing.Point(56, 68);
			this.lblCompany.Name = "lblCompany";
			this.lblCompany.Size = new System.Drawing.Size(252, 24);
			this.lblCompany.TabIndex = 6;
			this.lblCompany.Text = "[Company]";
			// 
			// lnkContact
			// 
			this.lnkContact.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.lnkContact.Location = new System.Drawing.Point(56, 120);
			this.lnkContact.Name = "lnkContact";
			this.lnkContact.Size = new System.Drawing.Size(240, 72);
			this.lnkContact.TabIndex = 8;
			this.lnkContact.Text = "[ContactInfo]";
			this.lnkContact.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkContact_LinkClicked);
			// 
			// frmAbout
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(310, 239);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lblCompany,
																		  this.lblProduct,
																		  this.lnkContact,
																		  this.lblCopyright,
																		  this.lblVersion,
																		  this.pbxCompany,
																		  this.pbxProduct,
																		  this.btnOK});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAbout";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About";
			this.Load += new System.EventHandler(this.frmAbout_Load);
			this.ResumeLayout(false);

		}



		#region Event Handlers

		private void frmAbout_Load(object sender, EventArgs	e) {
			AssemblyCopyrightAttribute	copyright; 
			string						productName;
			string[]					versionParts;
			string						versionProduct;
			string						versionLong;
			string						company;
			string						copyrightNotice;

			copyright	= (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCopyrightAttribute));

			productName		= Application.ProductName;
			versionParts	= Application.ProductVersion.Split(".".ToCharArray());
			versionProduct	= productName + " " + versionParts[0] + "." + versionParts[1];
			versionLong		= "Version " + Application.ProductVersion;
			company			= Application.CompanyName;
			copyrightNotice	= copyright.Copyright;

			if(copyrightNotice.EndsWith(" " + Application.CompanyName)) {
				copyrightNotice = copyrightNotice.Substring(0, copyrightNotice.LastIndexOf(" " + Application.CompanyName));
			}

			this.Text					= "About " + productName;
			this.lblProduct.Text		= versionProduct;
			this.lblVersion.Text		= versionLong;
			this.lblCompany.Text		= company;
			this.lblCopyright.Text		= copyrightNotice;
			this.lnkContact.Text		= "Visit us at www.vendorsite.example/app for updates and information about other products.\r\n\r\nWrite to us at app@vendorsite.example to get support or give feedback.";
			// Link ranges are start and length character offsets into the text set just above, so
			// any change to that text must move these numbers with it. The second link's mail
			// subject carries the product and short version.
			this.lnkContact.Links.Add(12, 26, @"http://www.vendorsite.example/app");
			this.lnkContact.Links.Add(107, 22, @"mailto:Sample Vendor <app@vendorsite.example>?Subject=" + versionProduct);
		}


		private void lnkContact_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
			// The clicked link is marked visited so the label redraws it in the visited colour.
			this.lnkContact.Links[this.lnkContact.Links.IndexOf(e.Link)].Visited = true;
			
			try {
				frmMain.OpenWithDesktop(e.Link.LinkData.ToString());
			}
			catch(Exception ex) {
				// The visible link text is cut from the label with the link's own start and
				// length, and shown beside its target and the error.
				MessageBox.Show("An error occurred while attempting to follow the link.\n\n     Link: " + this.lnkContact.Text.Substring(e.Link.Start, e.Link.Length) + "\n     URL: " + e.Link.LinkData.ToString() + "\n     Error: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			}
		}

		
		/// <summary>
		/// Since btnOK has DialogResult Cancel, closing ends a modal ShowDialog with that result.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e) {
			this.Close();
		}

		#endregion
	}
}
