/*
 * Turns a template page into album settings, and publishes or unpublishes the album over FTP with
 * an XML publish log. ApplyTemplate reads the template page, follows its first script reference
 * and passes that script's text through the ScriptParse methods while SuspendUpdate is set.
 * Publish can first rebuild the page and script as temporary files. It then indexes remote folders
 * and files, deletes entries that the log lists from the last run but that are no longer produced,
 * creates the folders, uploads the files and saves the log. Unpublish finds a log entry and
 * deletes what it lists. Both report through PublishResult and hide the shared progress dialog.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using System.Web;

namespace Telvovik
{
    /// <summary>
    /// Manages an album of one or more images
    /// </summary>
    public partial class Album
    {
        /// <summary>
        /// Load up any default template settings
        /// </summary>
        public bool ApplyTemplate(string TemplatePath)
        {
            // Returns false, after a warning box, when no script file name can be cut out of the
            // template or the script can't be opened or read. Returns true once every parse call
            // has run. Two files are read: the template page at TemplatePath, then the script it
            // names. Both get the same whitespace normalisation before any text search, so the
            // search strings match however the author spaced the markup.
            FileInfo TemplateFile;
            FileInfo ScriptFile;

            StreamReader oScr;
            string TemplateText;
            string AlbumText;
            int i;
            int j;

            // open up template page
            TemplateFile = new FileInfo(TemplatePath);
            oScr = TemplateFile.OpenText();
            TemplateText = oScr.ReadToEnd();
            oScr.Close();

            // do some cleanup to minimize sourcescript syntax
            while (TemplateText.IndexOf("  ") > -1)
            {
                // One Replace pass only halves runs of spaces, so the loop repeats until none
                // remain. For example, "a    b" becomes "a  b" and then "a b".
                TemplateText = TemplateText.Replace("  ", " ");
            }
            // After the collapse there is at most one space on each side of "=", so these two
            // replacements turn src = "x" into src="x". That is the exact shape searched for
            // below.
            TemplateText = TemplateText.Replace(" =", "=");
            TemplateText = TemplateText.Replace("= ", "=");

            // get reference to source script
            try
            {
                // 13 is the length of "<script src=\"", so i points at the first character of the
                // file name. j is the first "\">" after it. If the tag is missing, Substring
                // throws and the catch reports an invalid template.
                i = TemplateText.IndexOf("<script src=\"") + 13;
                // The search for the closing quote starts at i, so it finds the end of this tag's
                // src value and not a "\">" that appears earlier in the page.
                j = TemplateText.IndexOf("\">", i);
                // The file name is taken relative to the template's own folder. A template at
                // C:\T\page.html with src="js/a.js" resolves to C:\T\js\a.js. An absolute src is
                // kept as it is, because Path.Combine returns the second path when it is rooted.
                ScriptFile = new FileInfo(
                    Path.Combine(
                        TemplateFile.DirectoryName,
                        TemplateText.Substring(i, j - i)
                    )
                );
            }
            catch
            {
                MessageBox.Show("Invalid default template.\n\nPlease go to the Options form and select a valid template to be used for new albums.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // open up source script
            try
            {
                // A script that is named but missing or unreadable gets a shorter warning than a
                // template with no usable reference.
                oScr = ScriptFile.OpenText();
                AlbumText = oScr.ReadToEnd();
                oScr.Close();
            }
            catch
            {
                MessageBox.Show("Invalid template.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // do some cleanup to minimize sourcescript syntax
            while (AlbumText.IndexOf("  ") > -1)
            {
                // The script text is normalised the same way as the template, so every parse
                // method sees single spaces and name=value pairs with no spaces around "=".
                AlbumText = AlbumText.Replace("  ", " ");
            }
            AlbumText = AlbumText.Replace(" =", "=");
            AlbumText = AlbumText.Replace("= ", "=");

            // suspend UI
            SuspendUpdate = true;

            // parse paths
            ScriptParseDescription(AlbumText);
            ScriptParsePaths(AlbumText);
            // ScriptParseFiles and ScriptParseThemes also receive the template's folder, which is
            // the same base the script reference was resolved against.
            ScriptParseFiles(AlbumText, TemplateFile.DirectoryName);

            // parse setting
            ScriptParseHardSettings(AlbumText, ref albHardSettings);
            // The settings fields are passed by ref, so each parse writes straight into the
            // album's own settings objects instead of returning copies.
            ScriptParseLanguageSettings(AlbumText, ref albLanguageSettings);
            ScriptParseUserSettings(AlbumText, ref albUserSettings, "album");
            ScriptParseLayoutSettings(AlbumText, ref albLayoutSettings, "album");

            // parse themes
            ScriptParseThemes(AlbumText, TemplateFile.DirectoryName);

            // parse variants
            ScriptParseVariants(AlbumText, 0);

            // resume UI
            SuspendUpdate = false;

            // success
            return true;
        }

        /// <summary>
        /// Publish album to FTP site and update publish log
        /// </summary>
        public void Publish()
        {
            // The method never lets an exception escape its outer try. The outcome goes into
            // PublishResult as "Good", "Cancel" or a problem message, and the caller reads it
            // after the dialog is hidden. The progress dialog's Stop flag is polled after login,
            // after each delete, after each folder and after each file. The files ArrayList holds
            // FTPFileInfo items filled by publishAddFile. The folder list holds forward-slash
            // paths in parent-first order.
            XmlDocument oXML = new XmlDocument();
            XmlNode oLogDOC;
            XmlElement oLogPUB;
            XmlElement oLogFOL;
            XmlElement oLogFIL;
            XmlNode oTempNode;
            int i;
            int j;
            int TotalFiles;
            int TotalSize;
            bool Continue;
            string sDisplayText;
            string sRelAlbumPagePath;
            string sRelAlbumScriptFile;
            string sRelAlbumScriptPath;
            string sRelVariantImagePath;
            FileInfo PublishedPageFile;
            FileInfo PublishedScriptFile;
            AlbumTheme oAlbumTheme;
            AlbumPage oAlbumPage;
            AlbumVariant[] oAlbumVariants;
            ArrayList LocalFilePath = new ArrayList();
            ArrayList TargetFolderPath = new ArrayList();
            ArrayList OrphanDirectory = new ArrayList();
            ArrayList OrphanFile = new ArrayList();
            FTPFileInfo oFTPSourceFile;
            string sTargetPath;
            string sTargetURI;
            string sTargetFull;
            FileInfo oSourceFile;
            FtpUploadConnection oConnection = null;

            try
            {
                // open up log file
                try
                {
                    // Any failure to load, such as a missing file or malformed XML, drops into the
                    // catch, which starts an empty log in memory. The log is written to disk only
                    // near the end of a successful run.
                    oXML.Load(Settings.PublishLogPath);
                    oLogDOC = oXML.DocumentElement.SelectSingleNode("/publishlog");
                }
                catch
                {
                    // The document is empty at this point, so DocumentElement is null and
                    // InsertBefore with a null reference appends. The result is an XML declaration
                    // followed by a new publishlog root.
                    oTempNode = oXML.InsertBefore(oXML.CreateXmlDeclaration("1.0", null, null), oXML.DocumentElement);
                    oLogDOC = oXML.InsertAfter(oXML.CreateElement("publishlog"), oTempNode);
                }

                // calculate paths
                sRelAlbumPagePath = Path.Combine(OutputRootFolder.FullName, this.AlbumPageOutputName);
                sDisplayText = new UriBuilder("ftp", Settings.PublishHost, 80, Path.Combine(Settings.PublishPath, PublishFilename).Replace(@"\", "/")).Uri.AbsoluteUri;

                // add publish node
                oLogPUB = (XmlElement)oLogDOC.SelectSingleNode("publish[@targetpath=" + xpathLiteral(sDisplayText) + "]");
                // There is one publish element per target URI. Republishing to the same target
                // reuses the element, so the folder and file children from the previous run are
                // still there for the orphan search and the unchanged-file check.
                if (oLogPUB == null)
                {
                    oLogPUB = oXML.CreateElement("publish");
                    oLogDOC.AppendChild(oLogPUB);
                }
                oLogPUB.SetAttribute("title", this.Title);
                oLogPUB.SetAttribute("datetime", DateTime.Now.ToString("s")); // sortable date-time pattern yyyy-MM-ddTHH:mm:ss
                // sourcepath records the album page in the local output folder. It is written even
                // when a temporary page is what actually gets uploaded.
                oLogPUB.SetAttribute("sourcepath", Path.Combine(OutputRootFolder.FullName, this.AlbumPageOutputName));
                oLogPUB.SetAttribute("targetpath", new UriBuilder("ftp", Settings.PublishHost, 80, Path.Combine(Settings.PublishPath, PublishFilename).Replace(@"\", "/")).Uri.AbsoluteUri);
                oLogPUB.SetAttribute("username", Settings.PublishUsername);
                // The password goes into the log after Settings.Encrypt and then hex conversion,
                // not in the form it was typed.
                oLogPUB.SetAttribute("password", Settings.ConvertUnicodeToHex(Settings.Encrypt(Settings.PublishPassword)));

                // create html file if needed
                PublishedPageFile = null;
                // The page and the script are regenerated only when the publish format differs
                // from the album's own format. When the formats match, the files already in
                // OutputRootFolder are uploaded as they are.
                if (PublishFormat != this.Format)
                {
                    MainForm.ProgressDualDialog.MessageSub = "Creating album page...";
                    try
                    {
                        // The temporary page gets a unique name in the preview folder. It is
                        // uploaded under PublishFilename and deleted after the transfers.
                        PublishedPageFile = new FileInfo(Path.Combine(PreviewRootFolder.FullName, Settings.UniqueString() + ".html"));
                    }
                    catch (Exception Problem)
                    {
                        throw new Exception("Unable to generate album page: " + Problem.Message);
                    }
                    try
                    {
                        // For "Web Page, complete", the script sits under a folder named after the
                        // page. PublishFilename "trip.html" gives
                        // trip_files\<AlbumScriptPath>\<script name>.
                        if (PublishFormat == "Web Page, complete")
                            sRelAlbumScriptFile = Path.Combine(Path.GetFileNameWithoutExtension(PublishFilename) + "_files", Path.Combine(AlbumScriptPath, AlbumScriptOutputName));
                        else
                            sRelAlbumScriptFile = Path.Combine(AlbumScriptPath, AlbumScriptOutputName);
                    }
                    catch (Exception Problem)
                    {
                        throw new Exception("Invalid script filename \"" + AlbumScriptOutputName + "\": " + Problem.Message);
                    }

                    try
                    {
                        // BuildAlbumPage takes this variable by ref, seeded with "Replace All".
                        // Its return value is "" on success, and any other text is treated as an
                        // error message.
                        sRelAlbumScriptPath = "Replace All";
                        sDisplayText = BuildAlbumPage(PublishedPageFile.FullName, sRelAlbumScriptFile, ref sRelAlbumScriptPath);
                        if (sDisplayText != "")
                        {
                            throw new Exception("Unable to generate album page: " + sDisplayText);
                        }
                    }
                    catch (Exception Problem)
                    {
                        throw new Exception("Unable to generate album page: " + Problem.Message);
                    }
                }

                // create js file if needed
                PublishedScriptFile = null;
                // This block uses the same condition as the page block, so either both temporary
                // files exist or neither does.
                if (PublishFormat != this.Format)
                {
                    MainForm.ProgressDualDialog.MessageSub = "Creating album script...";
                    try
                    {
                        // The script gets its own unique name in the preview folder. Like the
                        // page, it is removed after upload.
                        PublishedScriptFile = new FileInfo(Path.Combine(PreviewRootFolder.FullName, Settings.UniqueString() + ".js"));
                    }
                    catch (Exception Problem)
                    {
                        throw new Exception("Unable to generate album script: " + Problem.Message);
                    }
                    if (PublishFormat == "Web Page, complete")
                        sRelAlbumScriptPath = Path.Combine(Path.GetFileNameWithoutExtension(PublishFilename) + "_files", AlbumScriptPath);
                    try
                    {
                        sRelAlbumPagePath = "Replace All";
                        // BuildAlbumScript follows the same convention: an empty return means
                        // success and anything else is the error text. sRelAlbumScriptFile is only
                        // borrowed here to hold that return value.
                        sRelAlbumScriptFile = BuildAlbumScript(PublishedScriptFile.FullName, PublishFilename, "Save", PublishFormat, ref sRelAlbumPagePath);
                        if (sRelAlbumScriptFile != "")
                        {
                            throw new Exception("Unable to generate album script: " + sRelAlbumScriptFile);
                        }
                    }
                    catch (Exception Problem)
                    {
                        throw new Exception("Unable to generate album script: " + Problem.Message);
                    }
                }

                // calculate target and source folders
                // handle subordinate folders of publish folder
                // calculate relative paths
                sRelAlbumScriptFile = "";
                // From here on, sRelAlbumScriptFile holds the local "_files" subfolder for the
                // album's own format, and sRelAlbumScriptPath holds the remote one for the publish
                // format. Either stays "" for other formats, and Path.Combine with "" leaves the
                // other part unchanged.
                sRelAlbumScriptPath = "";
                if (this.Format == "Web Page, complete")
                {
                    sRelAlbumScriptFile = Path.GetFileNameWithoutExtension(this.AlbumPageOutputName) + "_files";
                }
                if (PublishFormat == "Web Page, complete")
                {
                    sRelAlbumScriptPath = Path.GetFileNameWithoutExtension(PublishFilename) + "_files";
                }

                // handle necessary folders
                MainForm.ProgressDualDialog.MessageSub = "Indexing folders...";
                // publishAddFolder adds every ancestor prefix of the path, so the list ends up
                // parent-first. That order drives folder creation, the folder log nodes and,
                // reversed, later deletion.
                publishAddFolder(Settings.PublishPath, ref TargetFolderPath);
                publishAddFolder(Path.Combine(Settings.PublishPath, sRelAlbumScriptPath), ref TargetFolderPath);
                publishAddFolder(Path.Combine(Settings.PublishPath, Path.Combine(sRelAlbumScriptPath, AlbumScriptPath)), ref TargetFolderPath);

                // The image root is built once with forward slashes, because each variant's own
                // subfolder is appended beneath it in the loop that follows.
                sRelVariantImagePath = Path.Combine(Settings.PublishPath, Path.Combine(sRelAlbumScriptPath, AlbumImagePath)).Replace(@"\", "/");
                publishAddFolder(sRelVariantImagePath, ref TargetFolderPath);
                // The variant rows are wrapped once into an array. The page loop further down
                // reuses it by the same index instead of rebuilding a variant for every page.
                oAlbumVariants = new AlbumVariant[MainForm.lvwVariants.Items.Count];
                for (i = 0; i <= MainForm.lvwVariants.Items.Count - 1; i++)
                {
                    oAlbumVariants[i] = new AlbumVariant(MainForm.lvwVariants.Items[i]);
                    publishAddFolder(Path.Combine(sRelVariantImagePath, oAlbumVariants[i].Path), ref TargetFolderPath);
                }

                publishAddFolder(Path.Combine(Settings.PublishPath, Path.Combine(sRelAlbumScriptPath, AlbumMediaPath)), ref TargetFolderPath);
                publishAddFolder(Path.Combine(Settings.PublishPath, Path.Combine(sRelAlbumScriptPath, AlbumThemePath)), ref TargetFolderPath);
                publishAddFolder(Path.Combine(Settings.PublishPath, Path.Combine(sRelAlbumScriptPath, AlbumEnginePath)), ref TargetFolderPath);

                // handle necessary files
                MainForm.ProgressDualDialog.MessageSub = "Indexing files...";
                // Both counters are passed by ref to every publishAddFile call. TotalSize later
                // becomes the maximum of the main progress bar.
                TotalFiles = 0;
                TotalSize = 0;

                // publish page
                if (PublishFormat != this.Format)
                {
                    // This is null when the formats match, but that branch is not taken then.
                    oSourceFile = PublishedPageFile;
                }
                else
                {
                    oSourceFile = new FileInfo(Path.Combine(OutputRootFolder.FullName, this.AlbumPageOutputName));
                }
                // The remote page is always named PublishFilename, whatever the local output page
                // is called.
                sTargetFull = Path.Combine(Settings.PublishPath, PublishFilename);
                // Page, script, engine, stylesheet and theme files are added with "A". Icons,
                // audio, images and media are added with "I". These are the FTP type codes for
                // ASCII and binary (image) transfers.
                publishAddFile(oSourceFile, "A", sTargetFull, ref LocalFilePath, ref TotalFiles, ref TotalSize);

                // album script
                if (PublishFormat != this.Format)
                {
                    oSourceFile = PublishedScriptFile;
                }
                else
                {
                    // With matching formats, the script is read from the album's own output, under
                    // its "_files" folder when the format is "Web Page, complete".
                    oSourceFile = new FileInfo(Path.Combine(Path.Combine(OutputRootFolder.FullName, sRelAlbumScriptFile), Path.Combine(AlbumScriptPath, AlbumScriptOutputName)));
                }
                sTargetFull = Path.Combine(Path.Combine(Settings.PublishPath, sRelAlbumScriptPath), Path.Combine(AlbumScriptPath, AlbumScriptOutputName));
                publishAddFile(oSourceFile, "A", sTargetFull, ref LocalFilePath, ref TotalFiles, ref TotalSize);

                // album engine (lite)
                oSourceFile = new FileInfo(Path.Combine(Path.Combine(OutputRootFolder.FullName, sRelAlbumScriptFile), Path.Combine(AlbumEnginePath, this.EngineLite.OutputName)));
                // Each remote name copies the source file's name, so only the folder part differs
                // between the local and the remote path.
                sTargetFull = Path.Combine(Path.Combine(Settings.PublishPath, sRelAlbumScriptPath), Path.Combine(AlbumEnginePath, oSourceFile.Name));
                publishAddFile(oSourceFile, "A", sTargetFull, ref LocalFilePath, ref TotalFiles, ref TotalSize);

                // album engine (main)
                oSourceFile = new FileInfo(Path.Combine(Path.Combine(OutputRootFolder.FullName, sRelAlbumScriptFile), Path.Combine(AlbumEnginePath, this.EngineMain.OutputName)));
                sTargetFull = Path.Combine(Path.Combine(Settings.PublishPath, sRelAlbumScriptPath), Path.Combine(AlbumEnginePath, oSourceFile.Name));
                publishAddFile(oSourceFile, "A", sTargetFull, ref LocalFilePath, ref TotalFiles, ref TotalSize);

                // album stylesheet (base)
                oSourceFile = new FileInfo(Path.Combine(Path.Combine(OutputRootFolder.FullName, sRelAlbumScriptFile), Path.Combine(AlbumEnginePath, this.BaseStylesheet.OutputName)));
                sTargetFull = Path.Combine(Path.Combine(Settings.PublishPath, sRelAlbumScriptPath), Path.Combine(AlbumEnginePath, oSourceFile.Name));
                publishAddFile(oSourceFile, "A", sTargetFull, ref LocalFilePath, ref TotalFiles, ref TotalSize);

                // album icons (if needed)
                oSourceFile = new FileInfo(Path.Combine(Path.Combine(OutputRootFolder.FullName, sRelAlbumScriptFile), Path.Combine(AlbumEnginePath, this.IconCompany.OutputName)));
                sTargetFull = Path.Combine(Path.Combine(Settings.PublishPath, sRelAlbumScriptPath), Path.Combine(AlbumEnginePath, oSourceFile.Name));
                // The three icon files follow the same local-to-remote folder mapping as the
                // engine files.
                publishAddFile(oSourceFile, "I", sTargetFull, ref LocalFilePath, ref TotalFiles, ref TotalSize);
                oSourceFile = new FileInfo(Path.Combine(Path.Combine(OutputRootFolder.FullName, sRelAlbumScriptFile), Path.Combine(AlbumEnginePath, this.IconProduct.OutputName)));
                sTargetFull = Path.Combine(Path.Combine(Settings.PublishPath, sRelAlbumScriptPath), Path.Combine(AlbumEnginePath, oSourceFile.Name));
                publishAddFile(oSourceFile, "I", sTargetFull, ref LocalFilePath, ref TotalFiles, ref TotalSize);
                oSourceFile = new FileInfo(Path.Combine(Path.Combine(OutputRootFolder.FullName, sRelAlbumScriptFile), Path.Combine(AlbumEnginePath, this.IconMedia.OutputName)));
                sTargetFull = Path.Combine(Path.Combine(Settings.PublishPath, sRelAlbumScriptPath), Path.Combine(AlbumEnginePath, oSourceFile.Name));
                publishAddFile(oSourceFile, "I", sTargetFull, ref LocalFilePath, ref TotalFiles, ref TotalSize);

                // global audio file (if needed)
                if (this.AudioFileOutputName.Length > 0)
                {
                    // This block runs only when an audio file name is set; otherwise no media
                    // entry is added for it.
                    oSourceFile = new FileInfo(Path.Combine(Path.Combine(OutputRootFolder.FullName, sRelAlbumScriptFile), Path.Combine(AlbumMediaPath, this.AudioFileOutputName)));
                    sTargetFull = Path.Combine(Path.Combine(Settings.PublishPath, sRelAlbumScriptPath), Path.Combine(AlbumMediaPath, oSourceFile.Name));
                    publishAddFile(oSourceFile, "I", sTargetFull, ref LocalFilePath, ref TotalFiles, ref TotalSize);
                }

                // theme files
                for (i = 0; i <= this.MainForm.lvwThemes.Items.Count - 1; i++)
                {
                    // A theme contributes its script and its stylesheet independently. Each one is
                    // added only when its source path is not "".
                    oAlbumTheme = new AlbumTheme(MainForm.lvwThemes.Items[i]);

                    if (oAlbumTheme.ScriptSourcePath != "")
                    {
                        oSourceFile = new FileInfo(Path.Combine(Path.Combine(OutputRootFolder.FullName, sRelAlbumScriptFile), Path.Combine(AlbumThemePath, oAlbumTheme.ScriptOutputName)));
                        sTargetFull = Path.Combine(Path.Combine(Settings.PublishPath, sRelAlbumScriptPath), Path.Combine(AlbumThemePath, oSourceFile.Name));
                        publishAddFile(oSourceFile, "A", sTargetFull, ref LocalFilePath, ref TotalFiles, ref TotalSize);
                    }

                    if (oAlbumTheme.StylesheetSourcePath != "")
                    {
                        oSourceFile = new FileInfo(Path.Combine(Path.Combine(OutputRootFolder.FullName, sRelAlbumScriptFile), Path.Combine(AlbumThemePath, oAlbumTheme.StylesheetOutputName)));
                        sTargetFull = Path.Combine(Path.Combine(Settings.PublishPath, sRelAlbumScriptPath), Path.Combine(AlbumThemePath, oSourceFile.Name));
                        publishAddFile(oSourceFile, "A", sTargetFull, ref LocalFilePath, ref TotalFiles, ref TotalSize);
                    }
                }

                // page files
                for (j = 0; j <= this.MainForm.lvwPages.Items.Count - 1; j++)
                {
                    // Every page yields one image per variant, so 10 pages with 3 variants add 30
                    // image entries. getAdjustedFilename derives each name from the page's image
                    // name and the variant's format.
                    oAlbumPage = new AlbumPage(MainForm.lvwPages.Items[j]);

                    // variant image files
                    for (i = 0; i <= this.MainForm.lvwVariants.Items.Count - 1; i++)
                    {
                        oSourceFile = new FileInfo(Path.Combine(Path.Combine(OutputRootFolder.FullName, sRelAlbumScriptFile), Path.Combine(AlbumImagePath, Path.Combine(oAlbumVariants[i].Path, getAdjustedFilename(oAlbumPage.ImageOutputName, oAlbumVariants[i].Format)))));
                        sTargetFull = Path.Combine(Path.Combine(Settings.PublishPath, sRelAlbumScriptPath), Path.Combine(AlbumImagePath, Path.Combine(oAlbumVariants[i].Path, oSourceFile.Name)));
                        publishAddFile(oSourceFile, "I", sTargetFull, ref LocalFilePath, ref TotalFiles, ref TotalSize);
                    }

                    // media files
                    if (oAlbumPage.MediaSourcePath != "")
                    {
                        // Media is added only for pages whose media source path is set.
                        oSourceFile = new FileInfo(Path.Combine(Path.Combine(OutputRootFolder.FullName, sRelAlbumScriptFile), Path.Combine(AlbumMediaPath, oAlbumPage.MediaOutputName)));
                        sTargetFull = Path.Combine(Path.Combine(Settings.PublishPath, sRelAlbumScriptPath), Path.Combine(AlbumMediaPath, oSourceFile.Name));
                        publishAddFile(oSourceFile, "I", sTargetFull, ref LocalFilePath, ref TotalFiles, ref TotalSize);
                    }
                }

                // find unknown target folders
                if (Settings.PublishDeleteOrphan)
                {
                    // The current folders are joined into one delimited string such as
                    // "|www|www/a|". Searching it for "|x|" matches whole entries only, so "www"
                    // does not match inside "www/a".
                    sRelAlbumPagePath = "|";
                    for (i = 0; i <= TargetFolderPath.Count - 1; i++)
                    {
                        sRelAlbumPagePath = sRelAlbumPagePath + TargetFolderPath[i] + "|";
                    }

                    foreach (XmlNode oNode in oLogPUB.SelectNodes("folder"))
                    {
                        // A folder logged by the previous run that is not produced now is queued
                        // for deletion and dropped from the log. The queue keeps the log's order.
                        sTargetPath = oNode.Attributes.GetNamedItem("targetpath").Value;
                        if (sRelAlbumPagePath.IndexOf("|" + sTargetPath + "|") == -1)
                        {
                            OrphanDirectory.Add(sTargetPath);
                            oLogPUB.RemoveChild(oNode);
                        }
                    }
                }

                // find unknown target files
                if (Settings.PublishDeleteOrphan)
                {
                    // Files are keyed as source>target. A file whose target stays the same but
                    // whose source changed also counts as an orphan: it is deleted below and then
                    // uploaded again.
                    sRelAlbumScriptFile = "|";
                    for (i = 0; i <= LocalFilePath.Count - 1; i++)
                    {
                        oFTPSourceFile = (FTPFileInfo)LocalFilePath[i];
                        sRelAlbumScriptFile = sRelAlbumScriptFile + oFTPSourceFile.SourcePath + ">" + oFTPSourceFile.TargetPath + "|";
                    }

                    foreach (XmlNode oNode in oLogPUB.SelectNodes("file"))
                    {
                        sTargetPath = oNode.Attributes.GetNamedItem("sourcepath").Value;
                        sTargetURI = oNode.Attributes.GetNamedItem("targetpath").Value;
                        if (sRelAlbumScriptFile.IndexOf("|" + sTargetPath + ">" + sTargetURI + "|") == -1)
                        {
                            OrphanFile.Add(sTargetURI);
                            oLogPUB.RemoveChild(oNode);
                        }
                    }
                }

                // log into the remote server
                MainForm.ProgressDualDialog.MessageSub = "Logging in...";
                // The connection is opened only after all local generation and indexing, so an
                // earlier failure never contacts the server.
                oConnection = new FtpUploadConnection(Settings.PublishHost, Settings.PublishUsername, Settings.PublishPassword);
                oConnection.Login();
                // A cancel made while logging in is honoured before anything on the server
                // changes.
                if (MainForm.ProgressDualDialog.Stop)
                {
                    throw new InterruptedByUserException();
                }

                // delete unknown target files
                if (Settings.PublishDeleteOrphan && OrphanFile.Count > 0)
                {
                    MainForm.ProgressDualDialog.MessageSub = "Deleting files...";
                    MainForm.ProgressDualDialog.ValueSub = 0;
                    MainForm.ProgressDualDialog.MaximumSub = OrphanFile.Count;
                    for (i = 0; i <= OrphanFile.Count - 1; i++)
                    {
                        try
                        {
                            // Each failed delete is ignored, for example when the file is already
                            // gone, so one bad entry does not stop the rest.
                            oConnection.DeleteFile((string)OrphanFile[i]);
                        }
                        catch
                        {
                        }
                        MainForm.ProgressDualDialog.ValueSub = i + 1;
                        if (MainForm.ProgressDualDialog.Stop)
                        {
                            throw new InterruptedByUserException();
                        }
                    }
                }

                // delete unknown target folders
                if (Settings.PublishDeleteOrphan && OrphanDirectory.Count > 0)
                {
                    MainForm.ProgressDualDialog.MessageSub = "Deleting folders...";
                    MainForm.ProgressDualDialog.ValueSub = 0;
                    MainForm.ProgressDualDialog.MaximumSub = OrphanDirectory.Count;
                    // folders need to be deleted in descending order
                    for (i = 0; i <= OrphanDirectory.Count - 1; i++)
                    {
                        try
                        {
                            // The index Count-1-i walks the queue backwards. For 3 entries it
                            // deletes 2, then 1, then 0.
                            oConnection.DeleteDirectory((string)OrphanDirectory[OrphanDirectory.Count - 1 - i]);
                        }
                        catch
                        {
                        }
                        MainForm.ProgressDualDialog.ValueSub = i + 1;
                        if (MainForm.ProgressDualDialog.Stop)
                        {
                            throw new InterruptedByUserException();
                        }
                    }
                }

                // create necessary foldres
                MainForm.ProgressDualDialog.MessageSub = "Creating folders...";
                MainForm.ProgressDualDialog.ValueSub = 0;
                MainForm.ProgressDualDialog.MaximumSub = TargetFolderPath.Count;
                // Every needed folder is created on every run, parents before children. An
                // exception from CreateDirectory is not caught here and ends the publish with the
                // failure message.
                for (i = 0; i <= TargetFolderPath.Count - 1; i++)
                {
                    // create remote folder
                    oConnection.CreateDirectory((string)TargetFolderPath[i]);
                    MainForm.ProgressDualDialog.ValueSub = i + 1;

                    // add node if necessary
                    // select existing transfer if possible
                    oLogFOL = (XmlElement)oLogPUB.SelectSingleNode("folder[@targetpath=" + xpathLiteral((string)TargetFolderPath[i]) + "]");
                    // A folder node is added only once per path, so repeated runs do not grow
                    // duplicate entries.
                    if (oLogFOL == null)
                    {
                        oLogFOL = oXML.CreateElement("folder");
                        oLogFOL.SetAttribute("targetpath", (string)TargetFolderPath[i]);
                        oLogPUB.AppendChild(oLogFOL);
                    }

                    if (MainForm.ProgressDualDialog.Stop)
                    {
                        throw new InterruptedByUserException();
                    }
                }

                // transfer necessary files
                MainForm.ProgressDualDialog.ValueMain = 0;
                // The main bar counts bytes of source files across the whole transfer phase, while
                // the sub message shows the file number.
                MainForm.ProgressDualDialog.MaximumMain = TotalSize;
                for (i = 0; i <= LocalFilePath.Count - 1; i++)
                {
                    // establish previous remote condition
                    oFTPSourceFile = (FTPFileInfo)LocalFilePath[i];
                    try
                    {
                        // The remote time and size are read before deciding. If they can't be
                        // read, for example because the file doesn't exist yet, the fields keep
                        // their earlier values and the compare below is likely to fail.
                        oFTPSourceFile.TargetTime = oConnection.GetFileTime(oFTPSourceFile.TargetPath);
                        oFTPSourceFile.TargetSize = oConnection.GetFileSize(oFTPSourceFile.TargetPath);
                    }
                    catch
                    { }
                    oFTPSourceFile.Action = "Transfer";

                    // select existing transfer if possible
                    oLogFIL = (XmlElement)oLogPUB.SelectSingleNode("file[@targetpath=" + xpathLiteral(oFTPSourceFile.TargetPath) + " and @sourcepath=" + xpathLiteral(oFTPSourceFile.SourcePath) + "]");
                    // A new file node is appended only the first time this source and target pair
                    // is seen.
                    if (oLogFIL == null)
                    {
                        oLogFIL = oXML.CreateElement("file");
                        oLogPUB.AppendChild(oLogFIL);
                    }
                    else
                    {
                        // A file is skipped only when all four stored values equal the current
                        // ones. Remote values are compared as they are on the server, so a remote
                        // file changed by anything else is uploaded again. The "g" and "s" formats
                        // match the ones used when writing the values, so equal values produce
                        // equal strings.
                        if (Settings.PublishSkipUnchanged)
                        {
                            Continue = true;
                            Continue = Continue && (oLogFIL.GetAttribute("targetsize") == oFTPSourceFile.TargetSize.ToString("g"));
                            Continue = Continue && (oLogFIL.GetAttribute("targettime") == oFTPSourceFile.TargetTime.ToString("s"));
                            Continue = Continue && (oLogFIL.GetAttribute("sourcesize") == oFTPSourceFile.SourceSize.ToString("g"));
                            Continue = Continue && (oLogFIL.GetAttribute("sourcetime") == oFTPSourceFile.SourceTime.ToString("s"));
                            if (Continue)
                            {
                                oFTPSourceFile.Action = "Skip";
                            }
                        }
                    }

                    // perform transfer if necessary
                    if (oFTPSourceFile.Action == "Skip")
                    {
                        MainForm.ProgressDualDialog.MessageSub = "Skipping file " + (i + 1).ToString() + " / " + LocalFilePath.Count.ToString();
                        // A skipped file still advances the main bar by its size. At 1536000 of
                        // 3072000 bytes, the text reads "1,500 / 3,000 KB".
                        MainForm.ProgressDualDialog.ValueMain = MainForm.ProgressDualDialog.ValueMain + oFTPSourceFile.SourceSize;
                        MainForm.ProgressDualDialog.MessageMain = (MainForm.ProgressDualDialog.ValueMain / 1024).ToString("#,##0") + " / " + (MainForm.ProgressDualDialog.MaximumMain / 1024).ToString("#,##0") + " KB";
                        oFTPSourceFile.Result = "Skip";
                    }
                    else
                    {
                        MainForm.ProgressDualDialog.MessageSub = "Uploading file " + (i + 1).ToString() + " / " + LocalFilePath.Count.ToString();

                        // perform transfer
                        oConnection.Upload(oFTPSourceFile.SourcePath, oFTPSourceFile.TargetPath, oFTPSourceFile.FileType, MainForm.ProgressDualDialog);
                        oFTPSourceFile.TargetTime = oConnection.GetFileTime(oFTPSourceFile.TargetPath);
                        oFTPSourceFile.TargetSize = oConnection.GetFileSize(oFTPSourceFile.TargetPath);
                        oFTPSourceFile.Result = "Transfer";
                    }

                    // log transfer
                    oLogFIL.SetAttribute("result", oFTPSourceFile.Result);
                    oLogFIL.SetAttribute("sourcepath", oFTPSourceFile.SourcePath);
                    oLogFIL.SetAttribute("sourcesize", oFTPSourceFile.SourceSize.ToString("g"));
                    oLogFIL.SetAttribute("sourcetime", oFTPSourceFile.SourceTime.ToString("s"));
                    oLogFIL.SetAttribute("targetpath", oFTPSourceFile.TargetPath);
                    oLogFIL.SetAttribute("targetsize", oFTPSourceFile.TargetSize.ToString("g"));
                    oLogFIL.SetAttribute("targettime", oFTPSourceFile.TargetTime.ToString("s"));

                    // break if cancel status is set
                    if (MainForm.ProgressDualDialog.Stop)
                    {
                        throw new InterruptedByUserException();
                    }
                }

                // albumy complete
                MainForm.ProgressDualDialog.MessageSub = "Completed successfully";

                // delete temporary html and js files
                try
                {
                    // Both temporary files exist only when the formats differed. Otherwise these
                    // variables are null, the Delete call throws, and the empty catch absorbs it.
                    PublishedPageFile.Delete();
                }
                catch
                { }
                try
                {
                    PublishedScriptFile.Delete();
                }
                catch
                { }

                // save publish log
                // close and dispose objects sensitive to disposal order
                // delay short time for file handle release
                try
                {
                    // The log is saved only on this successful path. After a cancel or failure,
                    // the orphan removals and new entries stay in memory and the log on disk keeps
                    // its previous content.
                    oXML.Save(Settings.PublishLogPath);
                }
                catch (Exception Problem)
                {
                    MessageBox.Show("Unable to save publish log:\n\n" + Problem.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // The connection is closed and the variable set to null, so the finally block does
                // not dispose it a second time.
                oConnection.Close();
                oConnection.Dispose();
                oConnection = null;
                System.Threading.Thread.Sleep(1000);
                // This is reached only when every phase completed.
                PublishResult = "Good";

            }
            catch (InterruptedByUserException)
            {
                // A cancel is reported with its own value, separate from failure messages.
                PublishResult = "Cancel";
            }
            catch (Exception Problem)
            {
                // Exceptions from generation, indexing, login, folder creation or upload all end
                // here with their message appended.
                PublishResult = "Album was not published due to the following problem:\n\n" + Problem.Message;
            }
            finally
            {
                // A cancelled or failed run closes its connection too; a failure to close changes nothing more.
                try
                {
                    if (oConnection != null) oConnection.Dispose();
                }
                catch
                { }
            }

            // The dialog is hidden after the finally block, whatever the outcome.
            MainForm.ProgressDualDialog.Hide();
        }
        /// <summary>
        /// Adds WorkPath and each of its ancestors to WorkList as forward-slash paths, skipping
        /// ones already present. "www\a/b" adds "www", "www/a" and "www/a/b" in that order, so a
        /// parent always precedes its children.
        /// </summary>
        private void publishAddFolder(string WorkPath, ref ArrayList WorkList)
        {
            char[] WorkChar = { '\\', '/' };
            string[] WorkArray;
            string WorkString;
            int i;

            // Splitting on both separators accepts mixed input. Empty segments from leading,
            // trailing or doubled separators are skipped, so "/www/" adds just "www".
            WorkArray = WorkPath.Split(WorkChar);
            WorkString = "";
            for (i = 0; i <= WorkArray.Length - 1; i++)
            {
                if (WorkArray[i].Length > 0)
                {
                    // Combining with "" returns just the segment. Backslashes are replaced so
                    // every entry uses "/", the form compared against the log and sent to the
                    // server.
                    WorkString = Path.Combine(WorkString, WorkArray[i]).Replace(@"\", "/");
                    // IndexOf is a linear search, which keeps shared ancestors from being listed
                    // twice.
                    if (WorkList.IndexOf(WorkString) == -1)
                    {
                        WorkList.Add(WorkString);
                    }
                }
            }
            // The message shows how many distinct folders are known so far.
            MainForm.ProgressDualDialog.MessageSub = "Indexing folder " + WorkList.Count.ToString();
        }

        /// <summary>
        /// Quotes a path as an XPath string literal, also when it holds apostrophes
        /// </summary>
        private static string xpathLiteral(string Value)
        {
            // A value without an apostrophe is simply wrapped in single quotes. "it's" instead
            // becomes concat('it', "'", 's'), which XPath evaluates back to it's.
            if (Value.IndexOf("'") == -1)
            {
                return "'" + Value + "'";
            }
            // XPath has no escape in a literal, so each apostrophe is joined in from a double-quoted one.
            return "concat('" + Value.Replace("'", "', \"'\", '") + "')";
        }

        /// <summary>
        /// Remove a published album from FTP site and from the publish log
        /// </summary>
        public void Unpublish()
        {
            // The publication to remove is matched on three fields used as inputs here:
            // PublishFilename against the logged datetime, PublishFormat against sourcepath, and
            // PublishResult against targetpath. PublishResult is then overwritten with the
            // outcome. Files are deleted before folders, because a folder usually can't be removed
            // while it still holds files.
            XmlDocument oXML = new XmlDocument();
            XmlNode oLogDOC;
            XmlElement oLogPUB;
            XmlNode oTempNode;
            int i;
            ArrayList TargetFolderPath = new ArrayList();
            ArrayList TargetFilePath = new ArrayList();
            FtpUploadConnection oConnection = null;

            try
            {
                // open up log file
                try
                {
                    // When no log can be loaded, the fresh empty log has no publish element, so
                    // the lookup below fails with the "Unable to locate" message.
                    oXML.Load(Settings.PublishLogPath);
                    oLogDOC = oXML.DocumentElement.SelectSingleNode("/publishlog");
                }
                catch
                {
                    oTempNode = oXML.InsertBefore(oXML.CreateXmlDeclaration("1.0", null, null), oXML.DocumentElement);
                    oLogDOC = oXML.InsertAfter(oXML.CreateElement("publishlog"), oTempNode);
                }

                // select publication element
                oLogPUB = (XmlElement)oLogDOC.SelectSingleNode("publish[@datetime=" + xpathLiteral(PublishFilename) + " and @sourcepath=" + xpathLiteral(PublishFormat) + " and @targetpath=" + xpathLiteral(PublishResult) + "]");
                // No server contact happens when the entry isn't found.
                if (oLogPUB == null)
                {
                    throw new Exception("Unable to locate selected album in publish log");
                }
                // Both lists keep the log's order. Folder nodes were appended parent-first, so
                // reversing them removes children first.
                foreach (XmlNode oNode in oLogPUB.SelectNodes("folder"))
                {
                    TargetFolderPath.Add(oNode.Attributes.GetNamedItem("targetpath").Value);
                }
                foreach (XmlNode oNode in oLogPUB.SelectNodes("file"))
                {
                    TargetFilePath.Add(oNode.Attributes.GetNamedItem("targetpath").Value);
                }

                // log into the remote server
                MainForm.ProgressDualDialog.MessageSub = "Logging in...";
                oConnection = new FtpUploadConnection(Settings.PublishHost, Settings.PublishUsername, Settings.PublishPassword);
                // Login happens only after the entry and its lists are known.
                oConnection.Login();
                if (MainForm.ProgressDualDialog.Stop)
                {
                    throw new InterruptedByUserException();
                }

                // delete target files
                if (TargetFilePath.Count > 0)
                {
                    MainForm.ProgressDualDialog.MessageSub = "Deleting files...";
                    MainForm.ProgressDualDialog.ValueSub = 0;
                    MainForm.ProgressDualDialog.MaximumSub = TargetFilePath.Count;
                    for (i = 0; i <= TargetFilePath.Count - 1; i++)
                    {
                        try
                        {
                            // A file that can't be deleted, for example because it is already
                            // gone, is passed over.
                            oConnection.DeleteFile((string)TargetFilePath[i]);
                        }
                        catch
                        { }
                        MainForm.ProgressDualDialog.ValueSub = i + 1;
                        if (MainForm.ProgressDualDialog.Stop)
                        {
                            throw new InterruptedByUserException();
                        }
                    }
                }

                // delete target folders
                if (TargetFolderPath.Count > 0)
                {
                    MainForm.ProgressDualDialog.MessageSub = "Deleting folders...";
                    // The folder phase reports on the main bar, while the file phase uses the sub
                    // bar.
                    MainForm.ProgressDualDialog.ValueMain = 0;
                    MainForm.ProgressDualDialog.MaximumMain = TargetFolderPath.Count;
                    // folders need to be deleted in descending order
                    for (i = 0; i <= TargetFolderPath.Count - 1; i++)
                    {
                        try
                        {
                            // The reverse index starts from the last logged folder, the deepest
                            // one when the log was written parent-first.
                            oConnection.DeleteDirectory((string)TargetFolderPath[TargetFolderPath.Count - 1 - i]);
                        }
                        catch
                        { }
                        MainForm.ProgressDualDialog.ValueMain = i + 1;
                        if (MainForm.ProgressDualDialog.Stop)
                        {
                            throw new InterruptedByUserException();
                        }
                    }
                }

                // remove publish node from log
                oLogDOC.RemoveChild(oLogPUB);

                // albumy complete
                MainForm.ProgressDualDialog.MessageSub = "Completed successfully";

                // save publish log
                // close and dispose objects sensitive to disposal order
                // delay short time for file handle release
                try
                {
                    // The publish element is removed only after both delete phases. A cancel or
                    // failure skips this save, so the entry stays in the log on disk and the
                    // unpublish can be run again.
                    oXML.Save(Settings.PublishLogPath);
                }
                catch (Exception Problem)
                {
                    MessageBox.Show("Unable to save publish log:\n\n" + Problem.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // The variable is set to null after closing so the finally block has nothing left
                // to dispose.
                oConnection.Close();
                oConnection.Dispose();
                oConnection = null;
                System.Threading.Thread.Sleep(1000);
                // Success is reported with the same "Good" value Publish uses.
                PublishResult = "Good";

            }
            catch (InterruptedByUserException)
            {
                // A cancel leaves the log file untouched.
                PublishResult = "Cancel";
            }
            catch (Exception Problem)
            {
                // The message wording differs from Publish so the caller can show it as is.
                PublishResult = "Album was not unpublished due to the following problem:\n\n" + Problem.Message;
            }
            finally
            {
                // A cancelled or failed run closes its connection too; a failure to close changes nothing more.
                try
                {
                    // Disposal errors are ignored because PublishResult is already set at this
                    // point.
                    if (oConnection != null) oConnection.Dispose();
                }
                catch
                { }
            }

            // The dialog is hidden after every outcome, as in Publish.
            MainForm.ProgressDualDialog.Hide();
        }
    }
}
