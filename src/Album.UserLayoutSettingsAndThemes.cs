/*
 * Converts album settings between C# settings objects and lines of a generated JavaScript, and
 * loads theme entries from such a script. The parse methods look up each variable by a
 * caller-supplied prefix plus a fixed name through getScriptString and store the result in the
 * settings passed by ref. The build methods emit one line per field of the form prefix + Name =
 * "value" followed by CRLF, using the same names, so a block they write can be read back by the
 * matching parse method. The build overloads that take only a prefix work on the albUserSettings
 * and albLayoutSettings fields. ScriptParseThemes reads a theme count, a default position and
 * per-theme JS and CSS paths, resolves those paths against the script's folder, and appends one
 * AlbumTheme per entry to the main form's theme list view.
 */
namespace Telvovik
{
  using System;
  using System.Text;
  using System.Windows.Forms;
  using System.IO;

  
  public partial class Album
  {
        
        /// <summary>
        /// parses user settings from a Telvovik JavaScript
        /// </summary>

        private void ScriptParseUserSettings(string Script, ref AlbumUserSettings Settings, string VariablePrefix)
        {
            // parses a Telvovik JavaScript for the user settings

            // variables in the index --------
            Settings.IndexTitle = getScriptString(Script, VariablePrefix + "IndexTitle", 1, Settings.IndexTitle);
            
            // Every call in this method follows one pattern: the variable name is the prefix plus
            // a fixed suffix, the third argument is 1, and the field's current value goes in as
            // the last argument; whatever getScriptString returns overwrites that field.
            Settings.IndexDescription = getScriptString(Script, VariablePrefix + "IndexDescription", 1, Settings.IndexDescription);
            
            // With prefix "album", this call looks up the variable albumIndexExitLink, the same
            // name ScriptBuildUserSettings writes for this field.
            Settings.IndexExitLink = getScriptString(Script, VariablePrefix + "IndexExitLink", 1, Settings.IndexExitLink);
            
            Settings.IndexPageNumber = getScriptString(Script, VariablePrefix + "IndexPageNumber", 1, Settings.IndexPageNumber);
            
            Settings.IndexCaption = getScriptString(Script, VariablePrefix + "IndexCaption", 1, Settings.IndexCaption);
            
            Settings.IndexCaptionNumber = getScriptString(Script, VariablePrefix + "IndexCaptionNumber", 1, Settings.IndexCaptionNumber);
            
            Settings.IndexImageFile = getScriptString(Script, VariablePrefix + "IndexImageFile", 1, Settings.IndexImageFile);
            
            Settings.IndexImagePixels = getScriptString(Script, VariablePrefix + "IndexImagePixels", 1, Settings.IndexImagePixels);
            
            Settings.IndexImageBytes = getScriptString(Script, VariablePrefix + "IndexImageBytes", 1, Settings.IndexImageBytes);
            
            Settings.IndexMediaFile = getScriptString(Script, VariablePrefix + "IndexMediaFile", 1, Settings.IndexMediaFile);
            
            Settings.IndexMediaBytes = getScriptString(Script, VariablePrefix + "IndexMediaBytes", 1, Settings.IndexMediaBytes);
            
            Settings.IndexNavigationBar = getScriptString(Script, VariablePrefix + "IndexNavigationBar", 1, Settings.IndexNavigationBar);
            
            Settings.IndexZoomBar = getScriptString(Script, VariablePrefix + "IndexZoomBar", 1, Settings.IndexZoomBar);
            
            Settings.IndexQualityBar = getScriptString(Script, VariablePrefix + "IndexQualityBar", 1, Settings.IndexQualityBar);
            
            Settings.IndexOptionsBar = getScriptString(Script, VariablePrefix + "IndexOptionsBar", 1, Settings.IndexOptionsBar);
            
            Settings.IndexScrollBars = getScriptString(Script, VariablePrefix + "IndexScrollBars", 1, Settings.IndexScrollBars);
            
            Settings.IndexThumbToolTip = getScriptString(Script, VariablePrefix + "IndexThumbToolTip", 1, Settings.IndexThumbToolTip);
            
            Settings.IndexLinkToolTip = getScriptString(Script, VariablePrefix + "IndexLinkToolTip", 1, Settings.IndexLinkToolTip);
            
            Settings.IndexShareLink = getScriptString(Script, VariablePrefix + "IndexShareLink", 1, Settings.IndexShareLink);
            
            Settings.IndexOptionsLink = getScriptString(Script, VariablePrefix + "IndexOptionsLink", 1, Settings.IndexOptionsLink);
            
            // The thumbnail width, height and zoom and the select mode exist only in the index
            // group; the page group has no counterpart for them.
            Settings.IndexThumbWidth = getScriptString(Script, VariablePrefix + "IndexThumbWidth", 1, Settings.IndexThumbWidth);
            
            Settings.IndexThumbHeight = getScriptString(Script, VariablePrefix + "IndexThumbHeight", 1, Settings.IndexThumbHeight);
            
            Settings.IndexThumbZoom = getScriptString(Script, VariablePrefix + "IndexThumbZoom", 1, Settings.IndexThumbZoom);
            
            Settings.IndexMediaStyle = getScriptString(Script, VariablePrefix + "IndexMediaStyle", 1, Settings.IndexMediaStyle);
            
            Settings.IndexSelectMode = getScriptString(Script, VariablePrefix + "IndexSelectMode", 1, Settings.IndexSelectMode);
            
            // IndexVariant closes the index group, which holds 26 variables; a field added here
            // must also be added to ScriptBuildUserSettings or it will not survive a build and
            // parse round trip.
            Settings.IndexVariant = getScriptString(Script, VariablePrefix + "IndexVariant", 1, Settings.IndexVariant);
            
            // variables in the page --------
            Settings.PageTitle = getScriptString(Script, VariablePrefix + "PageTitle", 1, Settings.PageTitle);
            
            // The page group holds 24 variables; its names also start with "Page", so the field
            // PagePageNumber is read from prefix + "PagePageNumber".
            Settings.PageDescription = getScriptString(Script, VariablePrefix + "PageDescription", 1, Settings.PageDescription);
            
            Settings.PageExitLink = getScriptString(Script, VariablePrefix + "PageExitLink", 1, Settings.PageExitLink);
            
            Settings.PagePageNumber = getScriptString(Script, VariablePrefix + "PagePageNumber", 1, Settings.PagePageNumber);
            
            Settings.PageCaption = getScriptString(Script, VariablePrefix + "PageCaption", 1, Settings.PageCaption);
            
            Settings.PageCaptionNumber = getScriptString(Script, VariablePrefix + "PageCaptionNumber", 1, Settings.PageCaptionNumber);
            
            Settings.PageImageFile = getScriptString(Script, VariablePrefix + "PageImageFile", 1, Settings.PageImageFile);
            
            Settings.PageImagePixels = getScriptString(Script, VariablePrefix + "PageImagePixels", 1, Settings.PageImagePixels);
            
            Settings.PageImageBytes = getScriptString(Script, VariablePrefix + "PageImageBytes", 1, Settings.PageImageBytes);
            
            Settings.PageMediaFile = getScriptString(Script, VariablePrefix + "PageMediaFile", 1, Settings.PageMediaFile);
            
            Settings.PageMediaBytes = getScriptString(Script, VariablePrefix + "PageMediaBytes", 1, Settings.PageMediaBytes);
            
            Settings.PageNavigationBar = getScriptString(Script, VariablePrefix + "PageNavigationBar", 1, Settings.PageNavigationBar);
            
            Settings.PageZoomBar = getScriptString(Script, VariablePrefix + "PageZoomBar", 1, Settings.PageZoomBar);
            
            Settings.PageQualityBar = getScriptString(Script, VariablePrefix + "PageQualityBar", 1, Settings.PageQualityBar);
            
            Settings.PageOptionsBar = getScriptString(Script, VariablePrefix + "PageOptionsBar", 1, Settings.PageOptionsBar);
            
            Settings.PageScrollBars = getScriptString(Script, VariablePrefix + "PageScrollBars", 1, Settings.PageScrollBars);
            
            // The page group reads PageMediaToolTip where the index group reads IndexThumbToolTip,
            // so the two groups are not mirror images.
            Settings.PageMediaToolTip = getScriptString(Script, VariablePrefix + "PageMediaToolTip", 1, Settings.PageMediaToolTip);
            
            Settings.PageLinkToolTip = getScriptString(Script, VariablePrefix + "PageLinkToolTip", 1, Settings.PageLinkToolTip);
            
            Settings.PageShareLink = getScriptString(Script, VariablePrefix + "PageShareLink", 1, Settings.PageShareLink);
            
            Settings.PageOptionsLink = getScriptString(Script, VariablePrefix + "PageOptionsLink", 1, Settings.PageOptionsLink);
            
            // PageZoom and PageMediaPreload below have no index counterpart, matching the
            // page-only lines in the build method.
            Settings.PageZoom = getScriptString(Script, VariablePrefix + "PageZoom", 1, Settings.PageZoom);
            
            Settings.PageMediaStyle = getScriptString(Script, VariablePrefix + "PageMediaStyle", 1, Settings.PageMediaStyle);
            
            Settings.PageMediaPreload = getScriptString(Script, VariablePrefix + "PageMediaPreload", 1, Settings.PageMediaPreload);
            
            Settings.PageVariant = getScriptString(Script, VariablePrefix + "PageVariant", 1, Settings.PageVariant);
        }
        
        /// <summary>
        /// builds user settings script
        /// </summary>

        private string ScriptBuildUserSettings(string VariablePrefix)
        {
            // builds the code for the Telvovik JavaScript from the user settings
            
            return ScriptBuildUserSettings(ref albUserSettings, VariablePrefix);
        }
        
        
        /// <summary>
        /// Writes the same 50 variables the parse method reads, 26 for the index and 24 for the
        /// page, in the same order; each value is placed between double quotes exactly as stored in
        /// the field.
        /// </summary>
        private string ScriptBuildUserSettings(ref AlbumUserSettings Settings, string VariablePrefix)
        {

            // Every emitted line ends with a carriage return and line feed, so the block comes out
            // with Windows line endings.
            string CR = "\r\n";
            // 2048 is only the starting capacity; the builder grows if the fields are longer.
            StringBuilder StrScript = new StringBuilder(2048);

            // variables in the index --------
            StrScript.Append(VariablePrefix + "IndexTitle         = \"" + Settings.IndexTitle + "\"" + CR);
            // The spaces after each name only line up the equals signs. With prefix "album" and a
            // title of "Trip", the previous line reads albumIndexTitle followed by spaces, then =
            // "Trip" and CRLF.
            StrScript.Append(VariablePrefix + "IndexDescription   = \"" + Settings.IndexDescription + "\"" + CR);
            StrScript.Append(VariablePrefix + "IndexExitLink      = \"" + Settings.IndexExitLink + "\"" + CR);
            StrScript.Append(VariablePrefix + "IndexPageNumber    = \"" + Settings.IndexPageNumber + "\"" + CR);
            StrScript.Append(VariablePrefix + "IndexCaption       = \"" + Settings.IndexCaption + "\"" + CR);
            StrScript.Append(VariablePrefix + "IndexCaptionNumber = \"" + Settings.IndexCaptionNumber + "\"" + CR);
            StrScript.Append(VariablePrefix + "IndexImageFile     = \"" + Settings.IndexImageFile + "\"" + CR);
            StrScript.Append(VariablePrefix + "IndexImagePixels   = \"" + Settings.IndexImagePixels + "\"" + CR);
            StrScript.Append(VariablePrefix + "IndexImageBytes    = \"" + Settings.IndexImageBytes + "\"" + CR);
            StrScript.Append(VariablePrefix + "IndexMediaFile     = \"" + Settings.IndexMediaFile + "\"" + CR);
            StrScript.Append(VariablePrefix + "IndexMediaBytes    = \"" + Settings.IndexMediaBytes + "\"" + CR);
            StrScript.Append(VariablePrefix + "IndexNavigationBar = \"" + Settings.IndexNavigationBar + "\"" + CR);
            StrScript.Append(VariablePrefix + "IndexZoomBar       = \"" + Settings.IndexZoomBar + "\"" + CR);
            StrScript.Append(VariablePrefix + "IndexQualityBar    = \"" + Settings.IndexQualityBar + "\"" + CR);
            StrScript.Append(VariablePrefix + "IndexOptionsBar    = \"" + Settings.IndexOptionsBar + "\"" + CR);
            StrScript.Append(VariablePrefix + "IndexScrollBars    = \"" + Settings.IndexScrollBars + "\"" + CR);
            StrScript.Append(VariablePrefix + "IndexThumbToolTip  = \"" + Settings.IndexThumbToolTip + "\"" + CR);
            StrScript.Append(VariablePrefix + "IndexLinkToolTip   = \"" + Settings.IndexLinkToolTip + "\"" + CR);
            StrScript.Append(VariablePrefix + "IndexShareLink     = \"" + Settings.IndexShareLink + "\"" + CR);
            StrScript.Append(VariablePrefix + "IndexOptionsLink   = \"" + Settings.IndexOptionsLink + "\"" + CR);
            StrScript.Append(VariablePrefix + "IndexThumbWidth    = \"" + Settings.IndexThumbWidth + "\"" + CR);
            StrScript.Append(VariablePrefix + "IndexThumbHeight   = \"" + Settings.IndexThumbHeight + "\"" + CR);
            StrScript.Append(VariablePrefix + "IndexThumbZoom     = \"" + Settings.IndexThumbZoom + "\"" + CR);
            StrScript.Append(VariablePrefix + "IndexMediaStyle    = \"" + Settings.IndexMediaStyle + "\"" + CR);
            StrScript.Append(VariablePrefix + "IndexSelectMode    = \"" + Settings.IndexSelectMode + "\"" + CR);
            // The last index line; the page lines follow straight after, with no separating
            // comment in the generated text.
            StrScript.Append(VariablePrefix + "IndexVariant       = \"" + Settings.IndexVariant + "\"" + CR);

            // variables in the page --------
            StrScript.Append(VariablePrefix + "PageTitle          = \"" + Settings.PageTitle + "\"" + CR);
            StrScript.Append(VariablePrefix + "PageDescription    = \"" + Settings.PageDescription + "\"" + CR);
            StrScript.Append(VariablePrefix + "PageExitLink       = \"" + Settings.PageExitLink + "\"" + CR);
            StrScript.Append(VariablePrefix + "PagePageNumber     = \"" + Settings.PagePageNumber + "\"" + CR);
            StrScript.Append(VariablePrefix + "PageCaption        = \"" + Settings.PageCaption + "\"" + CR);
            StrScript.Append(VariablePrefix + "PageCaptionNumber  = \"" + Settings.PageCaptionNumber + "\"" + CR);
            StrScript.Append(VariablePrefix + "PageImageFile      = \"" + Settings.PageImageFile + "\"" + CR);
            StrScript.Append(VariablePrefix + "PageImagePixels    = \"" + Settings.PageImagePixels + "\"" + CR);
            StrScript.Append(VariablePrefix + "PageImageBytes     = \"" + Settings.PageImageBytes + "\"" + CR);
            StrScript.Append(VariablePrefix + "PageMediaFile      = \"" + Settings.PageMediaFile + "\"" + CR);
            StrScript.Append(VariablePrefix + "PageMediaBytes     = \"" + Settings.PageMediaBytes + "\"" + CR);
            StrScript.Append(VariablePrefix + "PageNavigationBar  = \"" + Settings.PageNavigationBar + "\"" + CR);
            StrScript.Append(VariablePrefix + "PageZoomBar        = \"" + Settings.PageZoomBar + "\"" + CR);
            StrScript.Append(VariablePrefix + "PageQualityBar     = \"" + Settings.PageQualityBar + "\"" + CR);
            StrScript.Append(VariablePrefix + "PageOptionsBar     = \"" + Settings.PageOptionsBar + "\"" + CR);
            StrScript.Append(VariablePrefix + "PageScrollBars     = \"" + Settings.PageScrollBars + "\"" + CR);
            StrScript.Append(VariablePrefix + "PageMediaToolTip   = \"" + Settings.PageMediaToolTip + "\"" + CR);
            StrScript.Append(VariablePrefix + "PageLinkToolTip    = \"" + Settings.PageLinkToolTip + "\"" + CR);
            StrScript.Append(VariablePrefix + "PageShareLink      = \"" + Settings.PageShareLink + "\"" + CR);
            StrScript.Append(VariablePrefix + "PageOptionsLink    = \"" + Settings.PageOptionsLink + "\"" + CR);
            StrScript.Append(VariablePrefix + "PageZoom           = \"" + Settings.PageZoom + "\"" + CR);
            StrScript.Append(VariablePrefix + "PageMediaStyle     = \"" + Settings.PageMediaStyle + "\"" + CR);
            StrScript.Append(VariablePrefix + "PageMediaPreload   = \"" + Settings.PageMediaPreload + "\"" + CR);
            // A field added to the page group needs a line here and a matching call in
            // ScriptParseUserSettings, or it will not be written or will not be read back.
            StrScript.Append(VariablePrefix + "PageVariant        = \"" + Settings.PageVariant + "\"" + CR);

            // The result carries only assignment lines; the caller places them inside the
            // surrounding script.
            return StrScript.ToString();
        }
        
        /// <summary>
        /// parses layout settings from a Telvovik JavaScript
        /// </summary>

        private void ScriptParseLayoutSettings(string Script, ref AlbumLayoutSettings Settings, string VariablePrefix)
        {
            // parses a layout settings for the layouts
            
           Settings.LayoutIndexHeader = getScriptString(Script, VariablePrefix + "LayoutIndexHeader", 1, Settings.LayoutIndexHeader);
            
           // Same pattern as the user settings: prefix plus fixed name, third argument 1, current
           // field value as the last argument, and the return overwrites the field.
           Settings.LayoutIndexFooter = getScriptString(Script, VariablePrefix + "LayoutIndexFooter", 1, Settings.LayoutIndexFooter);
            
           Settings.LayoutThumbHeader = getScriptString(Script, VariablePrefix + "LayoutThumbHeader", 1, Settings.LayoutThumbHeader);
            
           Settings.LayoutThumbFooter = getScriptString(Script, VariablePrefix + "LayoutThumbFooter", 1, Settings.LayoutThumbFooter);
            
           Settings.LayoutPageHeader = getScriptString(Script, VariablePrefix + "LayoutPageHeader", 1, Settings.LayoutPageHeader);
            
           Settings.LayoutPageFooter = getScriptString(Script, VariablePrefix + "LayoutPageFooter", 1, Settings.LayoutPageFooter);
            
           Settings.LayoutImageHeader = getScriptString(Script, VariablePrefix + "LayoutImageHeader", 1, Settings.LayoutImageHeader);
            
           Settings.LayoutImageFooter = getScriptString(Script, VariablePrefix + "LayoutImageFooter", 1, Settings.LayoutImageFooter);
            
           Settings.LayoutNavigation = getScriptString(Script, VariablePrefix + "LayoutNavigation", 1, Settings.LayoutNavigation);
            
           // Ten layout variables are read in all, matching the ten lines
           // ScriptBuildLayoutSettings writes.
           Settings.LayoutZoom = getScriptString(Script, VariablePrefix + "LayoutZoom", 1, Settings.LayoutZoom);
        }
        
        /// <summary>
        /// builds script of layout settings
        /// </summary>

        private string ScriptBuildLayoutSettings(string VariablePrefix)
        {
            // Passes the albLayoutSettings field by ref, so this overload always serializes the
            // album's own layout settings.
            return ScriptBuildLayoutSettings(ref albLayoutSettings, VariablePrefix);
        }
        
        
        /// <summary>
        /// Emits the ten layout variables in header and footer pairs for index, thumb, page and
        /// image, then navigation and zoom, using the same names the parse method looks up.
        /// </summary>
        private string ScriptBuildLayoutSettings(ref AlbumLayoutSettings Settings, string VariablePrefix)
        {

            // CRLF line ending, as in ScriptBuildUserSettings.
            string CR = "\r\n";
            // Starting capacity only; the builder grows for longer layout values.
            StringBuilder StrScript = new StringBuilder(1024);
            
            // only names of the values

            StrScript.Append(VariablePrefix + "LayoutIndexHeader  = \"" + Settings.LayoutIndexHeader + "\"" + CR);
            StrScript.Append(VariablePrefix + "LayoutIndexFooter  = \"" + Settings.LayoutIndexFooter + "\"" + CR);

            StrScript.Append(VariablePrefix + "LayoutThumbHeader  = \"" + Settings.LayoutThumbHeader + "\"" + CR);
            StrScript.Append(VariablePrefix + "LayoutThumbFooter  = \"" + Settings.LayoutThumbFooter + "\"" + CR);

            StrScript.Append(VariablePrefix + "LayoutPageHeader   = \"" + Settings.LayoutPageHeader + "\"" + CR);
            StrScript.Append(VariablePrefix + "LayoutPageFooter   = \"" + Settings.LayoutPageFooter + "\"" + CR);

            StrScript.Append(VariablePrefix + "LayoutImageHeader  = \"" + Settings.LayoutImageHeader + "\"" + CR);
            StrScript.Append(VariablePrefix + "LayoutImageFooter  = \"" + Settings.LayoutImageFooter + "\"" + CR);

            StrScript.Append(VariablePrefix + "LayoutNavigation   = \"" + Settings.LayoutNavigation + "\"" + CR);
            // The last layout line still ends with CR, so text appended after this block starts on
            // a new line.
            StrScript.Append(VariablePrefix + "LayoutZoom         = \"" + Settings.LayoutZoom + "\"" + CR);

            return StrScript.ToString();

        }
        
        
        /// <summary>
        /// parses themes from a Telvovik JavaScript
        /// </summary>

        private void ScriptParseThemes(string Script, string ScriptPath)
        {
            
            // Unlike the other methods, theme variables always use the fixed prefix "album" rather
            // than one supplied by the caller.
            string strAlbum = "album";
            
            string Path;
            
            // Folder prefix for theme files, empty when the script does not define it; it is glued
            // directly in front of each file name, so it needs its own trailing separator.
            Path = getScriptString(Script, strAlbum + "PathTheme", 1, "");

            int ThemeCount;
            
            int DefaultTheme;

            // A count that is missing or not above zero leaves the theme list untouched, because
            // the loop only runs when this is greater than 0.
            ThemeCount = getScriptInteger(Script, strAlbum + "ThemeCount", 1, 0);

            // The default theme is a 1-based position compared against i + 1 in the loop, so 1
            // marks the first theme and 0 marks none.
            DefaultTheme = getScriptInteger(Script, strAlbum + "ThemeDefault", 1, 0);

            // Each of the ThemeCount entries below is appended to the list view, even when its JS
            // or CSS file cannot be found.
            if ( ThemeCount > 0 )
            {

                // this is an array with already loaded local theme pathes

                string PrevSource = "|";

                // This and PrevSource hold a growing string of entries "|fullpath>previewname|",
                // where the closing bar of one entry is the opening bar of the next, for example
                // "|C:\a.js>p1|C:\b.js>p2|".
                string PrevStylesheet = "|";

                int iPos;

                int iPreviewStart;

                int iPreviewLength;

                // Add all themes to the list

                for ( int i = 0; i < ThemeCount; i++ )
                {

                    // create the object

                    AlbumTheme thm = new AlbumTheme(this);

                    // suspend setting properties until we have all loaded

                    thm.SuspendStatus = true;

                    // name is only for information

                    thm.Name = getScriptString(Script, strAlbum + "ThemeName[i]", i + 1, "");

                    // Per-theme names carry a literal "[i]" while the 1-based position i + 1 goes
                    // in the third argument, unlike the scalar lookups above, which pass 1.
                    string strFile = getScriptString(Script, strAlbum + "ThemePathJS[i]", i + 1, "");

                    FileInfo objFile;

                    // An empty JS path skips the lookup, leaving the theme's script path and names
                    // as AlbumTheme sets them.
                    if ( strFile != "" )
                    {
                        // Any exception from building the FileInfo, such as from malformed path
                        // text, is caught and ignored, so that theme just gets no script path and
                        // the loop continues.
                        try
                        {
                            // Fully qualified because the local string named Path hides
                            // System.IO.Path here. With ScriptPath "C:\alb", Path "themes\" and
                            // file "a.js", this resolves to C:\alb\themes\a.js.
                            objFile = new FileInfo(System.IO.Path.Combine(ScriptPath, Path + strFile));

                            // A missing file leaves the theme without a script path; it is still
                            // added to the list.
                            if ( objFile.Exists )
                            {
                                // FullName is the resolved absolute path, so lookups in PrevSource
                                // compare resolved paths rather than the relative text from the
                                // script.
                                thm.ScriptSourcePath = objFile.FullName;

                                // file name is a tag
                                thm.ScriptOutputName = objFile.Name;

                                // search a preview name from prev loading
                                iPos = PrevSource.IndexOf("|" + thm.ScriptSourcePath + ">");

                                // A match means an earlier theme with the same resolved JS file
                                // already recorded a preview name, and this theme reuses it.
                                if ( iPos > -1 )
                                {
                                    // The 2 skips the leading '|' before the path and the '>'
                                    // after it, landing on the first character of the preview
                                    // name.
                                    iPreviewStart = iPos + thm.ScriptSourcePath.Length + 2;

                                    iPreviewLength = PrevSource.IndexOf("|", iPreviewStart) - iPreviewStart;

                                    // Extracts the preview name between the '>' after the matched
                                    // path and the next '|'. With PrevSource "|C:\t\a.js>p1|" and
                                    // path "C:\t\a.js" (9 chars), iPos is 0, iPreviewStart is 11 and the
                                    // length is 2, giving "p1". The trailing '|' appended with
                                    // every entry keeps that IndexOf from ever returning -1 here.
                                    thm.ScriptPreviewName = PrevSource.Substring(iPreviewStart, iPreviewLength);
                                }
                            }
                        }
                        catch
                        {
                        }
                    }

                    // Same lookup for the stylesheet path, reusing objFile and the same Path
                    // prefix.
                    strFile = getScriptString(Script, strAlbum + "ThemePathCSS[i]", i + 1, "");

                    if ( strFile != "" )
                    {
                        try
                        {
                            // Resolved the same way as the JS file, with the same fully qualified
                            // Path.Combine.
                            objFile = new FileInfo(System.IO.Path.Combine(ScriptPath, Path + strFile));

                            if ( objFile.Exists )
                            {
                                // The absolute path is what PrevStylesheet entries are keyed by,
                                // mirroring the script case.
                                thm.StylesheetSourcePath = objFile.FullName;

                                // file name is a tag
                                thm.StylesheetOutputName = objFile.Name;

                                // search a preview name from prev loading
                                iPos = PrevStylesheet.IndexOf("|" + thm.StylesheetSourcePath + ">");

                                if ( iPos > -1 )
                                {
                                    // Skips the leading '|' and the '>' around the matched
                                    // stylesheet path, as in the script case.
                                    iPreviewStart = iPos + thm.StylesheetSourcePath.Length + 2;

                                    // A length counted from iPreviewStart, not an end index.
                                    iPreviewLength = PrevStylesheet.IndexOf("|", iPreviewStart) - iPreviewStart;

                                    // Same extraction as for the script preview, here from
                                    // PrevStylesheet.
                                    thm.StylesheetPreviewName = PrevStylesheet.Substring(iPreviewStart, iPreviewLength);
                                }
                            }
                        }
                        catch
                        {
                        }
                    }

                    // is it the default theme?
                    if ( albDefaultTheme == null && i + 1 == DefaultTheme )
                    {
                        // Only set while albDefaultTheme is null and the 1-based position equals
                        // the script's ThemeDefault.
                        thm.DefaultTheme = true;
                    }
                    else
                    {
                        // Every other theme is explicitly marked as not default.
                        thm.DefaultTheme = false;
                    }

                    // add the object to the list
                    thm.Insert(MainForm.lvwThemes, MainForm.lvwThemes.Items.Count);

                    // continue syncronizing
                    thm.SuspendStatus = false;

                    // remember the preview infos for a new example
                    if ( thm.ScriptPreviewName != "" )
                    {
                        // Recorded only after insertion and only when the preview name is not
                        // empty; a later theme resolving to the same JS file then finds this name
                        // in the lookup above.
                        PrevSource = PrevSource + thm.ScriptSourcePath + ">" + thm.ScriptPreviewName + "|";
                    }

                    // Stylesheet previews are cached separately from script previews, so a JS file
                    // and a CSS file never share a cache entry.
                    if ( thm.StylesheetPreviewName != "" )
                    {
                        // Appends "fullpath>name|"; the existing trailing bar of the string serves
                        // as this entry's leading delimiter.
                        PrevStylesheet = PrevStylesheet + thm.StylesheetSourcePath + ">" + thm.StylesheetPreviewName + "|";
                    }
                }
            }
        }
        
  }
}
