/*
 * Holds every user setting of the main window and album tools in public fields, fills them with
 * defaults in the constructor, and moves them between the running form and the current user's
 * registry hive. A chain of Initialize methods sets the defaults first. ReadRegistry then
 * overwrites each field with its stored value, passing the current field as the fallback, so a
 * missing value keeps its default. ReadWindow and ReadForm copy live form state into the fields
 * before WriteRegistry saves them, while WriteWindow and WriteForm push the fields back onto the
 * form. The publish password is stored as Base64 TripleDES ciphertext through Encrypt and Decrypt,
 * and one shared counter feeds both UniqueSerial and UniqueString.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;
using Microsoft.Win32;

namespace Telvovik
{
	/// <summary>
	/// A plain settings bag: fields are public and no setter checks them, so any range rule is up
	/// to the code that reads them.
	/// </summary>
	public class ApplicationSettings
	{
		// Window State
		public int WindowState;
		/// <summary>
		/// WindowState holds the int of a FormWindowState; these four bounds are screen pixels and
		/// ReadWindow refreshes them only while the form is in the normal state, so they keep the
		/// restore bounds of a maximized window.
		/// </summary>
		public int WindowLeft;
		public int WindowTop;
		public int WindowWidth;
		public int WindowHeight;
		
		// View Component State
		public int QuickStart;
		public int AlbumTitles;
		public int ExitLink;
		public int Preview;
		public int AdvancedTabs;
		public int ToolBar;
		/// <summary>
		/// 0 means no toolbar text, 1 text below and 2 text to the right, matching how ReadForm and
		/// WriteForm map the three menu items.
		/// </summary>
		public int ToolBarText;
		public int StatusBar;
		public int PageCount;
		public int AlbumSize;

		// Designer & Page Menu State
		public int FieldSelect;
		public int FieldBeginEdit;
		public int PageSelect;
		public int PageBeginEdit;
		public int ThemeSelect;
		public int ThemeBeginEdit;
		public int VariantSelect;
		public int VariantBeginEdit;
		public int NavigateDelay;

		// Important Paths
		public string SourcePath;
		public string OutputPath;
		public string TemplatePath;
		public string EnginePath;
		public string ThemePath;
		public string ImagePath;
		public string MediaPath;
		public string UserGuidePath;
		public string PublishLogPath;
		public string TemplateListPath;
		
		// Advanced Settings
		public InterpolationMode ThumbInterpolation;
		public int ThumbOpening;
		public int ThumbRendering;
		/// <summary>
		/// The interpolation, smoothing and pixel-offset modes are saved as their int values and
		/// cast back to the enum types on reading.
		/// </summary>
		public InterpolationMode BuildInterpolation;
		public SmoothingMode BuildSmoothing;
		public PixelOffsetMode BuildPixelOffset;
		/// <summary>
		/// Saved under the registry value name BuildEdgeTuning, not its own name; ReadRegistry and
		/// WriteRegistry must keep that name in step or the value silently falls back to its
		/// default.
		/// </summary>
		public int BuildEdgePadding;

		// Publish Settings
		public string PublishHost;
		public string PublishPath;
		public string PublishUsername;
		/// <summary>
		/// Kept as plain text in memory; only the registry copy is encrypted, and ReadRegistry
		/// leaves this field unchanged when no stored password exists.
		/// </summary>
		public string PublishPassword;
		public bool PublishSkipUnchanged;
		public bool PublishDeleteOrphan;
		
		// Name Safety Settings
		public int ContentFilenameSafe;
		/// <summary>
		/// The eight name-safety fields get their defaults in InitializeGeneralSettings rather than
		/// a method of their own, and are saved under the Names key.
		/// </summary>
		public int ContentFilenameCase;
		public int ContentExtensionCase;
		public int ResourceFilenameSafe;
		public int ResourceFilenameCase;
		public int ResourceExtensionCase;
		public int PathSafe;
		public int PathCase;
		
		// Watermarking Settings
		public bool WatermarkText;
		public string WatermarkTextString;
		public string WatermarkTextFont;
		/// <summary>
		/// Saved as the 32-bit ARGB int from ToArgb and rebuilt with Color.FromArgb, so a named
		/// color such as White comes back as an unnamed Color with the same ARGB value.
		/// </summary>
		public Color WatermarkTextColor;
		public FontStyle WatermarkTextStyle;
		/// <summary>
		/// Both watermark sizes are saved as hundredths in an int: 7.0 is stored as 700 and read
		/// back as 700 / 100f = 7.0, so precision beyond two decimals is lost on a save.
		/// </summary>
		public float WatermarkTextSize;
		public bool WatermarkTextRelative;
		public bool WatermarkTextEmboss;
		public bool WatermarkTextVertical;
		/// <summary>
		/// Both opacities are fractions saved as a 0 to 255 int: 0.5 × 255 = 127.5, which
		/// Math.Round takes to the even 128, so it reads back as 128 / 255 ≈ 0.502 rather than
		/// exactly 0.5.
		/// </summary>
		public float WatermarkTextOpacity;
		public int WatermarkTextMargin;
		public ContentAlignment WatermarkTextPosition;
		public bool WatermarkImage;
		public string WatermarkImagePath;
		public float WatermarkImageSize;
		public float WatermarkImageOpacity;
		public int WatermarkImageMargin;
		public ContentAlignment WatermarkImagePosition;

		// Options Settings
		public string DefaultTemplate;
		public int PromptTemplate;
		public int DefaultFormat;
		public int DefaultExtension;
		public int AddImagesSorting;
		public int ImportPagesSorting;
		public int OpenAlbumSorting;
		public int CaptionMode;
		public int CaptionCase;
		public int AutoDefaultTheme;
		public int DeleteOnSave;
		/// <summary>
		/// The bool options here are stored as 1 or 0 ints, and reading treats only 1 as true.
		/// </summary>
		public bool BackgroundLoadTip;
		public bool PublishTip;
		public bool AfterSaveDialog;
		public int ShowWelcomePage;
		public int AutoRotateEXIF;
		public int GenerateMetaTags;
		public string NoScriptLabel;
		public int AutoCheckUpdates;
		public int TitleBar;
		public string OverwriteMode;
		/// <summary>
		/// Both Session flags are set only by InitializeVolatileSettings and never read or written
		/// by the registry methods, so they last for one run.
		/// </summary>
		public bool SessionBackgroundLoadTip;
		public bool SessionPublishTip;

		// Misc Member
		internal int uniqueSerial;
		/// <summary>
		/// The key and vector strings are built by the constructor, one character after each
		/// Initialize call, and used by the short Encrypt and Decrypt overloads.
		/// </summary>
		internal string encryptionKey;
		internal string encryptionVector;

		/// <summary>
		/// Runs the Initialize methods in a fixed order while appending to the key and vector;
		/// InitializeGeneralSettings reads TemplatePath, so it must follow InitializePathSettings.
		/// </summary>
		public ApplicationSettings()
		{
			encryptionKey		 = "";
			encryptionVector	 = "";

			InitializeWindowSettings();
			// Each appended character is a constant plus a term rounded from the current second;
			// changing any of these append lines changes the key or vector, and passwords saved
			// before that will no longer decrypt to their saved text.
			encryptionKey		+= (char)(122 + Convert.ToInt32(DateTime.Now.Second / 1000f));
			encryptionVector	+= (char)(109 + Convert.ToInt32(DateTime.Now.Second / 1000f));

			InitializeViewSettings();
			encryptionKey		+= (char)(104 + Convert.ToInt32(DateTime.Now.Second / 1000f));
			encryptionVector	+= (char)(97 + Convert.ToInt32(DateTime.Now.Second / 1000f));

			InitializePreviewSettings();
			encryptionKey		+= (char)(119 + Convert.ToInt32(DateTime.Now.Second / 1000f));
			encryptionVector	+= (char)(109 + Convert.ToInt32(DateTime.Now.Second / 1000f));

			InitializePathSettings();
			encryptionKey		+= (char)(101 + Convert.ToInt32(DateTime.Now.Second / 1000f));
			encryptionVector	+= (char)(98 + Convert.ToInt32(DateTime.Now.Second / 1000f));

			InitializeAdvancedSettings();
			encryptionKey		+= (char)(114 + Convert.ToInt32(DateTime.Now.Second / 1000f));
			encryptionVector	+= (char)(97 + Convert.ToInt32(DateTime.Now.Second / 1000f));

			InitializePublishSettings();
			encryptionKey		+= (char)(109 + Convert.ToInt32(DateTime.Now.Second / 1000f));
			encryptionVector	+= (char)(57 + Convert.ToInt32(DateTime.Now.Second / 1000f));

			InitializeWatermarkSettings();
			encryptionKey		+= (char)(112 + Convert.ToInt32(DateTime.Now.Second / 1000f));
			encryptionVector	+= (char)(54 + Convert.ToInt32(DateTime.Now.Second / 1000f));
			
			InitializeGeneralSettings();
			encryptionKey		+= (char)(56 + Convert.ToInt32(DateTime.Now.Second / 1000f));
			encryptionVector	+= (char)(55 + Convert.ToInt32(DateTime.Now.Second / 1000f));

			// Sets the per-run flags and the serial counter, none of which ReadRegistry
			// overwrites.
			InitializeVolatileSettings();
		}

		/// <summary>
		/// Insets the window 78 pixels from each edge of the primary working area: a 1920 × 1040
		/// area at the origin gives Left 78, Top 78, Width 1764 and Height 884. WindowState 0 is
		/// FormWindowState.Normal.
		/// </summary>
		public void InitializeWindowSettings()
		{
			WindowState			= 0;
			WindowLeft			= Screen.PrimaryScreen.WorkingArea.Left + 78;
			WindowWidth			= Screen.PrimaryScreen.WorkingArea.Width - 156;
			WindowTop			= Screen.PrimaryScreen.WorkingArea.Top + 78;
			WindowHeight		= Screen.PrimaryScreen.WorkingArea.Height - 156;
		}

		public void InitializeViewSettings()
		{
			QuickStart			= 1;
			AlbumTitles			= 0;
			ExitLink			= 0;
			Preview				= 1;
			AdvancedTabs		= 0;
			ToolBar				= 0;
			ToolBarText			= 1;
			StatusBar			= 1;
			PageCount			= 0;
			AlbumSize			= 0;
		}

		/// <summary>
		/// These designer and page menu choices are stored and restored as plain ints under the
		/// Preview key.
		/// </summary>
		public void InitializePreviewSettings()
		{
			FieldSelect			= 1;
			FieldBeginEdit		= 0;
			PageSelect			= 1;
			PageBeginEdit		= 4;
			ThemeSelect			= 2;
			ThemeBeginEdit		= 0;
			VariantSelect		= 0;
			VariantBeginEdit	= 0;
			NavigateDelay		= 250;
		}

		/// <summary>
		/// Defaults hang off the user's Documents folder and the executable's folder, joined with
		/// backslashes. EnginePath and ThemePath are derived from the default TemplatePath only
		/// here; a TemplatePath loaded later from the registry does not re-derive them, since each
		/// has its own stored value.
		/// </summary>
		public void InitializePathSettings()
		{
			SourcePath			= Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "\\My Albums";
			OutputPath			= Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "\\My Albums";
			UserGuidePath		= Application.StartupPath + "\\Telvovik_User_Guide.htm";
			TemplatePath		= Application.StartupPath + "\\Templates";
			EnginePath			= TemplatePath + "\\template_default_files\\telvovik\\engine";
			ThemePath			= TemplatePath + "\\template_default_files\\telvovik\\themes";
			ImagePath			= Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
			
			// ImagePath stays at Documents itself when no My Pictures subfolder exists.
			if (Directory.Exists(ImagePath + "\\My Pictures"))
			{
				ImagePath		+= "\\My Pictures";
			}
			
			MediaPath			= Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
			PublishLogPath		= Application.StartupPath + "\\PublishLog.xml";
			TemplateListPath	= Application.StartupPath + "\\TemplateList.xml";
		}

		/// <summary>
		/// Thumbnails default to the cheapest interpolation, while built output uses the
		/// high-quality GDI+ modes.
		/// </summary>
		public void InitializeAdvancedSettings()
		{
			ThumbOpening		= 0;
			ThumbRendering		= 0;
			ThumbInterpolation	= InterpolationMode.NearestNeighbor;
			BuildInterpolation	= InterpolationMode.HighQualityBicubic;
			BuildSmoothing		= SmoothingMode.HighQuality;
			BuildPixelOffset	= PixelOffsetMode.HighQuality;
			BuildEdgePadding	= 3;
		}

		/// <summary>
		/// Empty strings rather than null, because RegistryKey.SetValue rejects a null value and
		/// WriteRegistry passes these straight to it.
		/// </summary>
		public void InitializePublishSettings()
		{
			PublishHost			= "";
			PublishUsername		= "";
			PublishPassword		= "";
			PublishPath			= "";
			PublishSkipUnchanged= true;
			PublishDeleteOrphan	= true;
		}

		public void InitializeWatermarkSettings()
		{
			WatermarkText			= false;
			// The year is taken when the object is built, so the default text follows the current
			// year; a saved TextString replaces it on ReadRegistry.
			WatermarkTextString		= "Copyright © " + DateTime.Today.Year.ToString();
			WatermarkTextFont		= "Verdana";
			WatermarkTextColor		= Color.White;
			WatermarkTextStyle		= FontStyle.Regular;
			WatermarkTextSize		= 7.0f;
			WatermarkTextRelative	= false;
			WatermarkTextEmboss		= false;
			WatermarkTextVertical	= false;
			WatermarkTextOpacity	= 0.5f;
			WatermarkTextMargin		= 3;
			WatermarkTextPosition	= ContentAlignment.TopLeft;
			WatermarkImage			= false;
			// Built with Path.Combine, unlike the backslash concatenation used for the other
			// paths.
			WatermarkImagePath		= Path.Combine(Application.StartupPath, "Watermark.png");
			WatermarkImageSize		= 1f;
			WatermarkImageOpacity	= 0.5f;
			WatermarkImageMargin	= 3;
			WatermarkImagePosition	= ContentAlignment.TopLeft;
		}

		/// <summary>
		/// Besides the options, this also sets the eight name-safety fields, and DefaultTemplate
		/// depends on TemplatePath having been set already.
		/// </summary>
		public void InitializeGeneralSettings()
		{
			DefaultTemplate			= TemplatePath + "\\template_default.htm";
			PromptTemplate			= 1;
			DefaultFormat			= 0;
			DefaultExtension		= 0;
			AddImagesSorting		= 1;
			ImportPagesSorting		= 0;
			OpenAlbumSorting		= 0;
			CaptionMode				= 3;
			CaptionCase				= 4;
			AutoDefaultTheme		= 1;
			DeleteOnSave			= 1;
			BackgroundLoadTip		= true;
			PublishTip				= true;
			AfterSaveDialog			= true;
			ShowWelcomePage			= 1;
			AutoRotateEXIF			= 1;
			ContentFilenameSafe		= 1;
			ContentFilenameCase		= 0;
			ContentExtensionCase	= 1;
			ResourceFilenameSafe	= 3;
			ResourceFilenameCase	= 1;
			ResourceExtensionCase	= 1;
			PathSafe				= 3;
			PathCase				= 1;
			GenerateMetaTags		= 0;
			NoScriptLabel			= "This page can't be viewed unless JavaScript is enabled.";
			AutoCheckUpdates		= 1;
			TitleBar				= 1;
		}
		
		public void InitializeVolatileSettings()
		{
			SessionBackgroundLoadTip	= true;
			SessionPublishTip			= true;
			uniqueSerial				= 19009;
		}

		/// <summary>
		/// Any state other than maximized, minimized included, is recorded as Normal. Bounds are
		/// copied only in the normal state, so a maximized or minimized window does not overwrite
		/// the last restore bounds.
		/// </summary>
		public void ReadWindow(frmMain MainForm)
		{
			if (MainForm.WindowState == FormWindowState.Maximized)
			{
				WindowState = (int)FormWindowState.Maximized;
			}
			else
			{
				WindowState	= (int)FormWindowState.Normal;
			}

			if (MainForm.WindowState == FormWindowState.Normal)
			{
				WindowLeft	= MainForm.Left;
				WindowWidth	= MainForm.Width;
				WindowTop	= MainForm.Top;
				WindowHeight= MainForm.Height;
			}
		}

		/// <summary>
		/// Forces the form to normal first so size and position apply to its restore bounds, then
		/// maximizes at the end if that was saved. Width and height are clamped between MinimumSize
		/// and the working area, then left and top are capped so the right and bottom edges fit: a
		/// 1800-wide form on a 1920-wide area with saved Left 300 gets Left 120.
		/// </summary>
		public void WriteWindow(frmMain MainForm)
		{
			MainForm.WindowState		= FormWindowState.Normal;
			MainForm.Width				= Math.Max(Math.Min(WindowWidth, Screen.PrimaryScreen.WorkingArea.Width), MainForm.MinimumSize.Width);
			MainForm.Height				= Math.Max(Math.Min(WindowHeight, Screen.PrimaryScreen.WorkingArea.Height), MainForm.MinimumSize.Height);
			MainForm.Left				= Math.Min(WindowLeft, Screen.PrimaryScreen.WorkingArea.Width - MainForm.Width);
			MainForm.Top				= Math.Min(WindowTop, Screen.PrimaryScreen.WorkingArea.Height - MainForm.Height);

			if (WindowState == (int)FormWindowState.Maximized)
			{
				MainForm.WindowState	= FormWindowState.Maximized;
			}
		}

		/// <summary>
		/// Copies menu check states into the view fields as 1 or 0; toolbar text becomes 2 when the
		/// right item is checked, 1 when the below item is, and 0 otherwise.
		/// </summary>
		public void ReadForm(frmMain MainForm)
		{
			Preview				= MainForm.mnuPreview.Checked				? 1 : 0;
			QuickStart			= MainForm.mnuQuickStart.Checked			? 1 : 0;
			AlbumTitles			= MainForm.mnuAlbumTitles.Checked			? 1 : 0;
			ExitLink			= MainForm.mnuExitLink.Checked				? 1 : 0;
			AdvancedTabs		= MainForm.mnuAdvancedTabs.Checked			? 1 : 0;
			ToolBar				= MainForm.mnuToolBar.Checked				? 1 : 0;
			ToolBarText			= MainForm.mnuToolBarTextRight.Checked		? 2 :
									MainForm.mnuToolBarTextBelow.Checked	? 1 : 0;
			StatusBar			= MainForm.mnuStatusBar.Checked				? 1 : 0;
			PageCount			= MainForm.mnuPageCount.Checked				? 1 : 0;
			AlbumSize			= MainForm.mnuAlbumSize.Checked				? 1 : 0;
		}

		/// <summary>
		/// Each menu item is clicked only when its checked state differs from the saved value, so
		/// the item's own Click handling applies the change instead of this method setting Checked
		/// directly; a second call with unchanged settings raises no clicks.
		/// </summary>
		public void WriteForm(frmMain MainForm)
		{
			if (Preview			!= (MainForm.mnuPreview.Checked				? 1 : 0))			{ MainForm.mnuPreview.PerformClick();}
			if (QuickStart		!= (MainForm.mnuQuickStart.Checked			? 1 : 0))			{ MainForm.mnuQuickStart.PerformClick();}
			if (AdvancedTabs	!= (MainForm.mnuAdvancedTabs.Checked		? 1 : 0))			{ MainForm.mnuAdvancedTabs.PerformClick();}
			if (AlbumTitles		!= (MainForm.mnuAlbumTitles.Checked			? 1 : 0))			{ MainForm.mnuAlbumTitles.PerformClick();}
			if (ExitLink		!= (MainForm.mnuExitLink.Checked			? 1 : 0))			{ MainForm.mnuExitLink.PerformClick();}
			// Of the three toolbar-text items only the one matching the saved value is clicked,
			// and only if not already checked; a value outside 0 to 2 clicks none. Toolbar text is
			// applied before the toolbar itself is toggled.
			if (ToolBarText		== 0 && !MainForm.mnuToolBarTextNone.Checked)				{ MainForm.mnuToolBarTextNone.PerformClick();}
			if (ToolBarText		== 1 && !MainForm.mnuToolBarTextBelow.Checked)				{ MainForm.mnuToolBarTextBelow.PerformClick();}
			if (ToolBarText		== 2 && !MainForm.mnuToolBarTextRight.Checked)				{ MainForm.mnuToolBarTextRight.PerformClick();}
			if (ToolBar			!= (MainForm.mnuToolBar.Checked				? 1 : 0))			{ MainForm.mnuToolBar.PerformClick();}
			if (StatusBar		!= (MainForm.mnuStatusBar.Checked			? 1 : 0))			{ MainForm.mnuStatusBar.PerformClick();}
			if (PageCount		!= (MainForm.mnuPageCount.Checked			? 1 : 0))			{ MainForm.mnuPageCount.PerformClick();}
			if (AlbumSize		!= (MainForm.mnuAlbumSize.Checked			? 1 : 0))			{ MainForm.mnuAlbumSize.PerformClick();}
		}

		public bool ReadRegistry()
		{
			RegistryKey	TelvovikKey		= null;
			RegistryKey	WindowKey		= null;
			RegistryKey	ViewKey			= null;
			RegistryKey	PreviewKey		= null;
			RegistryKey	PathsKey		= null;
			RegistryKey	PublishKey		= null;
			RegistryKey	NamesKey		= null;
			RegistryKey	WatermarkKey	= null;
			RegistryKey	OptionsKey		= null;
			string EncryptedPublishPassword	= null;

			try
			{
				// OpenSubKey returns null for a missing key, so a missing level makes the next
				// call throw NullReferenceException, caught below; a version with only one dot
				// makes IndexOf return -1 and Substring throw, which the general handler catches.
				// All keys are opened read-only.
				TelvovikKey	= Registry.CurrentUser.OpenSubKey("Software").OpenSubKey(Application.CompanyName).OpenSubKey(Application.ProductName + " " + Application.ProductVersion.Substring(0, Application.ProductVersion.IndexOf(".", Application.ProductVersion.IndexOf(".") + 1)));
				WindowKey	= TelvovikKey.OpenSubKey("Window");
				ViewKey		= TelvovikKey.OpenSubKey("View");
				PreviewKey	= TelvovikKey.OpenSubKey("Preview");
				PathsKey	= TelvovikKey.OpenSubKey("Paths");
				PublishKey	= TelvovikKey.OpenSubKey("Publish");
				NamesKey	= TelvovikKey.OpenSubKey("Names");
				WatermarkKey= TelvovikKey.OpenSubKey("Watermark");
				OptionsKey	= TelvovikKey.OpenSubKey("Options");

				if (WindowKey == null || ViewKey == null || PreviewKey == null || PathsKey == null ||
					PublishKey == null || NamesKey == null || WatermarkKey == null || OptionsKey == null)
				{
					return false;
				}
			}
			catch (NullReferenceException)
			{
				return false;
			}
			catch
			{
				return false;
			}

			// Each value passes the current field as its fallback, so absent values keep their
			// defaults. A value of the wrong registry type makes its cast throw and the method
			// returns false, but fields assigned before that line keep their loaded values.
			try
			{
				WindowState			= (int)WindowKey.GetValue("State", WindowState);
				WindowLeft			= (int)WindowKey.GetValue("Left", WindowLeft);
				WindowTop			= (int)WindowKey.GetValue("Top", WindowTop);
				WindowWidth			= (int)WindowKey.GetValue("Width", WindowWidth);
				WindowHeight		= (int)WindowKey.GetValue("Height", WindowHeight);

				Preview				= (int)ViewKey.GetValue("Preview", Preview);
				QuickStart			= (int)ViewKey.GetValue("QuickStart", QuickStart);
				AdvancedTabs		= (int)ViewKey.GetValue("AdvancedTabs", AdvancedTabs);
				AlbumTitles			= (int)ViewKey.GetValue("AlbumTitles", AlbumTitles);
				ExitLink			= (int)ViewKey.GetValue("ExitLink", ExitLink);
				ToolBar				= (int)ViewKey.GetValue("ToolBar", ToolBar);
				ToolBarText			= (int)ViewKey.GetValue("ToolBarText", ToolBarText);
				StatusBar			= (int)ViewKey.GetValue("StatusBar", StatusBar);
				PageCount			= (int)ViewKey.GetValue("PageCount", PageCount);
				AlbumSize			= (int)ViewKey.GetValue("AlbumSize", AlbumSize);

				FieldSelect			= (int)PreviewKey.GetValue("FieldSelect", FieldSelect);
				FieldBeginEdit		= (int)PreviewKey.GetValue("FieldBeginEdit", FieldBeginEdit);
				PageSelect			= (int)PreviewKey.GetValue("PageSelect", PageSelect);
				PageBeginEdit		= (int)PreviewKey.GetValue("PageBeginEdit", PageBeginEdit);
				ThemeSelect			= (int)PreviewKey.GetValue("ThemeSelect", ThemeSelect);
				ThemeBeginEdit		= (int)PreviewKey.GetValue("ThemeBeginEdit", ThemeBeginEdit);
				VariantSelect		= (int)PreviewKey.GetValue("VariantSelect", VariantSelect);
				VariantBeginEdit	= (int)PreviewKey.GetValue("VariantBeginEdit", VariantBeginEdit);
				NavigateDelay		= (int)PreviewKey.GetValue("NavigateDelay", NavigateDelay);

				SourcePath			= (string)PathsKey.GetValue("SourcePath", SourcePath);
				OutputPath			= (string)PathsKey.GetValue("OutputPath", OutputPath);
				TemplatePath		= (string)PathsKey.GetValue("TemplatePath", TemplatePath);
				EnginePath			= (string)PathsKey.GetValue("EnginePath", EnginePath);
				ThemePath			= (string)PathsKey.GetValue("ThemePath", ThemePath);
				ImagePath			= (string)PathsKey.GetValue("ImagePath", ImagePath);
				MediaPath			= (string)PathsKey.GetValue("MediaPath", MediaPath);
				UserGuidePath		= (string)PathsKey.GetValue("UserGuidePath", UserGuidePath);
				PublishLogPath		= (string)PathsKey.GetValue("PublishLogPath", PublishLogPath);
				TemplateListPath	= (string)PathsKey.GetValue("TemplateListPath", TemplateListPath);

				ThumbOpening		= (int)OptionsKey.GetValue("ThumbOpening", ThumbOpening);
				ThumbRendering		= (int)OptionsKey.GetValue("ThumbRendering", ThumbRendering);
				// Enums are written as ints; unboxing an int into an int-based enum type succeeds,
				// and a missing value returns the boxed enum default, which casts directly.
				ThumbInterpolation	= (InterpolationMode)OptionsKey.GetValue("ThumbInterpolation", ThumbInterpolation);
				BuildInterpolation	= (InterpolationMode)OptionsKey.GetValue("BuildInterpolation", BuildInterpolation);
				BuildSmoothing		= (SmoothingMode)OptionsKey.GetValue("BuildSmoothing", BuildSmoothing);
				BuildPixelOffset	= (PixelOffsetMode)OptionsKey.GetValue("BuildPixelOffset", BuildPixelOffset);
				BuildEdgePadding	= (int)OptionsKey.GetValue("BuildEdgeTuning", BuildEdgePadding);

				PublishHost			= (string)PublishKey.GetValue("PublishHost", PublishHost);
				PublishPath			= (string)PublishKey.GetValue("PublishPath", PublishPath);
				PublishUsername		= (string)PublishKey.GetValue("PublishUsername", PublishUsername);
				// No fallback here: a missing value returns null and the field keeps its default.
				// A present value is decrypted, and any decryption error yields an empty password
				// rather than an exception.
				EncryptedPublishPassword = (string)PublishKey.GetValue("PublishPassword");
				
				if (EncryptedPublishPassword != null)
				{
					PublishPassword	= Decrypt(EncryptedPublishPassword);
				}
				
				// Booleans are stored as 1 or 0 ints; any stored number other than 1 reads as
				// false.
				PublishSkipUnchanged= (int)PublishKey.GetValue("PublishSkipUnchanged", PublishSkipUnchanged ? 1: 0) == 1;
				PublishDeleteOrphan	= (int)PublishKey.GetValue("PublishDeleteOrphan", PublishDeleteOrphan ? 1: 0) == 1;

				ContentFilenameSafe	= (int)NamesKey.GetValue("ContentFilenameSafe", ContentFilenameSafe);
				ContentFilenameCase	= (int)NamesKey.GetValue("ContentFilenameCase", ContentFilenameCase);
				ContentExtensionCase= (int)NamesKey.GetValue("ContentExtensionCase", ContentExtensionCase);
				ResourceFilenameSafe= (int)NamesKey.GetValue("ResourceFilenameSafe", ResourceFilenameSafe);
				ResourceFilenameCase= (int)NamesKey.GetValue("ResourceFilenameCase", ResourceFilenameCase);
				ResourceExtensionCase=(int)NamesKey.GetValue("ResourceExtensionCase", ResourceExtensionCase);
				PathSafe			= (int)NamesKey.GetValue("PathSafe", PathSafe);
				PathCase			= (int)NamesKey.GetValue("PathCase", PathCase);

				WatermarkText		= (int)WatermarkKey.GetValue("Text", WatermarkText ? 1: 0) == 1;
				WatermarkTextString	= (string)WatermarkKey.GetValue("TextString", WatermarkTextString);
				WatermarkTextFont	= (string)WatermarkKey.GetValue("TextFont", WatermarkTextFont);
				// The fallback is the current color's ARGB int, so a missing value rebuilds the
				// same color.
				WatermarkTextColor	= Color.FromArgb((int)WatermarkKey.GetValue("TextColor", WatermarkTextColor.ToArgb()));
				WatermarkTextStyle	= (FontStyle)WatermarkKey.GetValue("TextStyle", WatermarkTextStyle);
				// The default 7.0 is passed as 700 so that dividing by 100 gives the same size
				// back when the value is missing.
				WatermarkTextSize	= (int)WatermarkKey.GetValue("TextSize", (int)Math.Round(WatermarkTextSize * 100)) / 100f;
				WatermarkTextRelative=(int)WatermarkKey.GetValue("TextRelative", WatermarkTextRelative ? 1: 0) == 1;
				WatermarkTextEmboss	= (int)WatermarkKey.GetValue("TextEmboss", WatermarkTextEmboss ? 1: 0) == 1;
				WatermarkTextVertical=(int)WatermarkKey.GetValue("TextVertical", WatermarkTextVertical ? 1: 0) == 1;
				// Scaling by 255 and dividing back means each read and write cycle snaps opacity
				// to a multiple of 1/255.
				WatermarkTextOpacity= (int)WatermarkKey.GetValue("TextOpacity", (int)Math.Round(WatermarkTextOpacity * 255)) / 255f;
				WatermarkTextMargin	= (int)WatermarkKey.GetValue("TextMargin", WatermarkTextMargin);
				WatermarkTextPosition=(ContentAlignment)WatermarkKey.GetValue("TextPosition", WatermarkTextPosition);
				WatermarkImage		= (int)WatermarkKey.GetValue("Image", WatermarkImage ? 1: 0) == 1;
				WatermarkImagePath	= (string)WatermarkKey.GetValue("ImagePath", WatermarkImagePath);
				WatermarkImageSize	= (int)WatermarkKey.GetValue("ImageSize", (int)Math.Round(WatermarkImageSize * 100)) / 100f;
				WatermarkImageOpacity=(int)WatermarkKey.GetValue("ImageOpacity", (int)Math.Round(WatermarkImageOpacity * 255)) / 255f;
				WatermarkImageMargin= (int)WatermarkKey.GetValue("ImageMargin", WatermarkImageMargin);
				WatermarkImagePosition=(ContentAlignment)WatermarkKey.GetValue("ImagePosition", WatermarkImagePosition);

				DefaultTemplate		= (string)OptionsKey.GetValue("DefaultTemplate", DefaultTemplate);
				PromptTemplate		= (int)OptionsKey.GetValue("PromptTemplate", PromptTemplate);
				DefaultFormat		= (int)OptionsKey.GetValue("DefaultFormat", DefaultFormat);
				DefaultExtension	= (int)OptionsKey.GetValue("DefaultExtension", DefaultExtension);
				AddImagesSorting	= (int)OptionsKey.GetValue("AddImagesSorting", AddImagesSorting);
				ImportPagesSorting	= (int)OptionsKey.GetValue("ImportPagesSorting", ImportPagesSorting);
				OpenAlbumSorting	= (int)OptionsKey.GetValue("OpenAlbumSorting", OpenAlbumSorting);
				CaptionMode			= (int)OptionsKey.GetValue("CaptionMode", CaptionMode);
				CaptionCase			= (int)OptionsKey.GetValue("CaptionCase", CaptionCase);
				AutoDefaultTheme	= (int)OptionsKey.GetValue("AutoDefaultTheme", AutoDefaultTheme);
				DeleteOnSave		= (int)OptionsKey.GetValue("DeleteOnSave", DeleteOnSave);
				BackgroundLoadTip	= (int)OptionsKey.GetValue("BackgroundLoadTip", BackgroundLoadTip ? 1 : 0) == 1;
				PublishTip			= (int)OptionsKey.GetValue("PublishTip", PublishTip ? 1 : 0) == 1;
				AfterSaveDialog		= (int)OptionsKey.GetValue("AfterSaveDialog", AfterSaveDialog ? 1 : 0) == 1;
				ShowWelcomePage		= (int)OptionsKey.GetValue("ShowWelcomePage", ShowWelcomePage);
				AutoRotateEXIF		= (int)OptionsKey.GetValue("AutoRotateEXIF", AutoRotateEXIF);
				GenerateMetaTags	= (int)OptionsKey.GetValue("GenerateMetaTags", GenerateMetaTags);
				NoScriptLabel		= (string)OptionsKey.GetValue("NoScriptLabel", NoScriptLabel);
				AutoCheckUpdates	= (int)OptionsKey.GetValue("AutoCheckUpdates", AutoCheckUpdates);
				TitleBar			= (int)OptionsKey.GetValue("TitleBar", TitleBar);
			}
			catch
			{
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// CreateSubKey opens existing keys or creates them writable, so a first run builds the
		/// whole tree. A failure partway shows a warning with the exception text and leaves the
		/// values written before it in place; callers get no status back.
		/// </summary>
		public void WriteRegistry()
		{
			RegistryKey	TelvovikKey		= null;
			RegistryKey	WindowKey		= null;
			RegistryKey	ViewKey			= null;
			RegistryKey	PreviewKey		= null;
			RegistryKey	PathsKey		= null;
			RegistryKey	PublishKey		= null;
			RegistryKey	NamesKey		= null;
			RegistryKey	WatermarkKey	= null;
			RegistryKey	OptionsKey		= null;

			try
			{
				// Same version-trimmed key path as ReadRegistry; the two must change together or
				// settings are saved where they are never read.
				TelvovikKey	= Registry.CurrentUser.CreateSubKey("Software").CreateSubKey(Application.CompanyName).CreateSubKey(Application.ProductName + " " + Application.ProductVersion.Substring(0, Application.ProductVersion.IndexOf(".", Application.ProductVersion.IndexOf(".") + 1)));
				WindowKey	= TelvovikKey.CreateSubKey("Window");
				ViewKey		= TelvovikKey.CreateSubKey("View");
				PreviewKey	= TelvovikKey.CreateSubKey("Preview");
				PathsKey	= TelvovikKey.CreateSubKey("Paths");
				PublishKey	= TelvovikKey.CreateSubKey("Publish");
				NamesKey	= TelvovikKey.CreateSubKey("Names");
				WatermarkKey= TelvovikKey.CreateSubKey("Watermark");
				OptionsKey	= TelvovikKey.CreateSubKey("Options");

				WindowKey.SetValue("State", WindowState);
				WindowKey.SetValue("Left", WindowLeft);
				WindowKey.SetValue("Top", WindowTop);
				WindowKey.SetValue("Width", WindowWidth);
				WindowKey.SetValue("Height", WindowHeight);

				ViewKey.SetValue("QuickStart", QuickStart);
				ViewKey.SetValue("AlbumTitles", AlbumTitles);
				ViewKey.SetValue("ExitLink", ExitLink);
				ViewKey.SetValue("Preview", Preview);
				ViewKey.SetValue("AdvancedTabs", AdvancedTabs);
				ViewKey.SetValue("ToolBar", ToolBar);
				ViewKey.SetValue("ToolBarText", ToolBarText);
				ViewKey.SetValue("StatusBar", StatusBar);
				ViewKey.SetValue("PageCount", PageCount);
				ViewKey.SetValue("AlbumSize", AlbumSize);

				PreviewKey.SetValue("FieldSelect", FieldSelect);
				PreviewKey.SetValue("FieldBeginEdit", FieldBeginEdit);
				PreviewKey.SetValue("PageSelect", PageSelect);
				PreviewKey.SetValue("PageBeginEdit", PageBeginEdit);
				PreviewKey.SetValue("ThemeSelect", ThemeSelect);
				PreviewKey.SetValue("ThemeBeginEdit", ThemeBeginEdit);
				PreviewKey.SetValue("VariantSelect", VariantSelect);
				PreviewKey.SetValue("VariantBeginEdit", VariantBeginEdit);
				PreviewKey.SetValue("NavigateDelay", NavigateDelay);

				PathsKey.SetValue("SourcePath", SourcePath);
				PathsKey.SetValue("OutputPath", OutputPath);
				PathsKey.SetValue("TemplatePath", TemplatePath);
				PathsKey.SetValue("EnginePath", EnginePath);
				PathsKey.SetValue("ThemePath", ThemePath);
				PathsKey.SetValue("ImagePath", ImagePath);
				PathsKey.SetValue("MediaPath", MediaPath);
				PathsKey.SetValue("UserGuidePath", UserGuidePath);
				PathsKey.SetValue("PublishLogPath", PublishLogPath);
				PathsKey.SetValue("TemplateListPath", TemplateListPath);

				OptionsKey.SetValue("ThumbOpening", ThumbOpening);
				OptionsKey.SetValue("ThumbRendering", ThumbRendering);
				// Enums are cast to int so they are stored as numbers that ReadRegistry can unbox
				// into the enum types.
				OptionsKey.SetValue("ThumbInterpolation", (int)ThumbInterpolation);
				OptionsKey.SetValue("BuildInterpolation", (int)BuildInterpolation);
				OptionsKey.SetValue("BuildSmoothing", (int)BuildSmoothing);
				OptionsKey.SetValue("BuildPixelOffset", (int)BuildPixelOffset);
				OptionsKey.SetValue("BuildEdgeTuning", BuildEdgePadding);

				PublishKey.SetValue("PublishHost", PublishHost);
				PublishKey.SetValue("PublishPath", PublishPath);
				PublishKey.SetValue("PublishUsername", PublishUsername);
				// Encrypt gives a different ciphertext on each save because of its time prefix; on
				// any error it returns an empty string, and that is what gets stored.
				PublishKey.SetValue("PublishPassword", Encrypt(PublishPassword));
				PublishKey.SetValue("PublishSkipUnchanged", PublishSkipUnchanged ? 1: 0);
				PublishKey.SetValue("PublishDeleteOrphan", PublishDeleteOrphan ? 1: 0);

				NamesKey.SetValue("ContentFilenameSafe", ContentFilenameSafe);
				NamesKey.SetValue("ContentFilenameCase", ContentFilenameCase);
				NamesKey.SetValue("ContentExtensionCase", ContentExtensionCase);
				NamesKey.SetValue("ResourceFilenameSafe", ResourceFilenameSafe);
				NamesKey.SetValue("ResourceFilenameCase", ResourceFilenameCase);
				NamesKey.SetValue("ResourceExtensionCase", ResourceExtensionCase);
				NamesKey.SetValue("PathSafe", PathSafe);
				NamesKey.SetValue("PathCase", PathCase);

				WatermarkKey.SetValue("Text", WatermarkText ? 1: 0);
				WatermarkKey.SetValue("TextString", WatermarkTextString);
				WatermarkKey.SetValue("TextFont", WatermarkTextFont);
				// ToArgb packs alpha, red, green and blue into one signed int, so opaque White is
				// stored as -1, the signed form of 0xFFFFFFFF.
				WatermarkKey.SetValue("TextColor", WatermarkTextColor.ToArgb());
				WatermarkKey.SetValue("TextStyle", (int)WatermarkTextStyle);
				// Hundredths as an int: 7.0 is stored as 700.
				WatermarkKey.SetValue("TextSize", (int)Math.Round(WatermarkTextSize * 100));
				WatermarkKey.SetValue("TextRelative", WatermarkTextRelative ? 1: 0);
				WatermarkKey.SetValue("TextEmboss", WatermarkTextEmboss ? 1: 0);
				WatermarkKey.SetValue("TextVertical", WatermarkTextVertical ? 1: 0);
				WatermarkKey.SetValue("TextOpacity", (int)Math.Round(WatermarkTextOpacity * 255));
				WatermarkKey.SetValue("TextMargin", WatermarkTextMargin);
				WatermarkKey.SetValue("TextPosition", (int)WatermarkTextPosition);
				WatermarkKey.SetValue("Image", WatermarkImage ? 1: 0);
				WatermarkKey.SetValue("ImagePath", WatermarkImagePath);
				WatermarkKey.SetValue("ImageSize", (int)Math.Round(WatermarkImageSize * 100));
				WatermarkKey.SetValue("ImageOpacity", (int)Math.Round(WatermarkImageOpacity * 255));
				WatermarkKey.SetValue("ImageMargin", WatermarkImageMargin);
				WatermarkKey.SetValue("ImagePosition", (int)WatermarkImagePosition);

				OptionsKey.SetValue("DefaultTemplate", DefaultTemplate);
				OptionsKey.SetValue("PromptTemplate", PromptTemplate);
				OptionsKey.SetValue("DefaultFormat", DefaultFormat);
				OptionsKey.SetValue("DefaultExtension", DefaultExtension);
				OptionsKey.SetValue("AddImagesSorting", AddImagesSorting);
				OptionsKey.SetValue("ImportPagesSorting", ImportPagesSorting);
				OptionsKey.SetValue("OpenAlbumSorting", OpenAlbumSorting);
				OptionsKey.SetValue("CaptionMode", CaptionMode);
				OptionsKey.SetValue("CaptionCase", CaptionCase);
				OptionsKey.SetValue("AutoDefaultTheme", AutoDefaultTheme);
				OptionsKey.SetValue("DeleteOnSave", DeleteOnSave);
				OptionsKey.SetValue("BackgroundLoadTip", BackgroundLoadTip ? 1 : 0);
				OptionsKey.SetValue("PublishTip", PublishTip ? 1 : 0);
				OptionsKey.SetValue("AfterSaveDialog", AfterSaveDialog ? 1 : 0);
				OptionsKey.SetValue("ShowWelcomePage", ShowWelcomePage);
				OptionsKey.SetValue("AutoRotateEXIF", AutoRotateEXIF);
				OptionsKey.SetValue("GenerateMetaTags", GenerateMetaTags);
				OptionsKey.SetValue("NoScriptLabel", NoScriptLabel);
				OptionsKey.SetValue("AutoCheckUpdates", AutoCheckUpdates);
				OptionsKey.SetValue("TitleBar", TitleBar);
			}
			catch (Exception e)
			{
				MessageBox.Show("An error occurred while attempting to write settings to the registry:\r\n\r\n" + e.ToString(), Application.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Pre-increments the counter it shares with UniqueString; with the defaults the first call
		/// returns 19010.
		/// </summary>
		public int UniqueSerial()
		{
			return ++uniqueSerial;
		}

		/// <summary>
		/// Turns the next serial into five lowercase letters, base 26 with 'a' as zero, most
		/// significant first. With the defaults the first call uses 19010: 19010 / 456976 gives 0
		/// 'a', 19010 / 17576 gives 1 'b', remainder 1434 / 676 gives 2 'c', remainder 82 / 26
		/// gives 3 'd', and 4 gives 'e', so "abcde".
		/// </summary>
		public string UniqueString()
		{
			string Result = "";
			int Serial = ++uniqueSerial;

			// Taking the serial modulo 26^5 = 11,881,376 keeps the top digit under 26, so the
			// strings repeat after that many increments of the shared counter.
			Serial %= (int)Math.Pow(26, 5);
			Result += (char)(97 + Math.Floor(Serial / Math.Pow(26, 4)));

			Serial %= (int)Math.Pow(26, 4);
			Result += (char)(97 + Math.Floor(Serial / Math.Pow(26, 3)));

			Serial %= (int)Math.Pow(26, 3);
			Result += (char)(97 + Math.Floor(Serial / Math.Pow(26, 2)));

			Serial %= (int)Math.Pow(26, 2);
			Result += (char)(97 + Math.Floor(Serial / Math.Pow(26, 1)));

			Serial %= (int)Math.Pow(26, 1);
			Result += (char)(97 + Math.Floor(Serial / Math.Pow(26, 0)));
			
			return Result;
		}

		/// <summary>
		/// Uses a two-character time prefix with the constructor-built key and vector; the short
		/// Decrypt overload uses the same three and reverses it.
		/// </summary>
		public string Encrypt(string Data)
		{
			return Encrypt(Data, 2, encryptionVector, encryptionKey);
		}
		
		/// <summary>
		/// Prefixes Data with PrefixLength characters of a time format, encodes the whole string as
		/// UTF-16, encrypts it with TripleDES in the provider's default CBC mode and PKCS7 padding,
		/// and returns Base64. The format is the first PrefixLength letters of "ffffff", so 2 gives
		/// "ff", the hundredths of the current second such as "47". A PrefixLength above 6 makes
		/// Substring throw, and any exception returns an empty string.
		/// </summary>
		public string Encrypt(string Data, int PrefixLength, string InitializationVector, string EncryptionKey)
		{
			try
			{
				string			DateTimePrefix;
				UnicodeEncoding	ByteConverter		= new UnicodeEncoding();
				byte[]			OriginalBytes		;
				MemoryStream	CipherStream		= new MemoryStream();
				TripleDESCryptoServiceProvider
								CryptoService		= new TripleDESCryptoServiceProvider();
				ICryptoTransform
								CryptoTransform		;
				CryptoStream	CryptoStreamObject	;
				byte[]			EncryptedBytes		;
				string			Result				;

				// Prefix Data with a value from the millisecond value of DateTime.Now to provide some amount of unpredictability
				// to the encrypted data, so even if the InitializationVector and EncryptionKey are obtained, the attacker is
				// still faced with the challenge of identifying and omitting the variable encrypted prefix.
				DateTimePrefix		= DateTime.Now.ToString("ffffff".Substring(0, PrefixLength));
				OriginalBytes		= ByteConverter.GetBytes(DateTimePrefix + Data);

				// Key and IV strings become bytes through UnicodeEncoding, two bytes per
				// character, so their lengths must produce sizes TripleDES accepts or
				// CreateEncryptor throws and the method returns an empty string.
				CryptoTransform		= CryptoService.CreateEncryptor(ByteConverter.GetBytes(EncryptionKey), ByteConverter.GetBytes(InitializationVector));
				CryptoStreamObject	= new CryptoStream(CipherStream, CryptoTransform, CryptoStreamMode.Write);
				CryptoStreamObject.Write(OriginalBytes, 0, OriginalBytes.Length);
				// FlushFinalBlock writes the padded last block; without it the trailing block
				// would be missing from the ciphertext.
				CryptoStreamObject.FlushFinalBlock();
				CryptoStreamObject.Close();
				CryptoTransform.Dispose();
				CryptoService.Clear();

				// ToArray still works on a MemoryStream after it has been closed, which happens
				// here when the CryptoStream above is closed.
				EncryptedBytes		= CipherStream.ToArray();
				CipherStream.Close();

				// The outgoing encrypted data is Base64, so every cipher byte survives as text
				Result				= Convert.ToBase64String(EncryptedBytes);

				return Result;
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// Decrypts with a two-character prefix and the constructor-built vector and key, matching
		/// the short Encrypt overload.
		/// </summary>
		public string Decrypt(string Data)
		{
			return Decrypt(Data, 2, encryptionVector, encryptionKey);
		}
		
		/// <summary>
		/// Reverses Encrypt: Base64 to bytes, TripleDES decryption with the given key and IV,
		/// UTF-16 decoding, then dropping the first PrefixLength characters. PrefixLength, key and
		/// IV must match those used to encrypt. Bad Base64, a wrong key or bad padding throws
		/// inside and returns an empty string, so a caller cannot tell an empty result from a
		/// failure.
		/// </summary>
		public string Decrypt(string Data, int PrefixLength, string InitializationVector, string EncryptionKey)
		{
			try
			{
				UnicodeEncoding	ByteConverter		= new UnicodeEncoding();
				byte[]			EncryptedBytes		= Convert.FromBase64String(Data);
				MemoryStream	CipherStream		= new MemoryStream();
				TripleDESCryptoServiceProvider
								CryptoService		= new TripleDESCryptoServiceProvider();
				ICryptoTransform
								CryptoTransform		= CryptoService.CreateDecryptor(ByteConverter.GetBytes(EncryptionKey), ByteConverter.GetBytes(InitializationVector));
				// Like Encrypt, this pushes bytes through a write-mode CryptoStream into a
				// MemoryStream and reads the plain bytes from that stream afterwards.
				CryptoStream	CryptoStreamObject	= new CryptoStream(CipherStream, CryptoTransform, CryptoStreamMode.Write);
				string			Result				;

				CryptoStreamObject.Write(EncryptedBytes, 0, EncryptedBytes.Length);
				CryptoStreamObject.FlushFinalBlock();
				CryptoStreamObject.Close();
				CryptoTransform.Dispose();
				CryptoService.Clear();
				byte[] OriginalBytes	= CipherStream.ToArray();
				CipherStream.Close();

				// Remove the DateTimePrefix after decrypting
				Result				= ByteConverter.GetString(OriginalBytes).Substring(PrefixLength);

				return Result;
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// Writes the UTF-16 little-endian bytes as two uppercase hex digits each, low byte first,
		/// so every character gives four digits: "A" becomes bytes 41 00 and the text "4100".
		/// </summary>
		public string ConvertUnicodeToHex(string Data)
		{
			byte[] Bytes = System.Text.Encoding.Unicode.GetBytes(Data);
			string Result = "";
			
			foreach (byte B in Bytes)
			{
				Result += String.Format("{0:X2}", B);
			}

			return Result;
		}

		/// <summary>
		/// Parses hex digit pairs back into bytes and decodes them as UTF-16: "4100" gives 'A'. The
		/// byte array has Length / 2 entries, rounded down, and the loop stops before a lone last
		/// digit, so an odd final digit is dropped.
		/// </summary>
		public string ConvertHexToUnicode(string Data)
		{
			byte[] Bytes = new byte[Data.Length / 2];

			for (int i = 0; i < Data.Length - 1; i += 2)
			{
				try
				{
					// AllowHexSpecifier accepts bare hex digits in either case, with no "0x"
					// prefix.
					Bytes[i / 2] = byte.Parse(Data.Substring(i, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
				}
				catch
				{
					// Allow bad hex to pass through as NULLs
				}
			}
			
			return System.Text.Encoding.Unicode.GetString(Bytes);
		}
	}
}
