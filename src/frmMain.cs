/*
 * Builds the main window's menus, toolbar, tabs, preview browser and status bar, and wires their
 * events to handlers.
 */
namespace Telvovik {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Diagnostics;
	using System.IO;
	using System.Resources;
	using System.Security;
	using System.Security.Permissions;


	public partial class frmMain : System.Windows.Forms.Form {
		/// <summary>
		/// Layout stays suspended while the controls are configured, then resumes once at the end.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmMain));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.mnuFile = new System.Windows.Forms.MenuItem();
			this.mnuNew = new System.Windows.Forms.MenuItem();
			this.mnuOpen = new System.Windows.Forms.MenuItem();
			this.mnuSave = new System.Windows.Forms.MenuItem();
			this.mnuSaveAs = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.mnuPreviewExternal = new System.Windows.Forms.MenuItem();
			this.mnuPublish = new System.Windows.Forms.MenuItem();
			this.mnuUnpublish = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.mnuAddPhotos = new System.Windows.Forms.MenuItem();
			this.mnuApply = new System.Windows.Forms.MenuItem();
			this.mnuImport = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.mnuExit = new System.Windows.Forms.MenuItem();
			this.mnuEdit = new System.Windows.Forms.MenuItem();
			this.mnuEditTitles = new System.Windows.Forms.MenuItem();
			this.mnuEditAudio = new System.Windows.Forms.MenuItem();
			this.mnuSupportPaths = new System.Windows.Forms.MenuItem();
			this.mnuSupportFiles = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.mnuSort = new System.Windows.Forms.MenuItem();
			this.mnuSortCaption = new System.Windows.Forms.MenuItem();
			this.mnuSortFilename = new System.Windows.Forms.MenuItem();
			this.mnuRotate = new System.Windows.Forms.MenuItem();
			this.mnuWatermark = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.mnuSelectAll = new System.Windows.Forms.MenuItem();
			this.mnuInvertSelection = new System.Windows.Forms.MenuItem();
			this.mnuView = new System.Windows.Forms.MenuItem();
			this.menuItem15 = new System.Windows.Forms.MenuItem();
			this.mnuViewBasic = new System.Windows.Forms.MenuItem();
			this.mnuViewAdvanced = new System.Windows.Forms.MenuItem();
			this.mnuViewExpert = new System.Windows.Forms.MenuItem();
			this.menuItem18 = new System.Windows.Forms.MenuItem();
			this.mnuPreview = new System.Windows.Forms.MenuItem();
			this.mnuQuickStart = new System.Windows.Forms.MenuItem();
			this.mnuAdvancedTabs = new System.Windows.Forms.MenuItem();
			this.mnuAlbumTitles = new System.Windows.Forms.MenuItem();
			this.mnuExitLink = new System.Windows.Forms.MenuItem();
			this.menuItem14 = new System.Windows.Forms.MenuItem();
			this.mnuToolBarParent = new System.Windows.Forms.MenuItem();
			this.mnuToolBar = new System.Windows.Forms.MenuItem();
			this.menuItem13 = new System.Windows.Forms.MenuItem();
			this.mnuToolBarTextNone = new System.Windows.Forms.MenuItem();
			this.mnuToolBarTextBelow = new System.Windows.Forms.MenuItem();
			this.mnuToolBarTextRight = new System.Windows.Forms.MenuItem();
			this.mnuStatusBarParent = new System.Windows.Forms.MenuItem();
			this.mnuStatusBar = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuPageCount = new System.Windows.Forms.MenuItem();
			this.mnuAlbumSize = new System.Windows.Forms.MenuItem();
			this.mnuViewModeSeparator = new System.Windows.Forms.MenuItem();
			this.mnuViewMode = new System.Windows.Forms.MenuItem();
			this.mnuViewDetails = new System.Windows.Forms.MenuItem();
			this.mnuViewLargeIcon = new System.Windows.Forms.MenuItem();
			this.mnuViewList = new System.Windows.Forms.MenuItem();
			this.mnuViewSize = new System.Windows.Forms.MenuItem();
			this.mnuView16 = new System.Windows.Forms.MenuItem();
			this.mnuView32 = new System.Windows.Forms.MenuItem();
			this.mnuView64 = new System.Windows.Forms.MenuItem();
			this.mnuView128 = new System.Windows.Forms.MenuItem();
			this.mnuView256 = new System.Windows.Forms.MenuItem();
			this.mnuViewGridlines = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.mnuViewRefresh = new System.Windows.Forms.MenuItem();
			this.mnuTools = new System.Windows.Forms.MenuItem();
			this.mnuLocateProblem = new System.Windows.Forms.MenuItem();
			this.mnuReload = new System.Windows.Forms.MenuItem();
			this.mnuStop = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.mnuToolsOptions = new System.Windows.Forms.MenuItem();
			this.mnuHelp = new System.Windows.Forms.MenuItem();
			this.mnuUserGuide = new System.Windows.Forms.MenuItem();
			this.menuItem17 = new System.Windows.Forms.MenuItem();
			this.mnuCheckUpdates = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.mnuHelpAbout = new System.Windows.Forms.MenuItem();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.iml128 = new System.Windows.Forms.ImageList(this.components);
			this.iml064 = new System.Windows.Forms.ImageList(this.components);
			this.iml032 = new System.Windows.Forms.ImageList(this.components);
			this.iml016 = new System.Windows.Forms.ImageList(this.components);
			this.tclEdit = new System.Windows.Forms.TabControl();
			this.tbpEdit0 = new System.Windows.Forms.TabPage();
			this.txtExitLink = new System.Windows.Forms.TextBox();
			this.lblNoPages = new System.Windows.Forms.Label();
			this.pnlQuickStartPages = new System.Windows.Forms.Panel();
			this.btnSave = new System.Windows.Forms.Button();
			this.imlToolBar = new System.Windows.Forms.ImageList(this.components);
			this.btnTitles = new System.Windows.Forms.Button();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.pbxQuickStartAlbum = new System.Windows.Forms.PictureBox();
			this.btnTheme = new System.Windows.Forms.Button();
			this.lnkAdvanced = new System.Windows.Forms.LinkLabel();
			this.lblQuickStartAlbum = new System.Windows.Forms.Label();
			this.btnAddPhotos = new System.Windows.Forms.Button();
			this.label22 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.lvwPages = new System.Windows.Forms.ListView();
			this.cmnList = new System.Windows.Forms.ContextMenu();
			this.mnuListOpen = new System.Windows.Forms.MenuItem();
			this.mnuListRename = new System.Windows.Forms.MenuItem();
			this.mnuListOpenImage = new System.Windows.Forms.MenuItem();
			this.mnuListOpenMedia = new System.Windows.Forms.MenuItem();
			this.mnuListPreviewTheme = new System.Windows.Forms.MenuItem();
			this.mnuListPreviewVariant = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.mnuListTitlePage = new System.Windows.Forms.MenuItem();
			this.mnuListDefaultTheme = new System.Windows.Forms.MenuItem();
			this.mnuListSmallVariant = new System.Windows.Forms.MenuItem();
			this.mnuListLargeVariant = new System.Windows.Forms.MenuItem();
			this.mnuListPageVariant = new System.Windows.Forms.MenuItem();
			this.mnuListBestVariant = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.mnuListDuplicate = new System.Windows.Forms.MenuItem();
			this.mnuListInsert = new System.Windows.Forms.MenuItem();
			this.mnuListDelete = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.mnuListRotate = new System.Windows.Forms.MenuItem();
			this.mnuListMove = new System.Windows.Forms.MenuItem();
			this.mnuListMoveFirst = new System.Windows.Forms.MenuItem();
			this.mnuListMoveUp = new System.Windows.Forms.MenuItem();
			this.mnuListMoveDown = new System.Windows.Forms.MenuItem();
			this.mnuListMoveLast = new System.Windows.Forms.MenuItem();
			this.mnuListSort = new System.Windows.Forms.MenuItem();
			this.mnuListSortCaption = new System.Windows.Forms.MenuItem();
			this.mnuListSortFilename = new System.Windows.Forms.MenuItem();
			this.mnuListAddPhotos = new System.Windows.Forms.MenuItem();
			this.mnuListImport = new System.Windows.Forms.MenuItem();
			this.imlStatesSmall = new System.Windows.Forms.ImageList(this.components);
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.txtTitle = new System.Windows.Forms.TextBox();
			this.tbpEdit1 = new System.Windows.Forms.TabPage();
			this.lvwThemes = new System.Windows.Forms.ListView();
			this.imlThemesLarge = new System.Windows.Forms.ImageList(this.components);
			this.imlThemesSmall = new System.Windows.Forms.ImageList(this.components);
			this.pnlQuickStartThemes = new System.Windows.Forms.Panel();
			this.label10 = new System.Windows.Forms.Label();
			this.lblQuickStartThemes = new System.Windows.Forms.Label();
			this.pbxQuickStartThemes = new System.Windows.Forms.PictureBox();
			this.tbpEdit2 = new System.Windows.Forms.TabPage();
			this.lblQuickStartVariants = new System.Windows.Forms.Label();
			this.lvwVariants = new System.Windows.Forms.ListView();
			this.imlVariantsLarge = new System.Windows.Forms.ImageList(this.components);
			this.imlVariantsSmall = new System.Windows.Forms.ImageList(this.components);
			this.pnlQuickStartVariants = new System.Windows.Forms.Panel();
			this.label13 = new System.Windows.Forms.Label();
			this.pbxQuickStartVariants = new System.Windows.Forms.PictureBox();
			this.imlObjectSmall = new System.Windows.Forms.ImageList(this.components);
			this.iml256 = new System.Windows.Forms.ImageList(this.components);
			this.imlStatesLarge = new System.Windows.Forms.ImageList(this.components);
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.tclPreview = new System.Windows.Forms.TabControl();
			this.tbpPreview0 = new System.Windows.Forms.TabPage();
			this.wbrPreview = new AxSHDocVw.AxWebBrowser();
			this.tbpPreview1 = new System.Windows.Forms.TabPage();
			this.txtProperties = new System.Windows.Forms.TextBox();
			this.pnlMain = new System.Windows.Forms.Panel();
			this.splPreview = new System.Windows.Forms.Splitter();
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.tbbNew = new System.Windows.Forms.ToolBarButton();
			this.tbbOpen = new System.Windows.Forms.ToolBarButton();
			this.tbbSave = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton11 = new System.Windows.Forms.ToolBarButton();
			this.tbbPhotos = new System.Windows.Forms.ToolBarButton();
			this.tbbTitles = new System.Windows.Forms.ToolBarButton();
			this.tbbTheme = new System.Windows.Forms.ToolBarButton();
			this.tbbTemplate = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton12 = new System.Windows.Forms.ToolBarButton();
			this.tbbPreview = new System.Windows.Forms.ToolBarButton();
			this.tbbPublish = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton14 = new System.Windows.Forms.ToolBarButton();
			this.tbbStop = new System.Windows.Forms.ToolBarButton();
			this.tbbRefresh = new System.Windows.Forms.ToolBarButton();
			this.sbpPageCount = new System.Windows.Forms.StatusBarPanel();
			this.sbpAlbumSize = new System.Windows.Forms.StatusBarPanel();
			this.sbpStatus = new System.Windows.Forms.StatusBarPanel();
			this.sbpProgress = new System.Windows.Forms.StatusBarPanel();
			this.tclEdit.SuspendLayout();
			this.tbpEdit0.SuspendLayout();
			this.pnlQuickStartPages.SuspendLayout();
			this.tbpEdit1.SuspendLayout();
			this.pnlQuickStartThemes.SuspendLayout();
			this.tbpEdit2.SuspendLayout();
			this.pnlQuickStartVariants.SuspendLayout();
			this.tclPreview.SuspendLayout();
			this.tbpPreview0.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.wbrPreview)).BeginInit();
			this.tbpPreview1.SuspendLayout();
			this.pnlMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.sbpPageCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpAlbumSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpStatus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpProgress)).BeginInit();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.mnuFile,
																					 this.mnuEdit,
																					 this.mnuView,
																					 this.mnuTools,
																					 this.mnuHelp});
			// 
			// mnuFile
			// 
			this.mnuFile.Index = 0;
			this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuNew,
																					this.mnuOpen,
																					this.mnuSave,
																					this.mnuSaveAs,
																					this.menuItem7,
																					this.mnuPreviewExternal,
																					this.mnuPublish,
																					this.mnuUnpublish,
																					this.menuItem10,
																					this.mnuAddPhotos,
																					this.mnuApply,
																					this.mnuImport,
																					this.menuItem2,
																					this.mnuExit});
			this.mnuFile.Text = "File";
			// 
			// mnuNew
			// 
			this.mnuNew.Index = 0;
			this.mnuNew.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			this.mnuNew.Text = "New";
			this.mnuNew.Click += new System.EventHandler(this.mnuNew_Click);
			// 
			// mnuOpen
			// 
			this.mnuOpen.Index = 1;
			this.mnuOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.mnuOpen.Text = "Open...";
			this.mnuOpen.Click += new System.EventHandler(this.mnuOpen_Click);
			// 
			// mnuSave
			// 
			this.mnuSave.Index = 2;
			this.mnuSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.mnuSave.Text = "Save";
			this.mnuSave.Click += new System.EventHandler(this.mnuSave_Click);
			// 
			// mnuSaveAs
			// 
			this.mnuSaveAs.Index = 3;
			this.mnuSaveAs.Text = "Save As...";
			this.mnuSaveAs.Click += new System.EventHandler(this.mnuSaveAs_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 4;
			this.menuItem7.Text = "-";
			// 
			// mnuPreviewExternal
			// 
			this.mnuPreviewExternal.Index = 5;
			this.mnuPreviewExternal.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.mnuPreviewExternal.Text = "Preview in Browser...";
			this.mnuPreviewExternal.Click += new System.EventHandler(this.mnuPreviewExternal_Click);
			// 
			// mnuPublish
			// 
			this.mnuPublish.Index = 6;
			this.mnuPublish.Text = "FTP Publish...";
			this.mnuPublish.Click += new System.EventHandler(this.mnuPublish_Click);
			// 
			// mnuUnpublish
			// 
			this.mnuUnpublish.Index = 7;
			this.mnuUnpublish.Text = "FTP Unpublish...";
			this.mnuUnpublish.Click += new System.EventHandler(this.mnuUnpublish_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 8;
			this.menuItem10.Text = "-";
			// 
			// mnuAddPhotos
			// 
			this.mnuAddPhotos.Index = 9;
			this.mnuAddPhotos.Text = "Add Photos...";
			this.mnuAddPhotos.Click += new System.EventHandler(this.mnuAddPhotos_Click);
			// 
			// mnuApply
			// 
			this.mnuApply.Index = 10;
			this.mnuApply.Text = "Apply Template...";
			this.mnuApply.Click += new System.EventHandler(this.mnuApply_Click);
			// 
			// mnuImport
			// 
			this.mnuImport.Index = 11;
			this.mnuImport.Text = "Import Album...";
			this.mnuImport.Click += new System.EventHandler(this.mnuImport_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 12;
			this.menuItem2.Text = "-";
			// 
			// mnuExit
			// 
			this.mnuExit.Index = 13;
			this.mnuExit.Text = "Exit";
			this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
			// 
			// mnuEdit
			// 
			this.mnuEdit.Index = 1;
			this.mnuEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuEditTitles,
																					this.mnuEditAudio,
																					this.mnuSupportPaths,
																					this.mnuSupportFiles,
																					this.menuItem4,
																					this.mnuSort,
																					this.mnuRotate,
																					this.mnuWatermark,
																					this.menuItem12,
																					this.mnuSelectAll,
																					this.mnuInvertSelection});
			this.mnuEdit.Text = "Edit";
			this.mnuEdit.Popup += new System.EventHandler(this.mnuEdit_Popup);
			// 
			// mnuEditTitles
			// 
			this.mnuEditTitles.Index = 0;
			this.mnuEditTitles.Text = "Album Titles...";
			this.mnuEditTitles.Click += new System.EventHandler(this.mnuEditTitles_Click);
			// 
			// mnuEditAudio
			// 
			this.mnuEditAudio.Index = 1;
			this.mnuEditAudio.Text = "Background Audio...";
			this.mnuEditAudio.Click += new System.EventHandler(this.mnuEditAudio_Click);
			// 
			// mnuSupportPaths
			// 
			this.mnuSupportPaths.Index = 2;
			this.mnuSupportPaths.Text = "Support Paths...";
			this.mnuSupportPaths.Click += new System.EventHandler(this.mnuSupportPaths_Click);
			// 
			// mnuSupportFiles
			// 
			this.mnuSupportFiles.Index = 3;
			this.mnuSupportFiles.Text = "Support Files...";
			this.mnuSupportFiles.Click += new System.EventHandler(this.mnuSupportFiles_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 4;
			this.menuItem4.Text = "-";
			// 
			// mnuSort
			// 
			this.mnuSort.Index = 5;
			this.mnuSort.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuSortCaption,
																					this.mnuSortFilename});
			this.mnuSort.Text = "Sort Photos";
			// 
			// mnuSortCaption
			// 
			this.mnuSortCaption.Index = 0;
			this.mnuSortCaption.Text = "By Caption";
			this.mnuSortCaption.Click += new System.EventHandler(this.mnuSortCaption_Click);
			// 
			// mnuSortFilename
			// 
			this.mnuSortFilename.Index = 1;
			this.mnuSortFilename.Text = "By Filename";
			this.mnuSortFilename.Click += new System.EventHandler(this.mnuSortFilename_Click);
			// 
			// mnuRotate
			// 
			this.mnuRotate.Index = 6;
			this.mnuRotate.Text = "Rotate Photos";
			// 
			// mnuWatermark
			// 
			this.mnuWatermark.Index = 7;
			this.mnuWatermark.Text = "Watermark...";
			this.mnuWatermark.Click += new System.EventHandler(this.mnuWatermark_Click);
			// 
			// menuItem12
			// 
			this.menuItem12.Index = 8;
			this.menuItem12.Text = "-";
			// 
			// mnuSelectAll
			// 
			this.mnuSelectAll.Index = 9;
			this.mnuSelectAll.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.mnuSelectAll.Text = "Select All";
			this.mnuSelectAll.Click += new System.EventHandler(this.mnuSelectAll_Click);
			// 
			// mnuInvertSelection
			// 
			this.mnuInvertSelection.Index = 10;
			this.mnuInvertSelection.Text = "Invert Selection";
			this.mnuInvertSelection.Click += new System.EventHandler(this.mnuInvertSelection_Click);
			// 
			// mnuView
			// 
			this.mnuView.Index = 2;
			this.mnuView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.menuItem15,
																					this.menuItem18,
																					this.mnuPreview,
																					this.mnuQuickStart,
																					this.mnuAdvancedTabs,
																					this.mnuAlbumTitles,
																					this.mnuExitLink,
																					this.menuItem14,
																					this.mnuToolBarParent,
																					this.mnuStatusBarParent,
																					this.mnuViewModeSeparator,
																					this.mnuViewMode,
																					this.mnuViewSize,
																					this.mnuViewGridlines,
																					this.menuItem9,
																					this.mnuViewRefresh});
			this.mnuView.Text = "View";
			this.mnuView.Popup += new System.EventHandler(this.mnuView_Popup);
			// 
			// menuItem15
			// 
			this.menuItem15.Index = 0;
			this.menuItem15.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.mnuViewBasic,
																					   this.mnuViewAdvanced,
																					   this.mnuViewExpert});
			this.menuItem15.Text = "Switch View";
			// 
			// mnuViewBasic
			// 
			this.mnuViewBasic.Index = 0;
			this.mnuViewBasic.RadioCheck = true;
			this.mnuViewBasic.Text = "Basic View";
			this.mnuViewBasic.Click += new System.EventHandler(this.mnuViewBasic_Click);
			// 
			// mnuViewAdvanced
			// 
			this.mnuViewAdvanced.Index = 1;
			this.mnuViewAdvanced.RadioCheck = true;
			this.mnuViewAdvanced.Text = "Advanced View";
			this.mnuViewAdvanced.Click += new System.EventHandler(this.mnuViewAdvanced_Click);
			// 
			// mnuViewExpert
			// 
			this.mnuViewExpert.Index = 2;
			this.mnuViewExpert.RadioCheck = true;
			this.mnuViewExpert.Text = "Expert View";
			this.mnuViewExpert.Click += new System.EventHandler(this.mnuViewExpert_Click);
			// 
			// menuItem18
			// 
			this.menuItem18.Index = 1;
			this.menuItem18.Text = "-";
			// 
			// mnuPreview
			// 
			this.mnuPreview.Checked = true;
			this.mnuPreview.Index = 2;
			this.mnuPreview.Text = "Preview Pane";
			this.mnuPreview.Click += new System.EventHandler(this.mnuPreview_Click);
			// 
			// mnuQuickStart
			// 
			this.mnuQuickStart.Index = 3;
			this.mnuQuickStart.Text = "Quick Start";
			this.mnuQuickStart.Click += new System.EventHandler(this.mnuQuickStart_Click);
			// 
			// mnuAdvancedTabs
			// 
			this.mnuAdvancedTabs.Checked = true;
			this.mnuAdvancedTabs.Index = 4;
			this.mnuAdvancedTabs.Text = "Expert Tabs";
			this.mnuAdvancedTabs.Click += new System.EventHandler(this.mnuAdvancedTabs_Click);
			// 
			// mnuAlbumTitles
			// 
			this.mnuAlbumTitles.Index = 5;
			this.mnuAlbumTitles.Text = "Title/Description";
			this.mnuAlbumTitles.Click += new System.EventHandler(this.mnuAlbumTitles_Click);
			// 
			// mnuExitLink
			// 
			this.mnuExitLink.Index = 6;
			this.mnuExitLink.Text = "Exit Link";
			this.mnuExitLink.Click += new System.EventHandler(this.mnuExitLink_Click);
			// 
			// menuItem14
			// 
			this.menuItem14.Index = 7;
			this.menuItem14.Text = "-";
			// 
			// mnuToolBarParent
			// 
			this.mnuToolBarParent.Index = 8;
			this.mnuToolBarParent.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							 this.mnuToolBar,
																							 this.menuItem13,
																							 this.mnuToolBarTextNone,
																							 this.mnuToolBarTextBelow,
																							 this.mnuToolBarTextRight});
			this.mnuToolBarParent.Text = "Toolbar";
			// 
			// mnuToolBar
			// 
			this.mnuToolBar.Checked = true;
			this.mnuToolBar.Index = 0;
			this.mnuToolBar.Text = "Show";
			this.mnuToolBar.Click += new System.EventHandler(this.mnuToolBar_Click);
			// 
			// menuItem13
			// 
			this.menuItem13.Index = 1;
			this.menuItem13.Text = "-";
			// 
			// mnuToolBarTextNone
			// 
			this.mnuToolBarTextNone.Index = 2;
			this.mnuToolBarTextNone.RadioCheck = true;
			this.mnuToolBarTextNone.Text = "No text labels";
			this.mnuToolBarTextNone.Click += new System.EventHandler(this.mnuToolBarText_Click);
			// 
			// mnuToolBarTextBelow
			// 
			this.mnuToolBarTextBelow.Checked = true;
			this.mnuToolBarTextBelow.Index = 3;
			this.mnuToolBarTextBelow.RadioCheck = true;
			this.mnuToolBarTextBelow.Text = "Labels below";
			this.mnuToolBarTextBelow.Click += new System.EventHandler(this.mnuToolBarText_Click);
			// 
			// mnuToolBarTextRight
			// 
			this.mnuToolBarTextRight.Index = 4;
			this.mnuToolBarTextRight.RadioCheck = true;
			this.mnuToolBarTextRight.Text = "Labels at right";
			this.mnuToolBarTextRight.Click += new System.EventHandler(this.mnuToolBarText_Click);
			// 
			// mnuStatusBarParent
			// 
			this.mnuStatusBarParent.Index = 9;
			this.mnuStatusBarParent.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							   this.mnuStatusBar,
																							   this.menuItem1,
																							   this.mnuPageCount,
																							   this.mnuAlbumSize});
			this.mnuStatusBarParent.Text = "Status Bar";
			// 
			// mnuStatusBar
			// 
			this.mnuStatusBar.Checked = true;
			this.mnuStatusBar.Index = 0;
			this.mnuStatusBar.Text = "Show";
			this.mnuStatusBar.Click += new System.EventHandler(this.mnuStatusBar_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 1;
			this.menuItem1.Text = "-";
			// 
			// mnuPageCount
			// 
			this.mnuPageCount.Index = 2;
			this.mnuPageCount.Text = "Page Count";
			this.mnuPageCount.Click += new System.EventHandler(this.mnuPageCount_Click);
			// 
			// mnuAlbumSize
			// 
			this.mnuAlbumSize.Index = 3;
			this.mnuAlbumSize.Text = "Album Size";
			this.mnuAlbumSize.Click += new System.EventHandler(this.mnuAlbumSize_Click);
			// 
			// mnuViewModeSeparator
			// 
			this.mnuViewModeSeparator.Index = 10;
			this.mnuViewModeSeparator.Text = "-";
			// 
			// mnuViewMode
			// 
			this.mnuViewMode.Index = 11;
			this.mnuViewMode.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.mnuViewDetails,
																						this.mnuViewLargeIcon,
																						this.mnuViewList});
			this.mnuViewMode.Text = "Mode";
			// 
			// mnuViewDetails
			// 
			this.mnuViewDetails.Index = 0;
			this.mnuViewDetails.RadioCheck = true;
			this.mnuViewDetails.Text = "Details";
			this.mnuViewDetails.Click += new System.EventHandler(this.mnuViewDetails_Click);
			// 
			// mnuViewLargeIcon
			// 
			this.mnuViewLargeIcon.Index = 1;
			this.mnuViewLargeIcon.RadioCheck = true;
			this.mnuViewLargeIcon.Text = "Icons";
			this.mnuViewLargeIcon.Click += new System.EventHandler(this.mnuViewLargeIcon_Click);
			// 
			// mnuViewList
			// 
			this.mnuViewList.Index = 2;
			this.mnuViewList.RadioCheck = true;
			this.mnuViewList.Text = "List";
			this.mnuViewList.Click += new System.EventHandler(this.mnuViewList_Click);
			// 
			// mnuViewSize
			// 
			this.mnuViewSize.Index = 12;
			this.mnuViewSize.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.mnuView16,
																						this.mnuView32,
																						this.mnuView64,
																						this.mnuView128,
																						this.mnuView256});
			this.mnuViewSize.Text = "Size";
			// 
			// mnuView16
			// 
			this.mnuView16.Index = 0;
			this.mnuView16.RadioCheck = true;
			this.mnuView16.Text = "16";
			this.mnuView16.Click += new System.EventHandler(this.mnuView16_Click);
			// 
			// mnuView32
			// 
			this.mnuView32.Index = 1;
			this.mnuView32.RadioCheck = true;
			this.mnuView32.Text = "32";
			this.mnuView32.Click += new System.EventHandler(this.mnuView32_Click);
			// 
			// mnuView64
			// 
			this.mnuView64.Index = 2;
			this.mnuView64.RadioCheck = true;
			this.mnuView64.Text = "64";
			this.mnuView64.Click += new System.EventHandler(this.mnuView64_Click);
			// 
			// mnuView128
			// 
			this.mnuView128.Index = 3;
			this.mnuView128.RadioCheck = true;
			this.mnuView128.Text = "128";
			this.mnuView128.Click += new System.EventHandler(this.mnuView128_Click);
			// 
			// mnuView256
			// 
			this.mnuView256.Index = 4;
			this.mnuView256.RadioCheck = true;
			this.mnuView256.Text = "256";
			this.mnuView256.Click += new System.EventHandler(this.mnuView256_Click);
			// 
			// mnuViewGridlines
			// 
			this.mnuViewGridlines.Index = 13;
			this.mnuViewGridlines.Text = "Gridlines";
			this.mnuViewGridlines.Click += new System.EventHandler(this.mnuViewGridlines_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 14;
			this.menuItem9.Text = "-";
			// 
			// mnuViewRefresh
			// 
			this.mnuViewRefresh.Index = 15;
			this.mnuViewRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.mnuViewRefresh.Text = "Refresh";
			this.mnuViewRefresh.Click += new System.EventHandler(this.mnuRefresh_Click);
			// 
			// mnuTools
			// 
			this.mnuTools.Index = 3;
			this.mnuTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.mnuLocateProblem,
																					 this.mnuReload,
																					 this.mnuStop,
																					 this.menuItem8,
																					 this.mnuToolsOptions});
			this.mnuTools.Text = "Tools";
			// 
			// mnuLocateProblem
			// 
			this.mnuLocateProblem.Index = 0;
			this.mnuLocateProblem.Shortcut = System.Windows.Forms.Shortcut.F3;
			this.mnuLocateProblem.Text = "Locate Problem";
			this.mnuLocateProblem.Click += new System.EventHandler(this.mnuLocateProblem_Click);
			// 
			// mnuReload
			// 
			this.mnuReload.Index = 1;
			this.mnuReload.Shortcut = System.Windows.Forms.Shortcut.F9;
			this.mnuReload.Text = "Reload Images";
			this.mnuReload.Click += new System.EventHandler(this.mnuReload_Click);
			// 
			// mnuStop
			// 
			this.mnuStop.Index = 2;
			this.mnuStop.Shortcut = System.Windows.Forms.Shortcut.F10;
			this.mnuStop.Text = "Stop";
			this.mnuStop.Click += new System.EventHandler(this.mnuStop_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 3;
			this.menuItem8.Text = "-";
			// 
			// mnuToolsOptions
			// 
			this.mnuToolsOptions.Index = 4;
			this.mnuToolsOptions.Text = "Options...";
			this.mnuToolsOptions.Click += new System.EventHandler(this.mnuToolsOptions_Click);
			// 
			// mnuHelp
			// 
			this.mnuHelp.Index = 4;
			this.mnuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuUserGuide,
																					this.menuItem17,
																					this.mnuCheckUpdates,
																					this.menuItem6,
																					this.mnuHelpAbout});
			this.mnuHelp.Text = "Help";
			// 
			// mnuUserGuide
			// 
			this.mnuUserGuide.Index = 0;
			this.mnuUserGuide.Shortcut = System.Windows.Forms.Shortcut.F1;
			this.mnuUserGuide.Text = "User Guide";
			this.mnuUserGuide.Click += new System.EventHandler(this.mnuUserGuide_Click);
			// 
			// menuItem17
			// 
			this.menuItem17.Index = 1;
			this.menuItem17.Text = "-";
			// 
			// mnuCheckUpdates
			// 
			this.mnuCheckUpdates.Index = 2;
			this.mnuCheckUpdates.Text = "Check for Updates";
			this.mnuCheckUpdates.Click += new System.EventHandler(this.mnuCheckUpdates_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 3;
			this.menuItem6.Text = "-";
			// 
			// mnuHelpAbout
			// 
			this.mnuHelpAbout.Index = 4;
			this.mnuHelpAbout.Text = "About TelvovikMaker";
			this.mnuHelpAbout.Click += new System.EventHandler(this.mnuHelpAbout_Click);
			// 
			// statusBar
			// 
			this.statusBar.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.statusBar.Location = new System.Drawing.Point(0, 397);
			this.statusBar.Name = "statusBar";
			this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						 this.sbpPageCount,
																						 this.sbpAlbumSize,
																						 this.sbpStatus,
																						 this.sbpProgress});
			this.statusBar.ShowPanels = true;
			this.statusBar.Size = new System.Drawing.Size(636, 20);
			this.statusBar.TabIndex = 1;
			this.statusBar.PanelClick += new System.Windows.Forms.StatusBarPanelClickEventHandler(this.statusBar_PanelClick);
			this.statusBar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.statusBar_MouseMove);
			// 
			// iml128
			// 
			this.iml128.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.iml128.ImageSize = new System.Drawing.Size(128, 128);
			this.iml128.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// iml064
			// 
			this.iml064.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.iml064.ImageSize = new System.Drawing.Size(64, 64);
			this.iml064.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// iml032
			// 
			this.iml032.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.iml032.ImageSize = new System.Drawing.Size(32, 32);
			this.iml032.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// iml016
			// 
			this.iml016.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.iml016.ImageSize = new System.Drawing.Size(16, 16);
			this.iml016.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// tclEdit
			// 
			this.tclEdit.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this.tbpEdit0,
																				  this.tbpEdit1,
																				  this.tbpEdit2});
			this.tclEdit.Dock = System.Windows.Forms.DockStyle.Left;
			this.tclEdit.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tclEdit.HotTrack = true;
			this.tclEdit.ImageList = this.imlObjectSmall;
			this.tclEdit.Name = "tclEdit";
			this.tclEdit.SelectedIndex = 0;
			this.tclEdit.Size = new System.Drawing.Size(352, 360);
			this.tclEdit.TabIndex = 3;
			this.tclEdit.SelectedIndexChanged += new System.EventHandler(this.tclEdit_SelectedIndexChanged);
			// 
			// tbpEdit0
			// 
			this.tbpEdit0.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.txtExitLink,
																				   this.lblNoPages,
																				   this.pnlQuickStartPages,
																				   this.lvwPages,
																				   this.txtDescription,
																				   this.txtTitle});
			this.tbpEdit0.ImageIndex = 0;
			this.tbpEdit0.Location = new System.Drawing.Point(4, 23);
			this.tbpEdit0.Name = "tbpEdit0";
			this.tbpEdit0.Size = new System.Drawing.Size(344, 333);
			this.tbpEdit0.TabIndex = 0;
			this.tbpEdit0.Text = "Photos";
			// 
			// txtExitLink
			// 
			this.txtExitLink.AcceptsReturn = true;
			this.txtExitLink.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtExitLink.AutoSize = false;
			this.txtExitLink.Location = new System.Drawing.Point(0, 188);
			this.txtExitLink.Multiline = true;
			this.txtExitLink.Name = "txtExitLink";
			this.txtExitLink.Size = new System.Drawing.Size(344, 20);
			this.txtExitLink.TabIndex = 113;
			this.txtExitLink.Text = "";
			this.txtExitLink.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AlbumField_MouseDown);
			this.txtExitLink.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlbumField_KeyPress);
			this.txtExitLink.Validated += new System.EventHandler(this.AlbumField_Validated);
			this.txtExitLink.TextChanged += new System.EventHandler(this.AlbumField_TextChanged);
			this.txtExitLink.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlbumField_MouseUp);
			this.txtExitLink.Enter += new System.EventHandler(this.AlbumField_Enter);
			// 
			// lblNoPages
			// 
			this.lblNoPages.AutoSize = true;
			this.lblNoPages.BackColor = System.Drawing.SystemColors.Window;
			this.lblNoPages.Location = new System.Drawing.Point(4, 272);
			this.lblNoPages.Name = "lblNoPages";
			this.lblNoPages.Size = new System.Drawing.Size(95, 14);
			this.lblNoPages.TabIndex = 115;
			this.lblNoPages.Text = "(Add photos here)";
			this.lblNoPages.Visible = false;
			// 
			// pnlQuickStartPages
			// 
			this.pnlQuickStartPages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlQuickStartPages.Controls.AddRange(new System.Windows.Forms.Control[] {
																							 this.btnSave,
																							 this.btnTitles,
																							 this.label7,
																							 this.label8,
																							 this.pbxQuickStartAlbum,
																							 this.btnTheme,
																							 this.lnkAdvanced,
																							 this.lblQuickStartAlbum,
																							 this.btnAddPhotos,
																							 this.label22,
																							 this.label21,
																							 this.label23,
																							 this.label3});
			this.pnlQuickStartPages.Name = "pnlQuickStartPages";
			this.pnlQuickStartPages.Size = new System.Drawing.Size(344, 136);
			this.pnlQuickStartPages.TabIndex = 111;
			// 
			// btnSave
			// 
			this.btnSave.Image = ((System.Drawing.Bitmap)(resources.GetObject("button3.Image")));
			this.btnSave.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.btnSave.ImageIndex = 2;
			this.btnSave.ImageList = this.imlToolBar;
			this.btnSave.Location = new System.Drawing.Point(92, 104);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(92, 24);
			this.btnSave.TabIndex = 3;
			this.btnSave.Text = "      Save Album";
			this.btnSave.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.btnSave.Click += new System.EventHandler(this.mnuSave_Click);
			// 
			// imlToolBar
			// 
			this.imlToolBar.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imlToolBar.ImageSize = new System.Drawing.Size(16, 16);
			this.imlToolBar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlToolBar.ImageStream")));
			this.imlToolBar.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// btnTitles
			// 
			this.btnTitles.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnTitles.Image = ((System.Drawing.Bitmap)(resources.GetObject("btnTitles.Image")));
			this.btnTitles.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.btnTitles.ImageIndex = 9;
			this.btnTitles.ImageList = this.imlToolBar;
			this.btnTitles.Location = new System.Drawing.Point(92, 40);
			this.btnTitles.Name = "btnTitles";
			this.btnTitles.Size = new System.Drawing.Size(92, 24);
			this.btnTitles.TabIndex = 1;
			this.btnTitles.Text = "      Edit Titles";
			this.btnTitles.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.btnTitles.Click += new System.EventHandler(this.mnuEditTitles_Click);
			// 
			// label7
			// 
			this.label7.BackColor = System.Drawing.SystemColors.Control;
			this.label7.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label7.Location = new System.Drawing.Point(68, 8);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(20, 24);
			this.label7.TabIndex = 120;
			this.label7.Text = "1";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(192, 40);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(152, 24);
			this.label8.TabIndex = 119;
			this.label8.Text = "Enter a title and description.";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pbxQuickStartAlbum
			// 
			this.pbxQuickStartAlbum.Image = ((System.Drawing.Bitmap)(resources.GetObject("pbxQuickStartAlbum.Image")));
			this.pbxQuickStartAlbum.Location = new System.Drawing.Point(0, 24);
			this.pbxQuickStartAlbum.Name = "pbxQuickStartAlbum";
			this.pbxQuickStartAlbum.Size = new System.Drawing.Size(56, 56);
			this.pbxQuickStartAlbum.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pbxQuickStartAlbum.TabIndex = 112;
			this.pbxQuickStartAlbum.TabStop = false;
			// 
			// btnTheme
			// 
			this.btnTheme.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnTheme.Image = ((System.Drawing.Bitmap)(resources.GetObject("btnTheme.Image")));
			this.btnTheme.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.btnTheme.ImageIndex = 4;
			this.btnTheme.ImageList = this.imlToolBar;
			this.btnTheme.Location = new System.Drawing.Point(92, 72);
			this.btnTheme.Name = "btnTheme";
			this.btnTheme.Size = new System.Drawing.Size(92, 24);
			this.btnTheme.TabIndex = 2;
			this.btnTheme.Text = "      Pick Theme";
			this.btnTheme.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.btnTheme.Click += new System.EventHandler(this.btnTheme_Click);
			// 
			// lnkAdvanced
			// 
			this.lnkAdvanced.ActiveLinkColor = System.Drawing.Color.Red;
			this.lnkAdvanced.DisabledLinkColor = System.Drawing.SystemColors.GrayText;
			this.lnkAdvanced.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lnkAdvanced.LinkArea = new System.Windows.Forms.LinkArea(0, 23);
			this.lnkAdvanced.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.lnkAdvanced.LinkColor = System.Drawing.Color.Blue;
			this.lnkAdvanced.Location = new System.Drawing.Point(0, 84);
			this.lnkAdvanced.Name = "lnkAdvanced";
			this.lnkAdvanced.Size = new System.Drawing.Size(52, 32);
			this.lnkAdvanced.TabIndex = 4;
			this.lnkAdvanced.TabStop = true;
			this.lnkAdvanced.Text = "Switch to Advanced View";
			this.lnkAdvanced.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lnkAdvanced.VisitedLinkColor = System.Drawing.Color.Blue;
			this.lnkAdvanced.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkAdvanced_LinkClicked);
			// 
			// lblQuickStartAlbum
			// 
			this.lblQuickStartAlbum.Location = new System.Drawing.Point(0, 8);
			this.lblQuickStartAlbum.Name = "lblQuickStartAlbum";
			this.lblQuickStartAlbum.Size = new System.Drawing.Size(60, 16);
			this.lblQuickStartAlbum.TabIndex = 111;
			this.lblQuickStartAlbum.Text = "Quick Start";
			this.lblQuickStartAlbum.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnAddPhotos
			// 
			this.btnAddPhotos.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnAddPhotos.Image = ((System.Drawing.Bitmap)(resources.GetObject("button1.Image")));
			this.btnAddPhotos.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.btnAddPhotos.ImageIndex = 3;
			this.btnAddPhotos.ImageList = this.imlToolBar;
			this.btnAddPhotos.Location = new System.Drawing.Point(92, 8);
			this.btnAddPhotos.Name = "btnAddPhotos";
			this.btnAddPhotos.Size = new System.Drawing.Size(92, 24);
			this.btnAddPhotos.TabIndex = 0;
			this.btnAddPhotos.Text = "      Add Photos";
			this.btnAddPhotos.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.btnAddPhotos.Click += new System.EventHandler(this.mnuAddPhotos_Click);
			// 
			// label22
			// 
			this.label22.BackColor = System.Drawing.SystemColors.Control;
			this.label22.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label22.Location = new System.Drawing.Point(68, 72);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(20, 24);
			this.label22.TabIndex = 94;
			this.label22.Text = "3";
			this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label21
			// 
			this.label21.BackColor = System.Drawing.SystemColors.Control;
			this.label21.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label21.Location = new System.Drawing.Point(68, 40);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(20, 24);
			this.label21.TabIndex = 93;
			this.label21.Text = "2";
			this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(192, 8);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(152, 24);
			this.label23.TabIndex = 87;
			this.label23.Text = "You can add several at once.";
			this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(192, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(152, 24);
			this.label3.TabIndex = 115;
			this.label3.Text = "Customize colors and layout.";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lvwPages
			// 
			this.lvwPages.AllowColumnReorder = true;
			this.lvwPages.AllowDrop = true;
			this.lvwPages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvwPages.ContextMenu = this.cmnList;
			this.lvwPages.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lvwPages.FullRowSelect = true;
			this.lvwPages.GridLines = true;
			this.lvwPages.LabelEdit = true;
			this.lvwPages.LargeImageList = this.iml064;
			this.lvwPages.Location = new System.Drawing.Point(0, 268);
			this.lvwPages.Name = "lvwPages";
			this.lvwPages.Size = new System.Drawing.Size(344, 64);
			this.lvwPages.SmallImageList = this.iml064;
			this.lvwPages.StateImageList = this.imlStatesSmall;
			this.lvwPages.TabIndex = 115;
			this.lvwPages.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.List_KeyPress);
			this.lvwPages.DoubleClick += new System.EventHandler(this.List_DoubleClick);
			this.lvwPages.DragOver += new System.Windows.Forms.DragEventHandler(this.List_DragOver);
			this.lvwPages.DragDrop += new System.Windows.Forms.DragEventHandler(this.List_DragDrop);
			this.lvwPages.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.List_AfterLabelEdit);
			this.lvwPages.DragEnter += new System.Windows.Forms.DragEventHandler(this.List_DragEnter);
			this.lvwPages.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.List_ItemDrag);
			this.lvwPages.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.List_BeforeLabelEdit);
			this.lvwPages.DragLeave += new System.EventHandler(this.List_DragLeave);
			this.lvwPages.SelectedIndexChanged += new System.EventHandler(this.List_SelectedIndexChanged);
			// 
			// cmnList
			// 
			this.cmnList.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuListOpen,
																					this.mnuListRename,
																					this.mnuListOpenImage,
																					this.mnuListOpenMedia,
																					this.mnuListPreviewTheme,
																					this.mnuListPreviewVariant,
																					this.menuItem11,
																					this.mnuListTitlePage,
																					this.mnuListDefaultTheme,
																					this.mnuListSmallVariant,
																					this.mnuListLargeVariant,
																					this.mnuListPageVariant,
																					this.mnuListBestVariant,
																					this.menuItem5,
																					this.mnuListDuplicate,
																					this.mnuListInsert,
																					this.mnuListDelete,
																					this.menuItem3,
																					this.mnuListRotate,
																					this.mnuListMove,
																					this.mnuListSort,
																					this.mnuListAddPhotos,
																					this.mnuListImport});
			this.cmnList.Popup += new System.EventHandler(this.cmnList_Popup);
			// 
			// mnuListOpen
			// 
			this.mnuListOpen.DefaultItem = true;
			this.mnuListOpen.Index = 0;
			this.mnuListOpen.Text = "P&roperties";
			this.mnuListOpen.Click += new System.EventHandler(this.mnuListOpen_Click);
			// 
			// mnuListRename
			// 
			this.mnuListRename.Index = 1;
			this.mnuListRename.Shortcut = System.Windows.Forms.Shortcut.F2;
			this.mnuListRename.Text = "Re&name";
			this.mnuListRename.Click += new System.EventHandler(this.mnuListRename_Click);
			// 
			// mnuListOpenImage
			// 
			this.mnuListOpenImage.Index = 2;
			this.mnuListOpenImage.Text = "View Photo";
			this.mnuListOpenImage.Click += new System.EventHandler(this.mnuListOpenImage_Click);
			// 
			// mnuListOpenMedia
			// 
			this.mnuListOpenMedia.Index = 3;
			this.mnuListOpenMedia.Text = "Play Audio/Video";
			this.mnuListOpenMedia.Click += new System.EventHandler(this.mnuListOpenMedia_Click);
			// 
			// mnuListPreviewTheme
			// 
			this.mnuListPreviewTheme.Index = 4;
			this.mnuListPreviewTheme.Text = "Preview Theme";
			this.mnuListPreviewTheme.Click += new System.EventHandler(this.mnuListPreviewTheme_Click);
			// 
			// mnuListPreviewVariant
			// 
			this.mnuListPreviewVariant.Index = 5;
			this.mnuListPreviewVariant.Text = "Preview Variant";
			this.mnuListPreviewVariant.Click += new System.EventHandler(this.mnuListPreviewVariant_Click);
			// 
			// menuItem11
			// 
			this.menuItem11.Index = 6;
			this.menuItem11.Text = "-";
			// 
			// mnuListTitlePage
			// 
			this.mnuListTitlePage.Index = 7;
			this.mnuListTitlePage.Text = "Title Photo";
			this.mnuListTitlePage.Click += new System.EventHandler(this.mnuListTitlePage_Click);
			// 
			// mnuListDefaultTheme
			// 
			this.mnuListDefaultTheme.Index = 8;
			this.mnuListDefaultTheme.Text = "Default Theme";
			this.mnuListDefaultTheme.Click += new System.EventHandler(this.mnuListDefaultTheme_Click);
			// 
			// mnuListSmallVariant
			// 
			this.mnuListSmallVariant.Index = 9;
			this.mnuListSmallVariant.Text = "Small Thumbnail Variant";
			this.mnuListSmallVariant.Click += new System.EventHandler(this.mnuListSmallVariant_Click);
			// 
			// mnuListLargeVariant
			// 
			this.mnuListLargeVariant.Index = 10;
			this.mnuListLargeVariant.Text = "Large Thumbnail Variant";
			this.mnuListLargeVariant.Click += new System.EventHandler(this.mnuListLargeVariant_Click);
			// 
			// mnuListPageVariant
			// 
			this.mnuListPageVariant.Index = 11;
			this.mnuListPageVariant.Text = "Page Image Variant";
			this.mnuListPageVariant.Click += new System.EventHandler(this.mnuListPageVariant_Click);
			// 
			// mnuListBestVariant
			// 
			this.mnuListBestVariant.Index = 12;
			this.mnuListBestVariant.Text = "Best Variant";
			this.mnuListBestVariant.Click += new System.EventHandler(this.mnuListBestVariant_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 13;
			this.menuItem5.Text = "-";
			// 
			// mnuListDuplicate
			// 
			this.mnuListDuplicate.Index = 14;
			this.mnuListDuplicate.Text = "Du&plicate";
			this.mnuListDuplicate.Click += new System.EventHandler(this.mnuListDuplicate_Click);
			// 
			// mnuListInsert
			// 
			this.mnuListInsert.Index = 15;
			this.mnuListInsert.Shortcut = System.Windows.Forms.Shortcut.Ins;
			this.mnuListInsert.Text = "&Insert...";
			this.mnuListInsert.Click += new System.EventHandler(this.mnuListInsert_Click);
			// 
			// mnuListDelete
			// 
			this.mnuListDelete.Index = 16;
			this.mnuListDelete.Shortcut = System.Windows.Forms.Shortcut.Del;
			this.mnuListDelete.Text = "&Delete";
			this.mnuListDelete.Click += new System.EventHandler(this.mnuListDelete_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 17;
			this.menuItem3.Text = "-";
			// 
			// mnuListRotate
			// 
			this.mnuListRotate.Index = 18;
			this.mnuListRotate.Text = "Rotate";
			// 
			// mnuListMove
			// 
			this.mnuListMove.Index = 19;
			this.mnuListMove.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.mnuListMoveFirst,
																						this.mnuListMoveUp,
																						this.mnuListMoveDown,
																						this.mnuListMoveLast});
			this.mnuListMove.Text = "&Move";
			// 
			// mnuListMoveFirst
			// 
			this.mnuListMoveFirst.Index = 0;
			this.mnuListMoveFirst.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
			this.mnuListMoveFirst.Text = "Move to &First";
			this.mnuListMoveFirst.Click += new System.EventHandler(this.mnuListMoveFirst_Click);
			// 
			// mnuListMoveUp
			// 
			this.mnuListMoveUp.Index = 1;
			this.mnuListMoveUp.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
			this.mnuListMoveUp.Text = "Move &Up";
			this.mnuListMoveUp.Click += new System.EventHandler(this.mnuListMoveUp_Click);
			// 
			// mnuListMoveDown
			// 
			this.mnuListMoveDown.Index = 2;
			this.mnuListMoveDown.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
			this.mnuListMoveDown.Text = "Move &Down";
			this.mnuListMoveDown.Click += new System.EventHandler(this.mnuListMoveDown_Click);
			// 
			// mnuListMoveLast
			// 
			this.mnuListMoveLast.Index = 3;
			this.mnuListMoveLast.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
			this.mnuListMoveLast.Text = "Move to &Last";
			this.mnuListMoveLast.Click += new System.EventHandler(this.mnuListMoveLast_Click);
			// 
			// mnuListSort
			// 
			this.mnuListSort.Index = 20;
			this.mnuListSort.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.mnuListSortCaption,
																						this.mnuListSortFilename});
			this.mnuListSort.Text = "Sort Photos";
			// 
			// mnuListSortCaption
			// 
			this.mnuListSortCaption.Index = 0;
			this.mnuListSortCaption.Text = "By Caption";
			this.mnuListSortCaption.Click += new System.EventHandler(this.mnuSortCaption_Click);
			// 
			// mnuListSortFilename
			// 
			this.mnuListSortFilename.Index = 1;
			this.mnuListSortFilename.Text = "By Filename";
			this.mnuListSortFilename.Click += new System.EventHandler(this.mnuSortFilename_Click);
			// 
			// mnuListAddPhotos
			// 
			this.mnuListAddPhotos.Index = 21;
			this.mnuListAddPhotos.Text = "Add Photos...";
			this.mnuListAddPhotos.Click += new System.EventHandler(this.mnuAddPhotos_Click);
			// 
			// mnuListImport
			// 
			this.mnuListImport.Index = 22;
			this.mnuListImport.Text = "Import...";
			this.mnuListImport.Click += new System.EventHandler(this.mnuListImport_Click);
			// 
			// imlStatesSmall
			// 
			this.imlStatesSmall.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imlStatesSmall.ImageSize = new System.Drawing.Size(16, 16);
			this.imlStatesSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlStatesSmall.ImageStream")));
			this.imlStatesSmall.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// txtDescription
			// 
			this.txtDescription.AcceptsReturn = true;
			this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtDescription.AutoSize = false;
			this.txtDescription.Location = new System.Drawing.Point(0, 212);
			this.txtDescription.Multiline = true;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.Size = new System.Drawing.Size(344, 52);
			this.txtDescription.TabIndex = 114;
			this.txtDescription.Text = "";
			this.txtDescription.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AlbumField_MouseDown);
			this.txtDescription.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlbumField_KeyPress);
			this.txtDescription.Validated += new System.EventHandler(this.AlbumField_Validated);
			this.txtDescription.TextChanged += new System.EventHandler(this.AlbumField_TextChanged);
			this.txtDescription.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlbumField_MouseUp);
			this.txtDescription.Enter += new System.EventHandler(this.AlbumField_Enter);
			// 
			// txtTitle
			// 
			this.txtTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtTitle.AutoSize = false;
			this.txtTitle.Location = new System.Drawing.Point(0, 164);
			this.txtTitle.Multiline = true;
			this.txtTitle.Name = "txtTitle";
			this.txtTitle.Size = new System.Drawing.Size(344, 20);
			this.txtTitle.TabIndex = 112;
			this.txtTitle.Text = "";
			this.txtTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AlbumField_MouseDown);
			this.txtTitle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlbumField_KeyPress);
			this.txtTitle.Validated += new System.EventHandler(this.AlbumField_Validated);
			this.txtTitle.TextChanged += new System.EventHandler(this.AlbumField_TextChanged);
			this.txtTitle.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlbumField_MouseUp);
			this.txtTitle.Enter += new System.EventHandler(this.AlbumField_Enter);
			// 
			// tbpEdit1
			// 
			this.tbpEdit1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.lvwThemes,
																				   this.pnlQuickStartThemes,
																				   this.lblQuickStartThemes,
																				   this.pbxQuickStartThemes});
			this.tbpEdit1.ImageIndex = 3;
			this.tbpEdit1.Location = new System.Drawing.Point(4, 23);
			this.tbpEdit1.Name = "tbpEdit1";
			this.tbpEdit1.Size = new System.Drawing.Size(344, 333);
			this.tbpEdit1.TabIndex = 3;
			this.tbpEdit1.Text = "Themes";
			// 
			// lvwThemes
			// 
			this.lvwThemes.AllowColumnReorder = true;
			this.lvwThemes.AllowDrop = true;
			this.lvwThemes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvwThemes.ContextMenu = this.cmnList;
			this.lvwThemes.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lvwThemes.FullRowSelect = true;
			this.lvwThemes.GridLines = true;
			this.lvwThemes.LabelEdit = true;
			this.lvwThemes.LargeImageList = this.imlThemesLarge;
			this.lvwThemes.Location = new System.Drawing.Point(0, 120);
			this.lvwThemes.Name = "lvwThemes";
			this.lvwThemes.Size = new System.Drawing.Size(344, 211);
			this.lvwThemes.SmallImageList = this.imlThemesSmall;
			this.lvwThemes.StateImageList = this.imlStatesSmall;
			this.lvwThemes.TabIndex = 121;
			this.lvwThemes.View = System.Windows.Forms.View.Details;
			this.lvwThemes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.List_KeyPress);
			this.lvwThemes.DoubleClick += new System.EventHandler(this.List_DoubleClick);
			this.lvwThemes.DragOver += new System.Windows.Forms.DragEventHandler(this.List_DragOver);
			this.lvwThemes.DragDrop += new System.Windows.Forms.DragEventHandler(this.List_DragDrop);
			this.lvwThemes.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.List_AfterLabelEdit);
			this.lvwThemes.DragEnter += new System.Windows.Forms.DragEventHandler(this.List_DragEnter);
			this.lvwThemes.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.List_ItemDrag);
			this.lvwThemes.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.List_BeforeLabelEdit);
			this.lvwThemes.DragLeave += new System.EventHandler(this.List_DragLeave);
			this.lvwThemes.SelectedIndexChanged += new System.EventHandler(this.List_SelectedIndexChanged);
			// 
			// imlThemesLarge
			// 
			this.imlThemesLarge.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imlThemesLarge.ImageSize = new System.Drawing.Size(32, 32);
			this.imlThemesLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlThemesLarge.ImageStream")));
			this.imlThemesLarge.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// imlThemesSmall
			// 
			this.imlThemesSmall.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imlThemesSmall.ImageSize = new System.Drawing.Size(16, 16);
			this.imlThemesSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlThemesSmall.ImageStream")));
			this.imlThemesSmall.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// pnlQuickStartThemes
			// 
			this.pnlQuickStartThemes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlQuickStartThemes.Controls.AddRange(new System.Windows.Forms.Control[] {
																							  this.label10});
			this.pnlQuickStartThemes.Location = new System.Drawing.Point(64, 0);
			this.pnlQuickStartThemes.Name = "pnlQuickStartThemes";
			this.pnlQuickStartThemes.Size = new System.Drawing.Size(280, 116);
			this.pnlQuickStartThemes.TabIndex = 112;
			// 
			// label10
			// 
			this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label10.Location = new System.Drawing.Point(4, 4);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(272, 108);
			this.label10.TabIndex = 86;
			this.label10.Text = "Your album will include the following themes, which apply settings, layouts, colo" +
				"rs, and formatting. You specify a default theme (D) when creating the album. Yo" +
				"ur viewers can choose to apply any one of these themes on-the-fly while viewing" +
				" the album to customize it according to their preference. Tip: right-click a th" +
				"eme and select \"Default Theme\" to make it the default theme.";
			// 
			// lblQuickStartThemes
			// 
			this.lblQuickStartThemes.Location = new System.Drawing.Point(0, 4);
			this.lblQuickStartThemes.Name = "lblQuickStartThemes";
			this.lblQuickStartThemes.Size = new System.Drawing.Size(60, 16);
			this.lblQuickStartThemes.TabIndex = 113;
			this.lblQuickStartThemes.Text = "Quick Start";
			this.lblQuickStartThemes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pbxQuickStartThemes
			// 
			this.pbxQuickStartThemes.Image = ((System.Drawing.Bitmap)(resources.GetObject("pbxQuickStartThemes.Image")));
			this.pbxQuickStartThemes.Location = new System.Drawing.Point(4, 24);
			this.pbxQuickStartThemes.Name = "pbxQuickStartThemes";
			this.pbxQuickStartThemes.Size = new System.Drawing.Size(48, 52);
			this.pbxQuickStartThemes.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pbxQuickStartThemes.TabIndex = 114;
			this.pbxQuickStartThemes.TabStop = false;
			// 
			// tbpEdit2
			// 
			this.tbpEdit2.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.lblQuickStartVariants,
																				   this.lvwVariants,
																				   this.pnlQuickStartVariants,
																				   this.pbxQuickStartVariants});
			this.tbpEdit2.ImageIndex = 2;
			this.tbpEdit2.Location = new System.Drawing.Point(4, 23);
			this.tbpEdit2.Name = "tbpEdit2";
			this.tbpEdit2.Size = new System.Drawing.Size(344, 333);
			this.tbpEdit2.TabIndex = 2;
			this.tbpEdit2.Text = "Quality";
			// 
			// lblQuickStartVariants
			// 
			this.lblQuickStartVariants.Location = new System.Drawing.Point(0, 4);
			this.lblQuickStartVariants.Name = "lblQuickStartVariants";
			this.lblQuickStartVariants.Size = new System.Drawing.Size(60, 16);
			this.lblQuickStartVariants.TabIndex = 110;
			this.lblQuickStartVariants.Text = "Quick Start";
			this.lblQuickStartVariants.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lvwVariants
			// 
			this.lvwVariants.AllowColumnReorder = true;
			this.lvwVariants.AllowDrop = true;
			this.lvwVariants.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvwVariants.ContextMenu = this.cmnList;
			this.lvwVariants.FullRowSelect = true;
			this.lvwVariants.GridLines = true;
			this.lvwVariants.LabelEdit = true;
			this.lvwVariants.LargeImageList = this.imlVariantsLarge;
			this.lvwVariants.Location = new System.Drawing.Point(0, 120);
			this.lvwVariants.Name = "lvwVariants";
			this.lvwVariants.Size = new System.Drawing.Size(344, 211);
			this.lvwVariants.SmallImageList = this.imlVariantsSmall;
			this.lvwVariants.StateImageList = this.imlStatesSmall;
			this.lvwVariants.TabIndex = 0;
			this.lvwVariants.View = System.Windows.Forms.View.Details;
			this.lvwVariants.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.List_KeyPress);
			this.lvwVariants.DoubleClick += new System.EventHandler(this.List_DoubleClick);
			this.lvwVariants.DragOver += new System.Windows.Forms.DragEventHandler(this.List_DragOver);
			this.lvwVariants.DragDrop += new System.Windows.Forms.DragEventHandler(this.List_DragDrop);
			this.lvwVariants.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.List_AfterLabelEdit);
			this.lvwVariants.DragEnter += new System.Windows.Forms.DragEventHandler(this.List_DragEnter);
			this.lvwVariants.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.List_ItemDrag);
			this.lvwVariants.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.List_BeforeLabelEdit);
			this.lvwVariants.DragLeave += new System.EventHandler(this.List_DragLeave);
			this.lvwVariants.SelectedIndexChanged += new System.EventHandler(this.List_SelectedIndexChanged);
			// 
			// imlVariantsLarge
			// 
			this.imlVariantsLarge.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imlVariantsLarge.ImageSize = new System.Drawing.Size(32, 32);
			this.imlVariantsLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlVariantsLarge.ImageStream")));
			this.imlVariantsLarge.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// imlVariantsSmall
			// 
			this.imlVariantsSmall.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imlVariantsSmall.ImageSize = new System.Drawing.Size(16, 16);
			this.imlVariantsSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlVariantsSmall.ImageStream")));
			this.imlVariantsSmall.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// pnlQuickStartVariants
			// 
			this.pnlQuickStartVariants.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlQuickStartVariants.Controls.AddRange(new System.Windows.Forms.Control[] {
																								this.label13});
			this.pnlQuickStartVariants.Location = new System.Drawing.Point(64, 0);
			this.pnlQuickStartVariants.Name = "pnlQuickStartVariants";
			this.pnlQuickStartVariants.Size = new System.Drawing.Size(280, 116);
			this.pnlQuickStartVariants.TabIndex = 109;
			// 
			// label13
			// 
			this.label13.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label13.Location = new System.Drawing.Point(4, 4);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(272, 108);
			this.label13.TabIndex = 88;
			this.label13.Text = "Your album will include the following quality variants, which are versions of each" +
				" photo saved in different sizes and formats. You specify default variants for " +
				"small (S) and large (L) thumbnails, page images (P), and best quality (B). Your" +
				" viewers can choose from among these variants to trade off image quality against" +
				" download speed. Tip: right-click a variant to modify its properties.";
			// 
			// pbxQuickStartVariants
			// 
			this.pbxQuickStartVariants.Image = ((System.Drawing.Bitmap)(resources.GetObject("pbxQuickStartVariants.Image")));
			this.pbxQuickStartVariants.Location = new System.Drawing.Point(8, 24);
			this.pbxQuickStartVariants.Name = "pbxQuickStartVariants";
			this.pbxQuickStartVariants.Size = new System.Drawing.Size(52, 52);
			this.pbxQuickStartVariants.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pbxQuickStartVariants.TabIndex = 111;
			this.pbxQuickStartVariants.TabStop = false;
			// 
			// imlObjectSmall
			// 
			this.imlObjectSmall.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imlObjectSmall.ImageSize = new System.Drawing.Size(16, 16);
			this.imlObjectSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlObjectSmall.ImageStream")));
			this.imlObjectSmall.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// iml256
			// 
			this.iml256.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.iml256.ImageSize = new System.Drawing.Size(256, 256);
			this.iml256.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// imlStatesLarge
			// 
			this.imlStatesLarge.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imlStatesLarge.ImageSize = new System.Drawing.Size(32, 32);
			this.imlStatesLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlStatesLarge.ImageStream")));
			this.imlStatesLarge.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(12, 12);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(52, 20);
			this.progressBar.TabIndex = 4;
			// 
			// tclPreview
			// 
			this.tclPreview.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.tbpPreview0,
																					 this.tbpPreview1});
			this.tclPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tclPreview.ImageList = this.imlObjectSmall;
			this.tclPreview.ItemSize = new System.Drawing.Size(82, 19);
			this.tclPreview.Location = new System.Drawing.Point(355, 0);
			this.tclPreview.Name = "tclPreview";
			this.tclPreview.SelectedIndex = 0;
			this.tclPreview.Size = new System.Drawing.Size(281, 360);
			this.tclPreview.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.tclPreview.TabIndex = 127;
			// 
			// tbpPreview0
			// 
			this.tbpPreview0.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.wbrPreview});
			this.tbpPreview0.ImageIndex = 8;
			this.tbpPreview0.Location = new System.Drawing.Point(4, 23);
			this.tbpPreview0.Name = "tbpPreview0";
			this.tbpPreview0.Size = new System.Drawing.Size(273, 333);
			this.tbpPreview0.TabIndex = 0;
			this.tbpPreview0.Text = "Preview";
			// 
			// wbrPreview
			// 
			this.wbrPreview.CausesValidation = false;
			this.wbrPreview.ContainingControl = this;
			this.wbrPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wbrPreview.Enabled = true;
			this.wbrPreview.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.wbrPreview.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("wbrPreview.OcxState")));
			this.wbrPreview.Size = new System.Drawing.Size(273, 333);
			this.wbrPreview.TabIndex = 121;
			// 
			// tbpPreview1
			// 
			this.tbpPreview1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.txtProperties});
			this.tbpPreview1.ImageIndex = 5;
			this.tbpPreview1.Location = new System.Drawing.Point(4, 23);
			this.tbpPreview1.Name = "tbpPreview1";
			this.tbpPreview1.Size = new System.Drawing.Size(273, 333);
			this.tbpPreview1.TabIndex = 1;
			this.tbpPreview1.Text = "Properties";
			// 
			// txtProperties
			// 
			this.txtProperties.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtProperties.Multiline = true;
			this.txtProperties.Name = "txtProperties";
			this.txtProperties.ReadOnly = true;
			this.txtProperties.Size = new System.Drawing.Size(273, 333);
			this.txtProperties.TabIndex = 0;
			this.txtProperties.Text = "";
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this.tclPreview,
																				  this.splPreview,
																				  this.tclEdit});
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 37);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(636, 360);
			this.pnlMain.TabIndex = 128;
			// 
			// splPreview
			// 
			this.splPreview.BackColor = System.Drawing.SystemColors.Control;
			this.splPreview.Location = new System.Drawing.Point(352, 0);
			this.splPreview.MinExtra = 200;
			this.splPreview.MinSize = 352;
			this.splPreview.Name = "splPreview";
			this.splPreview.Size = new System.Drawing.Size(3, 360);
			this.splPreview.TabIndex = 128;
			this.splPreview.TabStop = false;
			this.splPreview.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splPreview_SplitterMoved);
			// 
			// toolBar
			// 
			this.toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.tbbNew,
																					   this.tbbOpen,
																					   this.tbbSave,
																					   this.toolBarButton11,
																					   this.tbbPhotos,
																					   this.tbbTitles,
																					   this.tbbTheme,
																					   this.tbbTemplate,
																					   this.toolBarButton12,
																					   this.tbbPreview,
																					   this.tbbPublish,
																					   this.toolBarButton14,
																					   this.tbbStop,
																					   this.tbbRefresh});
			this.toolBar.Divider = false;
			this.toolBar.DropDownArrows = true;
			this.toolBar.ImageList = this.imlToolBar;
			this.toolBar.Name = "toolBar";
			this.toolBar.ShowToolTips = true;
			this.toolBar.Size = new System.Drawing.Size(636, 37);
			this.toolBar.TabIndex = 129;
			this.toolBar.ButtonDropDown += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonDropDown);
			this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
			// 
			// tbbNew
			// 
			this.tbbNew.ImageIndex = 0;
			this.tbbNew.Text = "New";
			this.tbbNew.ToolTipText = "New blank album";
			// 
			// tbbOpen
			// 
			this.tbbOpen.ImageIndex = 1;
			this.tbbOpen.Text = "Open";
			this.tbbOpen.ToolTipText = "Open saved album";
			// 
			// tbbSave
			// 
			this.tbbSave.ImageIndex = 2;
			this.tbbSave.Text = "Save";
			this.tbbSave.ToolTipText = "Save album";
			// 
			// toolBarButton11
			// 
			this.toolBarButton11.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbbPhotos
			// 
			this.tbbPhotos.ImageIndex = 3;
			this.tbbPhotos.Text = "Photos";
			this.tbbPhotos.ToolTipText = "Add photos";
			// 
			// tbbTitles
			// 
			this.tbbTitles.ImageIndex = 9;
			this.tbbTitles.Text = "Titles";
			this.tbbTitles.ToolTipText = "Edit titles";
			// 
			// tbbTheme
			// 
			this.tbbTheme.ImageIndex = 4;
			this.tbbTheme.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.tbbTheme.Text = "Theme";
			this.tbbTheme.ToolTipText = "Apply theme";
			// 
			// tbbTemplate
			// 
			this.tbbTemplate.ImageIndex = 5;
			this.tbbTemplate.Text = "Template";
			this.tbbTemplate.ToolTipText = "Apply settings from another album";
			// 
			// toolBarButton12
			// 
			this.toolBarButton12.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbbPreview
			// 
			this.tbbPreview.ImageIndex = 6;
			this.tbbPreview.Text = "Preview";
			this.tbbPreview.ToolTipText = "Preview in browser";
			// 
			// tbbPublish
			// 
			this.tbbPublish.ImageIndex = 10;
			this.tbbPublish.Text = "Publish";
			this.tbbPublish.ToolTipText = "Publish via FTP";
			// 
			// toolBarButton14
			// 
			this.toolBarButton14.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbbStop
			// 
			this.tbbStop.ImageIndex = 7;
			this.tbbStop.Text = "Stop";
			this.tbbStop.ToolTipText = "Stop preview / stop loading images";
			// 
			// tbbRefresh
			// 
			this.tbbRefresh.ImageIndex = 8;
			this.tbbRefresh.Text = "Refresh";
			this.tbbRefresh.ToolTipText = "Refresh preview / resume loading images";
			// 
			// sbpPageCount
			// 
			this.sbpPageCount.MinWidth = 0;
			this.sbpPageCount.Width = 0;
			// 
			// sbpAlbumSize
			// 
			this.sbpAlbumSize.MinWidth = 0;
			this.sbpAlbumSize.Width = 0;
			// 
			// sbpStatus
			// 
			this.sbpStatus.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.sbpStatus.MinWidth = 0;
			this.sbpStatus.Width = 620;
			// 
			// sbpProgress
			// 
			this.sbpProgress.MinWidth = 0;
			this.sbpProgress.Width = 0;
			// 
			// frmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(636, 417);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.pnlMain,
																		  this.statusBar,
																		  this.toolBar,
																		  this.progressBar});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu;
			this.MinimumSize = new System.Drawing.Size(360, 416);
			this.Name = "frmMain";
			this.Text = "frmMain";
			this.Resize += new System.EventHandler(this.frmMain_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.tclEdit.ResumeLayout(false);
			this.tbpEdit0.ResumeLayout(false);
			this.pnlQuickStartPages.ResumeLayout(false);
			this.tbpEdit1.ResumeLayout(false);
			this.pnlQuickStartThemes.ResumeLayout(false);
			this.tbpEdit2.ResumeLayout(false);
			this.pnlQuickStartVariants.ResumeLayout(false);
			this.tclPreview.ResumeLayout(false);
			this.tbpPreview0.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.wbrPreview)).EndInit();
			this.tbpPreview1.ResumeLayout(false);
			this.pnlMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.sbpPageCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpAlbumSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpStatus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpProgress)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
