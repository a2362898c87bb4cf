/*
 * Text, path and script helpers for an album, plus routines that reset its state and its preview
 * folders. ScriptBuild* methods write "album…" script lines whose values go through
 * getJavaScriptEncoded, and ScriptParse* methods read them back with getScriptString and the
 * matching decoder. Path values pass through getCommonPath and then getInternetPath, which chains
 * getWindowsPath, getConvertedCase and getSafePathName. InitializePreviewFolders sets the
 * Preview*Folder fields, so it has to run before InitializePreviewFiles, the Clear* methods and
 * Preview-mode ScriptBuildPaths, which all use those folders. The Clear* and BuildColumns* methods
 * reset the list views and image lists on MainForm.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Globalization;

namespace Telvovik
{
	public partial class Album
	{
		// Other

		private void publishAddFile(FileInfo WorkFile, string FileType, string WorkPath, ref System.Collections.ArrayList WorkList, ref int TotalFiles, ref int TotalBytes)
		{
			// Records one file for upload, appends it to WorkList, and adds its size to the
			// running totals the caller passes by ref.
			FTPFileInfo fileInfo = new FTPFileInfo();
			fileInfo.FileType = FileType;
			fileInfo.SourcePath = WorkFile.FullName;
			fileInfo.SourceSize = (int)WorkFile.Length;
			fileInfo.SourceTime = WorkFile.LastWriteTime;
			// Target paths use forward slashes, so a Windows-style "image\\a.jpg" becomes
			// "image/a.jpg".
			fileInfo.TargetPath = WorkPath.Replace("\\", "/");
			
			WorkList.Add(fileInfo);

			// The size was cast from a long to an int, so the totals hold only what fits in an
			// int.
			TotalBytes = TotalBytes + fileInfo.SourceSize;
			TotalFiles = TotalFiles + 1;
			MainForm.ProgressDualDialog.MessageSub = "Indexing file " + TotalFiles.ToString();
			// Integer division shows whole kilobytes: 1,536,000 bytes gives 1500, formatted as
			// "1,500 KB".
			MainForm.ProgressDualDialog.MessageMain = (TotalBytes / 1024).ToString("#,##0") + " KB";
		}

	
		/// <summary>
		/// Keeps the more severe result in OldResult, ranked Fail &gt; Warn &gt; Info &gt; Good. A
		/// new Skip never replaces anything, and Warn or Info never replaces an old Skip, but Fail
		/// replaces it.
		/// </summary>
		public static void EscalateResult(ref ValidateResult OldResult, ref ValidateResult NewResult)
		{
			//Result can be: Info | Good | Warn | Fail | Skip

			if (NewResult.Result == "Fail" && OldResult.Result != "Fail")
			{
				//Fail trumps everything.

				OldResult = NewResult;
			}
			else if (NewResult.Result == "Warn" &&(OldResult.Result == "Info" || OldResult.Result == "Good"))
			{
				//Warn trumps Info and Good.

				OldResult = NewResult;
			}
			else if (NewResult.Result == "Info" && OldResult.Result == "Good")
			{
				//Info trumps Good.

				OldResult = NewResult;
			}

			// Clean up result.

			NewResult.Result = "Good";
			// NewResult is reset to a blank "Good" state after the comparison, so the caller can
			// refill it for the next check.
			NewResult.ProblemControl = null;
			NewResult.ProblemItem = null;
			NewResult.ProblemDescription = "";
			NewResult.ProblemResolution = "";

			return;
		}


		/// <summary>
		/// Returns the directory prefix two paths share, ending in "/". Both paths are normalized
		/// to single backslashes first, so mixed or doubled separators compare equal.
		/// </summary>
		public static string getCommonPath(string OldPath, string NewPath)
		{
			OldPath = OldPath.Replace("/", @"\");
			while (OldPath.IndexOf(@"\\") > -1) {OldPath = OldPath.Replace(@"\\", @"\");}
			
			NewPath = NewPath.Replace("/", @"\");
			while (NewPath.IndexOf(@"\\") > -1) {NewPath = NewPath.Replace(@"\\", @"\");}

			string commonPath = "";

			// Compares one character at a time and stops at the first difference or at the end of
			// the shorter path; "a/b/c.js" and "a/b/d/e.jpg" share "a\\b\\".
			for (int i = 0; i < OldPath.Length && i < NewPath.Length; i++)
			{
				if (OldPath.Substring(i,1) != NewPath.Substring(i,1)) {break;}
				commonPath = commonPath + OldPath.Substring(i,1);
			}

			// The prefix is cut back to its last separator so a partial name never counts as
			// common: "a\\b\\" stays as it is and becomes "a/b/". With no separator at all the
			// result is "".
			if (commonPath.IndexOf(@"\") > -1)
			{
				return commonPath.Substring(0, commonPath.LastIndexOf(@"\") + 1).Replace(@"\", "/");
			}
			else 
			{
				return "";
			}
		}


		/// <summary>
		/// Any value that Convert.ToInt32 rejects, including an empty or missing value, throws and
		/// yields DefaultValue.
		/// </summary>
		public static int getScriptInteger(string Template, string Variable, int Occurrence, int DefaultValue)
		{
			try 
			{
				return System.Convert.ToInt32(getScriptString(Template, Variable, Occurrence, ""));
			}
			catch
			{
				return DefaultValue;
			}
		}

		
		/// <summary>
		/// Reads the value of "Variable=" from a CRLF-separated script. Occurrence picks the nth
		/// match, and quotes around the value are removed.
		/// </summary>
		public static string getScriptString(string Template, string Variable, int Occurrence, string DefaultValue)
		{
			string scriptString = DefaultValue;

			int strStart = 0;
			int strNext = 0;

			int i;
			// Each match must be preceded by "\r\n", so a variable on the template's very first
			// line is never found. The search resumes one past the previous hit, which makes
			// Occurrence 2 the second assignment.
			for (i=0 ; i < Occurrence; i++)
			{
				strStart = Template.IndexOf("\r\n" + Variable + "=", strNext);
				strNext = strStart + 1;
				if (strStart < 0) {return scriptString;}
			}

			// With Occurrence 0 or less the loop does not run, strStart stays 0, and the first "="
			// in the whole template is used.
			strStart = Template.IndexOf("=", strStart) + 1;
			int strLength = Template.IndexOf("\r\n", strStart) - strStart;
			// If no CRLF follows the value, IndexOf gives -1, the length goes negative, and the
			// default is returned.
			if (strLength < 0) {return DefaultValue;}

			scriptString = Template.Substring(strStart, strLength);

			// Only a value wrapped in quotes at both ends is unwrapped: "\"abc\"" becomes "abc",
			// while "\"abc" is kept as it is.
			if (scriptString.StartsWith("\"") && scriptString.EndsWith("\""))
			{
				scriptString = scriptString.Substring(1, scriptString.Length - 2);
			}

			return scriptString;
		}
		
		/// <summary>
		/// The tier limits are decimal (1000, 1000000, 1000000000) but the divisors are binary. So
		/// 1500 gives 1500/1024 ≈ 1.46 and prints "1.46 KB", and 999999 prints "977 KB".
		/// </summary>
		public static string getFormattedBytes(int Bytes)
		{
			if (Bytes < 1000)
			{
				return (String.Concat(Bytes.ToString(), " bytes")); 
			}

			else if (Bytes < 1000000)
			{
				return (String.Concat((Bytes / 1024F).ToString("G3"), " KB"));
			}

			else if (Bytes < 1000000000)
			{
				return (String.Concat((Bytes / 1048576F).ToString("G3"), " MB"));
			}

			else
			{
				return (String.Concat((Bytes / 1073741824F).ToString("G3"), " GB")); 
			}
		}


		/// <summary>
		/// The extensions match AlbumVariant.Extension, under which Save writes the variant images.
		/// Any other format leaves the name unchanged. So does an invalid path, because of the
		/// catch below.
		/// </summary>
		public static string getAdjustedFilename(string Filename, string Format)
		{
			// This function changes a filename's extension to the selected image format.  For example, it 
			// changes "IMG_0001.nef" to "IMG_0001.png" if PNG is the selected image format.

			try
			{
				// The jpeg and jpg formats both map to the ".jpg" extension, and png, gif and bmp
				// use their own lowercase names.
				if (Format.ToLower() == "jpeg" || Format.ToLower() == "jpg")
				{
					return System.IO.Path.ChangeExtension(Filename, "jpg");
				}
				else if (Format.ToLower() == "png" || Format.ToLower() == "gif" || Format.ToLower() == "bmp")
				{
					return System.IO.Path.ChangeExtension(Filename, Format.ToLower()); 
				}
				else if (Format.ToLower() == "tiff")
				{
					// TIFF is written with the three-letter extension "tif".
					return System.IO.Path.ChangeExtension(Filename, "tif");
				}
				else
				{
					return Filename;
				}
			}
			catch
			{
				return Filename;
			}
		}


		/// <summary>
		/// The loop below swaps each "&lt;…&gt;" span for a space. Quotes and CRLFs also become
		/// spaces, runs of spaces are collapsed and the text trimmed, and the rest is HTML-encoded.
		/// </summary>
		public static string getHTMLSafePlainText(string Text)
		{
			string newText = Text;

			// This function removes HTML markup from the string, and encodes what is left.

			int tagOpen; tagOpen = newText.IndexOf("<");
			int tagLength;

			while (tagOpen > -1)
			{
				// If no ">" follows, Math.Max makes the length 1, so a lone "<" becomes a space
				// and the loop still ends.
				tagLength = (Math.Max(newText.IndexOf(">", tagOpen), tagOpen) + 1) - tagOpen;
				// Replace removes every copy of the matched tag text at once, and the next search
				// starts again from the beginning of the string.
				newText = newText.Replace(newText.Substring(tagOpen, tagLength), " ");

				tagOpen = newText.IndexOf("<");
			}

			newText = newText.Replace("\"", " ");
			newText = newText.Replace("\r\n", " ");
			while (newText.IndexOf("  ") > -1) {newText = newText.Replace("  ", " ");}
			newText = newText.Trim();

			newText = getHTMLEncoded(newText);

			return newText;
		}


		/// <summary>
		/// Escapes text for a double-quoted JavaScript string. Backslashes are doubled first so
		/// that the backslashes added for quotes are not doubled again. CRLF becomes "&lt;br&gt;",
		/// which getJavaScriptDecoded turns back.
		/// </summary>
		public static string getJavaScriptEncoded(string Text)
		{
			string newText;
			if (Text == null) {newText = String.Empty;} else {newText = Text;}

			newText = newText.Replace(@"\", @"\\");
			newText = newText.Replace("\"", "\\\"");
			newText = newText.Replace("\r\n", "<br>");

			char sourceChar;
			ushort sourceValue;
			
			int i = 0;
			while (i < newText.Length)
			{
				sourceChar = char.Parse(newText.Substring(i,1));
				sourceValue = sourceChar;

				if (sourceValue > 127)
				{
					newText = newText.Replace(sourceChar.ToString(), @"\u" + sourceValue.ToString("x4"));
					i = i + 6;
				}
				else
				{
					i = i + 1;
				}
			}
			

			return newText;
		}


		/// <summary>
		/// Same as getJavaScriptEncoded, except CRLF becomes the escape "\\n" instead of
		/// "&lt;br&gt;". It pairs with getJavaScriptDecodedRaw.
		/// </summary>
		public static string getJavaScriptEncodedRaw(string Text)
		{
			string newText;
			if (Text == null) {newText = String.Empty;} else {newText = Text;}

			newText = newText.Replace(@"\", @"\\");
			newText = newText.Replace("\"", "\\\"");
			newText = newText.Replace("\r\n", @"\n");

			char sourceChar;
			ushort sourceValue;
			
			int i = 0;
			// Same stepping as getJavaScriptEncoded: Replace handles every copy of a character,
			// and i then skips the six-character escape.
			while (i < newText.Length)
			{
				sourceChar = char.Parse(newText.Substring(i,1));
				sourceValue = sourceChar;

				if (sourceValue > 127)
				{
					newText = newText.Replace(sourceChar.ToString(), @"\u" + sourceValue.ToString("x4"));
					i = i + 6;
				}
				else
				{
					i = i + 1;
				}
			}
			

			return newText;
		}


		public static string getJavaScriptDecoded(string Text)
		{
			string newText;
			if (Text == null) {newText = String.Empty;} else {newText = Text;}

			string newChar;
			char convertedChar;
			
			int i = 0;
			do
			{
				i = newText.IndexOf(@"\u",i);
				if (i < 0 || i > newText.Length - 6) {break;} 

				try
				{							
					newChar = newText.Substring(i, 6);
					convertedChar = (char)ushort.Parse(newChar.Substring(2,4), NumberStyles.HexNumber);

					// Every copy of the same escape is replaced at once. Then i moves one place,
					// onto the text after the decoded character.
					newText = newText.Replace(newChar, convertedChar.ToString());
					i = i + 1;
				}
				catch
				{
					i = i + 2;
				}
			}
			while (i < newText.Length);


			newText = newText.Replace("<br>", "\r\n");
			newText = newText.Replace("\\\"", "\"");
			newText = newText.Replace(@"\\", @"\");

			return newText;
		}


		public static string getJavaScriptDecodedRaw(string Text)
		{
			string newText;
			if (Text == null) {newText = String.Empty;} else {newText = Text;}

			string newChar;
			char convertedChar;
			
			int i = 0;
			do
			{
				i = newText.IndexOf(@"\u",i);
				// The same six-character bounds check as in getJavaScriptDecoded.
				if (i < 0 || i > newText.Length - 6) {break;} 

				try
				{							
					newChar = newText.Substring(i, 6);
					// Bad hex digits skip the two escape characters, as in getJavaScriptDecoded.
					convertedChar = (char)ushort.Parse(newChar.Substring(2,4), NumberStyles.HexNumber);

					newText = newText.Replace(newChar, convertedChar.ToString());
					i = i + 1;
				}
				catch
				{
					i = i + 2;
				}
			}
			while (i < newText.Length);


			newText = newText.Replace(@"\n", "\r\n");
			newText = newText.Replace("\\\"", "\"");
			newText = newText.Replace(@"\\", @"\");

			return newText;
		}


		/// <summary>
		/// Encodes "&amp;", "&lt;" and "&gt;" as entities, CRLF as "&lt;br&gt;", and each non-ASCII
		/// character as a hex character reference.
		/// </summary>
		public static string getHTMLEncoded(string Text)
		{
			string newText = Text;

			char sourceChar;
			ushort sourceValue;

			// "&" must be encoded first, or the "&" in "&lt;" and "&gt;" would be encoded again.
			newText = newText.Replace("&", "&amp;");
			newText = newText.Replace("<", "&lt;");
			newText = newText.Replace(">", "&gt;");
			newText = newText.Replace("\r\n", "<br>");

			int i = 0;
			// The "<br>" added just above is ASCII, so it passes through unchanged. "é" becomes
			// "&#x00e9;", eight characters long, which is why i jumps by 8 after Replace converts
			// every copy.
			while (i < newText.Length)
			{
				sourceChar = char.Parse(newText.Substring(i,1));
				sourceValue = sourceChar;

				if (sourceValue > 127)
				{
					newText = newText.Replace(sourceChar.ToString(), "&#x" + sourceValue.ToString("x4") + ";");
					i = i + 8;
				}
				else
				{
					i = i + 1;
				}
			}
			
			return newText;
		}

		
		/// <summary>
		/// Builds a web-ready filename: it removes illegal characters, splits off the extension,
		/// applies the safe-name and case rules to the base name and the extension separately, and
		/// joins them again. For example, "My Photo.JPG" with safe mode 2 and lowercase for both
		/// parts gives "my_photo.jpg".
		/// </summary>
		public static string getInternetFilename(string Filename, int FilenameSafe, int FilenameCase, int ExtensionCase)
		{
			string newName = Filename;

			// Remove path characters.
			newName = getWindowsPath(newName);

			while (newName.IndexOf("  ") > -1) {newName = newName.Replace("  ", " ");}
			newName = newName.Trim();

			// Specifically remove these because getSafeName doesn't necessarily
			// remove them.
			newName = newName.Replace(":", "");
			// The separators are removed, not converted, so only the last part of a path-like
			// input survives as one flat name.
			newName = newName.Replace(@"\", "");
			newName = newName.Replace("/", "");

			string newExtension = "";
			try 
			{
				// GetExtension returns the dot as well, so it is removed here, and the dot is
				// added back only if an extension remains. If the calls throw, the name stays
				// whole and the extension stays "".
				newExtension = System.IO.Path.GetExtension(newName).Replace(".", "");
				newName = System.IO.Path.GetFileNameWithoutExtension(newName);
			}
			catch
			{}

			newName = getSafePathName(newName, FilenameSafe);
			newExtension = getSafePathName(newExtension, FilenameSafe);

			newName = getConvertedCase(newName, FilenameCase);
			newExtension = getConvertedCase(newExtension, ExtensionCase);

			if (newExtension.Length > 0) {newName = newName + "." + newExtension;}
			
			return newName;
		}


		/// <summary>
		/// Like getInternetFilename, but it keeps "/" as the separator and applies the case and
		/// safe-name rules to each segment separately.
		/// </summary>
		public static string getInternetPath(string Path, int PathSafe, int PathCase)
		{
			string newPath = Path;

			// Remove path characters.
			newPath = getWindowsPath(newPath);

			while (newPath.IndexOf("  ") > -1) {newPath = newPath.Replace("  ", " ");}
			newPath = newPath.Trim();

			// Specifically remove these because getSafeName doesn't necessarily
			// remove them.
			newPath = newPath.Replace(":", "");
			// Backslashes become slashes and repeated slashes collapse, so "a\\\\b//c" becomes
			// "a/b/c" before it is split.
			newPath = newPath.Replace(@"\", "/");
			while (newPath.IndexOf("//") > -1) {newPath = newPath.Replace("//", "/");}

			// To have the same rules apply to each segment of a path, we need  
			// to break the path up into its separate parts.  We then apply
			// the rules, and put the path back together in the end.


			// Break the path up into its separate parts.
			string[] segments = newPath.Split('/');

			int i;
			// Empty segments from a leading or trailing "/" are left empty, so the slashes survive
			// the join: "/a/b/" stays "/a/b/".
			for (i=0;i<segments.Length;i++)
			{
				if (segments[i].Length > 0)
				{
					segments[i] = getConvertedCase(segments[i], PathCase);

					// ".." is exempt from the safe rules because safe mode 3 drops dots, which
					// would erase the parent reference.
					if (segments[i] != "..")
					{
						segments[i] = getSafePathName(segments[i], PathSafe);
					}
				}
			}


			// Put the path back together.
			newPath = string.Join("/", segments);

			// Clean up for duplication in case there was an empty parts.
			while (newPath.IndexOf("//") > -1) {newPath = newPath.Replace("//", "/");}

			return newPath;
		}


		/// <summary>
		/// Removes control characters below 32 and the characters * ? \" &lt; &gt; | from a path.
		/// </summary>
		public static string getWindowsPath(string Path)
		{
			string newPath = Path;

			string badChars = @"*?""<>|";
			string sourceChar;
			ushort sourceValue;

			int i = 0;
			while (i < newPath.Length)
			{		
				sourceChar = newPath.Substring(i,1);
				sourceValue = char.Parse(sourceChar);
				
				if (sourceValue < 32 || badChars.IndexOf(sourceChar) > -1)
				{
					// Replace removes every copy of the bad character, so i stays put and the
					// character now at that index is checked next.
					newPath = newPath.Replace(sourceChar, "");
				}
				else
				{
					i = i + 1;
				}
			}

			return newPath;
		}


		/// <summary>
		/// Case codes: 1 lower, 2 upper, 3 first letter capitalized with the rest lowercase, 4 each
		/// word capitalized. Any other value leaves the text unchanged.
		/// </summary>
		public static string getConvertedCase(string Text, int Case)
		{
			string newText = Text;
			int i;
			char[] separators; char[] openBracer;
			bool capitalize;

			switch (Case)
			{
				case 1:
					//lowercase
					newText = newText.ToLower();
					break;

				case 2:
					//UPPERCASE
					newText = newText.ToUpper();
					break;

				case 3:
					//Capitalize
					if (newText.Length > 0)
					{
						// For example, "hELLO wORLD" becomes "Hello world".
						newText = newText.ToLower().Remove(0,1).Insert(0, newText.Substring(0,1).ToUpper());
					}
					break;

				case 4:
					//Cap Each Word
					for (i=0; i<newText.Length; i++)
					{
						// A character is capitalized if it comes first, follows one of these
						// separators, or sits two places after "{". So "{ab" becomes "{AB" and
						// "say(hi)" becomes "Say(Hi)".
						separators = new char[] {' ', '(', '{', '[', ',', ';', '.', '='};
						openBracer = new char[] {'{'};
						capitalize = false;
						
						if (i == 0) {capitalize = true;}
						if (i > 0 && newText.IndexOfAny(separators, i - 1, 1) == (i - 1)) {capitalize = true;}
						if (i > 1 && newText.IndexOfAny(openBracer, i - 2, 1) == (i - 2)) {capitalize = true;}

						if (capitalize)
						{
							// Each character is rebuilt with the string it sits in. The separators
							// have no case, so changing earlier characters does not affect the
							// later checks.
							newText = newText.Remove(i,1).Insert(i, newText.Substring(i,1).ToUpper());
						}
						else
						{
							newText = newText.Remove(i,1).Insert(i, newText.Substring(i,1).ToLower());
						}
					}
					break;
			}
			
			return newText;
		}


		/// <summary>
		/// Mode 0, or any value not listed, only trims the ends.
		/// </summary>
		public static string getSafePathName(string Path, int Mode)
		{
			//Mode 0 = Accept all characters
			//Mode 1 = Accept only ASCII characters (no accent marks)
			//Mode 2 = Accept only ASCII characters, replace spaces with underscore
			//Mode 3 = Accept only ASCII alphanumerics, replace spaces with underscore

			string newPath = Path;
			string sourceChar;
			ushort sourceValue;
			int i;
			string safePathChars;

			switch (Mode)
			{
				// Every copy of a non-ASCII character is removed at once, so i advances only when
				// the current character is kept. Spaces are left as they are.
				case 1:
					i = 0;
					while (i < newPath.Length)
					{		
						sourceChar = newPath.Substring(i,1);
						sourceValue = char.Parse(sourceChar);

						if (sourceValue > 127)
						{
							newPath = newPath.Replace(sourceChar, "");
						}
						else
						{
							i = i + 1;
						}
					}
					break;

				case 2:
					// Spaces become underscores before the filtering, so "a  b" becomes "a__b" and
					// then "a_b" after the collapse below.
					newPath = newPath.Replace(" ", "_");
				
					i = 0;
					while (i < newPath.Length)
					{		
						sourceChar = newPath.Substring(i,1);
						sourceValue = char.Parse(sourceChar);

						if (sourceValue > 127)
						{
							newPath = newPath.Replace(sourceChar, "");
						}
						else
						{
							i = i + 1;
						}
					}

					while (newPath.IndexOf("__") > -1) {newPath = newPath.Replace("__", "_");}
					// After the collapse, at most one underscore can sit at each end, so a single
					// strip is enough.
					if (newPath.StartsWith("_"))			{newPath = newPath.Substring(1);}
					if (newPath.EndsWith("_"))			{newPath = newPath.Substring(0, newPath.Length - 1);}
					break;

				// Mode 3 drops everything except digits, ASCII letters and the underscores that
				// replace spaces. For example, "Café Paris!" becomes "Caf_Paris".
				case 3:
					newPath = newPath.Replace(" ", "_");

					safePathChars = @"0123456789_" + // Before first letter in string.
						"ABCDEFGHIJKLMNOPQRSTUVWXYZ" +
						"abcdefghijklmnopqrstuvwxyz";

					i = 0;
					while (i < newPath.Length)
					{		
						if (safePathChars.IndexOf(newPath.Substring(i,1)) > -1)
						{
							i = i + 1;
						}
						else
						{
							newPath = newPath.Remove(i,1);
						}
					}

					while (newPath.IndexOf("__") > -1) {newPath = newPath.Replace("__", "_");}
					if (newPath.StartsWith("_"))		{newPath = newPath.Substring(1);}
					if (newPath.EndsWith("_"))			{newPath = newPath.Substring(0, newPath.Length - 1);}
					break;
			}

			// The trim matters only for modes 0 and 1, because modes 2 and 3 have already turned
			// every space into an underscore.
			return newPath.Trim();
		}

		
		/// <summary>
		/// Makes a fresh preview tree under the temp folder, in a per-product subfolder, named by a
		/// timestamp with millionths of a second so that separate runs do not collide.
		/// </summary>
		private void InitializePreviewFolders()
		{
			Delete();

			PreviewRootFolder = new DirectoryInfo(Path.Combine(Path.Combine(System.IO.Path.GetTempPath(), Application.ProductName), DateTime.Now.ToString(@"yyyyMMddHHmmssffffff")));
            PreviewRootFolder.Create();

			// The script and page go straight into the root. That is why Preview-mode
			// ScriptBuildPaths writes an empty script path and only the subfolder names for the
			// others.
			PreviewScriptFolder = PreviewRootFolder;
			
			PreviewImageFolder = new DirectoryInfo(Path.Combine(PreviewRootFolder.FullName, "image"));
			PreviewImageFolder.Create();
			
			PreviewMediaFolder = new DirectoryInfo(Path.Combine(PreviewRootFolder.FullName, "media"));
			PreviewMediaFolder.Create();

			PreviewEngineFolder = new DirectoryInfo(Path.Combine(PreviewRootFolder.FullName, "engine"));
			PreviewEngineFolder.Create();

			PreviewThemeFolder = new DirectoryInfo(Path.Combine(PreviewRootFolder.FullName, "themes"));
			PreviewThemeFolder.Create();
		}


		/// <summary>
		/// Removes the previous preview page and script, ignoring any failure, then builds the page
		/// again under new unique .html and .js names.
		/// </summary>
		private void InitializePreviewFiles()
		{
			try
			{
				File.Delete(Path.Combine(PreviewRootFolder.FullName, AlbumPagePreviewName));
				File.Delete(Path.Combine(PreviewScriptFolder.FullName, AlbumScriptPreviewName));
			}
			catch
			{}

			AlbumPagePreviewName = Path.ChangeExtension(Settings.UniqueString(), "html");
			AlbumScriptPreviewName = Path.ChangeExtension(Settings.UniqueString(), "js");

			string overwriteMode = "Replace All";

			// "Replace All" is passed so the build does not have to ask about overwriting files.
			// It goes by ref, so the call can change it.
			BuildAlbumPage(Path.Combine(PreviewRootFolder.FullName, AlbumPagePreviewName), AlbumScriptPreviewName, ref overwriteMode);
		}

		
		private void ClearDescription()
		{
			Title = "";
			Description = "";
			ExitLink = "";
		}

		private void ClearThemes()
		{
			// Resets the default theme, empties the theme list, and recreates an empty themes
			// preview folder. Folder errors are ignored.
			albDefaultTheme = null;

			MainForm.lvwThemes.Items.Clear();

			try
			{
				PreviewThemeFolder.Delete(true);
				PreviewThemeFolder.Create();
			}
			catch
			{}
		}

		private void ClearPagesAndVariants()
		{
			albTitlePage = null;
			albSmallVariant = null;
			albLargeVariant = null;
			albPageVariant = null;
			albBestVariant = null;

			MainForm.lvwPages.Items.Clear();
			MainForm.lvwVariants.Items.Clear();

			// The thumbnails go with the pages, and deleting the image folder removes every
			// generated variant image.
			ClearThumbnails();

			try
			{
				PreviewImageFolder.Delete(true);
				PreviewImageFolder.Create();
			}
			catch
			{}
		}

		/// <summary>
		/// Drops the variants but keeps the pages. Each page's width, height and byte lists are
		/// blanked because they hold one entry per variant.
		/// </summary>
		private void ClearVariants()
		{	
			albSmallVariant = null;
			albLargeVariant = null;
			albPageVariant = null;
			albBestVariant = null;

			MainForm.lvwVariants.Items.Clear();

			AlbumPage currentPage;
			foreach (ListViewItem currentItem in MainForm.lvwPages.Items)
			{
				currentPage = new AlbumPage(currentItem);
				currentPage.ImageWidthList = "";
				currentPage.ImageHeightList = "";
				currentPage.ImageBytesList = "";
			}

			try
			{
				PreviewImageFolder.Delete(true);
				PreviewImageFolder.Create();
			}
			catch
			{}
		}

		private void ClearPages()
		{
			albTitlePage = null;
			MainForm.lvwPages.Items.Clear();

			// The images and thumbnails belong to the pages, so they are cleared along with them.
			ClearImages();
		}

		/// <summary>
		/// Empties each variant's preview image subfolder, resets every page to the placeholder
		/// thumbnail, and zeroes the page sizes.
		/// </summary>
		public void ClearImages()
		{
			ClearThumbnails();

            foreach (ListViewItem currentItem in MainForm.lvwVariants.Items)
			{
				AlbumVariant myVariant = new AlbumVariant(currentItem);

				try
				{
					// Each variant keeps its images in its own subfolder of the image folder. A
					// failure on one folder is ignored and the loop goes on with the next.
					DirectoryInfo workFolder = new DirectoryInfo(Path.Combine(PreviewImageFolder.FullName, myVariant.PreviewPath));
					workFolder.Delete(true);
					workFolder.Create();
				}
				catch
				{}
			}

			// A new int array is all zeros, with one entry per variant, so each page gets a zero
			// width, height and size for every variant.
			int[] emptyVariants = new int[MainForm.lvwVariants.Items.Count];

            foreach (ListViewItem lvw in MainForm.lvwPages.Items)
            {
                AlbumPage myPage = new AlbumPage(lvw);
                // Image index 0 is the blank placeholder that ClearThumbnails adds first to each
                // image list.
                MainForm.lvwPages.Items[MainForm.lvwPages.Items.IndexOf(lvw)].ImageIndex = 0;
                myPage.ImageWidth = emptyVariants;
                myPage.ImageHeight = emptyVariants;
                myPage.ImageBytes = emptyVariants;
            }
		}


		/// <summary>
		/// Empties all five thumbnail lists and then puts a blank placeholder at index 0 of each,
		/// at that list's square size.
		/// </summary>
		private void ClearThumbnails()
		{
			MainForm.iml016.Images.Clear();
			MainForm.iml032.Images.Clear();
			MainForm.iml064.Images.Clear();
			MainForm.iml128.Images.Clear();
			MainForm.iml256.Images.Clear();

			MainForm.iml016.Images.Add(AlbumPage.GenerateThumbnail(null, 16, 16, 1, 1, 0, MainForm.Settings.ThumbInterpolation));
			MainForm.iml032.Images.Add(AlbumPage.GenerateThumbnail(null, 32, 32, 1, 1, 0, MainForm.Settings.ThumbInterpolation));
			MainForm.iml064.Images.Add(AlbumPage.GenerateThumbnail(null, 64, 64, 1, 1, 0, MainForm.Settings.ThumbInterpolation));
			MainForm.iml128.Images.Add(AlbumPage.GenerateThumbnail(null, 128, 128, 1, 1, 0, MainForm.Settings.ThumbInterpolation));
			MainForm.iml256.Images.Add(AlbumPage.GenerateThumbnail(null, 256, 256, 1, 1, 0, MainForm.Settings.ThumbInterpolation));
		}

		
		private void ClearSettingsHard()
		{
			// Each Clear* settings method swaps in a new settings object and drops all earlier
			// values.
			albHardSettings = new AlbumHardSettings();
		}
		
		private void ClearSettingsLanguage()
		{
			albLanguageSettings = new AlbumLanguageSettings();
		}
		
		private void ClearSettingsUser()
		{
			albUserSettings = new AlbumUserSettings();
		}
		
		private void ClearSettingsLayout()
		{
			albLayoutSettings = new AlbumLayoutSettings();
		}


		private void ClearPaths()
		{
			AlbumScriptPath = "";
			AlbumImagePath = "";
			AlbumMediaPath = "";
			AlbumThemePath = "";
			AlbumEnginePath = "";
		}
		

		private void ClearFiles()
		{
			AlbumPageOutputName = "";
			AlbumScriptOutputName = "";
			
			audioFileSourcePath = "";
			AudioFileOutputName = "";

			// These deletes share one try block, so if one throws, the later ones in the block are
			// skipped. New engine files are created below in any case.
			try
			{
				EngineLite.Delete();
				EngineMain.Delete();
				BaseStylesheet.Delete();
				IconCompany.Delete();
				IconProduct.Delete();
				IconMedia.Delete();
			}
			catch
			{}

			// Each engine file is created with the extension it uses: two scripts, one stylesheet
			// and three icons.
			EngineLite = new AlbumEngineFile(this, "js");
			EngineMain = new AlbumEngineFile(this, "js");
			BaseStylesheet = new AlbumEngineFile(this, "css");
			IconCompany = new AlbumEngineFile(this, "gif");
			IconProduct = new AlbumEngineFile(this, "gif");
			IconMedia = new AlbumEngineFile(this, "gif");
		}

		private void BuildColumns()
		{
			BuildColumnsPages();
			BuildColumnsThemes();
			BuildColumnsVariants();
		}

		private void BuildColumnsPages()
		{
			MainForm.lvwPages.Columns.Clear();

			// ColumnNames and ColumnWidths are parallel arrays read with the same index, so the
			// widths array must be at least as long as the names array.
			for (int i=0; i<AlbumPage.ColumnNames.Length; i++)
			{
				MainForm.lvwPages.Columns.Add(AlbumPage.ColumnNames[i], AlbumPage.ColumnWidths[i], HorizontalAlignment.Left);
			}
		}

		private void BuildColumnsThemes()
		{
			MainForm.lvwThemes.Columns.Clear();

			for (int i=0; i<AlbumTheme.ColumnNames.Length; i++)
			{
				MainForm.lvwThemes.Columns.Add(AlbumTheme.ColumnNames[i], AlbumTheme.ColumnWidths[i], HorizontalAlignment.Left);
			}
		}


		private void BuildColumnsVariants()
		{
			MainForm.lvwVariants.Columns.Clear();

			for (int i=0; i<AlbumVariant.ColumnNames.Length; i++)
			{
				MainForm.lvwVariants.Columns.Add(AlbumVariant.ColumnNames[i], AlbumVariant.ColumnWidths[i], HorizontalAlignment.Left);
			}
		}


		private string ScriptBuildIdentification(string Mode)
		{
			string scriptVariable = @"album";
			string ln = "\r\n";

			StringBuilder workScript = new StringBuilder(256);

			// The ID is the build time down to ten-thousandths of a second, and Type marks whether
			// the script is a real save or a preview.
			workScript.Append(scriptVariable + "ID     = \"" + DateTime.Now.ToString(@"yyyyMMddHHmmssffff") + "\"" + ln);
			workScript.Append(scriptVariable + "Type   = \"" + ((Mode == "Save") ? "Normal" : "Preview") + "\"" + ln);
			workScript.Append(scriptVariable + "Source = \"" + Application.ProductName + " " + Application.ProductVersion + "\"" + ln);
			workScript.Append(scriptVariable + "Target = \"Telvovik 3.0.2005.04.23" + "\"" + ln);
			
			return workScript.ToString();
		}


		private void ScriptParseDescription(string Script)
		{
			string scriptVariable = @"album";

			// The current values serve as defaults, so a missing key keeps what the album already
			// holds.
			Title = getJavaScriptDecoded(getScriptString(Script, scriptVariable + "Title", 1, Title));
			
			Description = getJavaScriptDecoded(getScriptString(Script, scriptVariable + "Description", 1, Description));			
			
			// The default here is the current ExitLink, so the older Subtitle and SiteLink keys
			// are tried only when the value found is empty, either because the key holds "" or
			// because it is missing and ExitLink is empty.
			string exitLink = getScriptString(Script, scriptVariable + "ExitLink", 1, ExitLink);
			if (exitLink == "") {exitLink = getScriptString(Script, scriptVariable + "Subtitle", 1, "");}
			if (exitLink == "") {exitLink = getScriptString(Script, scriptVariable + "SiteLink", 1, "");}
			if (exitLink == "") {exitLink = ExitLink;}
			exitLink = getJavaScriptDecoded(exitLink);
			
			ExitLink = exitLink;
		}


		private string ScriptBuildDescription()
		{
			string scriptVariable = @"album";
			string ln = "\r\n";

			StringBuilder workScript = new StringBuilder(1024);

			// The values go through getJavaScriptEncoded, the pair of the getJavaScriptDecoded
			// used in ScriptParseDescription.
			workScript.Append(scriptVariable + "Title       = \"" + getJavaScriptEncoded(Title) + "\"" + ln);
			workScript.Append(scriptVariable + "Description = \"" + getJavaScriptEncoded(Description) + "\"" + ln);
			workScript.Append(scriptVariable + "ExitLink    = \"" + getJavaScriptEncoded(ExitLink) + "\"" + ln);
			
			return workScript.ToString();
		}


		/// <summary>
		/// Reads the five output paths. Each read has its own try, so a failure keeps that path's
		/// current value and the others are still read.
		/// </summary>
		private void ScriptParsePaths(string Script)
		{
			string scriptVariable = @"album";

			try
			{
				AlbumScriptPath = getScriptString(Script, scriptVariable + "PathScript", 1, AlbumScriptPath);
			}
			catch
			{}

			try
			{
				AlbumImagePath = getScriptString(Script, scriptVariable + "PathImage", 1, AlbumImagePath);
			}
			catch
			{}

			try
			{
				AlbumMediaPath = getScriptString(Script, scriptVariable + "PathMedia", 1, AlbumMediaPath);
			}
			catch
			{}

			try
			{
				AlbumThemePath = getScriptString(Script, scriptVariable + "PathTheme", 1, AlbumThemePath);
			}
			catch
			{}

			try
			{
				AlbumEnginePath = getScriptString(Script, scriptVariable + "PathEngine", 1, AlbumEnginePath);
			}
			catch
			{}

			// Passing the same path twice cuts it back to its directory part: "image/pic" becomes
			// "image/", and a path with no separator becomes "".
			AlbumScriptPath = getCommonPath(AlbumScriptPath, AlbumScriptPath);
			AlbumImagePath = getCommonPath(AlbumImagePath, AlbumImagePath);
			AlbumMediaPath = getCommonPath(AlbumMediaPath, AlbumMediaPath);
			AlbumThemePath = getCommonPath(AlbumThemePath, AlbumThemePath);
			AlbumEnginePath = getCommonPath(AlbumEnginePath, AlbumEnginePath);

			string commonParent;
			commonParent = getCommonPath(AlbumScriptPath, AlbumImagePath);
			commonParent = getCommonPath(commonParent, AlbumMediaPath);
			commonParent = getCommonPath(commonParent, AlbumThemePath);
			commonParent = getCommonPath(commonParent, AlbumEnginePath);

			// This checks that the first segment of the shared parent ends in "_files" and has a
			// non-empty name. For "album_files/": "_files/" is at 5, 5 + 6 = 11, which is where
			// the first "/" is.
			if (commonParent.IndexOf("_files/") > 0 && commonParent.IndexOf("_files/") + 6 == commonParent.IndexOf("/"))
			{
				Format = "Web Page, complete";

				// Removes the first segment and its slash from every path, 12 characters in the
				// example above, so "album_files/image/" becomes "image/". ScriptBuildPaths adds
				// the prefix back.
				int dirLength = commonParent.IndexOf("/") + 1;
				AlbumScriptPath = AlbumScriptPath.Remove(0, dirLength);
				AlbumImagePath = AlbumImagePath.Remove(0, dirLength);
				AlbumMediaPath = AlbumMediaPath.Remove(0, dirLength);
				AlbumThemePath = AlbumThemePath.Remove(0, dirLength);
				AlbumEnginePath = AlbumEnginePath.Remove(0, dirLength);
			}
			else
			{
				Format = "Web Page + folders";
			}

			// Each path is normalized to web-safe form using the current path safety and case
			// settings.
			AlbumScriptPath = getInternetPath(AlbumScriptPath, Settings.PathSafe, Settings.PathCase);
			AlbumImagePath = getInternetPath(AlbumImagePath, Settings.PathSafe, Settings.PathCase);
			AlbumMediaPath = getInternetPath(AlbumMediaPath, Settings.PathSafe, Settings.PathCase);
			AlbumThemePath = getInternetPath(AlbumThemePath, Settings.PathSafe, Settings.PathCase);
			AlbumEnginePath = getInternetPath(AlbumEnginePath, Settings.PathSafe, Settings.PathCase);
		}


		/// <summary>
		/// With "Web Page, complete", Save-mode paths get a "&lt;page name&gt;_files/" prefix, so
		/// "index.html" gives "index_files/image/".
		/// </summary>
		private string ScriptBuildPaths(string Mode, string Format, string PageName)
		{
			string relativePath = "";
			if (Format == "Web Page, complete")
			{ 
				relativePath = Path.GetFileNameWithoutExtension(PageName) + "_files/";
			}

			string scriptVariable = @"album";
			string ln = "\r\n";

			StringBuilder workScript = new StringBuilder(256);

			// In preview the script sits in the root folder, so its path is empty. The other paths
			// use just the preview subfolder names created by InitializePreviewFolders.
			workScript.Append(scriptVariable + "PathScript  = \"" + ((Mode == "Save") ? relativePath + AlbumScriptPath : "") + "\"" + ln);
			workScript.Append(scriptVariable + "PathImage   = \"" + ((Mode == "Save") ? relativePath + AlbumImagePath : PreviewImageFolder.Name + "/") + "\"" + ln);
			workScript.Append(scriptVariable + "PathMedia   = \"" + ((Mode == "Save") ? relativePath + AlbumMediaPath : PreviewMediaFolder.Name + "/") + "\"" + ln);
			workScript.Append(scriptVariable + "PathEngine  = \"" + ((Mode == "Save") ? relativePath + AlbumEnginePath : PreviewEngineFolder.Name + "/") + "\"" + ln); 
			workScript.Append(scriptVariable + "PathTheme   = \"" + ((Mode == "Save") ? relativePath + AlbumThemePath : PreviewThemeFolder.Name + "/") + "\"" + ln);
			
			return workScript.ToString();
		}
	}
}
