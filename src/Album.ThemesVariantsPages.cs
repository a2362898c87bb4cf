/*
 * Writes the album's JavaScript data script and reads it back. The build methods emit
 * "album"-prefixed assignments for themes, variants and pages, and BuildAlbumScript writes these
 * sections in a fixed order to one file. ScriptParseVariants fills the variant list view from a
 * script and leaves a common path stem in WorkImagePathStem. ScriptParsePages then fills WorkPages
 * and hands them to parsePages or openPages, which run on the progress dialog's worker thread and
 * insert the pages into the page list view; openPages relies on WorkImagePath and the stem. A Mode
 * of "Save" selects output names, and any other mode selects preview names.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Telvovik
{
  public partial class Album 
  {
    /// <summary>
    /// Emits the theme arrays. The arrays are sized Count + 1, and the script's own counter starts
    /// at 0 and is incremented before each entry, so entries sit at 1..Count and slot 0 stays
    /// unused. For example, two themes give albumThemeCount = 2, arrays of length 3, and names at
    /// [1] and [2].
    /// </summary>
    private string ScriptBuildThemes(string Mode)
    {
      string jPrefix = "album"; //for uniquness against other Javanscript variables
      string Newline = "\r\n";

      StringBuilder sbResult = new StringBuilder (4096);

      int i;
      AlbumTheme Theme;

      sbResult.Append(jPrefix + "ThemeCount = " + MainForm.lvwThemes.Items.Count.ToString() + Newline);
      sbResult.Append(jPrefix + "ThemeName = new Array(" + jPrefix + "ThemeCount + 1)" + Newline);
      sbResult.Append(jPrefix + "ThemePathJS = new Array(" + jPrefix + "ThemeCount + 1)" + Newline);
      sbResult.Append(jPrefix + "ThemePathCSS = new Array(" + jPrefix + "ThemeCount + 1)" + Newline);
      // Converts the 0-based list index to the script's 1-based numbering, so the third list item
      // (Index 2) is written as 3. With no default theme the script gets 1.
      sbResult.Append(jPrefix + "ThemeDefault = " + (albDefaultTheme != null ? (albDefaultTheme.Index + 1).ToString() : "1") + Newline);

      // The emitted "i = 0" and the per-entry "i++" keep the index inside the script, so the C#
      // loop counter is never written out.
      sbResult.Append("i = 0" + Newline);
      for (i = 0; i < MainForm.lvwThemes.Items.Count; i++)
      {
        Theme = new AlbumTheme(MainForm.lvwThemes.Items[i]);

        sbResult.Append("i++" + Newline);
        sbResult.Append(jPrefix + "ThemeName[i]    = \"" + Theme.Name + "\"" + Newline);

        // Emptiness is judged on the preview name in both modes; only when that is non-empty does
        // Save write the output name instead.
        if (Theme.ScriptPreviewName == "")
          sbResult.Append(jPrefix + "ThemePathJS[i]  = \"\"" + Newline);
        else
          sbResult.Append(jPrefix + "ThemePathJS[i]  = \"" + (Mode == "Save" ? Theme.ScriptOutputName : Theme.ScriptPreviewName) + "\"" + Newline);

        if (Theme.StylesheetPreviewName == "")
          sbResult.Append(jPrefix + "ThemePathCSS[i] = \"\"" + Newline);
        else
          sbResult.Append(jPrefix + "ThemePathCSS[i] = \"" + (Mode == "Save" ? Theme.StylesheetOutputName : Theme.StylesheetPreviewName) + "\"" + Newline);
      }

      return sbResult.ToString();
    }

    /// <summary>
    /// Rebuilds variants from a parsed script. The role keys hold 1-based variant numbers, and
    /// getScriptInteger's default of 0 marks a key as absent. Missing roles are derived from the
    /// others, and a positive BestVariantIndex overrides the best role. Each entry becomes an
    /// AlbumVariant appended to the list view. Afterwards a common stem is moved from the variant
    /// paths into AlbumImagePath.
    /// </summary>
    private void ScriptParseVariants(string Script, int BestVariantIndex)
    {
      string jPrefix = "album"; //for uniquness against other Javanscript variables

      //get variant counts
      int VariantCount = getScriptInteger(Script, jPrefix + "VariantCount", 1, 0);
      int SmallVariant = getScriptInteger(Script, jPrefix + "VariantSmall", 1, 0);
      int LargeVariant = getScriptInteger(Script, jPrefix + "VariantLarge", 1, 0);
      int PageVariant = getScriptInteger(Script, jPrefix + "VariantPage", 1, 0);
      int BestVariant = getScriptInteger(Script, jPrefix + "VariantBest", 1, 0);

      // Falls back to the older key names when the current small or page key is absent.
      if (SmallVariant == 0)
        SmallVariant = getScriptInteger(Script, jPrefix + "IndexVariant", 1, 0); //used prior to v2.0.1
      if (PageVariant == 0)
        PageVariant = getScriptInteger(Script, jPrefix + "PageVariant", 1, 0); //used prior to v2.0.1

      // Derives the large role when it is absent: it takes the variant after small when the page
      // variant lies more than one past small, and otherwise it takes small itself. For example,
      // small 1 and page 3 give large 2, while small 1 and page 2 give large 1.
      if (LargeVariant == 0 && SmallVariant > 0)
      {
        if (PageVariant > SmallVariant + 1)
          LargeVariant = SmallVariant + 1;
        else
          LargeVariant = SmallVariant;
      }
      // Derives the best role when it is absent. With count 4, small 1 and page 3, page lies
      // strictly between small and count, so best becomes 4. With page 4 the first test fails, so
      // best takes the page value, 4.
      if (BestVariant == 0)
      {
        if (SmallVariant > 0 && PageVariant > SmallVariant && PageVariant < VariantCount)
          BestVariant = VariantCount;
        else if (PageVariant > 0)
          BestVariant = PageVariant;
      }
      if (BestVariantIndex > 0)
        BestVariant = BestVariantIndex;

      if (VariantCount > 0)
      {
        AlbumVariant Variant;

        WorkImagePathStem = "";

        for (int i = 0; i < VariantCount; i++)
        {
          Variant = new AlbumVariant(this);
          Variant.SuspendStatus = true;

          // Passes i + 1 as the entry number, which matches the 1-based entries the build methods
          // write. A missing mode defaults to "Copy".
          Variant.Name = getScriptString(Script, jPrefix + "VariantName[i]", i + 1, "");
          Variant.Path = getScriptString(Script, jPrefix + "VariantPath[i]", i + 1, "");
          Variant.CompoundMode = getScriptString(Script, jPrefix + "VariantMode[i]", i + 1, "Copy");
          Variant.CompoundFormat = getScriptString(Script, jPrefix + "VariantFormat[i]", i + 1, "");

          // A role flag is set only while the album has no variant in that role, so a role
          // assigned earlier is not taken over by the parsed one.
          if (albSmallVariant == null && i + 1 == SmallVariant)
            Variant.SmallVariant = true;
          else
            Variant.SmallVariant = false;

          if (albLargeVariant == null && i + 1 == LargeVariant)
            Variant.LargeVariant = true;
          else
            Variant.LargeVariant = false;

          if (albPageVariant == null && i + 1 == PageVariant)
            Variant.PageVariant = true;
          else
            Variant.PageVariant = false;

          if (albBestVariant == null && i + 1 == BestVariant)
            Variant.BestVariant = true;
          else
            Variant.BestVariant = false;

          Variant.Insert(this.MainForm.lvwVariants, this.MainForm.lvwVariants.Items.Count);
          Variant.SuspendStatus = false;
        }

        // Walks every item in the list view, including variants that were there before this parse.
        // Each path is first passed through getCommonPath with itself, and the stem is then folded
        // pairwise, starting from the first path.
        for (int i = 0; i < this.MainForm.lvwVariants.Items.Count; i++)
        {
          Variant = new AlbumVariant(this.MainForm.lvwVariants.Items[i]);
          Variant.Path = getCommonPath(Variant.Path, Variant.Path);
          if (i == 0)
            WorkImagePathStem = Variant.Path;
          else
            WorkImagePathStem = getCommonPath(WorkImagePathStem, Variant.Path);
        }

        // The stem is moved only when it is non-empty and there are at least two variants. It is
        // appended to AlbumImagePath and cut from each path that starts with it; for example, a
        // stem "img/" turns "img/small" into "small".
        if (WorkImagePathStem.Length > 0 && this.MainForm.lvwVariants.Items.Count > 1)
        {
          this.AlbumImagePath += WorkImagePathStem;
          for (int i = 0; i < this.MainForm.lvwVariants.Items.Count; i++)
          {
            Variant = new AlbumVariant(this.MainForm.lvwVariants.Items[i]);
            if (Variant.Path.StartsWith(WorkImagePathStem))
              Variant.Path = Variant.Path.Remove(0, WorkImagePathStem.Length);
          }
        }
        else
        {
          // The stem stays in the variant path, so openPages must not add it again.
          WorkImagePathStem = "";
        }
      }
    }

    /// <summary>
    /// Emits the variant arrays in the same 1-based layout as themes. Absent small and large roles
    /// are written as 1, and absent page and best roles as the last variant; for example, three
    /// variants with no roles give small 1, large 1, page 3 and best 3.
    /// </summary>
    private string ScriptBuildVariants(string Mode)
    {
      string jPrefix = "album"; //for uniquness against other Javanscript variables
      string Newline = "\r\n";

      StringBuilder sbResult = new StringBuilder(2048);

      int i;
      AlbumVariant Variant;

      sbResult.Append(jPrefix + "VariantCount = " + MainForm.lvwVariants.Items.Count.ToString() + Newline);
      sbResult.Append(jPrefix + "VariantName = new Array(" + jPrefix + "VariantCount + 1)" + Newline);
      sbResult.Append(jPrefix + "VariantPath = new Array(" + jPrefix + "VariantCount + 1)" + Newline);
      sbResult.Append(jPrefix + "VariantMode = new Array(" + jPrefix + "VariantCount + 1)" + Newline);
      sbResult.Append(jPrefix + "VariantFormat = new Array(" + jPrefix + "VariantCount + 1)" + Newline);
      sbResult.Append(jPrefix + "VariantSmall = " + (albSmallVariant != null ? (albSmallVariant.Index + 1).ToString() : "1") + Newline);
      sbResult.Append(jPrefix + "VariantLarge = " + (albLargeVariant != null ? (albLargeVariant.Index + 1).ToString() : "1") + Newline);
      sbResult.Append(jPrefix + "VariantPage = " + (albPageVariant != null ? (albPageVariant.Index + 1).ToString() : MainForm.lvwVariants.Items.Count.ToString()) + Newline);
      sbResult.Append(jPrefix + "VariantBest = " + (albBestVariant != null ? (albBestVariant.Index + 1).ToString() : MainForm.lvwVariants.Items.Count.ToString()) + Newline);

      sbResult.Append("i = 0" + Newline);
      for (i = 0; i < MainForm.lvwVariants.Items.Count; i++)
      {
        Variant = new AlbumVariant(MainForm.lvwVariants.Items[i]);

        sbResult.Append("i++" + Newline);
        sbResult.Append(jPrefix + "VariantName[i]   = \"" + Variant.Name + "\"" + Newline);
        // Save writes the stored path, and other modes write PreviewPath.
        sbResult.Append(jPrefix + "VariantPath[i]   = \"" + (Mode == "Save" ? Variant.Path : Variant.PreviewPath) + "\"" + Newline);
        sbResult.Append(jPrefix + "VariantMode[i]   = \"" + Variant.CompoundMode + "\"" + Newline);
        sbResult.Append(jPrefix + "VariantFormat[i] = \"" + Variant.CompoundFormat + "\"" + Newline);
      }

      return sbResult.ToString();
    }

    /// <summary>
    /// Loads pages from a script. The image folder is resolved as AlbumPagePath + albumPathImage +
    /// the source variant's path, and the media folder from albumPathMedia. Each page records an
    /// image or media file only if that file exists on disk. The pages are then inserted by a
    /// worker thread while the progress dialog is shown modally. Nothing happens when PageCount is
    /// 0 or absent.
    /// </summary>
    private void ScriptParsePages(string Script, string AlbumPagePath, AlbumVariant SourceVariant, string DialogTitle, string Mode)
    {
      string jPrefix = "album"; //for uniquness against other Javanscript variables

      // Kept in a field rather than a local because openPages reads it from the worker thread.
      WorkImagePath = System.IO.Path.Combine(AlbumPagePath, getScriptString(Script, jPrefix + "PathImage", 1, ""));
      string Folder = System.IO.Path.Combine(WorkImagePath, SourceVariant.Path);
      string MediaPath = System.IO.Path.Combine(AlbumPagePath, getScriptString(Script, jPrefix + "PathMedia", 1, ""));

      //get page count
      int PageCount = getScriptInteger(Script, jPrefix + "PageCount", 1, 0);
      int TitlePage = getScriptInteger(Script, jPrefix + "TitlePage", 1, 0);

      //add pages to list view
      if (PageCount > 0)
      {
        this.WorkPages = new AlbumPage[PageCount];
        for (int i = 0; i < PageCount; i++)
        {
          this.WorkPages[i] = new AlbumPage(this);
          this.WorkPages[i].SuspendStatus = true;

          // Page names and links are decoded here, matching getJavaScriptEncoded in
          // ScriptBuildPages.
          this.WorkPages[i].Description = getJavaScriptDecoded(getScriptString(Script, jPrefix + "PageName[i]", i + 1, ""));
          this.WorkPages[i].ExternalLink = getJavaScriptDecoded(getScriptString(Script, jPrefix + "PageLink[i]", i + 1, ""));

          // Marks the title page only when the album has none yet.
          if (albTitlePage == null && i + 1 == TitlePage)
            this.WorkPages[i].TitlePage = true;
          else
            this.WorkPages[i].TitlePage = false;

          string Filename = getScriptString(Script, jPrefix + "ImageFile[i]", i + 1, "");
          if (Filename != "")
          {
            FileInfo fiImage;
            try
            {
              // The file name is adjusted for the source variant's format before the lookup. Any
              // exception while building the path is swallowed, and the page then has no image.
              fiImage = new FileInfo(Path.Combine(Folder, getAdjustedFilename(Filename, SourceVariant.Format)));
              if (fiImage.Exists)
              {
                this.WorkPages[i].ImageOutputName = fiImage.Name;
                this.WorkPages[i].ImageSourcePath = fiImage.FullName;

                // A page with no name takes its file name without extension, so "beach.jpg" gives
                // "beach".
                if (this.WorkPages[i].Description == "")
                  this.WorkPages[i].Description = System.IO.Path.GetFileNameWithoutExtension(fiImage.Name);

                if (Mode == "Open")
                {
                  // Undoes ScriptBuildPages' array literal: Substring(2) drops the leading "[,"
                  // and Replace drops "]", so "[,120,640]" becomes "120,640". A missing key yields
                  // the three-space default, which leaves a single space; openPages takes that
                  // space to mean the sizes must be measured.
                  this.WorkPages[i].ImageWidthList = getScriptString(Script, jPrefix + "ImageWidth[i]", i + 1, "   ").Substring(2).Replace("]", "");
                  this.WorkPages[i].ImageHeightList = getScriptString(Script, jPrefix + "ImageHeight[i]", i + 1, "   ").Substring(2).Replace("]", "");
                  this.WorkPages[i].ImageBytesList = getScriptString(Script, jPrefix + "ImageSize[i]", i + 1, "   ").Substring(2).Replace("]", "");
                }
              }
            }
            catch
            { /* do nothing */ }
          }

          Filename = getScriptString(Script, jPrefix + "MediaFile[i]", i + 1, "");
          if (Filename != "")
          {
            FileInfo fiMedia;
            try
            {
              // The media file is looked for first in the media folder and then in the variant's
              // image folder.
              fiMedia = new FileInfo(System.IO.Path.Combine(MediaPath, Filename));
              if (!fiMedia.Exists)
                fiMedia = new FileInfo(Path.Combine(Folder, Filename));

              if (fiMedia.Exists)
              {
                this.WorkPages[i].MediaOutputName = fiMedia.Name;
                this.WorkPages[i].MediaSourcePath = fiMedia.FullName;

                if (Mode == "Open")
                  this.WorkPages[i].MediaBytes = getScriptInteger(Script, jPrefix + "MediaSize[i]", i + 1, 0);
              }
            }
            catch
            { /* do nothing */ }
          }

          this.WorkPages[i].SuspendStatus = false;
        }

        // ShowDialog blocks until a worker calls Hide. The worker is chosen by Mode: openPages for
        // "Open" and parsePages otherwise.
        this.MainForm.ProgressDialog.Text = Application.ProductName;
        this.MainForm.ProgressDialog.Title = DialogTitle;
        if (Mode == "Open")
          this.MainForm.ProgressDialog.WorkerThread = new Thread(new ThreadStart(this.openPages));
        else
          this.MainForm.ProgressDialog.WorkerThread = new Thread(new ThreadStart(this.parsePages));

        this.MainForm.ProgressDialog.ShowDialog(this.MainForm);
        // The shared work fields are cleared only after the dialog returns, so they hold state for
        // this one load.
        this.WorkPages = null;
        this.WorkImagePath = "";
        this.WorkImagePathStem = "";
      }
    }

    /// <summary>
    /// Worker for non-Open loads. It inserts each prepared page into the page list view and
    /// advances the progress bar. When Stop is set, the remaining pages are not inserted.
    /// </summary>
    private void parsePages()
    {
      this.MainForm.ProgressDialog.Refresh();
      this.MainForm.ProgressDialog.Maximum = this.WorkPages.Length;

      for (int i = 0; i < this.WorkPages.Length; i++)
      {
        if (this.MainForm.ProgressDialog.Stop)
          break;

        this.MainForm.ProgressDialog.Message = "Loading page: " + (i + 1).ToString() + "/" + this.WorkPages.Length.ToString();

        // Appending at the current end keeps the pages in script order, after any pages already in
        // the list.
        this.WorkPages[i].Insert(this.MainForm.lvwPages, this.MainForm.lvwPages.Items.Count);
        this.MainForm.ProgressDialog.Value = i + 1;
      }

      this.MainForm.ProgressDialog.Hide();
    }

    /// <summary>
    /// Worker for the Open mode. Each page is inserted and its thumbnail is loaded from the small
    /// or large variant, as the ThumbOpening setting selects. Each variant's copy of the image is
    /// then copied into the preview folder, and per-variant byte sizes are gathered when the script
    /// had none. A failing variant is reported without stopping the page.
    /// </summary>
    private void openPages()
    {
      this.MainForm.ProgressDialog.Refresh();
      this.MainForm.ProgressDialog.Maximum = this.WorkPages.Length;

      int i;
      // Takes the variants from the list view once, before the page loop, so each page's
      // per-variant work reads them from this array.
      AlbumVariant[] Variants = new AlbumVariant[this.MainForm.lvwVariants.Items.Count];
      for (i = 0; i < this.MainForm.lvwVariants.Items.Count; i++)
        Variants[i] = new AlbumVariant(this.MainForm.lvwVariants.Items[i]);

      {
        FileInfo fi;
        string SearchPath, PreviewFilename, BytesList;
        for (i = 0; i < this.WorkPages.Length; i++)
        {
          if (this.MainForm.ProgressDialog.Stop)
            break;

          this.MainForm.ProgressDialog.Message = "Opening page: " + (i + 1).ToString() + "/" + this.WorkPages.Length.ToString();

          this.WorkPages[i].Insert(this.MainForm.lvwPages, this.MainForm.lvwPages.Items.Count);

          // ThumbOpening 0 loads from the small variant and 1 from the large variant, each
          // resolved as WorkImagePath + stem + the variant path. Any other value, or a missing
          // role, calls UpdateImage with false and an empty path.
          if (this.Settings.ThumbOpening == 0 && this.albSmallVariant != null)
            this.WorkPages[i].UpdateImage(false, false, true, System.IO.Path.Combine(System.IO.Path.Combine(this.WorkImagePath, this.WorkImagePathStem), Variants[albSmallVariant.Index].Path));
          else if (this.Settings.ThumbOpening == 1 && this.albLargeVariant != null)
            this.WorkPages[i].UpdateImage(false, false, true, System.IO.Path.Combine(System.IO.Path.Combine(this.WorkImagePath, this.WorkImagePathStem), Variants[albLargeVariant.Index].Path));
          else
            this.WorkPages[i].UpdateImage(false, false, false, "");

          BytesList = "";
          for (int v = 0; v < Variants.Length; v++)
          {
            try
            {
              // Each variant's copy is expected under the same file name as the page's source
              // image, adjusted for that variant's format.
              SearchPath = Path.Combine(Path.Combine(Path.Combine(WorkImagePath, WorkImagePathStem), Variants[v].Path), Path.GetFileName(this.WorkPages[i].ImageSourcePath));
              fi = new FileInfo(getAdjustedFilename(SearchPath, Variants[v].Format));

              PreviewFilename = getAdjustedFilename(Path.Combine(PreviewImageFolder.FullName, Variants[v].PreviewPath, this.WorkPages[i].ImagePreviewName), Variants[v].Format);
              // The preview copy overwrites an existing file of the same name.
              File.Copy(fi.FullName, PreviewFilename, true);

              // A single space is the sentinel ScriptParsePages leaves when the script had no
              // sizes. Each size is added after a leading comma, so sizes 1200 and 5400 give
              // ",1200,5400", and the Substring(1) below yields "1200,5400".
              if (this.WorkPages[i].ImageBytesList == " ")
                BytesList = BytesList + "," + fi.Length.ToString();
            }
            catch (Exception xx)
            {
              MessageBox.Show(xx.Message);
              // A failure on one variant is reported, and the remaining variants are still tried.
              // Its size is kept as 0, the mark for "regenerate", so later sizes keep their index.
              if (this.WorkPages[i].ImageBytesList == " ")
                BytesList = BytesList + ",0";
              continue;
            }
          }
          // With no variants no size was gathered, and the list stays empty.
          if (this.WorkPages[i].ImageBytesList == " ")
            this.WorkPages[i].ImageBytesList = BytesList.Length > 0 ? BytesList.Substring(1) : "";

          // Media is updated after all image variants of the page have been handled.
          this.WorkPages[i].UpdateMedia();

          this.MainForm.ProgressDialog.Value = i + 1;
        }
      }

      this.MainForm.ProgressDialog.Hide();
    }

    /// <summary>
    /// Emits the page arrays in the same 1-based layout. The size, width and height lists are
    /// written as array literals that begin with an empty element, so value 1 lines up with variant
    /// 1; for example, "1200,5400" becomes "[,1200,5400]". ScriptParsePages strips this back off.
    /// </summary>
    private string ScriptBuildPages(string Mode)
    {
      string jPrefix = "album"; //for uniquness against other Javanscript variables
      string Newline = "\r\n";

      StringBuilder sbResult = new StringBuilder (65536);

      int i;
      AlbumPage Page;

      sbResult.Append(jPrefix + "PageCount = " + MainForm.lvwPages.Items.Count.ToString() + Newline);
      sbResult.Append(jPrefix + "PageName = new Array(" + jPrefix + "PageCount + 1)" + Newline);
      sbResult.Append(jPrefix + "PageLink = new Array(" + jPrefix + "PageCount + 1)" + Newline);
      sbResult.Append(jPrefix + "ImageFile = new Array(" + jPrefix + "PageCount + 1)" + Newline);
      sbResult.Append(jPrefix + "ImageSize = new Array(" + jPrefix + "PageCount + 1)" + Newline);
      sbResult.Append(jPrefix + "ImageWidth = new Array(" + jPrefix + "PageCount + 1)" + Newline);
      sbResult.Append(jPrefix + "ImageHeight = new Array(" + jPrefix + "PageCount + 1)" + Newline);
      sbResult.Append(jPrefix + "MediaFile = new Array(" + jPrefix + "PageCount + 1)" + Newline);
      sbResult.Append(jPrefix + "MediaSize = new Array(" + jPrefix + "PageCount + 1)" + Newline);
      // With no title page, page 1 is written.
      sbResult.Append(jPrefix + "TitlePage = " + (this.albTitlePage != null ? (this.albTitlePage.Index + 1).ToString() : "1") + Newline);

      sbResult.Append("i = 0" + Newline);
        for (i = 0; i < MainForm.lvwPages.Items.Count; i++)
        {
          Page = new AlbumPage(MainForm.lvwPages.Items[i]);

          sbResult.Append("i++" + Newline);
          sbResult.Append(jPrefix + "PageName[i]    = \"" + getJavaScriptEncoded(Page.Description) + "\"" + Newline);
          sbResult.Append(jPrefix + "PageLink[i]    = \"" + getJavaScriptEncoded(Page.ExternalLink) + "\"" + Newline);
          sbResult.Append(jPrefix + "ImageFile[i]   = \"" + (Mode == "Save" ? Page.ImageOutputName : Page.ImagePreviewName) + "\"" + Newline);
          // The lists are inserted raw, so an empty list gives "[,]", which parses back to an
          // empty string.
          sbResult.Append(jPrefix + "ImageSize[i]   = [," + Page.ImageBytesList + "]" + Newline);
          sbResult.Append(jPrefix + "ImageWidth[i]  = [," + Page.ImageWidthList + "]" + Newline);
          sbResult.Append(jPrefix + "ImageHeight[i] = [," + Page.ImageHeightList + "]" + Newline);
          sbResult.Append(jPrefix + "MediaFile[i]   = \"" + (Mode == "Save" ? Page.MediaOutputName : Page.MediaPreviewName) + "\"" + Newline);
          sbResult.Append(jPrefix + "MediaSize[i]   = " + Page.MediaBytes.ToString() + Newline); 
        }

      return sbResult.ToString();
    }

    /// <summary>
    /// Writes the whole album script to OutputPath and returns "" on success or an error message
    /// otherwise. OverwriteMode is passed by ref, so a "Replace All" answer carries over to later
    /// calls that share the variable. An existing file is deleted before the new one is written.
    /// </summary>
    private string BuildAlbumScript(string OutputPath, string PageName, string Mode, string Format, ref string OverwriteMode)
    {
      FileInfo fiOutput;
      try
      {
        fiOutput = new FileInfo(OutputPath);
      }
      catch (Exception x)
      {
        return x.Message;
      }

      string Result;
      if (fiOutput.Exists)
      {
        if (OverwriteMode != "Replace All")
        {
          // "Replace All" proceeds and remembers the choice, and "Replace" proceeds this once. Any
          // other answer aborts with a message and leaves the file untouched.
          Result = MainForm.ShowOverwriteDialog(MainForm.ProgressDialog, "Replace album file '" + fiOutput.FullName + "'?", "Confirm Album File Replace", false);
          if (Result == "Replace All")
            OverwriteMode = "Replace All";
          else if (Result != "Replace")
            return "Album script output file already exists: " + fiOutput.FullName;
        }

        try
        {
          fiOutput.Delete();
        }
        catch (Exception x)
        {
          return "Unable to delete pre-existing Album script: " + fiOutput.FullName + ": " + x.Message;
        }
      }

      StreamWriter wr = new StreamWriter(fiOutput.FullName, false, System.Text.Encoding.Default);
      // getScriptString finds keys after "\r\n", so the script keeps that line end on every
      // platform.
      wr.NewLine = "\r\n";

      // The section order fixes the layout of the file, and the Themes, Variants and Pages
      // sections come from this file's build methods.
      wr.WriteLine("/* Identification */");
      wr.Write(ScriptBuildIdentification(Mode));
      wr.WriteLine();

      wr.WriteLine("/* Description */");
      wr.Write(ScriptBuildDescription());
      wr.WriteLine();

      wr.WriteLine("/* Paths */");
      wr.Write(ScriptBuildPaths(Mode, Format, PageName));
      wr.WriteLine();

      wr.WriteLine("/* Files */");
      wr.Write(ScriptBuildFiles(Mode, PageName));
      wr.WriteLine();

      wr.WriteLine("/* Hard Settings */");
      // The settings objects are passed by ref with the same "album" prefix used by the other
      // sections.
      wr.Write(ScriptBuildHardSettings(ref albHardSettings, "album"));
      wr.WriteLine();

      wr.WriteLine("/* Language Settings */");
      wr.Write(ScriptBuildLanguageSettings(ref albLanguageSettings, "album"));
      wr.WriteLine();

      wr.WriteLine("/* User Settings */");
      wr.Write(ScriptBuildUserSettings(ref albUserSettings, "album"));
      wr.WriteLine();

      wr.WriteLine("/* Layout */");
      wr.Write(ScriptBuildLayoutSettings(ref albLayoutSettings, "album"));
      wr.WriteLine();

      wr.WriteLine("/* Themes */");
      wr.Write(ScriptBuildThemes(Mode));
      wr.WriteLine();

      wr.WriteLine("/* Variants */");
      wr.Write(ScriptBuildVariants(Mode));
      wr.WriteLine();

      // No blank line follows this section, because the page builder already ends every line with
      // a newline.
      wr.WriteLine("/* Pages */");
      wr.Write(ScriptBuildPages(Mode));

      //close, dispose
      wr.Flush();
      // Flush comes first so buffered text is counted in the length, which must be read before
      // Close disposes the stream.
      this.AlbumScriptBytes = (int)wr.BaseStream.Length;
      wr.Close();

      return "";
    }
  }
}
