/*
 * Dialog that edits an album's title, description, exit link and caption settings. GetData copies
 * values from MainForm.Album into the controls, and the results are left in Cancel, ExitLink and
 * the internal controls. The exit link is always held as raw HTML in txtExitLink; when it is a
 * plain anchor it is split into display text and URL fields, and edits to those fields rebuild the
 * HTML. Each text box's Tag records whether its one-time select-all on entry has already happened.
 */
namespace Telvovik;

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

public class frmTitles : Form
{
	private  Button btnOK;
	private  Button btnCancel;
	private  GroupBox groupBox7;
	private  Label label17;
	private  GroupBox groupBox2;
	internal TextBox txtExitLink;
	private  TextBox txtExitLinkURL;
	private  TextBox txtExitLinkText;
	internal TextBox txtDescription;
	private  Label label1;
	internal TextBox txtTitle;
	private  Label lblExitLink;
	private  Label lblExitLinkURL;
	private  CheckBox chbExitLinkAdvanced;
	private  Label lblExitLinkText;
	private  PictureBox pictureBox3;
	private  PictureBox pictureBox4;
	private  PictureBox pictureBox1;
	private  GroupBox groupBox3;
	internal CheckBox chbCaptionPage;
	internal CheckBox chbCaptionIndex;
	internal RadioButton rdbCaptionOverride;
	internal RadioButton rdbCaptionTheme;
	private  LinkLabel lnkHelpTitle;
	private  LinkLabel lnkHelpExit;
	private  LinkLabel lnkHelpCaption;
	private  Label label2;
	public frmMain MainForm;
	private  Container components = null;
	/// <summary>
	/// Stays true unless OK is clicked, so closing by Cancel, Esc or the window's close box all
	/// report a cancel.
	/// </summary>
	public bool Cancel = true;
	
	public frmTitles()
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();
	}
	
	//Clean up any resources being used.
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	
	/// <summary>
	/// txtExitLink sits at the same place as the text and URL fields, and only
	/// chbExitLinkAdvanced_CheckedChanged sets their visibility, so all of them show at once until
	/// ExitLink is first assigned.
	/// </summary>
	private void InitializeComponent()
	{
		ResourceManager resources = new ResourceManager(typeof(frmTitles));
		this.groupBox7 = new GroupBox();
		this.label2 = new Label();
		this.lnkHelpTitle = new LinkLabel();
		this.pictureBox4 = new PictureBox();
		this.txtTitle = new TextBox();
		this.txtDescription = new TextBox();
		this.label1 = new Label();
		this.label17 = new Label();
		this.groupBox2 = new GroupBox();
		this.lnkHelpExit = new LinkLabel();
		this.pictureBox3 = new PictureBox();
		this.txtExitLinkURL = new TextBox();
		this.txtExitLinkText = new TextBox();
		this.lblExitLinkURL = new Label();
		this.lblExitLinkText = new Label();
		this.txtExitLink = new TextBox();
		this.lblExitLink = new Label();
		this.chbExitLinkAdvanced = new CheckBox();
		this.btnOK = new Button();
		this.btnCancel = new Button();
		this.lnkHelpCaption = new LinkLabel();
		this.chbCaptionPage = new CheckBox();
		this.chbCaptionIndex = new CheckBox();
		this.pictureBox1 = new PictureBox();
		this.rdbCaptionOverride = new RadioButton();
		this.rdbCaptionTheme = new RadioButton();
		this.groupBox3 = new GroupBox();
		this.groupBox7.SuspendLayout();
		this.groupBox2.SuspendLayout();
		this.groupBox3.SuspendLayout();
		this.SuspendLayout();
		// 
		// groupBox7
		// 
		this.groupBox7.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.groupBox7.Controls.AddRange(new Control[] { this.label2, this.lnkHelpTitle, this.pictureBox4, this.txtTitle, this.txtDescription, this.label1, this.label17 });
		this.groupBox7.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.groupBox7.Location = new Point(8, 8);
		this.groupBox7.Name = "groupBox7";
		this.groupBox7.Size = new Size(432, 120);
		this.groupBox7.TabIndex = 0;
		this.groupBox7.TabStop = false;
		this.groupBox7.Text = "     Titles";
		// 
		// label2
		// 
		this.label2.Font = new Font("Tahoma", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.label2.ForeColor = SystemColors.GrayText;
		this.label2.Location = new Point(16, 84);
		this.label2.Name = "label2";
		this.label2.Size = new Size(60, 24);
		this.label2.TabIndex = 20;
		this.label2.Text = "Ctrl+Enter   for line break";
		this.label2.TextAlign = ContentAlignment.TopRight;
		
		// 
		// lnkHelpTitle
		// 
		this.lnkHelpTitle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.lnkHelpTitle.Font = new Font("Tahoma", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.lnkHelpTitle.LinkBehavior = LinkBehavior.HoverUnderline;
		this.lnkHelpTitle.Location = new Point(360, 0);
		this.lnkHelpTitle.Name = "lnkHelpTitle";
		this.lnkHelpTitle.Size = new Size(56, 16);
		this.lnkHelpTitle.TabIndex = 19;
		this.lnkHelpTitle.TabStop = true;
		this.lnkHelpTitle.Text = "What\'s this?";
		this.lnkHelpTitle.TextAlign = ContentAlignment.MiddleCenter;
		this.lnkHelpTitle.Click += new EventHandler(this.lnkHelp_Click);
		
		// 
		// pictureBox4
		// 
		this.pictureBox4.Image = ((Image)(resources.GetObject("pictureBox4.Image")));
		this.pictureBox4.Location = new Point(8, 0);
		this.pictureBox4.Name = "pictureBox4";
		this.pictureBox4.Size = new Size(20, 16);
		this.pictureBox4.SizeMode = PictureBoxSizeMode.CenterImage;
		this.pictureBox4.TabIndex = 18;
		this.pictureBox4.TabStop = false;
		
		// 
		// txtTitle
		// 
		this.txtTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.txtTitle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.txtTitle.Location = new Point(80, 20);
		this.txtTitle.Multiline = true;
		this.txtTitle.Name = "txtTitle";
		this.txtTitle.Size = new Size(340, 20);
		this.txtTitle.TabIndex = 0;
		this.txtTitle.Text = "";
		this.txtTitle.MouseDown += new MouseEventHandler(this.AlbumField_MouseDown);
		this.txtTitle.Validated += new EventHandler(this.AlbumField_Validated);
		this.txtTitle.MouseUp += new MouseEventHandler(this.AlbumField_MouseUp);
		this.txtTitle.Enter += new EventHandler(this.AlbumField_Enter);
		// 
		// txtDescription
		// 
		this.txtDescription.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.txtDescription.AutoSize = false;
		this.txtDescription.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.txtDescription.Location = new Point(80, 44);
		this.txtDescription.Multiline = true;
		this.txtDescription.Name = "txtDescription";
		this.txtDescription.ScrollBars = ScrollBars.Vertical;
		this.txtDescription.Size = new Size(340, 64);
		this.txtDescription.TabIndex = 1;
		this.txtDescription.Text = "";
		this.txtDescription.MouseDown += new MouseEventHandler(this.AlbumField_MouseDown);
		this.txtDescription.Validated += new EventHandler(this.AlbumField_Validated);
		this.txtDescription.MouseUp += new MouseEventHandler(this.AlbumField_MouseUp);
		this.txtDescription.Enter += new EventHandler(this.AlbumField_Enter);
		// 
		// label1
		// 
		this.label1.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.label1.Location = new Point(8, 24);
		this.label1.Name = "label1";
		this.label1.Size = new Size(68, 16);
		this.label1.TabIndex = 10;
		this.label1.Text = "Album Title";
		// 
		// label17
		// 
		this.label17.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.label17.Location = new Point(8, 48);
		this.label17.Name = "label17";
		this.label17.Size = new Size(68, 16);
		this.label17.TabIndex = 8;
		this.label17.Text = "Description";
		
		// 
		// groupBox2
		// 
		this.groupBox2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.groupBox2.Controls.AddRange(new Control[] { this.lnkHelpExit, this.pictureBox3, this.txtExitLinkURL, this.txtExitLinkText, this.lblExitLinkURL, this.lblExitLinkText, this.txtExitLink, this.lblExitLink, this.chbExitLinkAdvanced });
		this.groupBox2.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.groupBox2.Location = new Point(8, 140);
		this.groupBox2.Name = "groupBox2";
		this.groupBox2.Size = new Size(432, 120);
		this.groupBox2.TabIndex = 1;
		this.groupBox2.TabStop = false;
		this.groupBox2.Text = "     Exit Link";
		// 
		// lnkHelpExit
		// 
		this.lnkHelpExit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.lnkHelpExit.Font = new Font("Tahoma", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.lnkHelpExit.LinkBehavior = LinkBehavior.HoverUnderline;
		this.lnkHelpExit.Location = new Point(360, 0);
		this.lnkHelpExit.Name = "lnkHelpExit";
		this.lnkHelpExit.Size = new Size(56, 16);
		this.lnkHelpExit.TabIndex = 20;
		this.lnkHelpExit.TabStop = true;
		this.lnkHelpExit.Text = "What\'s this?";
		this.lnkHelpExit.TextAlign = ContentAlignment.MiddleCenter;
		this.lnkHelpExit.Click += new EventHandler(this.lnkHelp_Click);
		
		// 
		// pictureBox3
		// 
		this.pictureBox3.Image = ((Image)(resources.GetObject("pictureBox3.Image")));
		this.pictureBox3.Location = new Point(8, 0);
		this.pictureBox3.Name = "pictureBox3";
		this.pictureBox3.Size = new Size(20, 16);
		this.pictureBox3.SizeMode = PictureBoxSizeMode.CenterImage;
		this.pictureBox3.TabIndex = 16;
		this.pictureBox3.TabStop = false;
		
		// 
		// txtExitLinkURL
		// 
		this.txtExitLinkURL.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.txtExitLinkURL.AutoSize = false;
		this.txtExitLinkURL.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.txtExitLinkURL.Location = new Point(80, 44);
		this.txtExitLinkURL.Multiline = true;
		this.txtExitLinkURL.Name = "txtExitLinkURL";
		this.txtExitLinkURL.ScrollBars = ScrollBars.Vertical;
		this.txtExitLinkURL.Size = new Size(340, 64);
		this.txtExitLinkURL.TabIndex = 1;
		this.txtExitLinkURL.Text = "";
		this.txtExitLinkURL.MouseDown += new MouseEventHandler(this.AlbumField_MouseDown);
		this.txtExitLinkURL.Validated += new EventHandler(this.AlbumField_Validated);
		this.txtExitLinkURL.TextChanged += new EventHandler(this.txtExitLink_TextChanged);
		this.txtExitLinkURL.MouseUp += new MouseEventHandler(this.AlbumField_MouseUp);
		this.txtExitLinkURL.Enter += new EventHandler(this.AlbumField_Enter);
		// 
		// txtExitLinkText
		// 
		this.txtExitLinkText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.txtExitLinkText.AutoSize = false;
		this.txtExitLinkText.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.txtExitLinkText.Location = new Point(80, 20);
		this.txtExitLinkText.Multiline = true;
		this.txtExitLinkText.Name = "txtExitLinkText";
		this.txtExitLinkText.Size = new Size(340, 20);
		this.txtExitLinkText.TabIndex = 0;
		this.txtExitLinkText.Text = "";
		this.txtExitLinkText.MouseDown += new MouseEventHandler(this.AlbumField_MouseDown);
		this.txtExitLinkText.Validated += new EventHandler(this.AlbumField_Validated);
		this.txtExitLinkText.TextChanged += new EventHandler(this.txtExitLink_TextChanged);
		this.txtExitLinkText.MouseUp += new MouseEventHandler(this.AlbumField_MouseUp);
		this.txtExitLinkText.Enter += new EventHandler(this.AlbumField_Enter);
		// 
		// lblExitLinkURL
		// 
		this.lblExitLinkURL.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.lblExitLinkURL.Location = new Point(8, 48);
		this.lblExitLinkURL.Name = "lblExitLinkURL";
		this.lblExitLinkURL.Size = new Size(68, 16);
		this.lblExitLinkURL.TabIndex = 9;
		this.lblExitLinkURL.Text = "Target URL";
		// 
		// lblExitLinkText
		// 
		this.lblExitLinkText.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.lblExitLinkText.Location = new Point(8, 24);
		this.lblExitLinkText.Name = "lblExitLinkText";
		this.lblExitLinkText.Size = new Size(68, 16);
		this.lblExitLinkText.TabIndex = 6;
		this.lblExitLinkText.Text = "Display Text";
		// 
		// txtExitLink
		// 
		this.txtExitLink.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.txtExitLink.AutoSize = false;
		this.txtExitLink.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.txtExitLink.Location = new Point(80, 20);
		this.txtExitLink.Multiline = true;
		this.txtExitLink.Name = "txtExitLink";
		this.txtExitLink.ScrollBars = ScrollBars.Vertical;
		this.txtExitLink.Size = new Size(340, 88);
		this.txtExitLink.TabIndex = 2;
		this.txtExitLink.Text = "";
		this.txtExitLink.MouseDown += new MouseEventHandler(this.AlbumField_MouseDown);
		this.txtExitLink.Validated += new EventHandler(this.AlbumField_Validated);
		this.txtExitLink.MouseUp += new MouseEventHandler(this.AlbumField_MouseUp);
		this.txtExitLink.Enter += new EventHandler(this.AlbumField_Enter);
		// 
		// lblExitLink
		// 
		this.lblExitLink.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.lblExitLink.Location = new Point(8, 24);
		this.lblExitLink.Name = "lblExitLink";
		this.lblExitLink.Size = new Size(68, 16);
		this.lblExitLink.TabIndex = 11;
		this.lblExitLink.Text = "Raw HTML";
		this.lblExitLink.TextAlign = ContentAlignment.MiddleLeft;
		// 
		// chbExitLinkAdvanced
		// 
		this.chbExitLinkAdvanced.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.chbExitLinkAdvanced.Location = new Point(12, 92);
		this.chbExitLinkAdvanced.Name = "chbExitLinkAdvanced";
		this.chbExitLinkAdvanced.Size = new Size(64, 16);
		this.chbExitLinkAdvanced.TabIndex = 3;
		this.chbExitLinkAdvanced.Text = "Custom";
		this.chbExitLinkAdvanced.CheckedChanged += new EventHandler(this.chbExitLinkAdvanced_CheckedChanged);
		// 
		// btnOK
		// 
		this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.btnOK.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.btnOK.Location = new Point(296, 400);
		this.btnOK.Name = "btnOK";
		this.btnOK.Size = new Size(72, 24);
		this.btnOK.TabIndex = 3;
		this.btnOK.Text = "OK";
		this.btnOK.Click += new EventHandler(this.btnOK_Click);
		// 
		// btnCancel
		// 
		this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.btnCancel.DialogResult = DialogResult.Cancel;
		this.btnCancel.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.btnCancel.Location = new Point(372, 400);
		this.btnCancel.Name = "btnCancel";
		this.btnCancel.Size = new Size(72, 24);
		this.btnCancel.TabIndex = 4;
		this.btnCancel.Text = "Cancel";
		this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
		// 
		// lnkHelpCaption
		// 
		this.lnkHelpCaption.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.lnkHelpCaption.Font = new Font("Tahoma", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.lnkHelpCaption.LinkBehavior = LinkBehavior.HoverUnderline;
		this.lnkHelpCaption.Location = new Point(360, 0);
		this.lnkHelpCaption.Name = "lnkHelpCaption";
		this.lnkHelpCaption.Size = new Size(56, 16);
		this.lnkHelpCaption.TabIndex = 21;
		this.lnkHelpCaption.TabStop = true;
		this.lnkHelpCaption.Text = "What\'s this?";
		this.lnkHelpCaption.TextAlign = ContentAlignment.MiddleCenter;
		this.lnkHelpCaption.Click += new EventHandler(this.lnkHelp_Click);
		// 
		// chbCaptionPage
		// 
		this.chbCaptionPage.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.chbCaptionPage.Location = new Point(48, 88);
		this.chbCaptionPage.Name = "chbCaptionPage";
		this.chbCaptionPage.Size = new Size(152, 20);
		this.chbCaptionPage.TabIndex = 3;
		this.chbCaptionPage.Text = "Show photo captions";
		// 
		// chbCaptionIndex
		// 
		this.chbCaptionIndex.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.chbCaptionIndex.Location = new Point(48, 68);
		this.chbCaptionIndex.Name = "chbCaptionIndex";
		this.chbCaptionIndex.Size = new Size(152, 20);
		this.chbCaptionIndex.TabIndex = 2;
		this.chbCaptionIndex.Text = "Show thumbnail captions";
		// 
		// pictureBox1
		// 
		this.pictureBox1.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.pictureBox1.Image = ((Image)(resources.GetObject("pictureBox1.Image")));
		this.pictureBox1.Location = new Point(8, 0);
		this.pictureBox1.Name = "pictureBox1";
		this.pictureBox1.Size = new Size(20, 16);
		this.pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
		this.pictureBox1.TabIndex = 15;
		this.pictureBox1.TabStop = false;
		
		// 
		// rdbCaptionOverride
		// 
		this.rdbCaptionOverride.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.rdbCaptionOverride.Location = new Point(12, 44);
		this.rdbCaptionOverride.Name = "rdbCaptionOverride";
		this.rdbCaptionOverride.Size = new Size(296, 20);
		this.rdbCaptionOverride.TabIndex = 1;
		this.rdbCaptionOverride.Text = "Configure caption display settings manually:";
		this.rdbCaptionOverride.TextAlign = ContentAlignment.TopLeft;
		this.rdbCaptionOverride.CheckedChanged += new EventHandler(this.rdbCaption_CheckedChanged);
		// 
		// rdbCaptionTheme
		// 
		this.rdbCaptionTheme.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.rdbCaptionTheme.Location = new Point(12, 24);
		this.rdbCaptionTheme.Name = "rdbCaptionTheme";
		this.rdbCaptionTheme.Size = new Size(296, 20);
		this.rdbCaptionTheme.TabIndex = 0;
		this.rdbCaptionTheme.Text = "Let theme decide whether captions are displayed";
		this.rdbCaptionTheme.TextAlign = ContentAlignment.TopLeft;
		this.rdbCaptionTheme.CheckedChanged += new EventHandler(this.rdbCaption_CheckedChanged);
		// 
		// groupBox3
		// 
		this.groupBox3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.groupBox3.Controls.AddRange(new Control[] { this.lnkHelpCaption, this.chbCaptionPage, this.chbCaptionIndex, this.pictureBox1, this.rdbCaptionOverride, this.rdbCaptionTheme });
		this.groupBox3.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.groupBox3.Location = new Point(8, 272);
		this.groupBox3.Name = "groupBox3";
		this.groupBox3.Size = new Size(432, 120);
		this.groupBox3.TabIndex = 2;
		this.groupBox3.TabStop = false;
		this.groupBox3.Text = "     Captions";
		// 
		// frmTitles
		// 
		this.AcceptButton = this.btnOK;
		this.AutoScaleBaseSize = new Size(5, 14);
		this.CancelButton = this.btnCancel;
		this.ClientSize = new Size(448, 430);
		this.Controls.AddRange(new Control[] { this.groupBox3, this.groupBox2, this.btnOK, this.btnCancel, this.groupBox7 });
		this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
		this.MinimumSize = new Size(348, 420);
		this.Name = "frmTitles";
		this.SizeGripStyle = SizeGripStyle.Show;
		this.StartPosition = FormStartPosition.CenterParent;
		this.Text = "Album Titles";
		this.groupBox7.ResumeLayout(false);
		this.groupBox2.ResumeLayout(false);
		this.groupBox3.ResumeLayout(false);
		this.ResumeLayout(false);
	}
	
	/// <summary>
	/// MainForm must be set first. A caption setting counts as on if it contains "on" in any case,
	/// so "*On" checks its box. A leading "*" on either setting selects manual override.
	/// </summary>
	public void GetData()
	{
		txtTitle.Text = MainForm.Album.Title;
		txtDescription.Text = MainForm.Album.Description;
		// Goes through the property so the HTML is parsed into the simple fields.
		this.ExitLink = MainForm.Album.ExitLink;
		this.chbCaptionIndex.Checked = MainForm.Album.albUserSettings.IndexCaption.ToLower().IndexOf("on") > -1;
		this.chbCaptionPage.Checked = MainForm.Album.albUserSettings.PageCaption.ToLower().IndexOf("on") > -1;
		if (MainForm.Album.albUserSettings.IndexCaption.StartsWith("*") || MainForm.Album.albUserSettings.PageCaption.StartsWith("*"))
		{
			this.rdbCaptionOverride.Checked = true;
		}
		else
		{
			this.rdbCaptionTheme.Checked = true;
		}
	}
	
	private void btnCancel_Click(Object sender, EventArgs e)
	{
		this.Close();
	}
	
	/// <summary>
	/// Clears Cancel before closing so the caller sees an accepted dialog.
	/// </summary>
	private void btnOK_Click(Object sender, EventArgs e)
	{
		Cancel = false;
		this.Close();
	}
	
	/// <summary>
	/// The getter returns the raw box in both modes, because simple-mode edits are mirrored into
	/// it.
	/// </summary>
	public string ExitLink
	{
		get
		{
			return this.txtExitLink.Text;
		}
		set
		{
			this.txtExitLink.Text = value;
			this.chbExitLinkAdvanced.Checked = true;
			this.txtExitLinkText.Text = "";
			this.txtExitLinkURL.Text = "";
			// Checks use lower case, but the substrings keep the original casing. For example,
			// with <a href="x.html">Home</a> the closing quote and bracket are at 15, giving URL
			// "x.html". Removing 11+6=17 chars and then the last 4 leaves "Home".
			if (this.txtExitLink.Text.ToLower().StartsWith("<a href=\"") && this.txtExitLink.Text.ToLower().IndexOf("\">", 9) > 0 && this.txtExitLink.Text.ToLower().EndsWith("</a>"))
			{
				string strURL = this.txtExitLink.Text.Substring(9, this.txtExitLink.Text.ToLower().IndexOf("\">") - 9);
				string strText = this.txtExitLink.Text.Remove(0, 11 + strURL.Length);
				strText = strText.Remove(strText.Length - 4, 4);
				if (strURL.IndexOf("\"") == -1 && strText.IndexOf("<") == -1 && strText.IndexOf(">") == -1)
				{
					// Unchecking rebuilds the raw box from the then-empty fields, and each of the
					// next two assignments rebuilds it again. It only ends equal to the canonical
					// anchor because both fields are set.
					this.chbExitLinkAdvanced.Checked = false;
					this.txtExitLinkText.Text = strText;
					this.txtExitLinkURL.Text = strURL;
				}
			}
		}
	}
	
	private void chbExitLinkAdvanced_CheckedChanged(Object sender, EventArgs e)
	{
		this.lblExitLinkText.Visible = !this.chbExitLinkAdvanced.Checked;
		this.txtExitLinkText.Visible = !this.chbExitLinkAdvanced.Checked;
		this.lblExitLinkURL.Visible = !this.chbExitLinkAdvanced.Checked;
		this.txtExitLinkURL.Visible = !this.chbExitLinkAdvanced.Checked;
		this.lblExitLink.Visible = this.chbExitLinkAdvanced.Checked;
		this.txtExitLink.Visible = this.chbExitLinkAdvanced.Checked;
		if (! this.chbExitLinkAdvanced.Checked)
		{
			// Syncs the raw box from the simple fields when switching back to them, so OK saves
			// the link they show rather than the raw HTML last typed.
			txtExitLink_TextChanged(new Object(), new EventArgs());
		}
	}
	
	/// <summary>
	/// Acts only in simple mode. Line breaks become &lt;br&gt;, and two empty fields give an empty
	/// link rather than an empty anchor.
	/// </summary>
	private void txtExitLink_TextChanged(Object sender, EventArgs e)
	{
		if (! this.chbExitLinkAdvanced.Checked)
		{
			if (this.txtExitLinkText.Text == "" && this.txtExitLinkURL.Text == "")
			{
				this.txtExitLink.Text = "";
			}
			else
			{
				this.txtExitLink.Text = "<a href=\"" + this.txtExitLinkURL.Text.Replace("\r\n", "<br>") + "\">" + this.txtExitLinkText.Text.Replace("\r\n", "<br>") + "</a>";
			}
		}
	}
	
	/// <summary>
	/// Keyboard entry selects everything now. Mouse entry leaves Tag null so MouseUp selects after
	/// the click, which would otherwise replace the selection with a caret.
	/// </summary>
	private void AlbumField_Enter(Object sender, EventArgs e)
	{
		TextBox tb = (TextBox) sender;
		if (Control.MouseButtons == MouseButtons.None)
		{
			tb.SelectAll();
			tb.Tag = "Selected";
		}
		else
		{
			tb.Tag = null;
		}
	}
	
	private void AlbumField_MouseDown(Object sender, MouseEventArgs e)
	{
		TextBox tb = (TextBox) sender;
		if (tb.Tag == null)
		{
			tb.SelectAll();
		}
	}
	
	/// <summary>
	/// Marking the box Selected lets later clicks place the caret normally.
	/// </summary>
	private void AlbumField_MouseUp(Object sender, MouseEventArgs e)
	{
		TextBox tb = (TextBox) sender;
		if (tb.Tag == null)
		{
			tb.SelectAll();
			tb.Tag = "Selected";
		}
	}
	
	/// <summary>
	/// Normalises every field whichever box was validated. The loop is needed because one Replace
	/// pass turns three spaces into two. Setting the URL raises TextChanged, which rebuilds the raw
	/// link in simple mode.
	/// </summary>
	private void AlbumField_Validated(Object sender, EventArgs e)
	{
		TextBox tb = (TextBox) sender;
		this.txtTitle.Text = this.txtTitle.Text.Trim();
		this.txtTitle.Text = this.txtTitle.Text.Replace("\r\n", " ");
		while (this.txtTitle.Text.IndexOf("  ") > -1)
		{
			this.txtTitle.Text = this.txtTitle.Text.Replace("  ", " ");
		}
		this.txtDescription.Text = this.txtDescription.Text.Trim();
		while (this.txtDescription.Text.IndexOf("  ") > -1)
		{
			this.txtDescription.Text = this.txtDescription.Text.Replace("  ", " ");
		}
		this.txtExitLinkURL.Text = this.txtExitLinkURL.Text.Replace("\r\n", "");
		this.txtExitLink.Text = this.txtExitLink.Text.Replace("\r\n", "<br>");
		if ((string) tb.Tag == "Changed")
		{
			tb.Tag = "Selected";
		}
	}
	
	/// <summary>
	/// Both radio buttons share this handler, so the checkboxes follow whichever one is selected.
	/// </summary>
	private void rdbCaption_CheckedChanged(Object sender, EventArgs e)
	{
		this.chbCaptionIndex.Enabled = this.rdbCaptionOverride.Checked;
		this.chbCaptionPage.Enabled = this.rdbCaptionOverride.Checked;
	}
	
	private void lnkHelp_Click(Object sender, EventArgs e)
	{
		LinkLabel ctl = (LinkLabel) sender;
		// A name not listed here does nothing.
		switch (ctl.Name)
		{
			case "lnkHelpTitle":
				this.MainForm.ShowUserGuide("xmrfalbtitle");
				break;
			case "lnkHelpExit":
				this.MainForm.ShowUserGuide("xmrfalbdescription");
				break;
			case "lnkHelpCaption":
				this.MainForm.ShowUserGuide("xmrfalbcaption");
				break;
		}
	}
}
