/*
 * Declares the fields that every part of the partial frmMain form shares: its menu, toolbar,
 * status bar, tab, list, image and preview controls, plus the form's working state. Because the
 * class is partial, any of its parts can read or assign these fields. Nothing here creates or
 * wires them, so each reference starts null, and dragIndex starts at zero, until other code sets
 * it. Internal fields are also open to other types in the assembly, and public fields to any
 * caller, so changing their names, types or access can break code outside the form. Controls
 * belong to the thread that creates them, so code running on LoadThread or previewThread must
 * reach them through Invoke or BeginInvoke.
 */
namespace Telvovik {
    
    
    public partial class frmMain : System.Windows.Forms.Form {
        /// <summary>
        /// MenuItem, MainMenu and ContextMenu are the older WinForms menu classes. A MenuItem
        /// reports a choice through its Click event and sits in only one parent menu at a time;
        /// adding it to another menu removes it from the first. An entry wanted in both mainMenu
        /// and cmnList therefore needs its own MenuItem.
        /// </summary>
        private System.Windows.Forms.MenuItem mnuToolsOptions;
        
        private System.Windows.Forms.MenuItem mnuHelpAbout;
        
        /// <summary>
        /// A StatusBar draws its StatusBarPanel entries only while ShowPanels is true; otherwise it
        /// shows just its own Text.
        /// </summary>
        private System.Windows.Forms.StatusBar statusBar;
        
        private System.Windows.Forms.MenuItem mnuFile;
        
        private System.Windows.Forms.MenuItem mnuTools;
        
        private System.Windows.Forms.MenuItem mnuHelp;
        
        private System.Windows.Forms.MenuItem mnuView;
        
        /// <summary>
        /// These image lists are internal, so other types in the assembly can read them. An
        /// ImageList keeps one ImageSize for all its images and scales each added image to that
        /// size, so a single list can't mix sizes.
        /// </summary>
        internal System.Windows.Forms.ImageList iml256;
        
        internal System.Windows.Forms.ImageList iml128;
        
        internal System.Windows.Forms.ImageList iml064;
        
        internal System.Windows.Forms.ImageList iml032;
        
        internal System.Windows.Forms.ImageList iml016;
        
        private System.Windows.Forms.MenuItem mnuView16;
        
        private System.Windows.Forms.MenuItem mnuView32;
        
        private System.Windows.Forms.MenuItem mnuView64;
        
        private System.Windows.Forms.MenuItem mnuView128;
        
        /// <summary>
        /// A ListView picks item icons by ImageIndex, from SmallImageList in the Details, List and
        /// SmallIcon views and from LargeImageList in the LargeIcon view. Any pair of lists
        /// attached to one ListView must hold their images in the same order.
        /// </summary>
        internal System.Windows.Forms.ListView lvwVariants;
        
        private System.Windows.Forms.MenuItem menuItem2;
        
        private System.Windows.Forms.MenuItem menuItem3;
        
        private System.Windows.Forms.MenuItem menuItem5;
        
        private System.Windows.Forms.MenuItem mnuListOpen;
        
        private System.Windows.Forms.MenuItem mnuListRename;
        
        private System.Windows.Forms.MenuItem mnuListDuplicate;
        
        private System.Windows.Forms.MenuItem mnuListInsert;
        
        private System.Windows.Forms.MenuItem mnuListDelete;
        
        private System.Windows.Forms.MenuItem mnuListMove;
        
        private System.Windows.Forms.MenuItem mnuListMoveFirst;
        
        private System.Windows.Forms.MenuItem mnuListMoveUp;
        
        private System.Windows.Forms.MenuItem mnuListMoveDown;
        
        private System.Windows.Forms.MenuItem mnuListMoveLast;
        
        private System.Windows.Forms.MenuItem mnuEdit;
        
        /// <summary>
        /// A ContextMenu opens on right-click over any control whose ContextMenu property refers to
        /// it. Its SourceControl tells handlers which control opened it, which matters when more
        /// than one list shares the menu.
        /// </summary>
        private System.Windows.Forms.ContextMenu cmnList;
        
        private System.Windows.Forms.MenuItem mnuListImport;
        
        private System.Windows.Forms.MenuItem mnuLocateProblem;
        
        private System.Windows.Forms.MenuItem menuItem8;
        
        private System.Windows.Forms.MenuItem mnuView256;
        
        private System.Windows.Forms.MenuItem mnuViewSize;
        
        private System.Windows.Forms.MenuItem mnuViewRefresh;
        
        private System.Windows.Forms.MenuItem menuItem9;
        
        /// <summary>
        /// A form shows a MainMenu only once the menu is assigned to the form's Menu property.
        /// </summary>
        private System.Windows.Forms.MainMenu mainMenu;
        
        private System.Windows.Forms.MenuItem mnuSelectAll;
        
        private System.Windows.Forms.MenuItem mnuInvertSelection;
        
        internal System.Windows.Forms.MenuItem mnuPageCount;
        
        private System.Windows.Forms.MenuItem menuItem10;
        
        private System.Windows.Forms.MenuItem mnuImport;
        
        private System.Windows.Forms.MenuItem mnuNew;
        
        private System.Windows.Forms.MenuItem mnuViewGridlines;
        
        private System.Windows.Forms.MenuItem mnuListOpenImage;
        
        private System.Windows.Forms.MenuItem mnuListOpenMedia;
        
        private System.Windows.Forms.ImageList imlVariantsSmall;
        
        private System.Windows.Forms.ImageList imlThemesSmall;
        
        private System.Windows.Forms.ImageList imlVariantsLarge;
        
        private System.Windows.Forms.ImageList imlThemesLarge;
        
        private System.Windows.Forms.ImageList imlStatesSmall;
        
        private System.Windows.Forms.ImageList imlStatesLarge;
        
        private System.Windows.Forms.MenuItem mnuApply;
        
        private System.Windows.Forms.MenuItem mnuOpen;
        
        private System.Windows.Forms.MenuItem menuItem4;
        
        private System.Windows.Forms.MenuItem mnuSupportFiles;
        
        internal System.Windows.Forms.MenuItem mnuQuickStart;
        
        internal System.Windows.Forms.MenuItem mnuAlbumTitles;
        
        private System.Windows.Forms.ImageList imlObjectSmall;
        
        private System.Windows.Forms.Label label10;
        
        private System.Windows.Forms.Label lblQuickStartVariants;
        
        private System.Windows.Forms.Panel pnlQuickStartVariants;
        
        private System.Windows.Forms.PictureBox pbxQuickStartVariants;
        
        private System.Windows.Forms.Label lblQuickStartThemes;
        
        private System.Windows.Forms.Panel pnlQuickStartThemes;
        
        private System.Windows.Forms.PictureBox pbxQuickStartThemes;
        
        private System.Windows.Forms.Label label13;
        
        internal System.Windows.Forms.MenuItem mnuPreview;
        
        private System.Windows.Forms.MenuItem mnuViewModeSeparator;
        
        internal System.Windows.Forms.ListView lvwThemes;
        
        private System.Windows.Forms.MenuItem mnuSave;
        
        private System.Windows.Forms.MenuItem mnuSaveAs;
        
        private System.Windows.Forms.MenuItem mnuUserGuide;
        
        private System.Windows.Forms.MenuItem menuItem6;
        
        private System.Windows.Forms.TextBox txtProperties;
        
        private System.Windows.Forms.MenuItem mnuReload;
        
        private System.Windows.Forms.MenuItem mnuListBestVariant;
        
        private System.Windows.Forms.MenuItem mnuPreviewExternal;
        
        private System.Windows.Forms.MenuItem menuItem7;
        
        private System.Windows.Forms.MenuItem mnuSupportPaths;
        
        private System.Windows.Forms.MenuItem mnuListDefaultTheme;
        
        private System.Windows.Forms.MenuItem mnuListPageVariant;
        
        private System.Windows.Forms.MenuItem mnuListSmallVariant;
        
        private System.Windows.Forms.MenuItem mnuListLargeVariant;
        
        internal System.Windows.Forms.MenuItem mnuAlbumSize;
        
        private System.Windows.Forms.MenuItem mnuSort;
        
        private System.Windows.Forms.MenuItem mnuSortCaption;
        
        private System.Windows.Forms.MenuItem mnuSortFilename;
        
        private System.Windows.Forms.MenuItem menuItem12;
        
        private System.Windows.Forms.MenuItem mnuListSort;
        
        private System.Windows.Forms.MenuItem mnuListSortCaption;
        
        private System.Windows.Forms.MenuItem mnuListSortFilename;
        
        private System.Windows.Forms.MenuItem mnuListTitlePage;
        
        /// <summary>
        /// A TabControl shows only the TabPage objects in its TabPages collection. Removing a page
        /// hides it without disposing it, so the same TabPage can be added back later.
        /// </summary>
        private System.Windows.Forms.TabControl tclPreview;
        
        private System.Windows.Forms.TabControl tclEdit;
        
        private System.Windows.Forms.MenuItem mnuAddPhotos;
        
        private System.Windows.Forms.MenuItem mnuListAddPhotos;
        
        private System.Windows.Forms.MenuItem mnuListPreviewTheme;
        
        private System.Windows.Forms.MenuItem mnuListPreviewVariant;
        
        private System.Windows.Forms.MenuItem menuItem11;
        
        private System.Windows.Forms.Panel pnlMain;
        
        /// <summary>
        /// A Splitter resizes the control docked just before it on the same edge. Its place in the
        /// parent's z-order therefore decides which control it sizes.
        /// </summary>
        private System.Windows.Forms.Splitter splPreview;
        
        private System.Windows.Forms.ImageList imlToolBar;
        
        /// <summary>
        /// ToolBarButton has no Click event of its own. A press raises toolBar's ButtonClick, whose
        /// event arguments carry the pressed button, so handlers tell buttons apart by comparing
        /// that reference with these fields.
        /// </summary>
        private System.Windows.Forms.ToolBarButton tbbNew;
        
        private System.Windows.Forms.ToolBarButton tbbOpen;
        
        private System.Windows.Forms.ToolBarButton tbbSave;
        
        private System.Windows.Forms.ToolBarButton tbbPreview;
        
        /// <summary>
        /// A ToolBar draws each button's image from its ImageList by the button's ImageIndex. Its
        /// TextAlign property places button captions either below or to the right of the image.
        /// </summary>
        private System.Windows.Forms.ToolBar toolBar;
        
        private System.Windows.Forms.ToolBarButton tbbPhotos;
        
        private System.Windows.Forms.ToolBarButton tbbTemplate;
        
        internal System.Windows.Forms.MenuItem mnuToolBarParent;
        
        internal System.Windows.Forms.MenuItem mnuStatusBarParent;
        
        internal System.Windows.Forms.MenuItem mnuStatusBar;
        
        internal System.Windows.Forms.MenuItem mnuToolBar;
        
        private System.Windows.Forms.MenuItem menuItem1;
        
        private System.Windows.Forms.MenuItem menuItem13;
        
        private System.Windows.Forms.MenuItem menuItem14;
        
        private System.Windows.Forms.ToolBarButton tbbRefresh;
        
        private System.Windows.Forms.ToolBarButton tbbStop;
        
        private System.Windows.Forms.ToolBarButton tbbTheme;
        
        private System.Windows.Forms.MenuItem mnuStop;
        
        internal System.Windows.Forms.MenuItem mnuToolBarTextNone;
        
        internal System.Windows.Forms.MenuItem mnuToolBarTextBelow;
        
        internal System.Windows.Forms.MenuItem mnuToolBarTextRight;
        
        internal System.Windows.Forms.MenuItem mnuAdvancedTabs;
        
        private System.Windows.Forms.TabPage tbpEdit0;
        
        private System.Windows.Forms.TabPage tbpEdit1;
        
        private System.Windows.Forms.TabPage tbpEdit2;
        
        private System.Windows.Forms.TabPage tbpPreview0;
        
        private System.Windows.Forms.TabPage tbpPreview1;
        
        private System.Windows.Forms.Label label22;
        
        private System.Windows.Forms.Label label21;
        
        private System.Windows.Forms.Button btnSave;
        
        private System.Windows.Forms.Label label23;
        
        private System.Windows.Forms.Label lblNoPages;
        
        internal System.Windows.Forms.TextBox txtDescription;
        
        internal System.Windows.Forms.TextBox txtTitle;
        
        internal System.Windows.Forms.ListView lvwPages;
        
        private System.Windows.Forms.Label lblQuickStartAlbum;
        
        private System.Windows.Forms.PictureBox pbxQuickStartAlbum;
        
        private System.Windows.Forms.Panel pnlQuickStartPages;
        
        private System.Windows.Forms.Button btnAddPhotos;
        
        private System.Windows.Forms.Button btnTheme;
        
        private System.Windows.Forms.Label label3;
        
        /// <summary>
        /// A LinkLabel reports clicks on its link area through the LinkClicked event, which also
        /// carries the clicked link.
        /// </summary>
        private System.Windows.Forms.LinkLabel lnkAdvanced;
        
        private System.Windows.Forms.MenuItem menuItem15;
        
        private System.Windows.Forms.MenuItem mnuViewBasic;
        
        private System.Windows.Forms.MenuItem mnuViewAdvanced;
        
        private System.Windows.Forms.MenuItem menuItem18;

        /// <summary>
        /// AxWebBrowser wraps the Internet Explorer WebBrowser ActiveX control. Like any ActiveX
        /// control, it must be created and called on a single-threaded apartment thread.
        /// </summary>
        private AxSHDocVw.AxWebBrowser wbrPreview;
        
        /// <summary>
        /// Setting a ProgressBar's Value outside its Minimum to Maximum range throws
        /// ArgumentOutOfRangeException, so a value computed from a count has to be kept within that
        /// range first.
        /// </summary>
        private System.Windows.Forms.ProgressBar progressBar;
        
        private System.Windows.Forms.Label label7;
        
        private System.Windows.Forms.Label label8;
        
        private System.Windows.Forms.MenuItem mnuEditTitles;
        
        private System.Windows.Forms.Button btnTitles;
        
        private System.Windows.Forms.ToolBarButton tbbTitles;
        
        private System.Windows.Forms.ToolBarButton toolBarButton11;
        
        private System.Windows.Forms.ToolBarButton toolBarButton12;
        
        private System.Windows.Forms.MenuItem mnuViewExpert;
        
        internal System.Windows.Forms.TextBox txtExitLink;
        
        internal System.Windows.Forms.MenuItem mnuExitLink;
        
        private System.Windows.Forms.MenuItem mnuViewMode;
        
        private System.Windows.Forms.MenuItem mnuViewDetails;
        
        private System.Windows.Forms.MenuItem mnuViewLargeIcon;
        
        private System.Windows.Forms.MenuItem mnuViewList;
        
        private System.Windows.Forms.MenuItem mnuListRotate;
        
        private System.Windows.Forms.MenuItem mnuPublish;
        
        private System.Windows.Forms.MenuItem mnuExit;
        
        private System.Windows.Forms.ToolBarButton tbbPublish;
        
        private System.Windows.Forms.ToolBarButton toolBarButton14;
        
        private System.Windows.Forms.MenuItem mnuRotate;
        
        private System.Windows.Forms.MenuItem mnuWatermark;
        
        private System.Windows.Forms.MenuItem mnuCheckUpdates;
        
        private System.Windows.Forms.MenuItem menuItem17;
        
        private System.Windows.Forms.MenuItem mnuEditAudio;
        
        private System.Windows.Forms.MenuItem mnuUnpublish;
        
        /// <summary>
        /// Each StatusBarPanel holds its own text. With AutoSize set to Contents, a panel's width
        /// follows its text; with Spring, the panel takes the space the other panels leave.
        /// </summary>
        private System.Windows.Forms.StatusBarPanel sbpPageCount;
        
        private System.Windows.Forms.StatusBarPanel sbpAlbumSize;
        
        private System.Windows.Forms.StatusBarPanel sbpStatus;
        
        private System.Windows.Forms.StatusBarPanel sbpProgress;

        /// <summary>
        /// Disposing an IContainer disposes every component that was added to it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        
        /// <summary>
        /// These are public fields rather than properties, so any caller can replace them, and no
        /// check or event runs when they change. Code that kept an earlier reference goes on using
        /// the old object.
        /// </summary>
        public ApplicationSettings Settings;
        
        public Album Album;
        
        /// <summary>
        /// A Form shown with Show is disposed when it closes and can't be shown again. One shown
        /// with ShowDialog is only hidden, so whether these dialogs can be reused depends on how
        /// they are shown.
        /// </summary>
        public frmProgress ProgressDialog;
        
        public frmProgressDual ProgressDualDialog;
        
        /// <summary>
        /// A Thread can be started only once, so each new run needs a new Thread object. IsAlive
        /// tells whether the earlier one is still running.
        /// </summary>
        public System.Threading.Thread LoadThread;
        
        public ListViewSorter lvwPagesSorter;
        
        /// <summary>
        /// Null until assigned, which callers have to tell apart from an empty array.
        /// </summary>
        public string[] WorkFiles;
        
        public NavigatePreviewParameters PreviewParameters;
        
        /// <summary>
        /// Like LoadThread, this is a one-shot Thread object, but it is private, so only frmMain's
        /// own parts can start, check or replace it.
        /// </summary>
        private System.Threading.Thread previewThread;
        
        /// <summary>
        /// Starts at zero, which is also the index of a list's first item, so zero on its own does
        /// not mark that no drag has begun.
        /// </summary>
        private int dragIndex;
        
        private System.Windows.Forms.Panel dragPanel;
        
        /// <summary>
        /// Adding a TabPage to this control's TabPages takes the page out of any other TabControl
        /// that held it, since a control has only one parent at a time.
        /// </summary>
        private System.Windows.Forms.TabControl tclHidden;
    }
}
