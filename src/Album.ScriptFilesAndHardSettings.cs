/*
 * Moves album file references and hard settings between script text and the Album's fields. The
 * two parse methods read "album"-prefixed keys through getScriptString and getScriptInteger, and
 * each build method writes back lines of the form key = value ending in CRLF. ScriptParseFiles
 * stores a file only when it exists on disk, so a missing file leaves the earlier source path and
 * output name as they were. ScriptBuildFiles then writes output names when saving and preview
 * names otherwise. The hard-settings pair round-trips the AlbumHardSettings values, falling back
 * to the current values for any key the script lacks.
 */
using System;
using System.IO;
using System.Text;

using System.Windows.Forms;

using System.Xml.Serialization;


namespace Telvovik
{
	public partial class Album
	{
		private void ScriptParseFiles(string Script, string ScriptPath)
		{
			// Every key read here is this prefix plus a suffix such as "AudioFile", and these are
			// the same keys that ScriptBuildFiles writes.
			string prefix = "album";
			string sPathEngine = getScriptString(Script, prefix + "PathEngine", 1, "");
			string s;
			// GetFileName strips any folder from the script value, so "sub/index.htm" is stored as
			// "index.htm". If it throws, the catch leaves the previous name in place.
			try								{ AlbumPageOutputName = System.IO.Path.GetFileName(getScriptString(Script, prefix + "AlbumPage", 1, AlbumPageOutputName)); }
			catch							{ }
			try								{ AlbumScriptOutputName = System.IO.Path.GetFileName(getScriptString(Script, prefix + "AlbumScript", 1, AlbumScriptOutputName)); }
			catch { }


			// The media folder is relative to the script's own folder. With no PathMedia key this
			// is ScriptPath itself, because Combine with "" returns the first path.
			string sPathMedia = System.IO.Path.Combine(ScriptPath, getScriptString(Script, prefix + "PathMedia", 1, ""));

			// An empty or absent AudioFile key skips the lookup entirely and keeps both audio
			// fields.
			s = getScriptString(Script, prefix + "AudioFile", 1, "");
			if (s != "")
			{
				try
				{
					// Source path and output name are set together and only when the file exists,
					// so the two fields always describe the same file.
					FileInfo fib = new FileInfo(System.IO.Path.Combine(sPathMedia, s));
					if (fib.Exists)
					{
						this.AudioFileOutputName = fib.Name;
						this.AudioFileSourcePath = fib.FullName;
					}
				}
				catch	{ }
			}


			// The engine files, stylesheet and icons all resolve the same way. PathEngine and the
			// file name are joined by plain string concatenation before Combine, so a non-empty
			// PathEngine needs its own trailing separator: "engine/" + "lite.js" gives
			// "engine/lite.js".
			s = getScriptString(Script, prefix + "EngineLite", 1, "");
			try
			{
				// With an empty name this points at the engine folder itself. FileInfo.Exists is
				// false for a directory, so nothing is assigned.
				FileInfo fi = new FileInfo(System.IO.Path.Combine(ScriptPath, sPathEngine + s));
				if (fi.Exists)
				{
					this.EngineLite.SourcePath = fi.FullName;
					this.EngineLite.OutputName = fi.Name;
				}
			}
			catch	{ }

			s = getScriptString(Script, prefix + "EngineMain", 1, "");
			try
			{
				FileInfo fi = new FileInfo(System.IO.Path.Combine(ScriptPath, sPathEngine + s));
				if (fi.Exists)
				{
					this.EngineMain.SourcePath = fi.FullName;
					this.EngineMain.OutputName = fi.Name;
				}
			}
			catch	{ }

			s = getScriptString(Script, prefix + "Stylesheet", 1, "");
			try
			{
				FileInfo fi = new FileInfo(System.IO.Path.Combine(ScriptPath, sPathEngine + s));
				if (fi.Exists)
				{
					this.BaseStylesheet.SourcePath = fi.FullName;
					this.BaseStylesheet.OutputName = fi.Name;
				}
			}
			catch	{ }

			s = getScriptString(Script, prefix + "IconCompany", 1, "");
			try
			{
				FileInfo fi = new FileInfo(System.IO.Path.Combine(ScriptPath, sPathEngine + s));
				if (fi.Exists)
				{
					this.IconCompany.SourcePath = fi.FullName;
					this.IconCompany.OutputName = fi.Name;
				}
			}
			catch	{ }

			s = getScriptString(Script, prefix + "IconProduct", 1, "");
			try
			{
				FileInfo fi = new FileInfo(System.IO.Path.Combine(ScriptPath, sPathEngine + s));
				if (fi.Exists)
				{
					this.IconProduct.SourcePath = fi.FullName;
					this.IconProduct.OutputName = fi.Name;
				}
			}
			catch	{ }

			s = getScriptString(Script, prefix + "IconMedia", 1, "");
			try
			{
				FileInfo fi = new FileInfo(System.IO.Path.Combine(ScriptPath, sPathEngine + s));
				if (fi.Exists)
				{
					this.IconMedia.SourcePath = fi.FullName;
					this.IconMedia.OutputName = fi.Name;
				}
			}
			catch	{ }
		}



		/// <summary>
		/// Any Mode other than exactly "Save" selects the preview names, so a build for preview and
		/// a build for save differ only in the file names written.
		/// </summary>
		private string ScriptBuildFiles(string Mode, string PageName)
		{
			string prefix = @"album";
			string crlf = "\r\n";
			StringBuilder buffer = new StringBuilder(512);

			// PageName is written as given. Values are wrapped in double quotes with no escaping,
			// so a name containing a quote would end the value early.
			buffer.Append(prefix + "AlbumPage   = \"" + PageName + "\"" + crlf);
			// ScriptParseFiles reads these names back with GetFileName and resolves them against
			// PathMedia or PathEngine. Neither key is written here, so on re-reading both default
			// to "" and the names resolve against the script's folder.
			buffer.Append(prefix + "AlbumScript = \"" + (Mode == "Save" ? this.AlbumScriptOutputName : this.AlbumScriptPreviewName) + "\"" + crlf);
			buffer.Append(prefix + "AudioFile   = \"" + (Mode == "Save" ? this.AudioFileOutputName : this.AudioFilePreviewName) + "\"" + crlf);

			buffer.Append(prefix + "EngineLite  = \"" + (Mode == "Save" ? this.EngineLite.OutputName : this.EngineLite.PreviewName) + "\"" + crlf);
			buffer.Append(prefix + "EngineMain  = \"" + (Mode == "Save" ? this.EngineMain.OutputName : this.EngineMain.PreviewName) + "\"" + crlf);
			buffer.Append(prefix + "Stylesheet  = \"" + (Mode == "Save" ? this.BaseStylesheet.OutputName : this.BaseStylesheet.PreviewName) + "\"" + crlf);

			buffer.Append(prefix + "IconCompany = \"" + (Mode == "Save" ? this.IconCompany.OutputName : this.IconCompany.PreviewName) + "\"" + crlf);
			buffer.Append(prefix + "IconProduct = \"" + (Mode == "Save" ? this.IconProduct.OutputName : this.IconProduct.PreviewName) + "\"" + crlf);
			buffer.Append(prefix + "IconMedia   = \"" + (Mode == "Save" ? this.IconMedia.OutputName : this.IconMedia.PreviewName) + "\"" + crlf);

			return buffer.ToString();
		}

		private void ScriptParseHardSettings(string Script, ref AlbumHardSettings Settings)
		{
			string prefix = "album";
			string s;

			// Each read passes the current value as its default, so a key missing from the script
			// leaves that setting unchanged. A partial script therefore only overrides what it
			// names.
			Settings.QueryOverrides = getScriptString(Script, prefix + "QueryOverrides", 1, Settings.QueryOverrides);
			Settings.Options = getScriptString(Script, prefix + "Options", 1, Settings.Options);
			Settings.OptionsTheme = getScriptString(Script, prefix + "OptionsTheme", 1, Settings.OptionsTheme);
			Settings.OptionsLayout = getScriptString(Script, prefix + "OptionsLayout", 1, Settings.OptionsLayout);
			Settings.OptionsThumb = getScriptString(Script, prefix + "OptionsThumb", 1, Settings.OptionsThumb);
			Settings.OptionsMedia = getScriptString(Script, prefix + "OptionsMedia", 1, Settings.OptionsMedia);
			Settings.OptionsTips = getScriptString(Script, prefix + "OptionsTips", 1, Settings.OptionsTips);
			Settings.OptionsUseTheme = getScriptString(Script, prefix + "OptionsUseTheme", 1, Settings.OptionsUseTheme);
			Settings.OptionsPersist = getScriptString(Script, prefix + "OptionsPersist", 1, Settings.OptionsPersist);


			Settings.ThumbWidthMin = getScriptInteger(Script, prefix + "ThumbWidthMin", 1, Settings.ThumbWidthMin);
			Settings.ThumbWidthMax = getScriptInteger(Script, prefix + "ThumbWidthMax", 1, Settings.ThumbWidthMax);
			Settings.ThumbHeightMin = getScriptInteger(Script, prefix + "ThumbHeightMin", 1, Settings.ThumbHeightMin);
			Settings.ThumbHeightMax = getScriptInteger(Script, prefix + "ThumbHeightMax", 1, Settings.ThumbHeightMax);
			// The ratios are read as strings and converted here with the invariant culture, so
			// "1.25" parses the same on any machine.
			s = getScriptString(Script, prefix + "ThumbZoomRatio", 1, "");
			try { Settings.ThumbZoomRatio = System.Convert.ToDouble(s, System.Globalization.CultureInfo.InvariantCulture); }
			catch { }

			Settings.MediaZoomMin = getScriptInteger(Script, prefix + "MediaZoomMin", 1, Settings.MediaZoomMin);
			Settings.MediaZoomMax = getScriptInteger(Script, prefix + "MediaZoomMax", 1, Settings.MediaZoomMax);
			s = getScriptString(Script, prefix + "MediaZoomRatio", 1, "");
			try { Settings.MediaZoomRatio = System.Convert.ToDouble(s, System.Globalization.CultureInfo.InvariantCulture); }
			catch { }
			// The three pan steps are read independently, with no check of their order against
			// each other or of min against max.
			Settings.MediaPanFine = getScriptInteger(Script, prefix + "MediaPanFine", 1, Settings.MediaPanFine);
			Settings.MediaPanSlow = getScriptInteger(Script, prefix + "MediaPanSlow", 1, Settings.MediaPanSlow);
			Settings.MediaPanFast = getScriptInteger(Script, prefix + "MediaPanFast", 1, Settings.MediaPanFast);


			Settings.AudioStyle = getScriptString(Script, prefix + "AudioStyle", 1, Settings.AudioStyle);
			Settings.AudioAutoPlay = getScriptString(Script, prefix + "AudioAutoPlay", 1, Settings.AudioAutoPlay);
			Settings.AudioRepeat = getScriptString(Script, prefix + "AudioRepeat", 1, Settings.AudioRepeat);
			Settings.AudioHeight = getScriptInteger(Script, prefix + "AudioHeight", 1, Settings.AudioHeight);
			Settings.SlideshowDelay = getScriptInteger(Script, prefix + "SlideshowDelay", 1, Settings.SlideshowDelay);
			Settings.PreloadAdjacent = getScriptInteger(Script, prefix + "PreloadAdjacent", 1, Settings.PreloadAdjacent);
			Settings.PreloadSeveral = getScriptInteger(Script, prefix + "PreloadSeveral", 1, Settings.PreloadSeveral);
			Settings.BasicColumns = getScriptInteger(Script, prefix + "BasicColumns", 1, Settings.BasicColumns);
		}

		private string ScriptBuildHardSettings(string VariablePrefix)
		{
			// This overload writes the Album's own albHardSettings field, passing it by ref so no
			// separate copy is built.
			return ScriptBuildHardSettings(ref albHardSettings, VariablePrefix);
		}
		/// <summary>
		/// Key names must match those read by ScriptParseHardSettings once prefixed. String options
		/// are quoted; numbers are written bare, using their ToString form, the ratios with a
		/// decimal point whatever the machine's culture, as the script reads them.
		/// </summary>
		private string ScriptBuildHardSettings(ref AlbumHardSettings Settings, string VariablePrefix)
		{
			// Parsing always looks for "album" keys. Text built with a different VariablePrefix
			// will only read back through ScriptParseHardSettings if that prefix is "album".
			string crlf = "\r\n";
			StringBuilder buffer = new StringBuilder(2048);

			// The key names are space-padded so the equals signs line up. The parser is shown
			// reading the same keys from this padded form.
			buffer.Append(VariablePrefix + "QueryOverrides  = \"" + Settings.QueryOverrides + "\"" + crlf);
			buffer.Append(VariablePrefix + "Options         = \"" + Settings.Options + "\"" + crlf);
			buffer.Append(VariablePrefix + "OptionsTheme    = \"" + Settings.OptionsTheme + "\"" + crlf);
			buffer.Append(VariablePrefix + "OptionsLayout   = \"" + Settings.OptionsLayout + "\"" + crlf);
			buffer.Append(VariablePrefix + "OptionsThumb    = \"" + Settings.OptionsThumb + "\"" + crlf);
			buffer.Append(VariablePrefix + "OptionsMedia    = \"" + Settings.OptionsMedia + "\"" + crlf);
			buffer.Append(VariablePrefix + "OptionsTips     = \"" + Settings.OptionsTips + "\"" + crlf);
			buffer.Append(VariablePrefix + "OptionsUseTheme = \"" + Settings.OptionsUseTheme + "\"" + crlf);
			buffer.Append(VariablePrefix + "OptionsPersist  = \"" + Settings.OptionsPersist + "\"" + crlf);

			buffer.Append(VariablePrefix + "ThumbWidthMin   = " + Settings.ThumbWidthMin.ToString() + crlf);
			buffer.Append(VariablePrefix + "ThumbWidthMax   = " + Settings.ThumbWidthMax.ToString() + crlf);
			buffer.Append(VariablePrefix + "ThumbHeightMin  = " + Settings.ThumbHeightMin.ToString() + crlf);
			buffer.Append(VariablePrefix + "ThumbHeightMax  = " + Settings.ThumbHeightMax.ToString() + crlf);
			// ThumbZoomRatio is formatted with the invariant culture to match the invariant parse
			// in ScriptParseHardSettings. For example, 1.5 is written as "1.5" even where the
			// current culture would produce "1,5".
			buffer.Append(VariablePrefix + "ThumbZoomRatio  = " + Settings.ThumbZoomRatio.ToString(System.Globalization.CultureInfo.InvariantCulture) + crlf);

			buffer.Append(VariablePrefix + "MediaZoomMin    = " + Settings.MediaZoomMin.ToString() + crlf);
			buffer.Append(VariablePrefix + "MediaZoomMax    = " + Settings.MediaZoomMax.ToString() + crlf);
			buffer.Append(VariablePrefix + "MediaZoomRatio  = " + Settings.MediaZoomRatio.ToString(System.Globalization.CultureInfo.InvariantCulture) + crlf);
			buffer.Append(VariablePrefix + "MediaPanFine    = " + Settings.MediaPanFine.ToString() + crlf);
			buffer.Append(VariablePrefix + "MediaPanSlow    = " + Settings.MediaPanSlow.ToString() + crlf);
			buffer.Append(VariablePrefix + "MediaPanFast    = " + Settings.MediaPanFast.ToString() + crlf);

			// AudioStyle, AudioAutoPlay and AudioRepeat are strings and quoted, while AudioHeight
			// is an integer and bare, mirroring the getScriptString and getScriptInteger calls
			// that read them.
			buffer.Append(VariablePrefix + "AudioStyle      = \"" + Settings.AudioStyle + "\"" + crlf);
			buffer.Append(VariablePrefix + "AudioAutoPlay   = \"" + Settings.AudioAutoPlay + "\"" + crlf);
			buffer.Append(VariablePrefix + "AudioRepeat     = \"" + Settings.AudioRepeat + "\"" + crlf);
			buffer.Append(VariablePrefix + "AudioHeight     = " + Settings.AudioHeight.ToString() + crlf);


			// The last four values are integers read by getScriptInteger. The order of the lines
			// does not matter to the parser, which looks each key up by name.
			buffer.Append(VariablePrefix + "SlideshowDelay  = " + Settings.SlideshowDelay.ToString() + crlf);
			buffer.Append(VariablePrefix + "PreloadAdjacent = " + Settings.PreloadAdjacent.ToString() + crlf);
			buffer.Append(VariablePrefix + "PreloadSeveral  = " + Settings.PreloadSeveral.ToString() + crlf);
			buffer.Append(VariablePrefix + "BasicColumns    = " + Settings.BasicColumns.ToString() + crlf);

			return buffer.ToString();
		}
	}
}
