/*
 * A dialog that edits the text and image watermark settings stored on the main form, previews them
 * over one generated album image, and records which pages and variants get watermarks. The caller
 * sets MainForm and calls GetData before the form loads: Load selects list items that GetData
 * adds, and updateFont needs the font GetData creates. Control events funnel through
 * Control_Updated, which rebuilds the font and calls redraw, so pbxImage_Paint redraws the preview
 * with the AlbumVariant watermark helpers. On OK, btnOK_Click compares the controls with the
 * stored settings, clears the cached image sizes of affected page and variant pairs, and then
 * SetData writes the controls back. The form owns WatermarkFont, WatermarkImage, TexturePen and
 * the preview bitmap, and replaces each one as the settings change.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.IO;

namespace Telvovik
{
	public class frmWatermark : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtText;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TrackBar tbrOpacity;
		private System.Windows.Forms.Button btnFont;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TrackBar tbrMargin;
		private System.Windows.Forms.TextBox txtFont;
		private System.Windows.Forms.RadioButton rdbML;
		private System.Windows.Forms.RadioButton rdbBL;
		private System.Windows.Forms.RadioButton rdbBC;
		private System.Windows.Forms.RadioButton rdbMC;
		private System.Windows.Forms.RadioButton rdbTC;
		private System.Windows.Forms.RadioButton rdbBR;
		private System.Windows.Forms.RadioButton rdbMR;
		private System.Windows.Forms.RadioButton rdbTR;
		private System.Windows.Forms.RadioButton rdbTL;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TrackBar tbrSize;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.CheckBox chbVertical;
		private System.Windows.Forms.CheckBox chbText;
		private System.Windows.Forms.Label lblSize;
		private System.Windows.Forms.Label lblOpacity;
		private System.Windows.Forms.GroupBox gbxText;
		private System.Windows.Forms.RadioButton rdbMC2;
		private System.Windows.Forms.RadioButton rdbML2;
		private System.Windows.Forms.RadioButton rdbTR2;
		private System.Windows.Forms.RadioButton rdbMR2;
		private System.Windows.Forms.RadioButton rdbTC2;
		private System.Windows.Forms.RadioButton rdbBL2;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TrackBar tbrSize2;
		private System.Windows.Forms.TrackBar tbrOpacity2;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.RadioButton rdbBR2;
		private System.Windows.Forms.RadioButton rdbBC2;
		private System.Windows.Forms.TrackBar tbrMargin2;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.RadioButton rdbTL2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.CheckBox chbImage;
		private System.Windows.Forms.Button btnBrowseImage;
		private System.Windows.Forms.TextBox txtImage;
		private System.Windows.Forms.Label lblMargin2;
		private System.Windows.Forms.Label lblOpacity2;
		private System.Windows.Forms.Label lblSize2;
		private System.Windows.Forms.GroupBox gbxImage;
		private System.Windows.Forms.CheckBox chbEmboss;
		private System.Windows.Forms.CheckBox chbRelative;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckedListBox clbVariants;
		private System.Windows.Forms.GroupBox gbxPreview;
		private System.Windows.Forms.PictureBox pbxImage;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.CheckedListBox clbPages;

		/// <summary>
		/// Source of Settings, Album and the page and variant list views; it must be set before
		/// GetData runs or the form loads.
		/// </summary>
		public frmMain MainForm;
		private System.Windows.Forms.LinkLabel lnkSelectAll;
		private System.Windows.Forms.LinkLabel lnkClearAll;
		private System.Windows.Forms.Label lblMargin;
		/// <summary>
		/// False from the constructor; btnOK_Click sets it when at least one page and variant pair
		/// had its cached image size cleared.
		/// </summary>
		public bool ReloadRequired;

		/// <summary>
		/// Replaced by updateFont on every control update, which disposes the previous instance.
		/// </summary>
		private Font WatermarkFont;
		private Color WatermarkColor;
		/// <summary>
		/// Bitmap loaded from the path in txtImage, or null when that load fails; passed by ref to
		/// the image watermark preview.
		/// </summary>
		private Bitmap WatermarkImage;
		/// <summary>
		/// Pen built in Load from a tiled 2x2 black and white pattern and used to outline margins
		/// on the preview.
		/// </summary>
		private Pen TexturePen;

		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmWatermark));
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.gbxPreview = new System.Windows.Forms.GroupBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pbxImage = new System.Windows.Forms.PictureBox();
			this.btnBrowseImage = new System.Windows.Forms.Button();
			this.gbxText = new System.Windows.Forms.GroupBox();
			this.chbRelative = new System.Windows.Forms.CheckBox();
			this.chbEmboss = new System.Windows.Forms.CheckBox();
			this.rdbMC = new System.Windows.Forms.RadioButton();
			this.rdbML = new System.Windows.Forms.RadioButton();
			this.rdbTR = new System.Windows.Forms.RadioButton();
			this.rdbMR = new System.Windows.Forms.RadioButton();
			this.rdbTC = new System.Windows.Forms.RadioButton();
			this.rdbBL = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.lblMargin = new System.Windows.Forms.Label();
			this.chbVertical = new System.Windows.Forms.CheckBox();
			this.lblOpacity = new System.Windows.Forms.Label();
			this.tbrSize = new System.Windows.Forms.TrackBar();
			this.lblSize = new System.Windows.Forms.Label();
			this.tbrOpacity = new System.Windows.Forms.TrackBar();
			this.label5 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.rdbBR = new System.Windows.Forms.RadioButton();
			this.rdbBC = new System.Windows.Forms.RadioButton();
			this.tbrMargin = new System.Windows.Forms.TrackBar();
			this.txtFont = new System.Windows.Forms.TextBox();
			this.btnFont = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.rdbTL = new System.Windows.Forms.RadioButton();
			this.txtText = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.chbText = new System.Windows.Forms.CheckBox();
			this.gbxImage = new System.Windows.Forms.GroupBox();
			this.lblMargin2 = new System.Windows.Forms.Label();
			this.lblOpacity2 = new System.Windows.Forms.Label();
			this.lblSize2 = new System.Windows.Forms.Label();
			this.rdbMC2 = new System.Windows.Forms.RadioButton();
			this.rdbML2 = new System.Windows.Forms.RadioButton();
			this.rdbTR2 = new System.Windows.Forms.RadioButton();
			this.rdbMR2 = new System.Windows.Forms.RadioButton();
			this.rdbTC2 = new System.Windows.Forms.RadioButton();
			this.rdbBL2 = new System.Windows.Forms.RadioButton();
			this.label6 = new System.Windows.Forms.Label();
			this.tbrSize2 = new System.Windows.Forms.TrackBar();
			this.tbrOpacity2 = new System.Windows.Forms.TrackBar();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.rdbBR2 = new System.Windows.Forms.RadioButton();
			this.rdbBC2 = new System.Windows.Forms.RadioButton();
			this.tbrMargin2 = new System.Windows.Forms.TrackBar();
			this.label14 = new System.Windows.Forms.Label();
			this.rdbTL2 = new System.Windows.Forms.RadioButton();
			this.txtImage = new System.Windows.Forms.TextBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.chbImage = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.clbPages = new System.Windows.Forms.CheckedListBox();
			this.clbVariants = new System.Windows.Forms.CheckedListBox();
			this.lnkSelectAll = new System.Windows.Forms.LinkLabel();
			this.lnkClearAll = new System.Windows.Forms.LinkLabel();
			this.gbxPreview.SuspendLayout();
			this.panel1.SuspendLayout();
			this.gbxText.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbrSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbrOpacity)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbrMargin)).BeginInit();
			this.gbxImage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbrSize2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbrOpacity2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbrMargin2)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(540, 384);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 24);
			this.btnOK.TabIndex = 5;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(616, 384);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 24);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// gbxPreview
			// 
			this.gbxPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbxPreview.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.panel1});
			this.gbxPreview.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.gbxPreview.Location = new System.Drawing.Point(328, 8);
			this.gbxPreview.Name = "gbxPreview";
			this.gbxPreview.Size = new System.Drawing.Size(360, 368);
			this.gbxPreview.TabIndex = 1;
			this.gbxPreview.TabStop = false;
			this.gbxPreview.Text = "Preview";
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.AutoScroll = true;
			this.panel1.BackColor = System.Drawing.SystemColors.Window;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.pbxImage});
			this.panel1.Location = new System.Drawing.Point(8, 16);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(344, 344);
			this.panel1.TabIndex = 7;
			// 
			// pbxImage
			// 
			this.pbxImage.BackColor = System.Drawing.SystemColors.Window;
			this.pbxImage.Name = "pbxImage";
			this.pbxImage.Size = new System.Drawing.Size(164, 152);
			this.pbxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pbxImage.TabIndex = 9;
			this.pbxImage.TabStop = false;
			this.pbxImage.Paint += new System.Windows.Forms.PaintEventHandler(this.pbxImage_Paint);
			// 
			// btnBrowseImage
			// 
			this.btnBrowseImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnBrowseImage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnBrowseImage.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.btnBrowseImage.Location = new System.Drawing.Point(240, 20);
			this.btnBrowseImage.Name = "btnBrowseImage";
			this.btnBrowseImage.Size = new System.Drawing.Size(60, 20);
			this.btnBrowseImage.TabIndex = 2;
			this.btnBrowseImage.Text = "Open...";
			this.btnBrowseImage.Click += new System.EventHandler(this.btnBrowseImage_Click);
			// 
			// gbxText
			// 
			this.gbxText.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this.chbRelative,
																				  this.chbEmboss,
																				  this.rdbMC,
																				  this.rdbML,
																				  this.rdbTR,
																				  this.rdbMR,
																				  this.rdbTC,
																				  this.rdbBL,
																				  this.label1,
																				  this.lblMargin,
																				  this.chbVertical,
																				  this.lblOpacity,
																				  this.tbrSize,
																				  this.lblSize,
																				  this.tbrOpacity,
																				  this.label5,
																				  this.label2,
																				  this.rdbBR,
																				  this.rdbBC,
																				  this.tbrMargin,
																				  this.txtFont,
																				  this.btnFont,
																				  this.label3,
																				  this.rdbTL,
																				  this.txtText,
																				  this.groupBox1});
			this.gbxText.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.gbxText.Location = new System.Drawing.Point(8, 8);
			this.gbxText.Name = "gbxText";
			this.gbxText.Size = new System.Drawing.Size(312, 144);
			this.gbxText.TabIndex = 1;
			this.gbxText.TabStop = false;
			// 
			// chbRelative
			// 
			this.chbRelative.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.chbRelative.Location = new System.Drawing.Point(240, 52);
			this.chbRelative.Name = "chbRelative";
			this.chbRelative.Size = new System.Drawing.Size(64, 16);
			this.chbRelative.TabIndex = 4;
			this.chbRelative.Text = "Relative";
			this.chbRelative.Click += new System.EventHandler(this.Control_Updated);
			// 
			// chbEmboss
			// 
			this.chbEmboss.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.chbEmboss.Location = new System.Drawing.Point(240, 20);
			this.chbEmboss.Name = "chbEmboss";
			this.chbEmboss.Size = new System.Drawing.Size(64, 16);
			this.chbEmboss.TabIndex = 2;
			this.chbEmboss.Text = "Emboss";
			this.chbEmboss.Click += new System.EventHandler(this.Control_Updated);
			// 
			// rdbMC
			// 
			this.rdbMC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.rdbMC.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rdbMC.Location = new System.Drawing.Point(264, 100);
			this.rdbMC.Name = "rdbMC";
			this.rdbMC.Size = new System.Drawing.Size(12, 12);
			this.rdbMC.TabIndex = 12;
			this.rdbMC.Click += new System.EventHandler(this.Control_Updated);
			// 
			// rdbML
			// 
			this.rdbML.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.rdbML.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rdbML.Location = new System.Drawing.Point(240, 100);
			this.rdbML.Name = "rdbML";
			this.rdbML.Size = new System.Drawing.Size(12, 12);
			this.rdbML.TabIndex = 11;
			this.rdbML.Click += new System.EventHandler(this.Control_Updated);
			// 
			// rdbTR
			// 
			this.rdbTR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.rdbTR.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rdbTR.Location = new System.Drawing.Point(288, 76);
			this.rdbTR.Name = "rdbTR";
			this.rdbTR.Size = new System.Drawing.Size(12, 12);
			this.rdbTR.TabIndex = 10;
			this.rdbTR.Click += new System.EventHandler(this.Control_Updated);
			// 
			// rdbMR
			// 
			this.rdbMR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.rdbMR.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rdbMR.Location = new System.Drawing.Point(288, 100);
			this.rdbMR.Name = "rdbMR";
			this.rdbMR.Size = new System.Drawing.Size(12, 12);
			this.rdbMR.TabIndex = 13;
			this.rdbMR.Click += new System.EventHandler(this.Control_Updated);
			// 
			// rdbTC
			// 
			this.rdbTC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.rdbTC.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rdbTC.Location = new System.Drawing.Point(264, 76);
			this.rdbTC.Name = "rdbTC";
			this.rdbTC.Size = new System.Drawing.Size(12, 12);
			this.rdbTC.TabIndex = 9;
			this.rdbTC.Click += new System.EventHandler(this.Control_Updated);
			// 
			// rdbBL
			// 
			this.rdbBL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.rdbBL.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rdbBL.Location = new System.Drawing.Point(240, 124);
			this.rdbBL.Name = "rdbBL";
			this.rdbBL.Size = new System.Drawing.Size(12, 12);
			this.rdbBL.TabIndex = 14;
			this.rdbBL.Click += new System.EventHandler(this.Control_Updated);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(44, 16);
			this.label1.TabIndex = 10;
			this.label1.Text = "Text";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblMargin
			// 
			this.lblMargin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblMargin.Location = new System.Drawing.Point(200, 120);
			this.lblMargin.Name = "lblMargin";
			this.lblMargin.Size = new System.Drawing.Size(36, 16);
			this.lblMargin.TabIndex = 33;
			this.lblMargin.Text = "lbl";
			this.lblMargin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chbVertical
			// 
			this.chbVertical.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.chbVertical.Location = new System.Drawing.Point(240, 36);
			this.chbVertical.Name = "chbVertical";
			this.chbVertical.Size = new System.Drawing.Size(64, 16);
			this.chbVertical.TabIndex = 3;
			this.chbVertical.Text = "Vertical";
			this.chbVertical.Click += new System.EventHandler(this.Control_Updated);
			// 
			// lblOpacity
			// 
			this.lblOpacity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblOpacity.Location = new System.Drawing.Point(200, 96);
			this.lblOpacity.Name = "lblOpacity";
			this.lblOpacity.Size = new System.Drawing.Size(36, 16);
			this.lblOpacity.TabIndex = 32;
			this.lblOpacity.Text = "lbl";
			this.lblOpacity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbrSize
			// 
			this.tbrSize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbrSize.AutoSize = false;
			this.tbrSize.LargeChange = 6;
			this.tbrSize.Location = new System.Drawing.Point(56, 68);
			this.tbrSize.Maximum = 96;
			this.tbrSize.Minimum = 2;
			this.tbrSize.Name = "tbrSize";
			this.tbrSize.Size = new System.Drawing.Size(140, 45);
			this.tbrSize.TabIndex = 5;
			this.tbrSize.TickFrequency = 6;
			this.tbrSize.Value = 2;
			this.tbrSize.Scroll += new System.EventHandler(this.Control_Updated);
			// 
			// lblSize
			// 
			this.lblSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblSize.Location = new System.Drawing.Point(200, 72);
			this.lblSize.Name = "lblSize";
			this.lblSize.Size = new System.Drawing.Size(36, 16);
			this.lblSize.TabIndex = 31;
			this.lblSize.Text = "lbl";
			this.lblSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbrOpacity
			// 
			this.tbrOpacity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbrOpacity.AutoSize = false;
			this.tbrOpacity.LargeChange = 16;
			this.tbrOpacity.Location = new System.Drawing.Point(56, 92);
			this.tbrOpacity.Maximum = 255;
			this.tbrOpacity.Minimum = 1;
			this.tbrOpacity.Name = "tbrOpacity";
			this.tbrOpacity.Size = new System.Drawing.Size(140, 45);
			this.tbrOpacity.TabIndex = 6;
			this.tbrOpacity.TickFrequency = 16;
			this.tbrOpacity.Value = 1;
			this.tbrOpacity.Scroll += new System.EventHandler(this.Control_Updated);
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(8, 72);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(44, 16);
			this.label5.TabIndex = 29;
			this.label5.Text = "Size";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(8, 96);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(44, 16);
			this.label2.TabIndex = 12;
			this.label2.Text = "Opacity";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rdbBR
			// 
			this.rdbBR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.rdbBR.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rdbBR.Location = new System.Drawing.Point(288, 124);
			this.rdbBR.Name = "rdbBR";
			this.rdbBR.Size = new System.Drawing.Size(12, 12);
			this.rdbBR.TabIndex = 16;
			this.rdbBR.Click += new System.EventHandler(this.Control_Updated);
			// 
			// rdbBC
			// 
			this.rdbBC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.rdbBC.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rdbBC.Location = new System.Drawing.Point(264, 124);
			this.rdbBC.Name = "rdbBC";
			this.rdbBC.Size = new System.Drawing.Size(12, 12);
			this.rdbBC.TabIndex = 15;
			this.rdbBC.Click += new System.EventHandler(this.Control_Updated);
			// 
			// tbrMargin
			// 
			this.tbrMargin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbrMargin.AutoSize = false;
			this.tbrMargin.LargeChange = 6;
			this.tbrMargin.Location = new System.Drawing.Point(56, 116);
			this.tbrMargin.Maximum = 96;
			this.tbrMargin.Name = "tbrMargin";
			this.tbrMargin.Size = new System.Drawing.Size(140, 45);
			this.tbrMargin.TabIndex = 7;
			this.tbrMargin.TickFrequency = 6;
			this.tbrMargin.Value = 1;
			this.tbrMargin.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tbrMargin_MouseUp);
			this.tbrMargin.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tbrMargin_MouseDown);
			this.tbrMargin.Scroll += new System.EventHandler(this.Control_Updated);
			// 
			// txtFont
			// 
			this.txtFont.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtFont.BackColor = System.Drawing.SystemColors.Control;
			this.txtFont.Enabled = false;
			this.txtFont.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtFont.Location = new System.Drawing.Point(60, 44);
			this.txtFont.Name = "txtFont";
			this.txtFont.Size = new System.Drawing.Size(172, 21);
			this.txtFont.TabIndex = 16;
			this.txtFont.Text = "";
			// 
			// btnFont
			// 
			this.btnFont.Location = new System.Drawing.Point(8, 44);
			this.btnFont.Name = "btnFont";
			this.btnFont.Size = new System.Drawing.Size(48, 20);
			this.btnFont.TabIndex = 1;
			this.btnFont.Text = "Font...";
			this.btnFont.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnFont.Click += new System.EventHandler(this.btnFont_Click);
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(8, 120);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(44, 16);
			this.label3.TabIndex = 15;
			this.label3.Text = "Margin";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rdbTL
			// 
			this.rdbTL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.rdbTL.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rdbTL.Location = new System.Drawing.Point(240, 76);
			this.rdbTL.Name = "rdbTL";
			this.rdbTL.Size = new System.Drawing.Size(12, 12);
			this.rdbTL.TabIndex = 8;
			this.rdbTL.Click += new System.EventHandler(this.Control_Updated);
			// 
			// txtText
			// 
			this.txtText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtText.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtText.Location = new System.Drawing.Point(60, 20);
			this.txtText.Name = "txtText";
			this.txtText.Size = new System.Drawing.Size(172, 21);
			this.txtText.TabIndex = 0;
			this.txtText.Text = "";
			this.txtText.TextChanged += new System.EventHandler(this.Control_Updated);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Location = new System.Drawing.Point(244, 76);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(52, 56);
			this.groupBox1.TabIndex = 27;
			this.groupBox1.TabStop = false;
			// 
			// chbText
			// 
			this.chbText.Location = new System.Drawing.Point(16, 8);
			this.chbText.Name = "chbText";
			this.chbText.Size = new System.Drawing.Size(48, 16);
			this.chbText.TabIndex = 0;
			this.chbText.Text = "Text";
			this.chbText.Click += new System.EventHandler(this.Control_Updated);
			// 
			// gbxImage
			// 
			this.gbxImage.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.lblMargin2,
																				   this.lblOpacity2,
																				   this.lblSize2,
																				   this.rdbMC2,
																				   this.rdbML2,
																				   this.rdbTR2,
																				   this.rdbMR2,
																				   this.rdbTC2,
																				   this.rdbBL2,
																				   this.label6,
																				   this.tbrSize2,
																				   this.tbrOpacity2,
																				   this.label11,
																				   this.label12,
																				   this.rdbBR2,
																				   this.rdbBC2,
																				   this.tbrMargin2,
																				   this.label14,
																				   this.rdbTL2,
																				   this.txtImage,
																				   this.groupBox3,
																				   this.btnBrowseImage});
			this.gbxImage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.gbxImage.Location = new System.Drawing.Point(8, 156);
			this.gbxImage.Name = "gbxImage";
			this.gbxImage.Size = new System.Drawing.Size(312, 120);
			this.gbxImage.TabIndex = 3;
			this.gbxImage.TabStop = false;
			// 
			// lblMargin2
			// 
			this.lblMargin2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblMargin2.Location = new System.Drawing.Point(200, 96);
			this.lblMargin2.Name = "lblMargin2";
			this.lblMargin2.Size = new System.Drawing.Size(36, 16);
			this.lblMargin2.TabIndex = 33;
			this.lblMargin2.Text = "lbl";
			this.lblMargin2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblOpacity2
			// 
			this.lblOpacity2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblOpacity2.Location = new System.Drawing.Point(200, 72);
			this.lblOpacity2.Name = "lblOpacity2";
			this.lblOpacity2.Size = new System.Drawing.Size(36, 16);
			this.lblOpacity2.TabIndex = 32;
			this.lblOpacity2.Text = "lbl";
			this.lblOpacity2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblSize2
			// 
			this.lblSize2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblSize2.Location = new System.Drawing.Point(200, 48);
			this.lblSize2.Name = "lblSize2";
			this.lblSize2.Size = new System.Drawing.Size(36, 16);
			this.lblSize2.TabIndex = 31;
			this.lblSize2.Text = "lbl";
			this.lblSize2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rdbMC2
			// 
			this.rdbMC2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.rdbMC2.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rdbMC2.Location = new System.Drawing.Point(264, 76);
			this.rdbMC2.Name = "rdbMC2";
			this.rdbMC2.Size = new System.Drawing.Size(12, 12);
			this.rdbMC2.TabIndex = 10;
			this.rdbMC2.Click += new System.EventHandler(this.Control_Updated);
			// 
			// rdbML2
			// 
			this.rdbML2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.rdbML2.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rdbML2.Location = new System.Drawing.Point(240, 76);
			this.rdbML2.Name = "rdbML2";
			this.rdbML2.Size = new System.Drawing.Size(12, 12);
			this.rdbML2.TabIndex = 9;
			this.rdbML2.Click += new System.EventHandler(this.Control_Updated);
			// 
			// rdbTR2
			// 
			this.rdbTR2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.rdbTR2.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rdbTR2.Location = new System.Drawing.Point(288, 52);
			this.rdbTR2.Name = "rdbTR2";
			this.rdbTR2.Size = new System.Drawing.Size(12, 12);
			this.rdbTR2.TabIndex = 8;
			this.rdbTR2.Click += new System.EventHandler(this.Control_Updated);
			// 
			// rdbMR2
			// 
			this.rdbMR2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.rdbMR2.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rdbMR2.Location = new System.Drawing.Point(288, 76);
			this.rdbMR2.Name = "rdbMR2";
			this.rdbMR2.Size = new System.Drawing.Size(12, 12);
			this.rdbMR2.TabIndex = 11;
			this.rdbMR2.Click += new System.EventHandler(this.Control_Updated);
			// 
			// rdbTC2
			// 
			this.rdbTC2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.rdbTC2.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rdbTC2.Location = new System.Drawing.Point(264, 52);
			this.rdbTC2.Name = "rdbTC2";
			this.rdbTC2.Size = new System.Drawing.Size(12, 12);
			this.rdbTC2.TabIndex = 7;
			this.rdbTC2.Click += new System.EventHandler(this.Control_Updated);
			// 
			// rdbBL2
			// 
			this.rdbBL2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.rdbBL2.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rdbBL2.Location = new System.Drawing.Point(240, 100);
			this.rdbBL2.Name = "rdbBL2";
			this.rdbBL2.Size = new System.Drawing.Size(12, 12);
			this.rdbBL2.TabIndex = 12;
			this.rdbBL2.Click += new System.EventHandler(this.Control_Updated);
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(8, 24);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(44, 16);
			this.label6.TabIndex = 10;
			this.label6.Text = "Image";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbrSize2
			// 
			this.tbrSize2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbrSize2.AutoSize = false;
			this.tbrSize2.LargeChange = 25;
			this.tbrSize2.Location = new System.Drawing.Point(56, 44);
			this.tbrSize2.Maximum = 200;
			this.tbrSize2.Minimum = 1;
			this.tbrSize2.Name = "tbrSize2";
			this.tbrSize2.Size = new System.Drawing.Size(140, 45);
			this.tbrSize2.TabIndex = 3;
			this.tbrSize2.TickFrequency = 12;
			this.tbrSize2.Value = 100;
			this.tbrSize2.Scroll += new System.EventHandler(this.Control_Updated);
			// 
			// tbrOpacity2
			// 
			this.tbrOpacity2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbrOpacity2.AutoSize = false;
			this.tbrOpacity2.LargeChange = 16;
			this.tbrOpacity2.Location = new System.Drawing.Point(56, 68);
			this.tbrOpacity2.Maximum = 255;
			this.tbrOpacity2.Minimum = 1;
			this.tbrOpacity2.Name = "tbrOpacity2";
			this.tbrOpacity2.Size = new System.Drawing.Size(140, 45);
			this.tbrOpacity2.TabIndex = 4;
			this.tbrOpacity2.TickFrequency = 16;
			this.tbrOpacity2.Value = 1;
			this.tbrOpacity2.Scroll += new System.EventHandler(this.Control_Updated);
			// 
			// label11
			// 
			this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label11.Location = new System.Drawing.Point(8, 48);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(44, 16);
			this.label11.TabIndex = 29;
			this.label11.Text = "Size";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label12
			// 
			this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label12.Location = new System.Drawing.Point(8, 72);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(44, 16);
			this.label12.TabIndex = 12;
			this.label12.Text = "Opacity";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rdbBR2
			// 
			this.rdbBR2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.rdbBR2.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rdbBR2.Location = new System.Drawing.Point(288, 100);
			this.rdbBR2.Name = "rdbBR2";
			this.rdbBR2.Size = new System.Drawing.Size(12, 12);
			this.rdbBR2.TabIndex = 14;
			this.rdbBR2.Click += new System.EventHandler(this.Control_Updated);
			// 
			// rdbBC2
			// 
			this.rdbBC2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.rdbBC2.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rdbBC2.Location = new System.Drawing.Point(264, 100);
			this.rdbBC2.Name = "rdbBC2";
			this.rdbBC2.Size = new System.Drawing.Size(12, 12);
			this.rdbBC2.TabIndex = 13;
			this.rdbBC2.Click += new System.EventHandler(this.Control_Updated);
			// 
			// tbrMargin2
			// 
			this.tbrMargin2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbrMargin2.AutoSize = false;
			this.tbrMargin2.LargeChange = 6;
			this.tbrMargin2.Location = new System.Drawing.Point(56, 92);
			this.tbrMargin2.Maximum = 96;
			this.tbrMargin2.Name = "tbrMargin2";
			this.tbrMargin2.Size = new System.Drawing.Size(140, 45);
			this.tbrMargin2.TabIndex = 5;
			this.tbrMargin2.TickFrequency = 6;
			this.tbrMargin2.Value = 1;
			this.tbrMargin2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tbrMargin2_MouseUp);
			this.tbrMargin2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tbrMargin2_MouseDown);
			this.tbrMargin2.Scroll += new System.EventHandler(this.Control_Updated);
			// 
			// label14
			// 
			this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label14.Location = new System.Drawing.Point(8, 96);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(44, 16);
			this.label14.TabIndex = 15;
			this.label14.Text = "Margin";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rdbTL2
			// 
			this.rdbTL2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.rdbTL2.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rdbTL2.Location = new System.Drawing.Point(240, 52);
			this.rdbTL2.Name = "rdbTL2";
			this.rdbTL2.Size = new System.Drawing.Size(12, 12);
			this.rdbTL2.TabIndex = 6;
			this.rdbTL2.Click += new System.EventHandler(this.Control_Updated);
			// 
			// txtImage
			// 
			this.txtImage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtImage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtImage.Location = new System.Drawing.Point(60, 20);
			this.txtImage.Name = "txtImage";
			this.txtImage.Size = new System.Drawing.Size(172, 21);
			this.txtImage.TabIndex = 0;
			this.txtImage.Text = "";
			this.txtImage.Validated += new System.EventHandler(this.txtImage_Validated);
			// 
			// groupBox3
			// 
			this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox3.Location = new System.Drawing.Point(244, 52);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(52, 56);
			this.groupBox3.TabIndex = 27;
			this.groupBox3.TabStop = false;
			// 
			// chbImage
			// 
			this.chbImage.Location = new System.Drawing.Point(16, 156);
			this.chbImage.Name = "chbImage";
			this.chbImage.Size = new System.Drawing.Size(56, 16);
			this.chbImage.TabIndex = 2;
			this.chbImage.Text = "Image";
			this.chbImage.Click += new System.EventHandler(this.Control_Updated);
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.lnkClearAll,
																					this.lnkSelectAll,
																					this.clbPages,
																					this.clbVariants});
			this.groupBox2.Location = new System.Drawing.Point(8, 280);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(312, 96);
			this.groupBox2.TabIndex = 4;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Apply to";
			// 
			// clbPages
			// 
			this.clbPages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.clbPages.IntegralHeight = false;
			this.clbPages.Location = new System.Drawing.Point(8, 20);
			this.clbPages.Name = "clbPages";
			this.clbPages.ScrollAlwaysVisible = true;
			this.clbPages.Size = new System.Drawing.Size(164, 68);
			this.clbPages.TabIndex = 1;
			this.clbPages.SelectedIndexChanged += new System.EventHandler(this.clbPages_SelectedIndexChanged);
			this.clbPages.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbPages_ItemCheck);
			// 
			// clbVariants
			// 
			this.clbVariants.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.clbVariants.IntegralHeight = false;
			this.clbVariants.Location = new System.Drawing.Point(180, 20);
			this.clbVariants.Name = "clbVariants";
			this.clbVariants.ScrollAlwaysVisible = true;
			this.clbVariants.Size = new System.Drawing.Size(124, 68);
			this.clbVariants.TabIndex = 0;
			this.clbVariants.SelectedIndexChanged += new System.EventHandler(this.clbVariants_SelectedIndexChanged);
			this.clbVariants.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbVariants_ItemCheck);
			// 
			// lnkSelectAll
			// 
			this.lnkSelectAll.AutoSize = true;
			this.lnkSelectAll.Location = new System.Drawing.Point(204, 0);
			this.lnkSelectAll.Name = "lnkSelectAll";
			this.lnkSelectAll.Size = new System.Drawing.Size(50, 14);
			this.lnkSelectAll.TabIndex = 2;
			this.lnkSelectAll.TabStop = true;
			this.lnkSelectAll.Text = "Select All";
			this.lnkSelectAll.Click += new System.EventHandler(this.lnkSelectAll_Click);
			// 
			// lnkClearAll
			// 
			this.lnkClearAll.AutoSize = true;
			this.lnkClearAll.Location = new System.Drawing.Point(260, 0);
			this.lnkClearAll.Name = "lnkClearAll";
			this.lnkClearAll.Size = new System.Drawing.Size(45, 14);
			this.lnkClearAll.TabIndex = 3;
			this.lnkClearAll.TabStop = true;
			this.lnkClearAll.Text = "Clear All";
			this.lnkClearAll.Click += new System.EventHandler(this.lnkClearAll_Click);
			// 
			// frmWatermark
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(696, 414);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.groupBox2,
																		  this.chbImage,
																		  this.gbxImage,
																		  this.chbText,
																		  this.gbxText,
																		  this.gbxPreview,
																		  this.btnOK,
																		  this.btnCancel});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(336, 400);
			this.Name = "frmWatermark";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Watermark";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmWatermark_Closing);
			this.Load += new System.EventHandler(this.frmWatermark_Load);
			this.gbxPreview.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.gbxText.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tbrSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbrOpacity)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbrMargin)).EndInit();
			this.gbxImage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tbrSize2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbrOpacity2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbrMargin2)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// These are true only while the mouse button is held on the matching margin slider, so the
		/// margin outline shows just while dragging.
		/// </summary>
		bool ShowTextMargin = false;
		bool ShowImageMargin = false;
		
		public frmWatermark() {
			InitializeComponent();
			// Cancel is the default result, so closing the window any way other than OK counts as
			// a cancel.
			this.DialogResult = DialogResult.Cancel;
			ReloadRequired = false;
		}

		private void frmWatermark_Load(object sender, System.EventArgs e) {
			// The designer turns AutoSize off and gives the sliders a height of 45; they are
			// shrunk here to 24.
			int h = 24;
			tbrSize.Height = h;
			tbrOpacity.Height = h;
			tbrMargin.Height = h;
			tbrSize2.Height = h;
			tbrOpacity2.Height = h;
			tbrMargin2.Height = h;

			btnFont.Left = 6;
			btnFont.Width = 46;

			// The alternating pixels make the margin outline show up over both light and dark
			// images.
			Bitmap TextureBitmap = new Bitmap(2, 2, PixelFormat.Format24bppRgb);
			TextureBitmap.SetPixel(0, 0, Color.White);
			TextureBitmap.SetPixel(0, 1, Color.Black);
			TextureBitmap.SetPixel(1, 0, Color.Black);
			TextureBitmap.SetPixel(1, 1, Color.White);
			TextureBrush TextureBrush = new TextureBrush(TextureBitmap, WrapMode.Tile);
			TexturePen = new Pen(TextureBrush);
			TextureBrush.Dispose();
			TextureBitmap.Dispose();

			// get the active variant (if any)
			if (MainForm.Album.albPageVariant != null) {
				// Fallback order is the current page variant, then the best variant, then the
				// first entry. Setting SelectedIndex raises SelectedIndexChanged, which loads the
				// preview image through setImage.
				clbVariants.SelectedIndex = MainForm.Album.albPageVariant.Index;
			} else if (MainForm.Album.albBestVariant != null) {
				clbVariants.SelectedIndex = MainForm.Album.albBestVariant.Index;
			} else if (clbVariants.Items.Count > 0) {
				clbVariants.SelectedIndex = 0;
			}

			// This takes the page selected in the main list, then the title page, then the first
			// page. It relies on clbPages holding the pages in lvwPages order.
			if (MainForm.lvwPages.SelectedItems.Count > 0) {
				clbPages.SelectedIndex = MainForm.lvwPages.SelectedItems[0].Index;
			} else if (MainForm.Album.albTitlePage != null) {
				clbPages.SelectedIndex = MainForm.Album.albTitlePage.Index;
			} else if (MainForm.lvwPages.Items.Count > 0) {
				clbPages.SelectedIndex = 0;
			}
		}

		private void frmWatermark_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			// setImage disposes each replaced preview image, so only the last one is left to
			// dispose here.
			if (pbxImage.Image != null) {
				pbxImage.Image.Dispose();
			}
		}

		/// <summary>
		/// Copies settings into the controls and fills both checked lists. The final
		/// Control_Updated call refreshes the value labels and the font, because the assignments
		/// below don't update them.
		/// </summary>
		public void GetData() {
			// get text watermark options
			WatermarkFont = new Font(MainForm.Settings.WatermarkTextFont, MainForm.Settings.WatermarkTextSize, MainForm.Settings.WatermarkTextStyle);
			chbText.Checked = MainForm.Settings.WatermarkText;
			txtText.Text = MainForm.Settings.WatermarkTextString;
			WatermarkColor = MainForm.Settings.WatermarkTextColor;
			// The slider accepts 2 to 96 and the cast truncates the stored size, e.g. 10.5 becomes
			// 10.
			tbrSize.Value = (int)MainForm.Settings.WatermarkTextSize;
			chbRelative.Checked = MainForm.Settings.WatermarkTextRelative;
			chbEmboss.Checked = MainForm.Settings.WatermarkTextEmboss;
			chbVertical.Checked = MainForm.Settings.WatermarkTextVertical;
			// Stored opacity is a fraction, and the slider spans 1 to 255; e.g. 0.5 gives 127.5,
			// which Math.Round turns into 128.
			tbrOpacity.Value = (int)Math.Round(MainForm.Settings.WatermarkTextOpacity * 255);
			tbrMargin.Value = MainForm.Settings.WatermarkTextMargin;
			TextPosition = MainForm.Settings.WatermarkTextPosition;

			// get image watermark options
			chbImage.Checked = MainForm.Settings.WatermarkImage;
			txtImage.Text = MainForm.Settings.WatermarkImagePath;
			// Stored size is a scale factor; e.g. 1.0 becomes 100 on a slider that spans 1 to 200
			// percent.
			tbrSize2.Value = (int)Math.Round(MainForm.Settings.WatermarkImageSize * 100);
			tbrOpacity2.Value = (int)Math.Round(MainForm.Settings.WatermarkImageOpacity * 255);
			tbrMargin2.Value = MainForm.Settings.WatermarkImageMargin;
			ImagePosition = MainForm.Settings.WatermarkImagePosition;

			// load variant names
			for (int i = 0; i < MainForm.lvwVariants.Items.Count; i++) {
				AlbumVariant Variant = new AlbumVariant(MainForm.lvwVariants.Items[i]);
				clbVariants.Items.Add(Variant.Name, (Variant.Watermark != 0));
			}

			// load page descriptions
			for (int i = 0; i < MainForm.lvwPages.Items.Count; i++) {
				AlbumPage Page = new AlbumPage(MainForm.lvwPages.Items[i]);
				clbPages.Items.Add(Page.Description, (Page.Watermark != 0));
			}

			// Loads the watermark bitmap for the stored path, then updates the labels and the
			// font, which redraws the preview.
			txtImage_Validated(txtImage, new EventArgs());
			Control_Updated(new object(), new EventArgs());
		}

		/// <summary>
		/// Reverses GetData: a slider value of 128 is saved as 128/255, about 0.502, and a size
		/// slider of 50 is saved as 0.5.
		/// </summary>
		public void SetData() {
			// set text watermark options
			MainForm.Settings.WatermarkText = chbText.Checked;
			MainForm.Settings.WatermarkTextString = txtText.Text;
			MainForm.Settings.WatermarkTextFont = WatermarkFont.FontFamily.Name;
			MainForm.Settings.WatermarkTextColor = WatermarkColor;
			MainForm.Settings.WatermarkTextStyle = WatermarkFont.Style;
			MainForm.Settings.WatermarkTextSize = tbrSize.Value;
			MainForm.Settings.WatermarkTextRelative = chbRelative.Checked;
			MainForm.Settings.WatermarkTextEmboss = chbEmboss.Checked;
			MainForm.Settings.WatermarkTextVertical = chbVertical.Checked;
			MainForm.Settings.WatermarkTextOpacity = tbrOpacity.Value / 255F;
			MainForm.Settings.WatermarkTextMargin = tbrMargin.Value;
			MainForm.Settings.WatermarkTextPosition = TextPosition;

			// set image watermark options
			MainForm.Settings.WatermarkImage = chbImage.Checked;
			MainForm.Settings.WatermarkImagePath = txtImage.Text;
			MainForm.Settings.WatermarkImageSize = tbrSize2.Value / 100F;
			MainForm.Settings.WatermarkImageOpacity = tbrOpacity2.Value / 255F;
			MainForm.Settings.WatermarkImageMargin = tbrMargin2.Value;
			MainForm.Settings.WatermarkImagePosition = ImagePosition;

			// set version watermark states
			for (int i = 0; i < MainForm.lvwVariants.Items.Count; i++) {
				AlbumVariant Variant = new AlbumVariant(MainForm.lvwVariants.Items[i]);
				Variant.Watermark = clbVariants.GetItemChecked(i) ? 1 : 0;
			}

			// set page watermark states
			for (int i = 0; i < MainForm.lvwPages.Items.Count; i++) {
				AlbumPage Page = new AlbumPage(MainForm.lvwPages.Items[i]);
				Page.Watermark = clbPages.GetItemChecked(i) ? 1 : 0;
			}
		}

		/// <summary>
		/// This must run before SetData, because every comparison below reads the settings that
		/// were in force before the dialog.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e) {
			Cursor.Current = Cursors.WaitCursor;

			// if images are out of date, reset their sizes
			AlbumPage Page;
			AlbumVariant Variant;
			int[] w, h, b;
			bool Invalidated = false;
			bool InvalidatedImage = false;

			// check for changes in text watermark settings
			Invalidated |= !(MainForm.Settings.WatermarkText == chbText.Checked);
			Invalidated |= (MainForm.Settings.WatermarkTextString != txtText.Text);
			Invalidated |= (MainForm.Settings.WatermarkTextFont != WatermarkFont.FontFamily.Name);
			Invalidated |= (MainForm.Settings.WatermarkTextColor != WatermarkColor);
			Invalidated |= !(MainForm.Settings.WatermarkTextStyle == WatermarkFont.Style);
			Invalidated |= !(MainForm.Settings.WatermarkTextSize == tbrSize.Value);
			Invalidated |= !(MainForm.Settings.WatermarkTextRelative == chbRelative.Checked);
			Invalidated |= !(MainForm.Settings.WatermarkTextEmboss == chbEmboss.Checked);
			Invalidated |= !(MainForm.Settings.WatermarkTextVertical == chbVertical.Checked);
			Invalidated |= !(MainForm.Settings.WatermarkTextOpacity == tbrOpacity.Value / 255F);
			Invalidated |= !(MainForm.Settings.WatermarkTextMargin == tbrMargin.Value);
			Invalidated |= !(MainForm.Settings.WatermarkTextPosition == TextPosition);

			// check for changes in image watermark setting
			InvalidatedImage |= !(MainForm.Settings.WatermarkImage == chbImage.Checked);
			InvalidatedImage |= !(MainForm.Settings.WatermarkImagePath == txtImage.Text);
			InvalidatedImage |= !(MainForm.Settings.WatermarkImageSize == tbrSize2.Value / 100F);
			InvalidatedImage |= !(MainForm.Settings.WatermarkImageOpacity == tbrOpacity2.Value / 255F);
			InvalidatedImage |= !(MainForm.Settings.WatermarkImageMargin == tbrMargin2.Value);
			InvalidatedImage |= !(MainForm.Settings.WatermarkImagePosition == ImagePosition);

			// for each page
			for (int i = 0; i < clbPages.Items.Count; i++) {
				Page = new AlbumPage(MainForm.lvwPages.Items[i]);
				w = Page.ImageWidth;
				h = Page.ImageHeight;
				b = Page.ImageBytes;

				// for each variant
				for (int j = 0; j < clbVariants.Items.Count; j++) {
					Variant = new AlbumVariant(MainForm.lvwVariants.Items[j]);

					bool Check = false;
					// These two terms cover a watermark that is newly needed: the pair is checked
					// now with the feature on, but before either the page or the variant was
					// unmarked or the feature was off.
					Check |= ((Page.Watermark < 1 || Variant.Watermark < 1 || !MainForm.Settings.WatermarkText) && (clbPages.GetItemChecked(i) && clbVariants.GetItemChecked(j) && chbText.Checked));
					Check |= ((Page.Watermark < 1 || Variant.Watermark < 1 || !MainForm.Settings.WatermarkImage) && (clbPages.GetItemChecked(i) && clbVariants.GetItemChecked(j) && chbImage.Checked));
					// These two terms cover a pair that had the watermark before: it is now
					// unchecked, or its settings changed.
					Check |= (Page.Watermark > 0 && Variant.Watermark > 0 && MainForm.Settings.WatermarkText && ((!clbPages.GetItemChecked(i) || !clbVariants.GetItemChecked(j)) || Invalidated));
					Check |= (Page.Watermark > 0 && Variant.Watermark > 0 && MainForm.Settings.WatermarkImage && ((!clbPages.GetItemChecked(i) || !clbVariants.GetItemChecked(j)) || InvalidatedImage));

					// Zeroing width, height and byte count marks this variant's image for this
					// page as out of date. For example, turning text on when the stored flag was
					// off resets every checked pair.
					if (Check) {
						ReloadRequired = true;
						w[j] = 0;
						h[j] = 0;
						b[j] = 0;
					}
				}

				// The arrays are assigned back so that the page item stores the cleared entries.
				Page.ImageWidth = w;
				Page.ImageHeight = h;
				Page.ImageBytes = b;
			}

			SetData();
			Cursor.Current = Cursors.Default;
		}

		private void btnCancel_Click(object sender, System.EventArgs e) {

		}

		/// <summary>
		/// Owner is cast to frmMain for its file browser. Validation is called directly so the new
		/// path is loaded at once.
		/// </summary>
		private void btnBrowseImage_Click(object sender, System.EventArgs e) {
			frmMain fm = (frmMain)Owner;
			fm.BrowseFile(txtImage, "Image");
			txtImage_Validated(txtImage, e);
		}

		/// <summary>
		/// Any failure, such as an empty or missing path, leaves WatermarkImage null. The preview
		/// then has no image to draw.
		/// </summary>
		private void txtImage_Validated(object sender, EventArgs e) {
			if (WatermarkImage != null) {
				WatermarkImage.Dispose();
			}
			// attempt to load image if specified
			try {
				WatermarkImage = (Bitmap)Bitmap.FromFile(txtImage.Text);
			} catch {
				WatermarkImage = null;
			}

			redraw();
		}

		/// <summary>
		/// The size range 2 to 96 matches tbrSize. The chosen size is truncated onto the slider,
		/// and Control_Updated then rebuilds the font at that size.
		/// </summary>
		private void btnFont_Click(object sender, System.EventArgs e) {
			FontDialog dlgFont = new FontDialog();
			dlgFont.Font = WatermarkFont;
			dlgFont.Color = WatermarkColor;
			dlgFont.FontMustExist = true;
			dlgFont.ShowColor = true;
			dlgFont.MinSize = 2;
			dlgFont.MaxSize = 96;
			DialogResult dr = dlgFont.ShowDialog(this);
			if (dr == DialogResult.OK) {
				WatermarkFont = dlgFont.Font;
				WatermarkColor = dlgFont.Color;
				tbrSize.Value = (int)WatermarkFont.SizeInPoints;
				Control_Updated(sender, e);
			}
		}

		/// <summary>
		/// A relative size is shown as a share of 48 points, e.g. 24 shows 50% and 96 shows 200%.
		/// Opacity 128 shows 50%. Refresh repaints the labels at once while a slider is dragged.
		/// </summary>
		private void Control_Updated(object sender, System.EventArgs e) {
			gbxText.Enabled = chbText.Checked;
			lblSize.Text = chbRelative.Checked ? (tbrSize.Value / 48F).ToString("0%") : tbrSize.Value.ToString() + "pt";
			lblOpacity.Text = (tbrOpacity.Value / 255F).ToString("0%");
			lblMargin.Text = tbrMargin.Value.ToString() + "px";
			lblSize.Refresh();
			lblOpacity.Refresh();
			lblMargin.Refresh();

			gbxImage.Enabled = chbImage.Checked;
			lblSize2.Text = tbrSize2.Value.ToString() + "%";
			lblOpacity2.Text = (tbrOpacity2.Value / 255F).ToString("0%");
			lblMargin2.Text = tbrMargin2.Value.ToString() + "px";
			lblSize2.Refresh();
			lblOpacity2.Refresh();
			lblMargin2.Refresh();

			updateFont();
		}

		/// <summary>
		/// Maps the nine text position buttons to an alignment. It reads BottomRight when no button
		/// is checked, and the setter picks the bottom right button for any value not listed.
		/// </summary>
		ContentAlignment TextPosition {
			get {
				if (rdbTL.Checked) return ContentAlignment.TopLeft;
				if (rdbTC.Checked) return ContentAlignment.TopCenter;
				if (rdbTR.Checked) return ContentAlignment.TopRight;
				if (rdbML.Checked) return ContentAlignment.MiddleLeft;
				if (rdbMC.Checked) return ContentAlignment.MiddleCenter;
				if (rdbMR.Checked) return ContentAlignment.MiddleRight;
				if (rdbBL.Checked) return ContentAlignment.BottomLeft;
				if (rdbBC.Checked) return ContentAlignment.BottomCenter;
				return ContentAlignment.BottomRight;
			}
			set {
				switch (value) {
					case ContentAlignment.TopLeft:
						rdbTL.Checked = true;
						break;
					case ContentAlignment.TopCenter:
						rdbTC.Checked = true;
						break;
					case ContentAlignment.TopRight:
						rdbTR.Checked = true;
						break;
					case ContentAlignment.MiddleLeft:
						rdbML.Checked = true;
						break;
					case ContentAlignment.MiddleCenter:
						rdbMC.Checked = true;
						break;
					case ContentAlignment.MiddleRight:
						rdbMR.Checked = true;
						break;
					case ContentAlignment.BottomLeft:
						rdbBL.Checked = true;
						break;
					case ContentAlignment.BottomCenter:
						rdbBC.Checked = true;
						break;
					default:
						rdbBR.Checked = true;
						break;
				}
			}
		}

		/// <summary>
		/// Same mapping as TextPosition, for the image position buttons.
		/// </summary>
		ContentAlignment ImagePosition {
			get {
				if (rdbTL2.Checked) return ContentAlignment.TopLeft;
				if (rdbTC2.Checked) return ContentAlignment.TopCenter;
				if (rdbTR2.Checked) return ContentAlignment.TopRight;
				if (rdbML2.Checked) return ContentAlignment.MiddleLeft;
				if (rdbMC2.Checked) return ContentAlignment.MiddleCenter;
				if (rdbMR2.Checked) return ContentAlignment.MiddleRight;
				if (rdbBL2.Checked) return ContentAlignment.BottomLeft;
				if (rdbBC2.Checked) return ContentAlignment.BottomCenter;
				return ContentAlignment.BottomRight;
			}
			set {
				switch (value) {
					case ContentAlignment.TopLeft:
						rdbTL2.Checked = true;
						break;
					case ContentAlignment.TopCenter:
						rdbTC2.Checked = true;
						break;
					case ContentAlignment.TopRight:
						rdbTR2.Checked = true;
						break;
					case ContentAlignment.MiddleLeft:
						rdbML2.Checked = true;
						break;
					case ContentAlignment.MiddleCenter:
						rdbMC2.Checked = true;
						break;
					case ContentAlignment.MiddleRight:
						rdbMR2.Checked = true;
						break;
					case ContentAlignment.BottomLeft:
						rdbBL2.Checked = true;
						break;
					case ContentAlignment.BottomCenter:
						rdbBC2.Checked = true;
						break;
					default:
						rdbBR2.Checked = true;
						break;
				}
			}
		}

		/// <summary>
		/// Keeps the family and style but takes the size from tbrSize, so the slider always decides
		/// the preview size, even right after the font dialog.
		/// </summary>
		private void updateFont() {
			Font old = WatermarkFont;
			WatermarkFont = new Font(WatermarkFont.FontFamily, tbrSize.Value, WatermarkFont.Style);
			old.Dispose();
			txtFont.Text = WatermarkFont.FontFamily.Name + " " + WatermarkFont.Style.ToString();
			redraw();
		}

		/// <summary>
		/// The margin outline is drawn only between these mouse down and mouse up handlers.
		/// </summary>
		private void tbrMargin_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			ShowTextMargin = true;
			redraw();
		}

		private void tbrMargin_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
			ShowTextMargin = false;
			redraw();
		}

		private void tbrMargin2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			ShowImageMargin = true;
			redraw();
		}

		private void tbrMargin2_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
			ShowImageMargin = false;
			redraw();
		}

		/// <summary>
		/// A new selection loads a different preview image. A check change only repaints, because
		/// it decides whether the watermark is drawn.
		/// </summary>
		private void clbPages_SelectedIndexChanged(object sender, System.EventArgs e) {
			setImage();
		}

		private void clbPages_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e) {
			redraw();
		}

		private void clbVariants_SelectedIndexChanged(object sender, System.EventArgs e) {
			setImage();
		}

		private void clbVariants_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e) {
			redraw();
		}

		/// <summary>
		/// Builds the output path of the selected page's image for the selected variant. In the web
		/// page complete format the images sit under a folder named after the album page plus
		/// "_files". Any failure, including no selection, keeps the current preview.
		/// </summary>
		private void setImage() {
			try {
				AlbumPage ap = new AlbumPage(MainForm.lvwPages.Items[clbPages.SelectedIndex]);
				AlbumVariant av = new AlbumVariant(MainForm.lvwVariants.Items[clbVariants.SelectedIndex]);
				string ip;
				if (MainForm.Album.Format == "Web Page, complete") {
					ip = Path.Combine(Path.Combine(MainForm.Album.OutputRootFolder.FullName, Path.Combine(Path.GetFileNameWithoutExtension(MainForm.Album.AlbumPageOutputName) + "_files", MainForm.Album.AlbumImagePath)), Path.Combine(av.Path, ap.ImageOutputName));
				} else {
					ip = Path.Combine(Path.Combine(MainForm.Album.OutputRootFolder.FullName, MainForm.Album.AlbumImagePath), Path.Combine(av.Path, ap.ImageOutputName));
				}
				Bitmap bi = (Bitmap)Bitmap.FromFile(ip);
				
				// The previous image is disposed once replaced; the final one is disposed in
				// frmWatermark_Closing.
				Image old = pbxImage.Image;
				// The previous image is read before the swap so it can be disposed after the box
				// holds the new one.
				pbxImage.Image = bi;
				bi = null;
				if (old != null) {
					old.Dispose();
				}
			} catch {
				
			}
		}

		/// <summary>
		/// Refresh paints the preview at once; any exception from painting is shown in a message
		/// box.
		/// </summary>
		private void redraw() {
			try {
				pbxImage.Refresh();
			} catch (Exception e) {
				MessageBox.Show(e.Message);
			}
		}

		/// <summary>
		/// Margin outlines are inset by the margin on each side, e.g. a 640x480 image with margin
		/// 10 gives a rectangle at (10,10) sized 619x459. The -1 is there because DrawRectangle
		/// covers width+1 pixels.
		/// </summary>
		private void pbxImage_Paint(object sender, PaintEventArgs e) {
			// draw text watermark margin
			if (ShowTextMargin && pbxImage.Image != null) {
				e.Graphics.DrawRectangle(TexturePen, tbrMargin.Value, tbrMargin.Value, pbxImage.Image.Width - 2 * tbrMargin.Value - 1, pbxImage.Image.Height - 2 * tbrMargin.Value - 1);
			}

			// draw image watermark margin
			if (ShowImageMargin && pbxImage.Image != null) {
				e.Graphics.DrawRectangle(TexturePen, tbrMargin2.Value, tbrMargin2.Value, pbxImage.Image.Width - 2 * tbrMargin2.Value - 1, pbxImage.Image.Height - 2 * tbrMargin2.Value - 1);
			}

			// draw image watermark preview
			if (chbImage.Checked && clbPages.CheckedIndices.Contains(clbPages.SelectedIndex) && clbVariants.CheckedIndices.Contains(clbVariants.SelectedIndex)) {
				try {
					AlbumVariant.GenerateWatermarkImage(e.Graphics, new Rectangle(0, 0, pbxImage.Width, pbxImage.Height), ref WatermarkImage, tbrSize2.Value / 100F, tbrOpacity2.Value / 255F, tbrMargin2.Value, ImagePosition);
				} catch { }
			}

			// draw text watermark preview
			if (chbText.Checked && clbPages.CheckedIndices.Contains(clbPages.SelectedIndex) && clbVariants.CheckedIndices.Contains(clbVariants.SelectedIndex)) {
				try {
					Bitmap bmap = (Bitmap)pbxImage.Image;
					Graphics gr = e.Graphics;
					// These quality settings are set on the paint Graphics before the text helper
					// runs.
					gr.CompositingMode = CompositingMode.SourceOver;
					gr.CompositingQuality = CompositingQuality.HighQuality;
					gr.PixelOffsetMode = PixelOffsetMode.HighQuality;
					gr.SmoothingMode = SmoothingMode.HighQuality;
					gr.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
					AlbumVariant.GenerateWatermarkText(ref bmap, ref gr, new Rectangle(0, 0, pbxImage.Width, pbxImage.Height), txtText.Text, WatermarkFont, TextPosition, chbVertical.Checked, WatermarkColor, tbrOpacity.Value / 255F, tbrMargin.Value, chbEmboss.Checked, chbRelative.Checked);
				} catch { }
			}
		}

		/// <summary>
		/// Each SetItemChecked raises ItemCheck, so the preview repaints once per item.
		/// </summary>
		private void lnkSelectAll_Click(object sender, System.EventArgs e) {
			for (int i = 0; i < clbPages.Items.Count; i++) {
				clbPages.SetItemChecked(i, true);
			}
			for (int i = 0; i < clbVariants.Items.Count; i++) {
				clbVariants.SetItemChecked(i, true);
			}
		}

		/// <summary>
		/// Unchecking every page and variant removes the watermark preview, and on OK it clears
		/// those pairs that had one.
		/// </summary>
		private void lnkClearAll_Click(object sender, System.EventArgs e) {
			for (int i = 0; i < clbPages.Items.Count; i++) {
				clbPages.SetItemChecked(i, false);
			}
			for (int i = 0; i < clbVariants.Items.Count; i++) {
				clbVariants.SetItemChecked(i, false);
			}
		}
	}
}
