/*
 * Shows the application settings in a modal dialog with four tabs and copies them back on OK. The
 * caller sets ParentWindow, passes a settings object to GetData and then shows the form. GetData
 * keeps that object and loads every control from it. Clicking OK runs SetData, which writes every
 * control back into the same object before the dialog closes, so Cancel leaves the object
 * unchanged. The Browse buttons for files go through the ParentWindow instance, while the Browse
 * buttons for folders call a static helper on frmMain.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telvovik
{
	public class frmOptions : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TabControl tclOptions;
		private System.Windows.Forms.TabPage tbpGeneral;
		private System.Windows.Forms.Label lblDefaultTemplate;
		private System.Windows.Forms.TextBox txtDefaultTemplate;
		private System.Windows.Forms.Button btnBrowseDefaultTemplate;
		private System.Windows.Forms.CheckBox chbPromptTemplate;
		private System.Windows.Forms.Label lblDefaultFormat;
		private System.Windows.Forms.ComboBox cboDefaultFormat;
		private System.Windows.Forms.Label lblDefaultExtension;
		private System.Windows.Forms.ComboBox cboDefaultExtension;
		private System.Windows.Forms.Label lblShowWelcomePage;
		private System.Windows.Forms.ComboBox cboShowWelcomePage;
		private System.Windows.Forms.Label lblTitleBar;
		private System.Windows.Forms.ComboBox cboTitleBar;
		private System.Windows.Forms.CheckBox chbAutoDefaultTheme;
		private System.Windows.Forms.CheckBox chbDeleteOnSave;
		private System.Windows.Forms.CheckBox chbAfterSaveDialog;
		private System.Windows.Forms.CheckBox chbBackgroundLoadTip;
		private System.Windows.Forms.CheckBox chbAutoCheckUpdates;
		private System.Windows.Forms.TabPage tbpPhotos;
		private System.Windows.Forms.Label lblAddImagesSorting;
		private System.Windows.Forms.ComboBox cboAddImagesSorting;
		private System.Windows.Forms.Label lblImportPagesSorting;
		private System.Windows.Forms.ComboBox cboImportPagesSorting;
		private System.Windows.Forms.Label lblOpenAlbumSorting;
		private System.Windows.Forms.ComboBox cboOpenAlbumSorting;
		private System.Windows.Forms.Label lblCaptionMode;
		private System.Windows.Forms.ComboBox cboCaptionMode;
		private System.Windows.Forms.Label lblCaptionCase;
		private System.Windows.Forms.ComboBox cboCaptionCase;
		private System.Windows.Forms.Label lblThumbOpening;
		private System.Windows.Forms.ComboBox cboThumbOpening;
		private System.Windows.Forms.CheckBox chbThumbRendering;
		private System.Windows.Forms.CheckBox chbAutoRotateEXIF;
		private System.Windows.Forms.TabPage tbpNames;
		private System.Windows.Forms.Label lblContentFilenameSafe;
		private System.Windows.Forms.ComboBox cboContentFilenameSafe;
		private System.Windows.Forms.Label lblContentFilenameCase;
		private System.Windows.Forms.ComboBox cboContentFilenameCase;
		private System.Windows.Forms.Label lblContentExtensionCase;
		private System.Windows.Forms.ComboBox cboContentExtensionCase;
		private System.Windows.Forms.Label lblResourceFilenameSafe;
		private System.Windows.Forms.ComboBox cboResourceFilenameSafe;
		private System.Windows.Forms.Label lblResourceFilenameCase;
		private System.Windows.Forms.ComboBox cboResourceFilenameCase;
		private System.Windows.Forms.Label lblResourceExtensionCase;
		private System.Windows.Forms.ComboBox cboResourceExtensionCase;
		private System.Windows.Forms.Label lblPathSafe;
		private System.Windows.Forms.ComboBox cboPathSafe;
		private System.Windows.Forms.Label lblPathCase;
		private System.Windows.Forms.ComboBox cboPathCase;
		private System.Windows.Forms.TabPage tbpFolders;
		private System.Windows.Forms.Label lblSourcePath;
		private System.Windows.Forms.TextBox txtSourcePath;
		private System.Windows.Forms.Button btnBrowseSourcePath;
		private System.Windows.Forms.Label lblOutputPath;
		private System.Windows.Forms.TextBox txtOutputPath;
		private System.Windows.Forms.Button btnBrowseOutputPath;
		private System.Windows.Forms.Label lblTemplatePath;
		private System.Windows.Forms.TextBox txtTemplatePath;
		private System.Windows.Forms.Button btnBrowseTemplatePath;
		private System.Windows.Forms.Label lblEnginePath;
		private System.Windows.Forms.TextBox txtEnginePath;
		private System.Windows.Forms.Button btnBrowseEnginePath;
		private System.Windows.Forms.Label lblThemePath;
		private System.Windows.Forms.TextBox txtThemePath;
		private System.Windows.Forms.Button btnBrowseThemePath;
		private System.Windows.Forms.Label lblImagePath;
		private System.Windows.Forms.TextBox txtImagePath;
		private System.Windows.Forms.Button btnBrowseImagePath;
		private System.Windows.Forms.Label lblMediaPath;
		private System.Windows.Forms.TextBox txtMediaPath;
		private System.Windows.Forms.Button btnBrowseMediaPath;
		private System.Windows.Forms.Label lblUserGuidePath;
		private System.Windows.Forms.TextBox txtUserGuidePath;
		private System.Windows.Forms.Button btnBrowseUserGuidePath;
		private System.Windows.Forms.Label lblPublishLogPath;
		private System.Windows.Forms.TextBox txtPublishLogPath;
		private System.Windows.Forms.Button btnBrowsePublishLogPath;
		private System.Windows.Forms.Label lblTemplateListPath;
		private System.Windows.Forms.TextBox txtTemplateListPath;
		private System.Windows.Forms.Button btnBrowseTemplateListPath;

		/// <summary>
		/// Must be set before a file Browse button is clicked, because those handlers call
		/// BrowseFile on it. The folder buttons do not read it.
		/// </summary>
		public frmMain ParentWindow;
		/// <summary>
		/// The object given to GetData. SetData writes through this reference, so GetData has to
		/// run first.
		/// </summary>
		private ApplicationSettings Settings;
		private System.ComponentModel.Container components = null;

		public frmOptions()
		{
			InitializeComponent();

			// Starts as Cancel, so the caller sees Cancel unless the form is closed by btnOK.
			// btnOK's own DialogResult is OK, and clicking it returns OK from ShowDialog.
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

		/// <summary>
		/// Every combo box is a DropDownList, and its item order is the stored number, because
		/// GetData and SetData copy SelectedIndex directly. Inserting or reordering items changes
		/// the meaning of values that are already saved. For example, stored TitleBar 2 selects
		/// "Album page file name".
		/// </summary>
		private void InitializeComponent()
		{
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tclOptions = new System.Windows.Forms.TabControl();
			this.tbpGeneral = new System.Windows.Forms.TabPage();
			this.lblDefaultTemplate = new System.Windows.Forms.Label();
			this.txtDefaultTemplate = new System.Windows.Forms.TextBox();
			this.btnBrowseDefaultTemplate = new System.Windows.Forms.Button();
			this.chbPromptTemplate = new System.Windows.Forms.CheckBox();
			this.lblDefaultFormat = new System.Windows.Forms.Label();
			this.cboDefaultFormat = new System.Windows.Forms.ComboBox();
			this.lblDefaultExtension = new System.Windows.Forms.Label();
			this.cboDefaultExtension = new System.Windows.Forms.ComboBox();
			this.lblShowWelcomePage = new System.Windows.Forms.Label();
			this.cboShowWelcomePage = new System.Windows.Forms.ComboBox();
			this.lblTitleBar = new System.Windows.Forms.Label();
			this.cboTitleBar = new System.Windows.Forms.ComboBox();
			this.chbAutoDefaultTheme = new System.Windows.Forms.CheckBox();
			this.chbDeleteOnSave = new System.Windows.Forms.CheckBox();
			this.chbAfterSaveDialog = new System.Windows.Forms.CheckBox();
			this.chbBackgroundLoadTip = new System.Windows.Forms.CheckBox();
			this.chbAutoCheckUpdates = new System.Windows.Forms.CheckBox();
			this.tbpPhotos = new System.Windows.Forms.TabPage();
			this.lblAddImagesSorting = new System.Windows.Forms.Label();
			this.cboAddImagesSorting = new System.Windows.Forms.ComboBox();
			this.lblImportPagesSorting = new System.Windows.Forms.Label();
			this.cboImportPagesSorting = new System.Windows.Forms.ComboBox();
			this.lblOpenAlbumSorting = new System.Windows.Forms.Label();
			this.cboOpenAlbumSorting = new System.Windows.Forms.ComboBox();
			this.lblCaptionMode = new System.Windows.Forms.Label();
			this.cboCaptionMode = new System.Windows.Forms.ComboBox();
			this.lblCaptionCase = new System.Windows.Forms.Label();
			this.cboCaptionCase = new System.Windows.Forms.ComboBox();
			this.lblThumbOpening = new System.Windows.Forms.Label();
			this.cboThumbOpening = new System.Windows.Forms.ComboBox();
			this.chbThumbRendering = new System.Windows.Forms.CheckBox();
			this.chbAutoRotateEXIF = new System.Windows.Forms.CheckBox();
			this.tbpNames = new System.Windows.Forms.TabPage();
			this.lblContentFilenameSafe = new System.Windows.Forms.Label();
			this.cboContentFilenameSafe = new System.Windows.Forms.ComboBox();
			this.lblContentFilenameCase = new System.Windows.Forms.Label();
			this.cboContentFilenameCase = new System.Windows.Forms.ComboBox();
			this.lblContentExtensionCase = new System.Windows.Forms.Label();
			this.cboContentExtensionCase = new System.Windows.Forms.ComboBox();
			this.lblResourceFilenameSafe = new System.Windows.Forms.Label();
			this.cboResourceFilenameSafe = new System.Windows.Forms.ComboBox();
			this.lblResourceFilenameCase = new System.Windows.Forms.Label();
			this.cboResourceFilenameCase = new System.Windows.Forms.ComboBox();
			this.lblResourceExtensionCase = new System.Windows.Forms.Label();
			this.cboResourceExtensionCase = new System.Windows.Forms.ComboBox();
			this.lblPathSafe = new System.Windows.Forms.Label();
			this.cboPathSafe = new System.Windows.Forms.ComboBox();
			this.lblPathCase = new System.Windows.Forms.Label();
			this.cboPathCase = new System.Windows.Forms.ComboBox();
			this.tbpFolders = new System.Windows.Forms.TabPage();
			this.lblSourcePath = new System.Windows.Forms.Label();
			this.txtSourcePath = new System.Windows.Forms.TextBox();
			this.btnBrowseSourcePath = new System.Windows.Forms.Button();
			this.lblOutputPath = new System.Windows.Forms.Label();
			this.txtOutputPath = new System.Windows.Forms.TextBox();
			this.btnBrowseOutputPath = new System.Windows.Forms.Button();
			this.lblTemplatePath = new System.Windows.Forms.Label();
			this.txtTemplatePath = new System.Windows.Forms.TextBox();
			this.btnBrowseTemplatePath = new System.Windows.Forms.Button();
			this.lblEnginePath = new System.Windows.Forms.Label();
			this.txtEnginePath = new System.Windows.Forms.TextBox();
			this.btnBrowseEnginePath = new System.Windows.Forms.Button();
			this.lblThemePath = new System.Windows.Forms.Label();
			this.txtThemePath = new System.Windows.Forms.TextBox();
			this.btnBrowseThemePath = new System.Windows.Forms.Button();
			this.lblImagePath = new System.Windows.Forms.Label();
			this.txtImagePath = new System.Windows.Forms.TextBox();
			this.btnBrowseImagePath = new System.Windows.Forms.Button();
			this.lblMediaPath = new System.Windows.Forms.Label();
			this.txtMediaPath = new System.Windows.Forms.TextBox();
			this.btnBrowseMediaPath = new System.Windows.Forms.Button();
			this.lblUserGuidePath = new System.Windows.Forms.Label();
			this.txtUserGuidePath = new System.Windows.Forms.TextBox();
			this.btnBrowseUserGuidePath = new System.Windows.Forms.Button();
			this.lblPublishLogPath = new System.Windows.Forms.Label();
			this.txtPublishLogPath = new System.Windows.Forms.TextBox();
			this.btnBrowsePublishLogPath = new System.Windows.Forms.Button();
			this.lblTemplateListPath = new System.Windows.Forms.Label();
			this.txtTemplateListPath = new System.Windows.Forms.TextBox();
			this.btnBrowseTemplateListPath = new System.Windows.Forms.Button();
			this.tclOptions.SuspendLayout();
			this.tbpGeneral.SuspendLayout();
			this.tbpPhotos.SuspendLayout();
			this.tbpNames.SuspendLayout();
			this.tbpFolders.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(276, 328);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 24);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(352, 328);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 24);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// tclOptions
			// 
			this.tclOptions.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.tclOptions.Controls.AddRange(new System.Windows.Forms.Control[] {
														  this.tbpGeneral,
														  this.tbpPhotos,
														  this.tbpNames,
														  this.tbpFolders});
			this.tclOptions.Location = new System.Drawing.Point(8, 8);
			this.tclOptions.Name = "tclOptions";
			this.tclOptions.Size = new System.Drawing.Size(416, 312);
			this.tclOptions.TabIndex = 0;
			// 
			// tbpGeneral
			// 
			this.tbpGeneral.Controls.AddRange(new System.Windows.Forms.Control[] {
														  this.lblDefaultTemplate,
														  this.txtDefaultTemplate,
														  this.btnBrowseDefaultTemplate,
														  this.chbPromptTemplate,
														  this.lblDefaultFormat,
														  this.cboDefaultFormat,
														  this.lblDefaultExtension,
														  this.cboDefaultExtension,
														  this.lblShowWelcomePage,
														  this.cboShowWelcomePage,
														  this.lblTitleBar,
														  this.cboTitleBar,
														  this.chbAutoDefaultTheme,
														  this.chbDeleteOnSave,
														  this.chbAfterSaveDialog,
														  this.chbBackgroundLoadTip,
														  this.chbAutoCheckUpdates});
			this.tbpGeneral.Location = new System.Drawing.Point(4, 22);
			this.tbpGeneral.Name = "tbpGeneral";
			this.tbpGeneral.Size = new System.Drawing.Size(408, 286);
			this.tbpGeneral.TabIndex = 0;
			this.tbpGeneral.Text = "General";
			// 
			// tbpPhotos
			// 
			this.tbpPhotos.Controls.AddRange(new System.Windows.Forms.Control[] {
														  this.lblAddImagesSorting,
														  this.cboAddImagesSorting,
														  this.lblImportPagesSorting,
														  this.cboImportPagesSorting,
														  this.lblOpenAlbumSorting,
														  this.cboOpenAlbumSorting,
														  this.lblCaptionMode,
														  this.cboCaptionMode,
														  this.lblCaptionCase,
														  this.cboCaptionCase,
														  this.lblThumbOpening,
														  this.cboThumbOpening,
														  this.chbThumbRendering,
														  this.chbAutoRotateEXIF});
			this.tbpPhotos.Location = new System.Drawing.Point(4, 22);
			this.tbpPhotos.Name = "tbpPhotos";
			this.tbpPhotos.Size = new System.Drawing.Size(408, 286);
			this.tbpPhotos.TabIndex = 1;
			this.tbpPhotos.Text = "Photos";
			// 
			// tbpNames
			// 
			this.tbpNames.Controls.AddRange(new System.Windows.Forms.Control[] {
														  this.lblContentFilenameSafe,
														  this.cboContentFilenameSafe,
														  this.lblContentFilenameCase,
														  this.cboContentFilenameCase,
														  this.lblContentExtensionCase,
														  this.cboContentExtensionCase,
														  this.lblResourceFilenameSafe,
														  this.cboResourceFilenameSafe,
														  this.lblResourceFilenameCase,
														  this.cboResourceFilenameCase,
														  this.lblResourceExtensionCase,
														  this.cboResourceExtensionCase,
														  this.lblPathSafe,
														  this.cboPathSafe,
														  this.lblPathCase,
														  this.cboPathCase});
			this.tbpNames.Location = new System.Drawing.Point(4, 22);
			this.tbpNames.Name = "tbpNames";
			this.tbpNames.Size = new System.Drawing.Size(408, 286);
			this.tbpNames.TabIndex = 2;
			this.tbpNames.Text = "Names";
			// 
			// tbpFolders
			// 
			this.tbpFolders.Controls.AddRange(new System.Windows.Forms.Control[] {
														  this.lblSourcePath,
														  this.txtSourcePath,
														  this.btnBrowseSourcePath,
														  this.lblOutputPath,
														  this.txtOutputPath,
														  this.btnBrowseOutputPath,
														  this.lblTemplatePath,
														  this.txtTemplatePath,
														  this.btnBrowseTemplatePath,
														  this.lblEnginePath,
														  this.txtEnginePath,
														  this.btnBrowseEnginePath,
														  this.lblThemePath,
														  this.txtThemePath,
														  this.btnBrowseThemePath,
														  this.lblImagePath,
														  this.txtImagePath,
														  this.btnBrowseImagePath,
														  this.lblMediaPath,
														  this.txtMediaPath,
														  this.btnBrowseMediaPath,
														  this.lblUserGuidePath,
														  this.txtUserGuidePath,
														  this.btnBrowseUserGuidePath,
														  this.lblPublishLogPath,
														  this.txtPublishLogPath,
														  this.btnBrowsePublishLogPath,
														  this.lblTemplateListPath,
														  this.txtTemplateListPath,
														  this.btnBrowseTemplateListPath});
			this.tbpFolders.Location = new System.Drawing.Point(4, 22);
			this.tbpFolders.Name = "tbpFolders";
			this.tbpFolders.Size = new System.Drawing.Size(408, 286);
			this.tbpFolders.TabIndex = 3;
			this.tbpFolders.Text = "Folders";
			// 
			// lblDefaultTemplate
			// 
			this.lblDefaultTemplate.Location = new System.Drawing.Point(8, 11);
			this.lblDefaultTemplate.Name = "lblDefaultTemplate";
			this.lblDefaultTemplate.Size = new System.Drawing.Size(160, 16);
			this.lblDefaultTemplate.TabIndex = 0;
			this.lblDefaultTemplate.Text = "Default template:";
			// 
			// txtDefaultTemplate
			// 
			this.txtDefaultTemplate.Location = new System.Drawing.Point(172, 8);
			this.txtDefaultTemplate.Name = "txtDefaultTemplate";
			this.txtDefaultTemplate.Size = new System.Drawing.Size(164, 21);
			this.txtDefaultTemplate.TabIndex = 1;
			this.txtDefaultTemplate.Text = "";
			// 
			// btnBrowseDefaultTemplate
			// 
			this.btnBrowseDefaultTemplate.Location = new System.Drawing.Point(340, 8);
			this.btnBrowseDefaultTemplate.Name = "btnBrowseDefaultTemplate";
			this.btnBrowseDefaultTemplate.Size = new System.Drawing.Size(60, 22);
			this.btnBrowseDefaultTemplate.TabIndex = 2;
			this.btnBrowseDefaultTemplate.Text = "Browse...";
			this.btnBrowseDefaultTemplate.Click += new System.EventHandler(this.btnBrowseDefaultTemplate_Click);
			// 
			// chbPromptTemplate
			// 
			this.chbPromptTemplate.Location = new System.Drawing.Point(8, 32);
			this.chbPromptTemplate.Name = "chbPromptTemplate";
			this.chbPromptTemplate.Size = new System.Drawing.Size(392, 20);
			this.chbPromptTemplate.TabIndex = 3;
			this.chbPromptTemplate.Text = "Ask for a template when starting a new album";
			// 
			// lblDefaultFormat
			// 
			this.lblDefaultFormat.Location = new System.Drawing.Point(8, 59);
			this.lblDefaultFormat.Name = "lblDefaultFormat";
			this.lblDefaultFormat.Size = new System.Drawing.Size(160, 16);
			this.lblDefaultFormat.TabIndex = 4;
			this.lblDefaultFormat.Text = "Save new albums as:";
			// 
			// cboDefaultFormat
			// 
			this.cboDefaultFormat.Location = new System.Drawing.Point(172, 56);
			this.cboDefaultFormat.Name = "cboDefaultFormat";
			this.cboDefaultFormat.Size = new System.Drawing.Size(228, 21);
			this.cboDefaultFormat.TabIndex = 5;
			this.cboDefaultFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboDefaultFormat.Items.AddRange(new object[] {"Web Page, complete", "Web Page + folders"});
			// 
			// lblDefaultExtension
			// 
			this.lblDefaultExtension.Location = new System.Drawing.Point(8, 83);
			this.lblDefaultExtension.Name = "lblDefaultExtension";
			this.lblDefaultExtension.Size = new System.Drawing.Size(160, 16);
			this.lblDefaultExtension.TabIndex = 6;
			this.lblDefaultExtension.Text = "Album page extension:";
			// 
			// cboDefaultExtension
			// 
			this.cboDefaultExtension.Location = new System.Drawing.Point(172, 80);
			this.cboDefaultExtension.Name = "cboDefaultExtension";
			this.cboDefaultExtension.Size = new System.Drawing.Size(228, 21);
			this.cboDefaultExtension.TabIndex = 7;
			this.cboDefaultExtension.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboDefaultExtension.Items.AddRange(new object[] {"htm", "html"});
			// 
			// lblShowWelcomePage
			// 
			this.lblShowWelcomePage.Location = new System.Drawing.Point(8, 107);
			this.lblShowWelcomePage.Name = "lblShowWelcomePage";
			this.lblShowWelcomePage.Size = new System.Drawing.Size(160, 16);
			this.lblShowWelcomePage.TabIndex = 8;
			this.lblShowWelcomePage.Text = "Welcome page for new albums:";
			// 
			// cboShowWelcomePage
			// 
			this.cboShowWelcomePage.Location = new System.Drawing.Point(172, 104);
			this.cboShowWelcomePage.Name = "cboShowWelcomePage";
			this.cboShowWelcomePage.Size = new System.Drawing.Size(228, 21);
			this.cboShowWelcomePage.TabIndex = 9;
			this.cboShowWelcomePage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboShowWelcomePage.Items.AddRange(new object[] {"Never", "With Quick Start", "Always"});
			// 
			// lblTitleBar
			// 
			this.lblTitleBar.Location = new System.Drawing.Point(8, 131);
			this.lblTitleBar.Name = "lblTitleBar";
			this.lblTitleBar.Size = new System.Drawing.Size(160, 16);
			this.lblTitleBar.TabIndex = 10;
			this.lblTitleBar.Text = "Title bar shows:";
			// 
			// cboTitleBar
			// 
			this.cboTitleBar.Location = new System.Drawing.Point(172, 128);
			this.cboTitleBar.Name = "cboTitleBar";
			this.cboTitleBar.Size = new System.Drawing.Size(228, 21);
			this.cboTitleBar.TabIndex = 11;
			this.cboTitleBar.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTitleBar.Items.AddRange(new object[] {"Product name", "Album title", "Album page file name"});
			// 
			// chbAutoDefaultTheme
			// 
			this.chbAutoDefaultTheme.Location = new System.Drawing.Point(8, 152);
			this.chbAutoDefaultTheme.Name = "chbAutoDefaultTheme";
			this.chbAutoDefaultTheme.Size = new System.Drawing.Size(392, 20);
			this.chbAutoDefaultTheme.TabIndex = 12;
			this.chbAutoDefaultTheme.Text = "Make the selected theme the default theme";
			// 
			// chbDeleteOnSave
			// 
			this.chbDeleteOnSave.Location = new System.Drawing.Point(8, 176);
			this.chbDeleteOnSave.Name = "chbDeleteOnSave";
			this.chbDeleteOnSave.Size = new System.Drawing.Size(392, 20);
			this.chbDeleteOnSave.TabIndex = 13;
			this.chbDeleteOnSave.Text = "Delete the saved album before saving it again";
			// 
			// chbAfterSaveDialog
			// 
			this.chbAfterSaveDialog.Location = new System.Drawing.Point(8, 200);
			this.chbAfterSaveDialog.Name = "chbAfterSaveDialog";
			this.chbAfterSaveDialog.Size = new System.Drawing.Size(392, 20);
			this.chbAfterSaveDialog.TabIndex = 14;
			this.chbAfterSaveDialog.Text = "Ask what to do after saving";
			// 
			// chbBackgroundLoadTip
			// 
			this.chbBackgroundLoadTip.Location = new System.Drawing.Point(8, 224);
			this.chbBackgroundLoadTip.Name = "chbBackgroundLoadTip";
			this.chbBackgroundLoadTip.Size = new System.Drawing.Size(392, 20);
			this.chbBackgroundLoadTip.TabIndex = 15;
			this.chbBackgroundLoadTip.Text = "Show the tip about loading photos in the background";
			// 
			// chbAutoCheckUpdates
			// 
			this.chbAutoCheckUpdates.Location = new System.Drawing.Point(8, 248);
			this.chbAutoCheckUpdates.Name = "chbAutoCheckUpdates";
			this.chbAutoCheckUpdates.Size = new System.Drawing.Size(392, 20);
			this.chbAutoCheckUpdates.TabIndex = 16;
			this.chbAutoCheckUpdates.Text = "Check for updates at start";
			// 
			// lblAddImagesSorting
			// 
			this.lblAddImagesSorting.Location = new System.Drawing.Point(8, 11);
			this.lblAddImagesSorting.Name = "lblAddImagesSorting";
			this.lblAddImagesSorting.Size = new System.Drawing.Size(160, 16);
			this.lblAddImagesSorting.TabIndex = 0;
			this.lblAddImagesSorting.Text = "Sort added photos:";
			// 
			// cboAddImagesSorting
			// 
			this.cboAddImagesSorting.Location = new System.Drawing.Point(172, 8);
			this.cboAddImagesSorting.Name = "cboAddImagesSorting";
			this.cboAddImagesSorting.Size = new System.Drawing.Size(228, 21);
			this.cboAddImagesSorting.TabIndex = 1;
			this.cboAddImagesSorting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboAddImagesSorting.Items.AddRange(new object[] {"Keep their order", "By path before adding", "By file name", "By caption"});
			// 
			// lblImportPagesSorting
			// 
			this.lblImportPagesSorting.Location = new System.Drawing.Point(8, 35);
			this.lblImportPagesSorting.Name = "lblImportPagesSorting";
			this.lblImportPagesSorting.Size = new System.Drawing.Size(160, 16);
			this.lblImportPagesSorting.TabIndex = 2;
			this.lblImportPagesSorting.Text = "Sort imported photos:";
			// 
			// cboImportPagesSorting
			// 
			this.cboImportPagesSorting.Location = new System.Drawing.Point(172, 32);
			this.cboImportPagesSorting.Name = "cboImportPagesSorting";
			this.cboImportPagesSorting.Size = new System.Drawing.Size(228, 21);
			this.cboImportPagesSorting.TabIndex = 3;
			this.cboImportPagesSorting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboImportPagesSorting.Items.AddRange(new object[] {"Keep their order", "By caption", "By file name"});
			// 
			// lblOpenAlbumSorting
			// 
			this.lblOpenAlbumSorting.Location = new System.Drawing.Point(8, 59);
			this.lblOpenAlbumSorting.Name = "lblOpenAlbumSorting";
			this.lblOpenAlbumSorting.Size = new System.Drawing.Size(160, 16);
			this.lblOpenAlbumSorting.TabIndex = 4;
			this.lblOpenAlbumSorting.Text = "Sort photos of opened albums:";
			// 
			// cboOpenAlbumSorting
			// 
			this.cboOpenAlbumSorting.Location = new System.Drawing.Point(172, 56);
			this.cboOpenAlbumSorting.Name = "cboOpenAlbumSorting";
			this.cboOpenAlbumSorting.Size = new System.Drawing.Size(228, 21);
			this.cboOpenAlbumSorting.TabIndex = 5;
			this.cboOpenAlbumSorting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboOpenAlbumSorting.Items.AddRange(new object[] {"Keep their order", "By caption", "By file name"});
			// 
			// lblCaptionMode
			// 
			this.lblCaptionMode.Location = new System.Drawing.Point(8, 83);
			this.lblCaptionMode.Name = "lblCaptionMode";
			this.lblCaptionMode.Size = new System.Drawing.Size(160, 16);
			this.lblCaptionMode.TabIndex = 6;
			this.lblCaptionMode.Text = "Caption of added photos:";
			// 
			// cboCaptionMode
			// 
			this.cboCaptionMode.Location = new System.Drawing.Point(172, 80);
			this.cboCaptionMode.Name = "cboCaptionMode";
			this.cboCaptionMode.Size = new System.Drawing.Size(228, 21);
			this.cboCaptionMode.TabIndex = 7;
			this.cboCaptionMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCaptionMode.Items.AddRange(new object[] {"None", "(Caption)", "File name with extension", "File name"});
			// 
			// lblCaptionCase
			// 
			this.lblCaptionCase.Location = new System.Drawing.Point(8, 107);
			this.lblCaptionCase.Name = "lblCaptionCase";
			this.lblCaptionCase.Size = new System.Drawing.Size(160, 16);
			this.lblCaptionCase.TabIndex = 8;
			this.lblCaptionCase.Text = "Caption case:";
			// 
			// cboCaptionCase
			// 
			this.cboCaptionCase.Location = new System.Drawing.Point(172, 104);
			this.cboCaptionCase.Name = "cboCaptionCase";
			this.cboCaptionCase.Size = new System.Drawing.Size(228, 21);
			this.cboCaptionCase.TabIndex = 9;
			this.cboCaptionCase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCaptionCase.Items.AddRange(new object[] {"Unchanged", "lowercase", "UPPERCASE", "Capitalize", "Each Word Capitalized"});
			// 
			// lblThumbOpening
			// 
			this.lblThumbOpening.Location = new System.Drawing.Point(8, 131);
			this.lblThumbOpening.Name = "lblThumbOpening";
			this.lblThumbOpening.Size = new System.Drawing.Size(160, 16);
			this.lblThumbOpening.TabIndex = 10;
			this.lblThumbOpening.Text = "Thumbnails of opened albums:";
			// 
			// cboThumbOpening
			// 
			this.cboThumbOpening.Location = new System.Drawing.Point(172, 128);
			this.cboThumbOpening.Name = "cboThumbOpening";
			this.cboThumbOpening.Size = new System.Drawing.Size(228, 21);
			this.cboThumbOpening.TabIndex = 11;
			this.cboThumbOpening.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboThumbOpening.Items.AddRange(new object[] {"From the small variant", "From the large variant", "None"});
			// 
			// chbThumbRendering
			// 
			this.chbThumbRendering.Location = new System.Drawing.Point(8, 152);
			this.chbThumbRendering.Name = "chbThumbRendering";
			this.chbThumbRendering.Size = new System.Drawing.Size(392, 20);
			this.chbThumbRendering.TabIndex = 12;
			this.chbThumbRendering.Text = "Reduce each photo once before making its thumbnails";
			// 
			// chbAutoRotateEXIF
			// 
			this.chbAutoRotateEXIF.Location = new System.Drawing.Point(8, 176);
			this.chbAutoRotateEXIF.Name = "chbAutoRotateEXIF";
			this.chbAutoRotateEXIF.Size = new System.Drawing.Size(392, 20);
			this.chbAutoRotateEXIF.TabIndex = 13;
			this.chbAutoRotateEXIF.Text = "Rotate photos as their EXIF orientation says";
			// 
			// lblContentFilenameSafe
			// 
			this.lblContentFilenameSafe.Location = new System.Drawing.Point(8, 11);
			this.lblContentFilenameSafe.Name = "lblContentFilenameSafe";
			this.lblContentFilenameSafe.Size = new System.Drawing.Size(160, 16);
			this.lblContentFilenameSafe.TabIndex = 0;
			this.lblContentFilenameSafe.Text = "Photo and media file names:";
			// 
			// cboContentFilenameSafe
			// 
			this.cboContentFilenameSafe.Location = new System.Drawing.Point(172, 8);
			this.cboContentFilenameSafe.Name = "cboContentFilenameSafe";
			this.cboContentFilenameSafe.Size = new System.Drawing.Size(228, 21);
			this.cboContentFilenameSafe.TabIndex = 1;
			this.cboContentFilenameSafe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboContentFilenameSafe.Items.AddRange(new object[] {"All characters", "ASCII only", "ASCII, spaces as _", "Letters and digits, spaces as _"});
			// 
			// lblContentFilenameCase
			// 
			this.lblContentFilenameCase.Location = new System.Drawing.Point(8, 35);
			this.lblContentFilenameCase.Name = "lblContentFilenameCase";
			this.lblContentFilenameCase.Size = new System.Drawing.Size(160, 16);
			this.lblContentFilenameCase.TabIndex = 2;
			this.lblContentFilenameCase.Text = "Photo and media name case:";
			// 
			// cboContentFilenameCase
			// 
			this.cboContentFilenameCase.Location = new System.Drawing.Point(172, 32);
			this.cboContentFilenameCase.Name = "cboContentFilenameCase";
			this.cboContentFilenameCase.Size = new System.Drawing.Size(228, 21);
			this.cboContentFilenameCase.TabIndex = 3;
			this.cboContentFilenameCase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboContentFilenameCase.Items.AddRange(new object[] {"Unchanged", "lowercase", "UPPERCASE", "Capitalize", "Each Word Capitalized"});
			// 
			// lblContentExtensionCase
			// 
			this.lblContentExtensionCase.Location = new System.Drawing.Point(8, 59);
			this.lblContentExtensionCase.Name = "lblContentExtensionCase";
			this.lblContentExtensionCase.Size = new System.Drawing.Size(160, 16);
			this.lblContentExtensionCase.TabIndex = 4;
			this.lblContentExtensionCase.Text = "Photo and media extension case:";
			// 
			// cboContentExtensionCase
			// 
			this.cboContentExtensionCase.Location = new System.Drawing.Point(172, 56);
			this.cboContentExtensionCase.Name = "cboContentExtensionCase";
			this.cboContentExtensionCase.Size = new System.Drawing.Size(228, 21);
			this.cboContentExtensionCase.TabIndex = 5;
			this.cboContentExtensionCase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboContentExtensionCase.Items.AddRange(new object[] {"Unchanged", "lowercase", "UPPERCASE", "Capitalize", "Each Word Capitalized"});
			// 
			// lblResourceFilenameSafe
			// 
			this.lblResourceFilenameSafe.Location = new System.Drawing.Point(8, 83);
			this.lblResourceFilenameSafe.Name = "lblResourceFilenameSafe";
			this.lblResourceFilenameSafe.Size = new System.Drawing.Size(160, 16);
			this.lblResourceFilenameSafe.TabIndex = 6;
			this.lblResourceFilenameSafe.Text = "Support file names:";
			// 
			// cboResourceFilenameSafe
			// 
			this.cboResourceFilenameSafe.Location = new System.Drawing.Point(172, 80);
			this.cboResourceFilenameSafe.Name = "cboResourceFilenameSafe";
			this.cboResourceFilenameSafe.Size = new System.Drawing.Size(228, 21);
			this.cboResourceFilenameSafe.TabIndex = 7;
			this.cboResourceFilenameSafe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboResourceFilenameSafe.Items.AddRange(new object[] {"All characters", "ASCII only", "ASCII, spaces as _", "Letters and digits, spaces as _"});
			// 
			// lblResourceFilenameCase
			// 
			this.lblResourceFilenameCase.Location = new System.Drawing.Point(8, 107);
			this.lblResourceFilenameCase.Name = "lblResourceFilenameCase";
			this.lblResourceFilenameCase.Size = new System.Drawing.Size(160, 16);
			this.lblResourceFilenameCase.TabIndex = 8;
			this.lblResourceFilenameCase.Text = "Support file name case:";
			// 
			// cboResourceFilenameCase
			// 
			this.cboResourceFilenameCase.Location = new System.Drawing.Point(172, 104);
			this.cboResourceFilenameCase.Name = "cboResourceFilenameCase";
			this.cboResourceFilenameCase.Size = new System.Drawing.Size(228, 21);
			this.cboResourceFilenameCase.TabIndex = 9;
			this.cboResourceFilenameCase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboResourceFilenameCase.Items.AddRange(new object[] {"Unchanged", "lowercase", "UPPERCASE", "Capitalize", "Each Word Capitalized"});
			// 
			// lblResourceExtensionCase
			// 
			this.lblResourceExtensionCase.Location = new System.Drawing.Point(8, 131);
			this.lblResourceExtensionCase.Name = "lblResourceExtensionCase";
			this.lblResourceExtensionCase.Size = new System.Drawing.Size(160, 16);
			this.lblResourceExtensionCase.TabIndex = 10;
			this.lblResourceExtensionCase.Text = "Support file extension case:";
			// 
			// cboResourceExtensionCase
			// 
			this.cboResourceExtensionCase.Location = new System.Drawing.Point(172, 128);
			this.cboResourceExtensionCase.Name = "cboResourceExtensionCase";
			this.cboResourceExtensionCase.Size = new System.Drawing.Size(228, 21);
			this.cboResourceExtensionCase.TabIndex = 11;
			this.cboResourceExtensionCase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboResourceExtensionCase.Items.AddRange(new object[] {"Unchanged", "lowercase", "UPPERCASE", "Capitalize", "Each Word Capitalized"});
			// 
			// lblPathSafe
			// 
			this.lblPathSafe.Location = new System.Drawing.Point(8, 155);
			this.lblPathSafe.Name = "lblPathSafe";
			this.lblPathSafe.Size = new System.Drawing.Size(160, 16);
			this.lblPathSafe.TabIndex = 12;
			this.lblPathSafe.Text = "Folder names:";
			// 
			// cboPathSafe
			// 
			this.cboPathSafe.Location = new System.Drawing.Point(172, 152);
			this.cboPathSafe.Name = "cboPathSafe";
			this.cboPathSafe.Size = new System.Drawing.Size(228, 21);
			this.cboPathSafe.TabIndex = 13;
			this.cboPathSafe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboPathSafe.Items.AddRange(new object[] {"All characters", "ASCII only", "ASCII, spaces as _", "Letters and digits, spaces as _"});
			// 
			// lblPathCase
			// 
			this.lblPathCase.Location = new System.Drawing.Point(8, 179);
			this.lblPathCase.Name = "lblPathCase";
			this.lblPathCase.Size = new System.Drawing.Size(160, 16);
			this.lblPathCase.TabIndex = 14;
			this.lblPathCase.Text = "Folder name case:";
			// 
			// cboPathCase
			// 
			this.cboPathCase.Location = new System.Drawing.Point(172, 176);
			this.cboPathCase.Name = "cboPathCase";
			this.cboPathCase.Size = new System.Drawing.Size(228, 21);
			this.cboPathCase.TabIndex = 15;
			this.cboPathCase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboPathCase.Items.AddRange(new object[] {"Unchanged", "lowercase", "UPPERCASE", "Capitalize", "Each Word Capitalized"});
			// 
			// lblSourcePath
			// 
			this.lblSourcePath.Location = new System.Drawing.Point(8, 11);
			this.lblSourcePath.Name = "lblSourcePath";
			this.lblSourcePath.Size = new System.Drawing.Size(88, 16);
			this.lblSourcePath.TabIndex = 0;
			this.lblSourcePath.Text = "Albums:";
			// 
			// txtSourcePath
			// 
			this.txtSourcePath.Location = new System.Drawing.Point(100, 8);
			this.txtSourcePath.Name = "txtSourcePath";
			this.txtSourcePath.Size = new System.Drawing.Size(236, 21);
			this.txtSourcePath.TabIndex = 1;
			this.txtSourcePath.Text = "";
			// 
			// btnBrowseSourcePath
			// 
			this.btnBrowseSourcePath.Location = new System.Drawing.Point(340, 8);
			this.btnBrowseSourcePath.Name = "btnBrowseSourcePath";
			this.btnBrowseSourcePath.Size = new System.Drawing.Size(60, 22);
			this.btnBrowseSourcePath.TabIndex = 2;
			this.btnBrowseSourcePath.Text = "Browse...";
			this.btnBrowseSourcePath.Click += new System.EventHandler(this.btnBrowseSourcePath_Click);
			// 
			// lblOutputPath
			// 
			this.lblOutputPath.Location = new System.Drawing.Point(8, 35);
			this.lblOutputPath.Name = "lblOutputPath";
			this.lblOutputPath.Size = new System.Drawing.Size(88, 16);
			this.lblOutputPath.TabIndex = 3;
			this.lblOutputPath.Text = "Saved albums:";
			// 
			// txtOutputPath
			// 
			this.txtOutputPath.Location = new System.Drawing.Point(100, 32);
			this.txtOutputPath.Name = "txtOutputPath";
			this.txtOutputPath.Size = new System.Drawing.Size(236, 21);
			this.txtOutputPath.TabIndex = 4;
			this.txtOutputPath.Text = "";
			// 
			// btnBrowseOutputPath
			// 
			this.btnBrowseOutputPath.Location = new System.Drawing.Point(340, 32);
			this.btnBrowseOutputPath.Name = "btnBrowseOutputPath";
			this.btnBrowseOutputPath.Size = new System.Drawing.Size(60, 22);
			this.btnBrowseOutputPath.TabIndex = 5;
			this.btnBrowseOutputPath.Text = "Browse...";
			this.btnBrowseOutputPath.Click += new System.EventHandler(this.btnBrowseOutputPath_Click);
			// 
			// lblTemplatePath
			// 
			this.lblTemplatePath.Location = new System.Drawing.Point(8, 59);
			this.lblTemplatePath.Name = "lblTemplatePath";
			this.lblTemplatePath.Size = new System.Drawing.Size(88, 16);
			this.lblTemplatePath.TabIndex = 6;
			this.lblTemplatePath.Text = "Templates:";
			// 
			// txtTemplatePath
			// 
			this.txtTemplatePath.Location = new System.Drawing.Point(100, 56);
			this.txtTemplatePath.Name = "txtTemplatePath";
			this.txtTemplatePath.Size = new System.Drawing.Size(236, 21);
			this.txtTemplatePath.TabIndex = 7;
			this.txtTemplatePath.Text = "";
			// 
			// btnBrowseTemplatePath
			// 
			this.btnBrowseTemplatePath.Location = new System.Drawing.Point(340, 56);
			this.btnBrowseTemplatePath.Name = "btnBrowseTemplatePath";
			this.btnBrowseTemplatePath.Size = new System.Drawing.Size(60, 22);
			this.btnBrowseTemplatePath.TabIndex = 8;
			this.btnBrowseTemplatePath.Text = "Browse...";
			this.btnBrowseTemplatePath.Click += new System.EventHandler(this.btnBrowseTemplatePath_Click);
			// 
			// lblEnginePath
			// 
			this.lblEnginePath.Location = new System.Drawing.Point(8, 83);
			this.lblEnginePath.Name = "lblEnginePath";
			this.lblEnginePath.Size = new System.Drawing.Size(88, 16);
			this.lblEnginePath.TabIndex = 9;
			this.lblEnginePath.Text = "Engine files:";
			// 
			// txtEnginePath
			// 
			this.txtEnginePath.Location = new System.Drawing.Point(100, 80);
			this.txtEnginePath.Name = "txtEnginePath";
			this.txtEnginePath.Size = new System.Drawing.Size(236, 21);
			this.txtEnginePath.TabIndex = 10;
			this.txtEnginePath.Text = "";
			// 
			// btnBrowseEnginePath
			// 
			this.btnBrowseEnginePath.Location = new System.Drawing.Point(340, 80);
			this.btnBrowseEnginePath.Name = "btnBrowseEnginePath";
			this.btnBrowseEnginePath.Size = new System.Drawing.Size(60, 22);
			this.btnBrowseEnginePath.TabIndex = 11;
			this.btnBrowseEnginePath.Text = "Browse...";
			this.btnBrowseEnginePath.Click += new System.EventHandler(this.btnBrowseEnginePath_Click);
			// 
			// lblThemePath
			// 
			this.lblThemePath.Location = new System.Drawing.Point(8, 107);
			this.lblThemePath.Name = "lblThemePath";
			this.lblThemePath.Size = new System.Drawing.Size(88, 16);
			this.lblThemePath.TabIndex = 12;
			this.lblThemePath.Text = "Themes:";
			// 
			// txtThemePath
			// 
			this.txtThemePath.Location = new System.Drawing.Point(100, 104);
			this.txtThemePath.Name = "txtThemePath";
			this.txtThemePath.Size = new System.Drawing.Size(236, 21);
			this.txtThemePath.TabIndex = 13;
			this.txtThemePath.Text = "";
			// 
			// btnBrowseThemePath
			// 
			this.btnBrowseThemePath.Location = new System.Drawing.Point(340, 104);
			this.btnBrowseThemePath.Name = "btnBrowseThemePath";
			this.btnBrowseThemePath.Size = new System.Drawing.Size(60, 22);
			this.btnBrowseThemePath.TabIndex = 14;
			this.btnBrowseThemePath.Text = "Browse...";
			this.btnBrowseThemePath.Click += new System.EventHandler(this.btnBrowseThemePath_Click);
			// 
			// lblImagePath
			// 
			this.lblImagePath.Location = new System.Drawing.Point(8, 131);
			this.lblImagePath.Name = "lblImagePath";
			this.lblImagePath.Size = new System.Drawing.Size(88, 16);
			this.lblImagePath.TabIndex = 15;
			this.lblImagePath.Text = "Photos:";
			// 
			// txtImagePath
			// 
			this.txtImagePath.Location = new System.Drawing.Point(100, 128);
			this.txtImagePath.Name = "txtImagePath";
			this.txtImagePath.Size = new System.Drawing.Size(236, 21);
			this.txtImagePath.TabIndex = 16;
			this.txtImagePath.Text = "";
			// 
			// btnBrowseImagePath
			// 
			this.btnBrowseImagePath.Location = new System.Drawing.Point(340, 128);
			this.btnBrowseImagePath.Name = "btnBrowseImagePath";
			this.btnBrowseImagePath.Size = new System.Drawing.Size(60, 22);
			this.btnBrowseImagePath.TabIndex = 17;
			this.btnBrowseImagePath.Text = "Browse...";
			this.btnBrowseImagePath.Click += new System.EventHandler(this.btnBrowseImagePath_Click);
			// 
			// lblMediaPath
			// 
			this.lblMediaPath.Location = new System.Drawing.Point(8, 155);
			this.lblMediaPath.Name = "lblMediaPath";
			this.lblMediaPath.Size = new System.Drawing.Size(88, 16);
			this.lblMediaPath.TabIndex = 18;
			this.lblMediaPath.Text = "Audio/video:";
			// 
			// txtMediaPath
			// 
			this.txtMediaPath.Location = new System.Drawing.Point(100, 152);
			this.txtMediaPath.Name = "txtMediaPath";
			this.txtMediaPath.Size = new System.Drawing.Size(236, 21);
			this.txtMediaPath.TabIndex = 19;
			this.txtMediaPath.Text = "";
			// 
			// btnBrowseMediaPath
			// 
			this.btnBrowseMediaPath.Location = new System.Drawing.Point(340, 152);
			this.btnBrowseMediaPath.Name = "btnBrowseMediaPath";
			this.btnBrowseMediaPath.Size = new System.Drawing.Size(60, 22);
			this.btnBrowseMediaPath.TabIndex = 20;
			this.btnBrowseMediaPath.Text = "Browse...";
			this.btnBrowseMediaPath.Click += new System.EventHandler(this.btnBrowseMediaPath_Click);
			// 
			// lblUserGuidePath
			// 
			this.lblUserGuidePath.Location = new System.Drawing.Point(8, 179);
			this.lblUserGuidePath.Name = "lblUserGuidePath";
			this.lblUserGuidePath.Size = new System.Drawing.Size(88, 16);
			this.lblUserGuidePath.TabIndex = 21;
			this.lblUserGuidePath.Text = "User Guide:";
			// 
			// txtUserGuidePath
			// 
			this.txtUserGuidePath.Location = new System.Drawing.Point(100, 176);
			this.txtUserGuidePath.Name = "txtUserGuidePath";
			this.txtUserGuidePath.Size = new System.Drawing.Size(236, 21);
			this.txtUserGuidePath.TabIndex = 22;
			this.txtUserGuidePath.Text = "";
			// 
			// btnBrowseUserGuidePath
			// 
			this.btnBrowseUserGuidePath.Location = new System.Drawing.Point(340, 176);
			this.btnBrowseUserGuidePath.Name = "btnBrowseUserGuidePath";
			this.btnBrowseUserGuidePath.Size = new System.Drawing.Size(60, 22);
			this.btnBrowseUserGuidePath.TabIndex = 23;
			this.btnBrowseUserGuidePath.Text = "Browse...";
			this.btnBrowseUserGuidePath.Click += new System.EventHandler(this.btnBrowseUserGuidePath_Click);
			// 
			// lblPublishLogPath
			// 
			this.lblPublishLogPath.Location = new System.Drawing.Point(8, 203);
			this.lblPublishLogPath.Name = "lblPublishLogPath";
			this.lblPublishLogPath.Size = new System.Drawing.Size(88, 16);
			this.lblPublishLogPath.TabIndex = 24;
			this.lblPublishLogPath.Text = "Publish log:";
			// 
			// txtPublishLogPath
			// 
			this.txtPublishLogPath.Location = new System.Drawing.Point(100, 200);
			this.txtPublishLogPath.Name = "txtPublishLogPath";
			this.txtPublishLogPath.Size = new System.Drawing.Size(236, 21);
			this.txtPublishLogPath.TabIndex = 25;
			this.txtPublishLogPath.Text = "";
			// 
			// btnBrowsePublishLogPath
			// 
			this.btnBrowsePublishLogPath.Location = new System.Drawing.Point(340, 200);
			this.btnBrowsePublishLogPath.Name = "btnBrowsePublishLogPath";
			this.btnBrowsePublishLogPath.Size = new System.Drawing.Size(60, 22);
			this.btnBrowsePublishLogPath.TabIndex = 26;
			this.btnBrowsePublishLogPath.Text = "Browse...";
			this.btnBrowsePublishLogPath.Click += new System.EventHandler(this.btnBrowsePublishLogPath_Click);
			// 
			// lblTemplateListPath
			// 
			this.lblTemplateListPath.Location = new System.Drawing.Point(8, 227);
			this.lblTemplateListPath.Name = "lblTemplateListPath";
			this.lblTemplateListPath.Size = new System.Drawing.Size(88, 16);
			this.lblTemplateListPath.TabIndex = 27;
			this.lblTemplateListPath.Text = "Template list:";
			// 
			// txtTemplateListPath
			// 
			this.txtTemplateListPath.Location = new System.Drawing.Point(100, 224);
			this.txtTemplateListPath.Name = "txtTemplateListPath";
			this.txtTemplateListPath.Size = new System.Drawing.Size(236, 21);
			this.txtTemplateListPath.TabIndex = 28;
			this.txtTemplateListPath.Text = "";
			// 
			// btnBrowseTemplateListPath
			// 
			this.btnBrowseTemplateListPath.Location = new System.Drawing.Point(340, 224);
			this.btnBrowseTemplateListPath.Name = "btnBrowseTemplateListPath";
			this.btnBrowseTemplateListPath.Size = new System.Drawing.Size(60, 22);
			this.btnBrowseTemplateListPath.TabIndex = 29;
			this.btnBrowseTemplateListPath.Text = "Browse...";
			this.btnBrowseTemplateListPath.Click += new System.EventHandler(this.btnBrowseTemplateListPath_Click);
			// 
			// frmOptions
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(432, 360);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.tclOptions,
																		  this.btnOK,
																		  this.btnCancel});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmOptions";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Options";
			this.tclOptions.ResumeLayout(false);
			this.tbpGeneral.ResumeLayout(false);
			this.tbpPhotos.ResumeLayout(false);
			this.tbpNames.ResumeLayout(false);
			this.tbpFolders.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Shows the settings; OK writes them back into the same object, which the main window
		/// stores at exit.
		/// </summary>
		public void GetData(ApplicationSettings Settings)
		{
			// Kept so that SetData writes back into the caller's own object instead of into a
			// copy.
			this.Settings = Settings;
			txtDefaultTemplate.Text = Settings.DefaultTemplate;
			// ComboBox.SelectedIndex accepts -1, which selects nothing, or a valid item index. A
			// stored value of -2 or less, or one at or past the item count, throws
			// ArgumentOutOfRangeException here. For example, DefaultExtension 2 throws, because
			// the box has only "htm" and "html".
			cboDefaultFormat.SelectedIndex = Settings.DefaultFormat;
			cboDefaultExtension.SelectedIndex = Settings.DefaultExtension;
			cboShowWelcomePage.SelectedIndex = Settings.ShowWelcomePage;
			cboTitleBar.SelectedIndex = Settings.TitleBar;
			cboAddImagesSorting.SelectedIndex = Settings.AddImagesSorting;
			cboImportPagesSorting.SelectedIndex = Settings.ImportPagesSorting;
			cboOpenAlbumSorting.SelectedIndex = Settings.OpenAlbumSorting;
			cboCaptionMode.SelectedIndex = Settings.CaptionMode;
			cboCaptionCase.SelectedIndex = Settings.CaptionCase;
			cboThumbOpening.SelectedIndex = Settings.ThumbOpening;
			cboContentFilenameSafe.SelectedIndex = Settings.ContentFilenameSafe;
			cboContentFilenameCase.SelectedIndex = Settings.ContentFilenameCase;
			cboContentExtensionCase.SelectedIndex = Settings.ContentExtensionCase;
			cboResourceFilenameSafe.SelectedIndex = Settings.ResourceFilenameSafe;
			cboResourceFilenameCase.SelectedIndex = Settings.ResourceFilenameCase;
			cboResourceExtensionCase.SelectedIndex = Settings.ResourceExtensionCase;
			cboPathSafe.SelectedIndex = Settings.PathSafe;
			cboPathCase.SelectedIndex = Settings.PathCase;
			// Paths are shown exactly as stored. Nothing here checks that a folder or file exists.
			txtSourcePath.Text = Settings.SourcePath;
			txtOutputPath.Text = Settings.OutputPath;
			txtTemplatePath.Text = Settings.TemplatePath;
			txtEnginePath.Text = Settings.EnginePath;
			txtThemePath.Text = Settings.ThemePath;
			txtImagePath.Text = Settings.ImagePath;
			txtMediaPath.Text = Settings.MediaPath;
			txtUserGuidePath.Text = Settings.UserGuidePath;
			txtPublishLogPath.Text = Settings.PublishLogPath;
			txtTemplateListPath.Text = Settings.TemplateListPath;
			// Combo indexes are the stored values; check boxes stand for the values the code tests.
			chbPromptTemplate.Checked = Settings.PromptTemplate > 0;
			chbAutoDefaultTheme.Checked = Settings.AutoDefaultTheme > 0;
			// Only exactly 1 checks this box. A stored 2 shows unchecked, and if the user then
			// clicks OK, SetData stores 0.
			chbDeleteOnSave.Checked = Settings.DeleteOnSave == 1;
			chbAfterSaveDialog.Checked = Settings.AfterSaveDialog;
			chbBackgroundLoadTip.Checked = Settings.BackgroundLoadTip;
			chbAutoCheckUpdates.Checked = Settings.AutoCheckUpdates > 0;
			// Inverted: stored 0 checks the box and any other value leaves it unchecked. SetData
			// writes the inverse back, so a checked box becomes 0.
			chbThumbRendering.Checked = Settings.ThumbRendering == 0;
			chbAutoRotateEXIF.Checked = Settings.AutoRotateEXIF > 0;
		}

		/// <summary>
		/// Overwrites every field the dialog shows, including fields the user did not touch. A
		/// combo box that GetData left at -1 and the user never picked from is stored as -1.
		/// </summary>
		public void SetData()
		{
			Settings.DefaultTemplate = txtDefaultTemplate.Text;
			Settings.DefaultFormat = cboDefaultFormat.SelectedIndex;
			Settings.DefaultExtension = cboDefaultExtension.SelectedIndex;
			Settings.ShowWelcomePage = cboShowWelcomePage.SelectedIndex;
			Settings.TitleBar = cboTitleBar.SelectedIndex;
			Settings.AddImagesSorting = cboAddImagesSorting.SelectedIndex;
			Settings.ImportPagesSorting = cboImportPagesSorting.SelectedIndex;
			Settings.OpenAlbumSorting = cboOpenAlbumSorting.SelectedIndex;
			Settings.CaptionMode = cboCaptionMode.SelectedIndex;
			Settings.CaptionCase = cboCaptionCase.SelectedIndex;
			Settings.ThumbOpening = cboThumbOpening.SelectedIndex;
			Settings.ContentFilenameSafe = cboContentFilenameSafe.SelectedIndex;
			Settings.ContentFilenameCase = cboContentFilenameCase.SelectedIndex;
			Settings.ContentExtensionCase = cboContentExtensionCase.SelectedIndex;
			Settings.ResourceFilenameSafe = cboResourceFilenameSafe.SelectedIndex;
			Settings.ResourceFilenameCase = cboResourceFilenameCase.SelectedIndex;
			Settings.ResourceExtensionCase = cboResourceExtensionCase.SelectedIndex;
			Settings.PathSafe = cboPathSafe.SelectedIndex;
			Settings.PathCase = cboPathCase.SelectedIndex;
			Settings.SourcePath = txtSourcePath.Text;
			Settings.OutputPath = txtOutputPath.Text;
			Settings.TemplatePath = txtTemplatePath.Text;
			Settings.EnginePath = txtEnginePath.Text;
			Settings.ThemePath = txtThemePath.Text;
			Settings.ImagePath = txtImagePath.Text;
			Settings.MediaPath = txtMediaPath.Text;
			Settings.UserGuidePath = txtUserGuidePath.Text;
			Settings.PublishLogPath = txtPublishLogPath.Text;
			Settings.TemplateListPath = txtTemplateListPath.Text;
			// Check boxes turn the stored integers into 0 or 1. For example, PromptTemplate 3 is
			// shown checked by GetData and saved as 1.
			Settings.PromptTemplate = chbPromptTemplate.Checked ? 1 : 0;
			Settings.AutoDefaultTheme = chbAutoDefaultTheme.Checked ? 1 : 0;
			Settings.DeleteOnSave = chbDeleteOnSave.Checked ? 1 : 0;
			Settings.AfterSaveDialog = chbAfterSaveDialog.Checked;
			Settings.BackgroundLoadTip = chbBackgroundLoadTip.Checked;
			Settings.AutoCheckUpdates = chbAutoCheckUpdates.Checked ? 1 : 0;
			// The inverse of the test in GetData: checked stores 0 and unchecked stores 1, so a
			// round trip with no change keeps 0 as 0.
			Settings.ThumbRendering = chbThumbRendering.Checked ? 0 : 1;
			Settings.AutoRotateEXIF = chbAutoRotateEXIF.Checked ? 1 : 0;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Runs before the form closes, because the button's DialogResult closes the dialog
			// only after this handler returns. btnCancel has no handler, so cancelling never
			// reaches SetData.
			SetData();
		}

		private void btnBrowseDefaultTemplate_Click(object sender, System.EventArgs e)
		{
			// Hands the text box and a label string to the main window instance. This throws if
			// ParentWindow was never set.
			ParentWindow.BrowseFile(txtDefaultTemplate, "Template");
		}

		private void btnBrowseUserGuidePath_Click(object sender, System.EventArgs e)
		{
			ParentWindow.BrowseFile(txtUserGuidePath, "Web Page");
		}

		private void btnBrowsePublishLogPath_Click(object sender, System.EventArgs e)
		{
			ParentWindow.BrowseFile(txtPublishLogPath, "XML File");
		}

		private void btnBrowseTemplateListPath_Click(object sender, System.EventArgs e)
		{
			ParentWindow.BrowseFile(txtTemplateListPath, "XML File");
		}

		private void btnBrowseSourcePath_Click(object sender, System.EventArgs e)
		{
			// GetFolder is called on the frmMain type rather than on ParentWindow, so the folder
			// buttons work even when ParentWindow is null.
			frmMain.GetFolder(txtSourcePath);
		}

		private void btnBrowseOutputPath_Click(object sender, System.EventArgs e)
		{
			frmMain.GetFolder(txtOutputPath);
		}

		private void btnBrowseTemplatePath_Click(object sender, System.EventArgs e)
		{
			frmMain.GetFolder(txtTemplatePath);
		}

		private void btnBrowseEnginePath_Click(object sender, System.EventArgs e)
		{
			frmMain.GetFolder(txtEnginePath);
		}

		private void btnBrowseThemePath_Click(object sender, System.EventArgs e)
		{
			frmMain.GetFolder(txtThemePath);
		}

		private void btnBrowseImagePath_Click(object sender, System.EventArgs e)
		{
			frmMain.GetFolder(txtImagePath);
		}

		private void btnBrowseMediaPath_Click(object sender, System.EventArgs e)
		{
			frmMain.GetFolder(txtMediaPath);
		}
	}
}
