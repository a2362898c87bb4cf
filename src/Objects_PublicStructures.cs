/*
 * Declares seven mutable value types made only of public fields, with no constructors, methods or
 * checks, so they act as plain records that other code fills and reads. Since they are structs,
 * assigning or passing one copies every field. An instance made with default or new has null
 * strings, zero numbers, false flags and DateTime.MinValue times. Reference-typed fields, such as
 * the WinForms Control and ListViewItem in one of them, are copied as references, so copies still
 * point to the same objects.
 */
using System;
using System.Windows.Forms;

namespace Telvovik
{
    /// <summary>
    /// Every field here is a string, so each value is held as text, null until assigned, and
    /// nothing in this type parses or restricts it. The fields form two parallel groups, one with
    /// an Index prefix and one with a Page prefix. The groups share most suffixes but are not
    /// identical: only the first has ThumbToolTip, ThumbWidth, ThumbHeight, ThumbZoom and
    /// SelectMode, and only the second has MediaToolTip, Zoom and MediaPreload.
    /// </summary>
    public struct AlbumUserSettings
    {
        public string IndexTitle;
            public string IndexDescription;
            public string IndexExitLink;
            public string IndexPageNumber;
            public string IndexCaption;
            public string IndexCaptionNumber;
            public string IndexImageFile;
            public string IndexImagePixels;
            public string IndexImageBytes;
            public string IndexMediaFile;
            public string IndexMediaBytes;
            public string IndexNavigationBar;
            public string IndexZoomBar;
            public string IndexQualityBar;
            public string IndexOptionsBar;
            public string IndexScrollBars;
            public string IndexThumbToolTip;
            public string IndexLinkToolTip;
            public string IndexShareLink;
            public string IndexOptionsLink;
            public string IndexThumbWidth;
            public string IndexThumbHeight;
            public string IndexThumbZoom;
            public string IndexMediaStyle;
            public string IndexSelectMode;
            public string IndexVariant;

            /// <summary>
            /// Code that copies or compares the two groups field by field has to handle the
            /// suffixes that exist on only one side.
            /// </summary>
            public string PageTitle;
            public string PageDescription;
            public string PageExitLink;
            public string PagePageNumber;
            public string PageCaption;
            public string PageCaptionNumber;
            public string PageImageFile;
            public string PageImagePixels;
            public string PageImageBytes;
            public string PageMediaFile;
            public string PageMediaBytes;
            public string PageNavigationBar;
            public string PageZoomBar;
            public string PageQualityBar;
            public string PageOptionsBar;
            public string PageScrollBars;
            public string PageMediaToolTip;
            public string PageLinkToolTip;
            public string PageShareLink;
            public string PageOptionsLink;
            public string PageZoom;
            public string PageMediaStyle;
            public string PageMediaPreload;
            public string PageVariant;
        }

    /// <summary>
    /// Mixes string fields with int and double fields; unlike the string-only structs, the numeric
    /// fields cannot be null and default to zero, so a zero may be either a set value or one never
    /// assigned.
    /// </summary>
    public struct AlbumHardSettings
    {
        public string QueryOverrides;
        public string Options;
        public string OptionsTheme;
        public string OptionsLayout;
        public string OptionsThumb;
        public string OptionsMedia;
        public string OptionsTips;
        public string OptionsUseTheme;
        public string OptionsPersist;
        /// <summary>
        /// Each Min and Max is an independent int; nothing here keeps a minimum at or below its
        /// matching maximum, so code using them as a range cannot rely on that order.
        /// </summary>
        public int ThumbWidthMin;
        public int ThumbWidthMax;
        public int ThumbHeightMin;
        public int ThumbHeightMax;
        /// <summary>
        /// Ratios are doubles, so they can hold fractions and also NaN or infinity; no range is
        /// enforced here.
        /// </summary>
        public double ThumbZoomRatio;
        public int MediaZoomMin;
        public int MediaZoomMax;
        public double MediaZoomRatio;
        public int MediaPanFine;
        public int MediaPanSlow;
        public int MediaPanFast;
        /// <summary>
        /// AudioAutoPlay and AudioRepeat are held as strings, not bools, so any conversion happens
        /// in the reading code, while AudioHeight beside them is an int.
        /// </summary>
        public string AudioStyle;
        public string AudioAutoPlay;
        public string AudioRepeat;
        public int AudioHeight;
        public int SlideshowDelay;
        public int PreloadAdjacent;
        public int PreloadSeveral;
        public int BasicColumns;
    }

    /// <summary>
    /// Holds only strings and nothing else, so a new instance has every field null; C# string
    /// concatenation treats null as empty, so joining unset fields yields empty text rather than an
    /// exception.
    /// </summary>
    public struct AlbumLanguageSettings
    {
        public string LabelCaptPrefix;
        public string LabelCaptSuffix;
        public string LabelCNumPrefix;
        public string LabelCNumSuffix;
        public string LabelPagePrefix;
        public string LabelPageSuffix;
        public string LabelIFilPrefix;
        public string LabelIFilSuffix;
        public string LabelIPixPrefix;
        public string LabelIPixMidfix;
        public string LabelIPixSuffix;
        public string LabelIBytPrefix;
        public string LabelIBytSuffix;
        public string LabelMFilPrefix;
        public string LabelMFilSuffix;
        public string LabelMBytPrefix;
        public string LabelMBytSuffix;
        public string LabelIndexLeft;
        public string LabelIndexRight;
        public string LabelFirst;
        public string LabelPrevious;
        public string LabelCtrPrefix;
        public string LabelCtrMidfix;
        public string LabelCtrSuffix;
        public string LabelNext;
        public string LabelLast;
        public string LabelShareIndex;
        public string LabelSharePage;
        public string LabelOptions;
        public string LabelShowStart;
        public string LabelShowStop;
        public string LabelBasic;
        public string LabelBasicMsg;
        public string LabelOptionsTip;
        public string LabelOptionsOff;
        public string LabelStatPrefix;
        public string LabelStatSuffix;
        public string LabelSharIndTip;
        public string LabelSharPagTip;
        public string LabelSharIndSub;
        public string LabelSharPagSub;
        public string LabelSharIndBod;
        public string LabelSharPagBod;
        public string LabelSharPagTit;
        public string LabelSharPagDes;
        public string LabelMdiaIndTip;
        public string LabelMdiaPagTip;
        public string LabelMdiaTipPag;
        public string LabelMdiaTipImg;
        public string LabelMdiaTipMed;
        public string LabelMdiaTipPix;
        public string LabelMdiaTipByt;
        public string LabelNBarShoTip;
        public string LabelNBarFirTip;
        public string LabelNBarPreTip;
        public string LabelNBarNexTip;
        public string LabelNBarLasTip;
        public string LabelNBarIndTip;
        public string LabelZBarFit;
        public string LabelZBarFitTip;
        public string LabelZBarFil;
        public string LabelZBarFilTip;
        public string LabelZBarStr;
        public string LabelZBarStrTip;
        public string LabelZBarRed;
        public string LabelZBarRedTip;
        public string LabelZBarPer;
        public string LabelZBarPerTip;
        public string LabelZBarSma;
        public string LabelZBarSmaTip;
        public string LabelZBarBig;
        public string LabelZBarBigTip;
        public string LabelZBarTal;
        public string LabelZBarWid;
        public string LabelZBar050;
        public string LabelZBar050Tip;
        public string LabelZBar100;
        public string LabelZBar100Tip;
        public string LabelZBar200;
        public string LabelZBar200Tip;
        public string LabelQBarInd;
        public string LabelQBarIndTip;
        public string LabelQBarPag;
        public string LabelOBarOn;
        public string LabelOBarOff;
        public string LabelOBarCap;
        public string LabelOBarCapOn;
        public string LabelOBarCapOff;
        public string LabelOBarNav;
        public string LabelOBarNavOn;
        public string LabelOBarNavOff;
        public string LabelOBarZoo;
        public string LabelOBarZooOn;
        public string LabelOBarZooOff;
        public string LabelOBarQua;
        public string LabelOBarQuaOn;
        public string LabelOBarQuaOff;
        public string LabelOBarScr;
        public string LabelOBarScrOn;
        public string LabelOBarScrOff;
        public string LabelOptMore;
        public string LabelOptLess;
        public string LabelOptThm;
        public string LabelOptThmThm;
        public string LabelOptThmSet;
        public string LabelOptThmSty;
        public string LabelOptThmDef;
        public string LabelOptLay;
        public string LabelOptLayInd;
        public string LabelOptLayPag;
        public string LabelOptLayTitl;
        public string LabelOptLayDesc;
        public string LabelOptLayExit;
        public string LabelOptLayCapt;
        public string LabelOptLayCNum;
        public string LabelOptLayPNum;
        public string LabelOptLayIFil;
        public string LabelOptLayIPix;
        public string LabelOptLayIByt;
        public string LabelOptLayMFil;
        public string LabelOptLayMByt;
        public string LabelOptLayNBar;
        public string LabelOptLayZBar;
        public string LabelOptLayQBar;
        public string LabelOptLayOBar;
        public string LabelOptLayScrl;
        public string LabelOptLayMTip;
        public string LabelOptLayLTip;
        public string LabelOptLayShrl;
        public string LabelOptLayOptl;
        public string LabelOptInd;
        public string LabelOptIndQual;
        public string LabelOptIndMdia;
        public string LabelOptIndSlct;
        public string LabelOptIndZoom;
        public string LabelOptIndPrct;
        public string LabelOptIndWdth;
        public string LabelOptIndHght;
        public string LabelOptPag;
        public string LabelOptPagQual;
        public string LabelOptPagMdia;
        public string LabelOptPagPrld;
        public string LabelOptPagZoom;
        public string LabelOptPagPrct;
        public string LabelOptTip;
        public string LabelOptTip1;
        public string LabelOptTip2;
        public string LabelOptTip3;
        public string LabelOptTip4;
        public string LabelOptTip5;
        public string LabelOptTip6;
        public string LabelOptTip7;
        public string LabelOptMdiaEnm;
        public string LabelOptSlctEnm;
        public string LabelOptPrldEnm;
    }

    /// <summary>
    /// Ten string fields, eight in Header and Footer pairs plus two single ones, all null in a
    /// default instance.
    /// </summary>
    public struct AlbumLayoutSettings
    {
        public string LayoutIndexHeader;
        public string LayoutIndexFooter;
        public string LayoutThumbHeader;
        public string LayoutThumbFooter;
        public string LayoutPageHeader;
        public string LayoutPageFooter;
        public string LayoutImageHeader;
        public string LayoutImageFooter;
        public string LayoutNavigation;
        public string LayoutZoom;
    }

    /// <summary>
    /// Pairs each Source field with a Target field of the same type, so one record carries both
    /// sides side by side; Action, Result and FileType are free text with no fixed set of values
    /// enforced here.
    /// </summary>
    public struct FTPFileInfo
    {
        public string Action;
        public string Result;
        public string FileType;
        public string SourcePath;
        /// <summary>
        /// Sizes are int, so they reach at most Int32.MaxValue, 2,147,483,647; a larger byte count
        /// cannot be stored in these fields.
        /// </summary>
        public int SourceSize;
        /// <summary>
        /// A default DateTime is DateTime.MinValue, which a reader cannot tell apart from a time
        /// deliberately set to that value.
        /// </summary>
        public DateTime SourceTime;
        public string TargetPath;
        public int TargetSize;
        public DateTime TargetTime;
    }

    /// <summary>
    /// Result is a plain string, not an enum or bool, so callers compare its text; the two Problem
    /// text fields sit beside references to the UI element involved.
    /// </summary>
    public struct ValidateResult
    {
        public string Result;
        public string ProblemDescription;
        public string ProblemResolution;
        /// <summary>
        /// ProblemControl and ProblemItem stay null when not assigned; because this is a struct,
        /// copies share the same Control and ListViewItem objects rather than duplicating them.
        /// </summary>
        public Control ProblemControl;
        public ListViewItem ProblemItem;
    }

    /// <summary>
    /// Two bool flags followed by four int numbers; a default instance has both flags false and
    /// every number 0, so where 0 is also a valid number it cannot be told apart from an unset one.
    /// </summary>
    public struct NavigatePreviewParameters
    {
        public bool Cancel;
        public bool Wait;
        public int PageNumber;
        public int ThumbNumber;
        public int ThemeNumber;
        public int VariantNumber;
    }
}
