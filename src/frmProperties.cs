/*
 * Edits an album photo page, theme or quality variant in one fixed dialog. GetData shows each
 * group box only when its item is set, and copies that item's values into the controls. For a
 * variant it then runs cbxVariant_SelectedIndexChanged, which enables only the fields the chosen
 * mode and format use. On OK, SetData copies the controls back: for a variant it writes only the
 * enabled fields, and it makes the page writes while holding the page's item lock. The browse
 * buttons, and the naming of a photo inserted by hand, go through MainForm.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Telvovik
{
	/// <summary>
	/// Shows and edits one photo, theme or quality variant. The caller sets MainForm and one of
	/// Page, Theme or Variant, then calls GetData; OK writes the fields back through SetData.
	/// </summary>
	public class frmProperties : System.Windows.Forms.Form
	{
		internal System.Windows.Forms.Button btnOK;
		internal System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.GroupBox gbxPage;
		private System.Windows.Forms.Label lblCaption;
		internal System.Windows.Forms.TextBox txtCaption;
		private System.Windows.Forms.Label lblImage;
		internal System.Windows.Forms.TextBox txtImage;
		private System.Windows.Forms.Button btnBrowseImage;
		private System.Windows.Forms.Label lblImageOutput;
		private System.Windows.Forms.TextBox txtImageOutput;
		private System.Windows.Forms.Label lblMedia;
		private System.Windows.Forms.TextBox txtMedia;
		private System.Windows.Forms.Button btnBrowseMedia;
		private System.Windows.Forms.Label lblMediaOutput;
		private System.Windows.Forms.TextBox txtMediaOutput;
		private System.Windows.Forms.Label lblLink;
		private System.Windows.Forms.TextBox txtLink;
		private System.Windows.Forms.Label lblRotate;
		private System.Windows.Forms.ComboBox cbxRotate;
		private System.Windows.Forms.CheckBox chbMirror;
		private System.Windows.Forms.GroupBox gbxTheme;
		private System.Windows.Forms.Label lblThemeName;
		private System.Windows.Forms.TextBox txtThemeName;
		private System.Windows.Forms.Label lblScript;
		internal System.Windows.Forms.TextBox txtScript;
		private System.Windows.Forms.Button btnBrowseScript;
		private System.Windows.Forms.Label lblScriptOutput;
		private System.Windows.Forms.TextBox txtScriptOutput;
		private System.Windows.Forms.Label lblStylesheet;
		internal System.Windows.Forms.TextBox txtStylesheet;
		private System.Windows.Forms.Button btnBrowseStylesheet;
		private System.Windows.Forms.Label lblStylesheetOutput;
		private System.Windows.Forms.TextBox txtStylesheetOutput;
		private System.Windows.Forms.GroupBox gbxVariant;
		private System.Windows.Forms.Label lblVariantName;
		private System.Windows.Forms.TextBox txtVariantName;
		private System.Windows.Forms.Label lblPath;
		private System.Windows.Forms.TextBox txtPath;
		private System.Windows.Forms.Label lblMode;
		private System.Windows.Forms.ComboBox cbxMode;
		private System.Windows.Forms.Label lblPercent;
		private System.Windows.Forms.NumericUpDown nudPercent;
		private System.Windows.Forms.Label lblWidth;
		internal System.Windows.Forms.NumericUpDown nudWidth;
		private System.Windows.Forms.Label lblHeight;
		internal System.Windows.Forms.NumericUpDown nudHeight;
		private System.Windows.Forms.Label lblFormat;
		private System.Windows.Forms.ComboBox cbxFormat;
		private System.Windows.Forms.Label lblQuality;
		private System.Windows.Forms.NumericUpDown nudQuality;
		private System.Windows.Forms.Label lblCompression;
		private System.Windows.Forms.ComboBox cbxCompression;
		private System.Windows.Forms.CheckBox chbWatermark;

		/// <summary>
		/// Needed by the browse buttons, and by SetData when a photo has a source path but no
		/// output name; if it is left null, those paths throw a NullReferenceException.
		/// </summary>
		public frmMain MainForm;
		/// <summary>
		/// Each item that is not null gets its group shown and its fields loaded and saved. If all
		/// three are null, the dialog shows only its buttons and OK writes nothing.
		/// </summary>
		public AlbumPage Page;
		public AlbumTheme Theme;
		public AlbumVariant Variant;

		// The modes that take a width and a height (src/AlbumVariant.cs, Width).
		private static string[] SizedModes = {"Reduce", "Enlarge", "Fit", "Fill", "Crop", "Stretch"};

		private System.ComponentModel.Container components = null;

		public frmProperties()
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
			this.gbxPage = new System.Windows.Forms.GroupBox();
			this.lblCaption = new System.Windows.Forms.Label();
			this.txtCaption = new System.Windows.Forms.TextBox();
			this.lblImage = new System.Windows.Forms.Label();
			this.txtImage = new System.Windows.Forms.TextBox();
			this.btnBrowseImage = new System.Windows.Forms.Button();
			this.lblImageOutput = new System.Windows.Forms.Label();
			this.txtImageOutput = new System.Windows.Forms.TextBox();
			this.lblMedia = new System.Windows.Forms.Label();
			this.txtMedia = new System.Windows.Forms.TextBox();
			this.btnBrowseMedia = new System.Windows.Forms.Button();
			this.lblMediaOutput = new System.Windows.Forms.Label();
			this.txtMediaOutput = new System.Windows.Forms.TextBox();
			this.lblLink = new System.Windows.Forms.Label();
			this.txtLink = new System.Windows.Forms.TextBox();
			this.lblRotate = new System.Windows.Forms.Label();
			this.cbxRotate = new System.Windows.Forms.ComboBox();
			this.chbMirror = new System.Windows.Forms.CheckBox();
			this.gbxTheme = new System.Windows.Forms.GroupBox();
			this.lblThemeName = new System.Windows.Forms.Label();
			this.txtThemeName = new System.Windows.Forms.TextBox();
			this.lblScript = new System.Windows.Forms.Label();
			this.txtScript = new System.Windows.Forms.TextBox();
			this.btnBrowseScript = new System.Windows.Forms.Button();
			this.lblScriptOutput = new System.Windows.Forms.Label();
			this.txtScriptOutput = new System.Windows.Forms.TextBox();
			this.lblStylesheet = new System.Windows.Forms.Label();
			this.txtStylesheet = new System.Windows.Forms.TextBox();
			this.btnBrowseStylesheet = new System.Windows.Forms.Button();
			this.lblStylesheetOutput = new System.Windows.Forms.Label();
			this.txtStylesheetOutput = new System.Windows.Forms.TextBox();
			this.gbxVariant = new System.Windows.Forms.GroupBox();
			this.lblVariantName = new System.Windows.Forms.Label();
			this.txtVariantName = new System.Windows.Forms.TextBox();
			this.lblPath = new System.Windows.Forms.Label();
			this.txtPath = new System.Windows.Forms.TextBox();
			this.lblMode = new System.Windows.Forms.Label();
			this.cbxMode = new System.Windows.Forms.ComboBox();
			this.lblPercent = new System.Windows.Forms.Label();
			this.nudPercent = new System.Windows.Forms.NumericUpDown();
			this.lblWidth = new System.Windows.Forms.Label();
			this.nudWidth = new System.Windows.Forms.NumericUpDown();
			this.lblHeight = new System.Windows.Forms.Label();
			this.nudHeight = new System.Windows.Forms.NumericUpDown();
			this.lblFormat = new System.Windows.Forms.Label();
			this.cbxFormat = new System.Windows.Forms.ComboBox();
			this.lblQuality = new System.Windows.Forms.Label();
			this.nudQuality = new System.Windows.Forms.NumericUpDown();
			this.lblCompression = new System.Windows.Forms.Label();
			this.cbxCompression = new System.Windows.Forms.ComboBox();
			this.chbWatermark = new System.Windows.Forms.CheckBox();
			this.gbxPage.SuspendLayout();
			this.gbxTheme.SuspendLayout();
			this.gbxVariant.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudPercent)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudQuality)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(244, 236);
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
			this.btnCancel.Location = new System.Drawing.Point(320, 236);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 24);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			// 
			// gbxPage
			// 
			this.gbxPage.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this.lblCaption,
																				  this.txtCaption,
																				  this.lblImage,
																				  this.txtImage,
																				  this.btnBrowseImage,
																				  this.lblImageOutput,
																				  this.txtImageOutput,
																				  this.lblMedia,
																				  this.txtMedia,
																				  this.btnBrowseMedia,
																				  this.lblMediaOutput,
																				  this.txtMediaOutput,
																				  this.lblLink,
																				  this.txtLink,
																				  this.lblRotate,
																				  this.cbxRotate,
																				  this.chbMirror});
			this.gbxPage.Location = new System.Drawing.Point(8, 8);
			this.gbxPage.Name = "gbxPage";
			this.gbxPage.Size = new System.Drawing.Size(384, 220);
			this.gbxPage.TabIndex = 0;
			this.gbxPage.TabStop = false;
			this.gbxPage.Text = "Photo";
			// 
			// lblCaption
			// 
			this.lblCaption.Location = new System.Drawing.Point(8, 20);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(84, 21);
			this.lblCaption.TabIndex = 0;
			this.lblCaption.Text = "Caption:";
			this.lblCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtCaption
			// 
			this.txtCaption.Location = new System.Drawing.Point(96, 20);
			this.txtCaption.Name = "txtCaption";
			this.txtCaption.Size = new System.Drawing.Size(276, 21);
			this.txtCaption.TabIndex = 1;
			this.txtCaption.Text = "";
			// 
			// lblImage
			// 
			this.lblImage.Location = new System.Drawing.Point(8, 48);
			this.lblImage.Name = "lblImage";
			this.lblImage.Size = new System.Drawing.Size(84, 21);
			this.lblImage.TabIndex = 2;
			this.lblImage.Text = "Photo file:";
			this.lblImage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtImage
			// 
			this.txtImage.Location = new System.Drawing.Point(96, 48);
			this.txtImage.Name = "txtImage";
			this.txtImage.Size = new System.Drawing.Size(252, 21);
			this.txtImage.TabIndex = 3;
			this.txtImage.Text = "";
			// 
			// btnBrowseImage
			// 
			this.btnBrowseImage.Location = new System.Drawing.Point(348, 48);
			this.btnBrowseImage.Name = "btnBrowseImage";
			this.btnBrowseImage.Size = new System.Drawing.Size(24, 21);
			this.btnBrowseImage.TabIndex = 4;
			this.btnBrowseImage.Text = "...";
			this.btnBrowseImage.Click += new System.EventHandler(this.btnBrowseImage_Click);
			// 
			// lblImageOutput
			// 
			this.lblImageOutput.Location = new System.Drawing.Point(8, 76);
			this.lblImageOutput.Name = "lblImageOutput";
			this.lblImageOutput.Size = new System.Drawing.Size(84, 21);
			this.lblImageOutput.TabIndex = 5;
			this.lblImageOutput.Text = "Photo name:";
			this.lblImageOutput.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtImageOutput
			// 
			this.txtImageOutput.Location = new System.Drawing.Point(96, 76);
			this.txtImageOutput.Name = "txtImageOutput";
			this.txtImageOutput.Size = new System.Drawing.Size(276, 21);
			this.txtImageOutput.TabIndex = 6;
			this.txtImageOutput.Text = "";
			// 
			// lblMedia
			// 
			this.lblMedia.Location = new System.Drawing.Point(8, 104);
			this.lblMedia.Name = "lblMedia";
			this.lblMedia.Size = new System.Drawing.Size(84, 21);
			this.lblMedia.TabIndex = 7;
			this.lblMedia.Text = "Audio/Video:";
			this.lblMedia.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtMedia
			// 
			this.txtMedia.Location = new System.Drawing.Point(96, 104);
			this.txtMedia.Name = "txtMedia";
			this.txtMedia.Size = new System.Drawing.Size(252, 21);
			this.txtMedia.TabIndex = 8;
			this.txtMedia.Text = "";
			// 
			// btnBrowseMedia
			// 
			this.btnBrowseMedia.Location = new System.Drawing.Point(348, 104);
			this.btnBrowseMedia.Name = "btnBrowseMedia";
			this.btnBrowseMedia.Size = new System.Drawing.Size(24, 21);
			this.btnBrowseMedia.TabIndex = 9;
			this.btnBrowseMedia.Text = "...";
			this.btnBrowseMedia.Click += new System.EventHandler(this.btnBrowseMedia_Click);
			// 
			// lblMediaOutput
			// 
			this.lblMediaOutput.Location = new System.Drawing.Point(8, 132);
			this.lblMediaOutput.Name = "lblMediaOutput";
			this.lblMediaOutput.Size = new System.Drawing.Size(84, 21);
			this.lblMediaOutput.TabIndex = 10;
			this.lblMediaOutput.Text = "Audio/Video name:";
			this.lblMediaOutput.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtMediaOutput
			// 
			this.txtMediaOutput.Location = new System.Drawing.Point(96, 132);
			this.txtMediaOutput.Name = "txtMediaOutput";
			this.txtMediaOutput.Size = new System.Drawing.Size(276, 21);
			this.txtMediaOutput.TabIndex = 11;
			this.txtMediaOutput.Text = "";
			// 
			// lblLink
			// 
			this.lblLink.Location = new System.Drawing.Point(8, 160);
			this.lblLink.Name = "lblLink";
			this.lblLink.Size = new System.Drawing.Size(84, 21);
			this.lblLink.TabIndex = 12;
			this.lblLink.Text = "Link:";
			this.lblLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtLink
			// 
			this.txtLink.Location = new System.Drawing.Point(96, 160);
			this.txtLink.Name = "txtLink";
			this.txtLink.Size = new System.Drawing.Size(276, 21);
			this.txtLink.TabIndex = 13;
			this.txtLink.Text = "";
			// 
			// lblRotate
			// 
			this.lblRotate.Location = new System.Drawing.Point(8, 188);
			this.lblRotate.Name = "lblRotate";
			this.lblRotate.Size = new System.Drawing.Size(84, 21);
			this.lblRotate.TabIndex = 14;
			this.lblRotate.Text = "Rotate right:";
			this.lblRotate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbxRotate
			// 
			this.cbxRotate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxRotate.Items.AddRange(new object[] {"Automatic", "0", "90", "180", "270"});
			this.cbxRotate.Location = new System.Drawing.Point(96, 188);
			this.cbxRotate.Name = "cbxRotate";
			this.cbxRotate.Size = new System.Drawing.Size(100, 21);
			this.cbxRotate.TabIndex = 15;
			// 
			// chbMirror
			// 
			this.chbMirror.Location = new System.Drawing.Point(212, 188);
			this.chbMirror.Name = "chbMirror";
			this.chbMirror.Size = new System.Drawing.Size(100, 21);
			this.chbMirror.TabIndex = 16;
			this.chbMirror.Text = "Mirror";
			// 
			// gbxTheme
			// 
			this.gbxTheme.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.lblThemeName,
																				   this.txtThemeName,
																				   this.lblScript,
																				   this.txtScript,
																				   this.btnBrowseScript,
																				   this.lblScriptOutput,
																				   this.txtScriptOutput,
																				   this.lblStylesheet,
																				   this.txtStylesheet,
																				   this.btnBrowseStylesheet,
																				   this.lblStylesheetOutput,
																				   this.txtStylesheetOutput});
			this.gbxTheme.Location = new System.Drawing.Point(8, 8);
			this.gbxTheme.Name = "gbxTheme";
			this.gbxTheme.Size = new System.Drawing.Size(384, 220);
			this.gbxTheme.TabIndex = 1;
			this.gbxTheme.TabStop = false;
			this.gbxTheme.Text = "Theme";
			// 
			// lblThemeName
			// 
			this.lblThemeName.Location = new System.Drawing.Point(8, 20);
			this.lblThemeName.Name = "lblThemeName";
			this.lblThemeName.Size = new System.Drawing.Size(84, 21);
			this.lblThemeName.TabIndex = 0;
			this.lblThemeName.Text = "Name:";
			this.lblThemeName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtThemeName
			// 
			this.txtThemeName.Location = new System.Drawing.Point(96, 20);
			this.txtThemeName.Name = "txtThemeName";
			this.txtThemeName.Size = new System.Drawing.Size(276, 21);
			this.txtThemeName.TabIndex = 1;
			this.txtThemeName.Text = "";
			// 
			// lblScript
			// 
			this.lblScript.Location = new System.Drawing.Point(8, 48);
			this.lblScript.Name = "lblScript";
			this.lblScript.Size = new System.Drawing.Size(84, 21);
			this.lblScript.TabIndex = 2;
			this.lblScript.Text = "Script file:";
			this.lblScript.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtScript
			// 
			this.txtScript.Location = new System.Drawing.Point(96, 48);
			this.txtScript.Name = "txtScript";
			this.txtScript.Size = new System.Drawing.Size(252, 21);
			this.txtScript.TabIndex = 3;
			this.txtScript.Text = "";
			// 
			// btnBrowseScript
			// 
			this.btnBrowseScript.Location = new System.Drawing.Point(348, 48);
			this.btnBrowseScript.Name = "btnBrowseScript";
			this.btnBrowseScript.Size = new System.Drawing.Size(24, 21);
			this.btnBrowseScript.TabIndex = 4;
			this.btnBrowseScript.Text = "...";
			this.btnBrowseScript.Click += new System.EventHandler(this.btnBrowseScript_Click);
			// 
			// lblScriptOutput
			// 
			this.lblScriptOutput.Location = new System.Drawing.Point(8, 76);
			this.lblScriptOutput.Name = "lblScriptOutput";
			this.lblScriptOutput.Size = new System.Drawing.Size(84, 21);
			this.lblScriptOutput.TabIndex = 5;
			this.lblScriptOutput.Text = "Script name:";
			this.lblScriptOutput.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtScriptOutput
			// 
			this.txtScriptOutput.Location = new System.Drawing.Point(96, 76);
			this.txtScriptOutput.Name = "txtScriptOutput";
			this.txtScriptOutput.Size = new System.Drawing.Size(276, 21);
			this.txtScriptOutput.TabIndex = 6;
			this.txtScriptOutput.Text = "";
			// 
			// lblStylesheet
			// 
			this.lblStylesheet.Location = new System.Drawing.Point(8, 104);
			this.lblStylesheet.Name = "lblStylesheet";
			this.lblStylesheet.Size = new System.Drawing.Size(84, 21);
			this.lblStylesheet.TabIndex = 7;
			this.lblStylesheet.Text = "Stylesheet file:";
			this.lblStylesheet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtStylesheet
			// 
			this.txtStylesheet.Location = new System.Drawing.Point(96, 104);
			this.txtStylesheet.Name = "txtStylesheet";
			this.txtStylesheet.Size = new System.Drawing.Size(252, 21);
			this.txtStylesheet.TabIndex = 8;
			this.txtStylesheet.Text = "";
			// 
			// btnBrowseStylesheet
			// 
			this.btnBrowseStylesheet.Location = new System.Drawing.Point(348, 104);
			this.btnBrowseStylesheet.Name = "btnBrowseStylesheet";
			this.btnBrowseStylesheet.Size = new System.Drawing.Size(24, 21);
			this.btnBrowseStylesheet.TabIndex = 9;
			this.btnBrowseStylesheet.Text = "...";
			this.btnBrowseStylesheet.Click += new System.EventHandler(this.btnBrowseStylesheet_Click);
			// 
			// lblStylesheetOutput
			// 
			this.lblStylesheetOutput.Location = new System.Drawing.Point(8, 132);
			this.lblStylesheetOutput.Name = "lblStylesheetOutput";
			this.lblStylesheetOutput.Size = new System.Drawing.Size(84, 21);
			this.lblStylesheetOutput.TabIndex = 10;
			this.lblStylesheetOutput.Text = "Stylesheet name:";
			this.lblStylesheetOutput.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtStylesheetOutput
			// 
			this.txtStylesheetOutput.Location = new System.Drawing.Point(96, 132);
			this.txtStylesheetOutput.Name = "txtStylesheetOutput";
			this.txtStylesheetOutput.Size = new System.Drawing.Size(276, 21);
			this.txtStylesheetOutput.TabIndex = 11;
			this.txtStylesheetOutput.Text = "";
			// 
			// gbxVariant
			// 
			this.gbxVariant.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.lblVariantName,
																					 this.txtVariantName,
																					 this.lblPath,
																					 this.txtPath,
																					 this.lblMode,
																					 this.cbxMode,
																					 this.lblPercent,
																					 this.nudPercent,
																					 this.lblWidth,
																					 this.nudWidth,
																					 this.lblHeight,
																					 this.nudHeight,
																					 this.lblFormat,
																					 this.cbxFormat,
																					 this.lblQuality,
																					 this.nudQuality,
																					 this.lblCompression,
																					 this.cbxCompression,
																					 this.chbWatermark});
			this.gbxVariant.Location = new System.Drawing.Point(8, 8);
			this.gbxVariant.Name = "gbxVariant";
			this.gbxVariant.Size = new System.Drawing.Size(384, 220);
			this.gbxVariant.TabIndex = 2;
			this.gbxVariant.TabStop = false;
			this.gbxVariant.Text = "Quality Variant";
			// 
			// lblVariantName
			// 
			this.lblVariantName.Location = new System.Drawing.Point(8, 20);
			this.lblVariantName.Name = "lblVariantName";
			this.lblVariantName.Size = new System.Drawing.Size(84, 21);
			this.lblVariantName.TabIndex = 0;
			this.lblVariantName.Text = "Name:";
			this.lblVariantName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtVariantName
			// 
			this.txtVariantName.Location = new System.Drawing.Point(96, 20);
			this.txtVariantName.Name = "txtVariantName";
			this.txtVariantName.Size = new System.Drawing.Size(276, 21);
			this.txtVariantName.TabIndex = 1;
			this.txtVariantName.Text = "";
			// 
			// lblPath
			// 
			this.lblPath.Location = new System.Drawing.Point(8, 48);
			this.lblPath.Name = "lblPath";
			this.lblPath.Size = new System.Drawing.Size(84, 21);
			this.lblPath.TabIndex = 2;
			this.lblPath.Text = "Path:";
			this.lblPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtPath
			// 
			this.txtPath.Location = new System.Drawing.Point(96, 48);
			this.txtPath.Name = "txtPath";
			this.txtPath.Size = new System.Drawing.Size(276, 21);
			this.txtPath.TabIndex = 3;
			this.txtPath.Text = "";
			// 
			// lblMode
			// 
			this.lblMode.Location = new System.Drawing.Point(8, 76);
			this.lblMode.Name = "lblMode";
			this.lblMode.Size = new System.Drawing.Size(84, 21);
			this.lblMode.TabIndex = 4;
			this.lblMode.Text = "Mode:";
			this.lblMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbxMode
			// 
			this.cbxMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxMode.Items.AddRange(new object[] {"Copy", "Convert", "Scale", "Reduce", "Enlarge", "Fit", "Fill", "Crop", "Stretch"});
			this.cbxMode.Location = new System.Drawing.Point(96, 76);
			this.cbxMode.Name = "cbxMode";
			this.cbxMode.Size = new System.Drawing.Size(100, 21);
			this.cbxMode.TabIndex = 5;
			this.cbxMode.SelectedIndexChanged += new System.EventHandler(this.cbxVariant_SelectedIndexChanged);
			// 
			// lblPercent
			// 
			this.lblPercent.Location = new System.Drawing.Point(212, 76);
			this.lblPercent.Name = "lblPercent";
			this.lblPercent.Size = new System.Drawing.Size(76, 21);
			this.lblPercent.TabIndex = 6;
			this.lblPercent.Text = "Percent:";
			this.lblPercent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nudPercent
			// 
			this.nudPercent.Location = new System.Drawing.Point(292, 76);
			this.nudPercent.Maximum = new System.Decimal(1600);
			this.nudPercent.Minimum = new System.Decimal(1);
			this.nudPercent.Name = "nudPercent";
			this.nudPercent.Size = new System.Drawing.Size(80, 21);
			this.nudPercent.TabIndex = 7;
			this.nudPercent.Value = new System.Decimal(100);
			// 
			// lblWidth
			// 
			this.lblWidth.Location = new System.Drawing.Point(8, 104);
			this.lblWidth.Name = "lblWidth";
			this.lblWidth.Size = new System.Drawing.Size(84, 21);
			this.lblWidth.TabIndex = 8;
			this.lblWidth.Text = "Width:";
			this.lblWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nudWidth
			// 
			this.nudWidth.Location = new System.Drawing.Point(96, 104);
			this.nudWidth.Maximum = new System.Decimal(10000);
			this.nudWidth.Minimum = new System.Decimal(1);
			this.nudWidth.Name = "nudWidth";
			this.nudWidth.Size = new System.Drawing.Size(100, 21);
			this.nudWidth.TabIndex = 9;
			this.nudWidth.Value = new System.Decimal(640);
			// 
			// lblHeight
			// 
			this.lblHeight.Location = new System.Drawing.Point(212, 104);
			this.lblHeight.Name = "lblHeight";
			this.lblHeight.Size = new System.Drawing.Size(76, 21);
			this.lblHeight.TabIndex = 10;
			this.lblHeight.Text = "Height:";
			this.lblHeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nudHeight
			// 
			this.nudHeight.Location = new System.Drawing.Point(292, 104);
			this.nudHeight.Maximum = new System.Decimal(10000);
			this.nudHeight.Minimum = new System.Decimal(1);
			this.nudHeight.Name = "nudHeight";
			this.nudHeight.Size = new System.Drawing.Size(80, 21);
			this.nudHeight.TabIndex = 11;
			this.nudHeight.Value = new System.Decimal(480);
			// 
			// lblFormat
			// 
			this.lblFormat.Location = new System.Drawing.Point(8, 132);
			this.lblFormat.Name = "lblFormat";
			this.lblFormat.Size = new System.Drawing.Size(84, 21);
			this.lblFormat.TabIndex = 12;
			this.lblFormat.Text = "Format:";
			this.lblFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbxFormat
			// 
			this.cbxFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxFormat.Items.AddRange(new object[] {"JPEG", "TIFF", "PNG", "GIF", "BMP"});
			this.cbxFormat.Location = new System.Drawing.Point(96, 132);
			this.cbxFormat.Name = "cbxFormat";
			this.cbxFormat.Size = new System.Drawing.Size(100, 21);
			this.cbxFormat.TabIndex = 13;
			this.cbxFormat.SelectedIndexChanged += new System.EventHandler(this.cbxVariant_SelectedIndexChanged);
			// 
			// lblQuality
			// 
			this.lblQuality.Location = new System.Drawing.Point(212, 132);
			this.lblQuality.Name = "lblQuality";
			this.lblQuality.Size = new System.Drawing.Size(76, 21);
			this.lblQuality.TabIndex = 14;
			this.lblQuality.Text = "Quality:";
			this.lblQuality.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nudQuality
			// 
			this.nudQuality.Location = new System.Drawing.Point(292, 132);
			this.nudQuality.Name = "nudQuality";
			this.nudQuality.Size = new System.Drawing.Size(80, 21);
			this.nudQuality.TabIndex = 15;
			this.nudQuality.Value = new System.Decimal(85);
			// 
			// lblCompression
			// 
			this.lblCompression.Location = new System.Drawing.Point(212, 160);
			this.lblCompression.Name = "lblCompression";
			this.lblCompression.Size = new System.Drawing.Size(76, 21);
			this.lblCompression.TabIndex = 16;
			this.lblCompression.Text = "Compression:";
			this.lblCompression.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbxCompression
			// 
			this.cbxCompression.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxCompression.Items.AddRange(new object[] {"None", "LZW"});
			this.cbxCompression.Location = new System.Drawing.Point(292, 160);
			this.cbxCompression.Name = "cbxCompression";
			this.cbxCompression.Size = new System.Drawing.Size(80, 21);
			this.cbxCompression.TabIndex = 17;
			// 
			// chbWatermark
			// 
			this.chbWatermark.Location = new System.Drawing.Point(96, 188);
			this.chbWatermark.Name = "chbWatermark";
			this.chbWatermark.Size = new System.Drawing.Size(100, 21);
			this.chbWatermark.TabIndex = 18;
			this.chbWatermark.Text = "Watermark";
			// 
			// frmProperties
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(400, 268);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.gbxPage,
																		  this.gbxTheme,
																		  this.gbxVariant,
																		  this.btnOK,
																		  this.btnCancel});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmProperties";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Properties";
			this.gbxPage.ResumeLayout(false);
			this.gbxTheme.ResumeLayout(false);
			this.gbxVariant.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nudPercent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudQuality)).EndInit();
			this.ResumeLayout(false);
		}

		public void GetData()
		{
			// The three groups share one place; only the one for the item given shows.
			gbxPage.Visible = Page != null;
			gbxTheme.Visible = Theme != null;
			gbxVariant.Visible = Variant != null;
			if (Page != null)
			{
				txtCaption.Text = Page.Description;
				txtImage.Text = Page.ImageSourcePath;
				txtImageOutput.Text = Page.ImageOutputName;
				txtMedia.Text = Page.MediaSourcePath;
				txtMediaOutput.Text = Page.MediaOutputName;
				txtLink.Text = Page.ExternalLink;
				// Unset (-1) shows as Automatic; 0, 90, 180 and 270 follow in order.
				cbxRotate.SelectedIndex = Page.Rotate < 0 ? 0 : Page.Rotate / 90 + 1;
				// Only a Flip of 1 shows as mirrored; any other value shows unchecked.
				chbMirror.Checked = Page.Flip == 1;
			}
			if (Theme != null)
			{
				txtThemeName.Text = Theme.Name;
				txtScript.Text = Theme.ScriptSourcePath;
				txtScriptOutput.Text = Theme.ScriptOutputName;
				txtStylesheet.Text = Theme.StylesheetSourcePath;
				txtStylesheetOutput.Text = Theme.StylesheetOutputName;
			}
			if (Variant != null)
			{
				txtVariantName.Text = Variant.Name;
				txtPath.Text = Variant.Path;
				cbxMode.SelectedItem = Variant.Mode;
				cbxFormat.SelectedItem = Variant.Format;
				cbxCompression.SelectedItem = Variant.Compression;
				// Values a mode or format does not use read as 0 or -1; the fields then keep their
				// defaults for when that mode or format is chosen.
				if (Variant.Width > 0)
				{
					// Width alone decides whether Height is loaded too, and NumericUpDown rejects
					// any value outside 1 to 10000 with an ArgumentOutOfRangeException.
					nudWidth.Value = Variant.Width;
					nudHeight.Value = Variant.Height;
				}
				if (Variant.Percent > 0)
				{
					nudPercent.Value = Variant.Percent;
				}
				if (Variant.Quality > -1)
				{
					// nudQuality keeps the NumericUpDown default range of 0 to 100, so a stored
					// quality of 0 passes the check and is shown.
					nudQuality.Value = Variant.Quality;
				}
				chbWatermark.Checked = Variant.Watermark != 0;
				// An unknown mode selects nothing, so no change event has set the fields yet.
				cbxVariant_SelectedIndexChanged(cbxMode, new EventArgs());
			}
		}

		/// <summary>
		/// Writes the fields back through the setters, which skip unchanged values, so only what
		/// changed marks the item changed or its images stale.
		/// </summary>
		public void SetData()
		{
			if (Page != null)
			{
				// The loader holds the page's item while it loads the page.
				lock (Page.BaseItem)
				{
					Page.Description = txtCaption.Text;
					// Turning before a new file is set lets the file's synchronous load use the
					// new turn.
					Page.Rotate = cbxRotate.SelectedIndex == 0 ? -1 : (cbxRotate.SelectedIndex - 1) * 90;
					// Flip is written only when the box disagrees with it, so a stored value other
					// than 0 or 1 stays as it is unless the box is toggled. The rotate line above
					// maps back the other way: index 3 gives (3 - 1) * 90 = 180, and index 0 gives
					// -1.
					if (chbMirror.Checked != (Page.Flip == 1))
					{
						Page.Flip = chbMirror.Checked ? 1 : 0;
					}
					Page.ImageSourcePath = txtImage.Text;
					// A photo inserted by hand is named from its image as Add Photos names it.
					if (txtImageOutput.Text == "" && txtImage.Text != "")
					{
						// The name is chosen against the names MainForm already uses. It is
						// written into the text box, so the next line stores it and the box shows
						// it.
						txtImageOutput.Text = MainForm.getImageOutputName(new FileInfo(txtImage.Text), MainForm.getImageOutputNames());
					}
					Page.ImageOutputName = txtImageOutput.Text;
					Page.MediaSourcePath = txtMedia.Text;
					Page.MediaOutputName = txtMediaOutput.Text;
					Page.ExternalLink = txtLink.Text;
				}
			}
			if (Theme != null)
			{
				// The Name setter rebuilds the output names, so the names shown are set after it.
				Theme.ScriptSourcePath = txtScript.Text;
				Theme.StylesheetSourcePath = txtStylesheet.Text;
				Theme.Name = txtThemeName.Text;
				Theme.ScriptOutputName = txtScriptOutput.Text;
				Theme.StylesheetOutputName = txtStylesheetOutput.Text;
			}
			if (Variant != null)
			{
				// The Name setter resets Path, so the path shown is set after it. A path must end
				// in "/", or reading the album script back drops its last part (getCommonPath).
				Variant.Name = txtVariantName.Text;
				// For example, "large" becomes "large/", while "" and "large/" are stored as
				// typed.
				Variant.Path = txtPath.Text == "" || txtPath.Text.EndsWith("/") ? txtPath.Text : txtPath.Text + "/";
				Variant.Mode = cbxMode.Text;
				// The Enabled flags come from the last run of cbxVariant_SelectedIndexChanged.
				// Switching from Fit to Scale therefore stores Percent and leaves the old Width
				// and Height in the variant.
				if (nudWidth.Enabled)
				{
					Variant.Width = (int)nudWidth.Value;
					Variant.Height = (int)nudHeight.Value;
				}
				if (nudPercent.Enabled)
				{
					Variant.Percent = (int)nudPercent.Value;
				}
				// Under Copy the format is disabled, so the variant keeps the format it had.
				if (cbxFormat.Enabled)
				{
					Variant.Format = cbxFormat.Text;
				}
				if (nudQuality.Enabled)
				{
					Variant.Quality = (int)nudQuality.Value;
				}
				// The Compression setter has no change check and would always ask for new images.
				if (cbxCompression.Enabled && cbxCompression.Text != Variant.Compression)
				{
					Variant.Compression = cbxCompression.Text;
				}
				// As with Flip, any nonzero watermark value stays as it is unless the box is
				// toggled.
				if (chbWatermark.Checked != (Variant.Watermark != 0))
				{
					Variant.Watermark = chbWatermark.Checked ? 1 : 0;
					// The watermark is drawn into the images, but its setter does not ask for new
					// ones.
					Variant.ReloadRequired = true;
				}
			}
		}

		/// <summary>
		/// btnOK carries DialogResult.OK, so the dialog closes only after this handler returns, and
		/// the values are stored before the caller gets the result. The wait cursor covers setters
		/// that may load a new photo.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			SetData();
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Each browse button passes its own text box and a label for the file kind to
		/// MainForm.BrowseFile.
		/// </summary>
		private void btnBrowseImage_Click(object sender, System.EventArgs e)
		{
			MainForm.BrowseFile(txtImage, "Image");
		}

		private void btnBrowseMedia_Click(object sender, System.EventArgs e)
		{
			MainForm.BrowseFile(txtMedia, "Audio/Video");
		}

		private void btnBrowseScript_Click(object sender, System.EventArgs e)
		{
			MainForm.BrowseFile(txtScript, "Theme Script");
		}

		private void btnBrowseStylesheet_Click(object sender, System.EventArgs e)
		{
			MainForm.BrowseFile(txtStylesheet, "Theme Stylesheet");
		}

		private void cbxVariant_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the fields the chosen mode and format use can be edited, and only those are
			// written back. Copy keeps the source file, so it has no format; any other mode takes
			// JPEG until a format is chosen.
			nudWidth.Enabled = Array.IndexOf(SizedModes, cbxMode.Text) > -1;
			nudHeight.Enabled = nudWidth.Enabled;
			nudPercent.Enabled = cbxMode.Text == "Scale";
			cbxFormat.Enabled = cbxMode.Text != "Copy";
			// Selecting JPEG here raises SelectedIndexChanged on cbxFormat, which runs this
			// handler once more. That inner run finds a format selected, sets the same flags and
			// does not recurse.
			if (cbxFormat.Enabled && cbxFormat.SelectedIndex < 0)
			{
				cbxFormat.SelectedItem = "JPEG";
			}
			// For example, mode Scale with PNG leaves Percent and Format as the only
			// mode-dependent fields that can be edited. Picking TIFF afterwards runs this again
			// through cbxFormat and enables Compression.
			nudQuality.Enabled = cbxFormat.Enabled && cbxFormat.Text == "JPEG";
			cbxCompression.Enabled = cbxFormat.Enabled && cbxFormat.Text == "TIFF";
		}
	}
}
