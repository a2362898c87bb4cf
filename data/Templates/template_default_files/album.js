/* Telvovik album script (template) */

/* Identification */
albumID     = "0"
albumType   = "Normal"
albumSource = "Template"
albumTarget = "Telvovik 3.0.2005.04.23"

/* Description */
albumTitle       = ""
albumDescription = ""
albumExitLink    = ""

/* Paths */
albumPathScript  = "template_default_files/"
albumPathImage   = "template_default_files/content/image/"
albumPathMedia   = "template_default_files/content/media/"
albumPathEngine  = "template_default_files/telvovik/engine/"
albumPathTheme   = "template_default_files/telvovik/themes/"

/* Files */
albumAlbumPage   = "template_default.htm"
albumAlbumScript = "album.js"
albumAudioFile   = ""
albumEngineLite  = "lite.js"
albumEngineMain  = "main.js"
albumStylesheet  = "base.css"
albumIconCompany = "company.gif"
albumIconProduct = "product.gif"
albumIconMedia   = "media.gif"

/* User Settings */
albumIndexTitle         = ""
albumIndexDescription   = ""
albumIndexExitLink      = ""
albumIndexPageNumber    = ""
albumIndexCaption       = "On"
albumIndexCaptionNumber = ""
albumIndexImageFile     = ""
albumIndexImagePixels   = ""
albumIndexImageBytes    = ""
albumIndexMediaFile     = ""
albumIndexMediaBytes    = ""
albumIndexNavigationBar = ""
albumIndexZoomBar       = ""
albumIndexQualityBar    = ""
albumIndexOptionsBar    = ""
albumIndexScrollBars    = ""
albumIndexThumbToolTip  = ""
albumIndexLinkToolTip   = ""
albumIndexShareLink     = ""
albumIndexOptionsLink   = ""
albumIndexThumbWidth    = ""
albumIndexThumbHeight   = ""
albumIndexThumbZoom     = ""
albumIndexMediaStyle    = ""
albumIndexSelectMode    = ""
albumIndexVariant       = ""
albumPageTitle          = ""
albumPageDescription    = ""
albumPageExitLink       = ""
albumPagePageNumber     = ""
albumPageCaption        = "On"
albumPageCaptionNumber  = ""
albumPageImageFile      = ""
albumPageImagePixels    = ""
albumPageImageBytes     = ""
albumPageMediaFile      = ""
albumPageMediaBytes     = ""
albumPageNavigationBar  = ""
albumPageZoomBar        = ""
albumPageQualityBar     = ""
albumPageOptionsBar     = ""
albumPageScrollBars     = ""
albumPageMediaToolTip   = ""
albumPageLinkToolTip    = ""
albumPageShareLink      = ""
albumPageOptionsLink    = ""
albumPageZoom           = ""
albumPageMediaStyle     = ""
albumPageMediaPreload   = ""
albumPageVariant        = ""

/* Themes */
albumThemeCount = 1
albumThemeName = new Array(albumThemeCount + 1)
albumThemePathJS = new Array(albumThemeCount + 1)
albumThemePathCSS = new Array(albumThemeCount + 1)
albumThemeDefault = 1
i = 0
i++
albumThemeName[i]    = "Default"
albumThemePathJS[i]  = "default.js"
albumThemePathCSS[i] = "default.css"

/* Variants */
albumVariantCount = 1
albumVariantName = new Array(albumVariantCount + 1)
albumVariantPath = new Array(albumVariantCount + 1)
albumVariantMode = new Array(albumVariantCount + 1)
albumVariantFormat = new Array(albumVariantCount + 1)
albumVariantSmall = 1
albumVariantLarge = 1
albumVariantPage = 1
albumVariantBest = 1
i = 0
i++
albumVariantName[i]   = "Standard"
albumVariantPath[i]   = "standard/"
albumVariantMode[i]   = "Fit(640, 480)"
albumVariantFormat[i] = "JPEG(85)"

/* Pages */
albumPageCount = 0
