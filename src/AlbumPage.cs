/*
 * Keeps one album page in the text of a ListViewItem's sixteen sub-items, indexed as in
 * ColumnNames, so most of its data is shared by every AlbumPage wrapped around the same item.
 * Property setters write a sub-item and, on a real change, call UpdateStatus, which runs Validate
 * and recolors the row and its state icon. The main form is reached by casting the list view's
 * TopLevelControl to frmMain, so list-bound work (title page, image reloads, preview files) is
 * skipped or refused until Insert has put the item into a list. UpdateImage loads the image,
 * applies EXIF and manual rotate/flip, adds thumbnails to five image lists and rebuilds the
 * variant previews whose stored width, height or byte count is zero. Rotate, Flip and
 * ImageSourcePath reset those counts to zero on a listed page to force that rebuild.
 */
namespace Telvovik
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.IO;
    using System.Drawing.Imaging;

    public class AlbumPage
    {
        /// <summary>
        /// Set to true by the parameterless UpdateStatus each time it runs unsuspended; nothing in
        /// this class sets it back to false.
        /// </summary>
        public bool Changed = false;

        /// <summary>
        /// While true, both UpdateStatus overloads return at once, so setters neither mark the page
        /// changed nor recolor it; Duplicate raises it while copying values into a fresh page.
        /// </summary>
        public bool SuspendStatus = false;

        /// <summary>
        /// The item text is sub-item 0, the caption, and fifteen further sub-items hold the other
        /// columns in ColumnNames order; an item built elsewhere must carry all sixteen or the
        /// indexed properties throw.
        /// </summary>
        public ListViewItem BaseItem;

        /// <summary>
        /// Sixteen headings, one per sub-item index, so "Caption" is index 0, "Rotate" index 12 and
        /// "External Link" index 15, matching the indices the properties below read and write.
        /// </summary>
        public static string[] ColumnNames = new string[]{"Caption",
                                                             "Photo",
                                                             "Photo Preview",
                                                             "Photo Source",
                                                             "Photo Width",
                                                             "Photo Height",
                                                             "Photo Bytes",
                                                             "Audio/Video",
                                                             "Audio/Video Preview",
                                                             "Audio/Video Source",
                                                             "Audio/Video Bytes",
                                                             "Size",
                                                             "Rotate",
                                                             "Flip",
                                                             "Watermark",
                                                             "External Link"};

        /// <summary>
        /// Parallel to ColumnNames; only Caption, Photo, Audio/Video and Size get a nonzero width,
        /// and the other twelve columns get 0.
        /// </summary>
        public static int[] ColumnWidths = new int[]{200,
                                                        200,
                                                        0,
                                                        0,
                                                        0,
                                                        0,
                                                        0,
                                                        200,
                                                        0,
                                                        0,
                                                        0,
                                                        69,
                                                        0,
                                                        0,
                                                        0,
                                                        0};

        /// <summary>
        /// The album whose settings drive output-name normalization in the ImageOutputName and
        /// MediaOutputName setters; the list-bound code reaches the album through frmMain.Album
        /// instead.
        /// </summary>
        public Album     Album;

        /// <summary>
        /// Title-page flag used only while the item is outside a list view; once the item is
        /// listed, the TitlePage getter ignores it and compares the album's albTitlePage with
        /// BaseItem.
        /// </summary>
        private bool      titlePage;

        /// <summary>
        /// The numeric page size; sub-item 11 gets only its formatted text, so a page wrapped
        /// around an existing item starts with 0 here.
        /// </summary>
        private int               pageBytes;

        //
        // Constructors
        //

        public AlbumPage(Album Album)
        {
            this.Album = Album;
            // The item text is the caption, and the fifteen added sub-items make indices 1 to 15.
            // Rotate (12) and Flip (13) start empty, which their getters read as -1, "unset", so
            // the first UpdateImage may take them from the EXIF orientation.
            this.BaseItem = new ListViewItem("New Page");
            BaseItem.SubItems.Add(""); // 1
            BaseItem.SubItems.Add(""); // 2
            BaseItem.SubItems.Add(""); // 3
            BaseItem.SubItems.Add(""); // 4
            BaseItem.SubItems.Add(""); // 5
            BaseItem.SubItems.Add(""); // 6
            BaseItem.SubItems.Add(""); // 7
            BaseItem.SubItems.Add(""); // 8
            BaseItem.SubItems.Add(""); // 9
            BaseItem.SubItems.Add(""); // 10
            BaseItem.SubItems.Add(""); // 11
            BaseItem.SubItems.Add(""); // 12
            BaseItem.SubItems.Add(""); // 13
            // Watermark (index 14) starts at "1", so a new page passes a watermark flag of true to
            // GenerateImage unless it is changed.
            BaseItem.SubItems.Add("1"); // 14
            BaseItem.SubItems.Add(""); // 15
            this.titlePage = false;
        }

        /// <summary>
        /// Wraps an item that is already in a list on the main form and reads the album from that
        /// form; titlePage stays false and pageBytes 0, since neither is stored in the item.
        /// </summary>
        public AlbumPage(ListViewItem BaseItem)
        {
            // The cast assumes the list's top-level control is the main form; for any other window
            // it throws.
            frmMain frmMain = (frmMain)BaseItem.ListView.TopLevelControl;
            Album = frmMain.Album;
            this.BaseItem = BaseItem;
        }

        //
        // Methods
        //

        public void Insert(ListView TargetListView, int TargetIndex)
        {
            // The item is inserted before the form lookup below, because BaseItem.ListView is null
            // until the item is listed.
            TargetListView.Items.Insert(TargetIndex, this.BaseItem);
            // Index 0 shows the not-loaded placeholder until UpdateImage assigns a real thumbnail.
            // A copy made by Duplicate keeps the thumbnail it was given.
            if (this.BaseItem.ImageIndex < 0)
            {
                this.BaseItem.ImageIndex = 0;
            }
            frmMain frmMain = (frmMain)BaseItem.ListView.TopLevelControl;

            // The first page inserted into an album that has no title page becomes its title page.
            if (frmMain.Album.albTitlePage == null)
            {
                this.titlePage = true;
            }
            // Re-applying the field through the setter registers the item: with titlePage true and
            // albTitlePage still null the getter reads false, so the setter stores BaseItem in the
            // album and updates the status; with titlePage false nothing changes.
            this.TitlePage = this.titlePage;

            // A page with any empty list (every new page, including a Duplicate copy whose
            // source-path setter ran while unlisted) gets one zero per variant in each list; with
            // three variants each becomes "0,0,0", which later makes UpdateImage generate all
            // three previews.
            if ((this.ImageWidthList.Length == 0) | (this.ImageHeightList.Length == 0) | (this.ImageBytesList.Length == 0))
            {
                int[] temp = new int[frmMain.lvwVariants.Items.Count];
                this.ImageWidth = temp;
                this.ImageHeight = temp;
                this.ImageBytes = temp;
            }
        }

        /// <summary>
        /// Does nothing for an unlisted item. Otherwise it first drops the title-page role, then
        /// removes each variant's preview of this page's image, then removes the item; file and
        /// removal errors are swallowed, so a missing preview file does not stop the rest.
        /// </summary>
        public void Delete()
        {
            frmMain frmMain;
            AlbumVariant imageVariant;
            int x;
            string strExtension;

            if (this.BaseItem.ListView != null)
            {
                frmMain = (frmMain)BaseItem.ListView.TopLevelControl;

                this.TitlePage = false;

                for (x = 0; x < frmMain.lvwVariants.Items.Count; x++)
                {
                    imageVariant = new AlbumVariant(frmMain.lvwVariants.Items[x]);
                    try
                    {
                        strExtension = imageVariant.Extension;
                        if (strExtension == "")
                        {
                            // A variant with no extension of its own keeps the preview's
                            // extension, so a preview named "k3.jpg" is looked for as "k3.jpg" in
                            // that variant's preview folder.
                            strExtension = Path.GetExtension(this.ImagePreviewName);
                        }
                        File.Delete(Path.Combine(Path.Combine(frmMain.Album.PreviewImageFolder.FullName, imageVariant.PreviewPath), Path.ChangeExtension(this.ImagePreviewName, strExtension)));
                    }
                    catch 
                    {
                    }
                }

                try
                {
                  this.BaseItem.Remove();
                }
                catch 
                {
                }
            }
        }

        /// <summary>
        /// Returns null for an unlisted page. The copy takes the caption, both source paths, both
        /// output names and the current thumbnail index, but not rotate, flip, watermark, external
        /// link or preview names; it is appended to the same list and becomes the selection in
        /// place of this page.
        /// </summary>
        public AlbumPage Duplicate()
        {
            AlbumPage albumPage;

            if (this.BaseItem.ListView != null)
            {
                albumPage = new AlbumPage(this.Album);
                // With status suspended and the copy still unlisted, the setters below only store
                // text: the source-path setter skips UpdateImage, UpdateMedia returns early, and
                // none of them marks the copy changed or validates it.
                albumPage.SuspendStatus = true;
                albumPage.Description = this.Description;
                albumPage.ImageSourcePath = this.ImageSourcePath;
                albumPage.ImageOutputName = this.ImageOutputName;
                albumPage.MediaSourcePath = this.MediaSourcePath;
                albumPage.MediaOutputName = this.MediaOutputName;
                // Carrying the thumbnail index over keeps Insert from showing the not-loaded
                // placeholder for the copy.
                albumPage.BaseItem.ImageIndex = this.BaseItem.ImageIndex;
                albumPage.SuspendStatus = false;
                // Appending at Items.Count puts the copy last; Insert then fills its empty variant
                // lists with zeros, so its previews are generated on the next image update.
                albumPage.Insert(this.BaseItem.ListView, this.BaseItem.ListView.Items.Count);
                this.BaseItem.Selected = false;
                albumPage.BaseItem.Selected = true;
                return albumPage;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Sub-item 0, the item text. Like the other change-tracked setters, assigning the current
        /// value again is ignored, so it neither sets Changed nor revalidates.
        /// </summary>
        public string Description
        {
            get
            {
                return BaseItem.SubItems[0].Text;
            }
            set
            {
                if (value != this.Description)
                {
                    this.BaseItem.SubItems[0].Text = value;
                    this.UpdateStatus();
                }
            }
        }

        /// <summary>
        /// Sub-item 15, stored as given with no normalization.
        /// </summary>
        public string ExternalLink
        {
            get
            {
                return BaseItem.SubItems[15].Text;
            }
            set
            {
                if (value != this.ExternalLink)
                {
                    this.BaseItem.SubItems[15].Text = value;
                    this.UpdateStatus();
                }
            }
        }

        /// <summary>
        /// The value is normalized with the album's content filename settings before the
        /// comparison, so an input that normalizes to the stored name counts as no change.
        /// </summary>
        public string ImageOutputName
        {
            get
            {
                return BaseItem.SubItems[1].Text;
            }
            set
            {
                string strInternetFilename;
                strInternetFilename = Album.getInternetFilename(value, this.Album.Settings.ContentFilenameSafe, 
                         this.Album.Settings.ContentFilenameCase, this.Album.Settings.ContentExtensionCase);

                if (strInternetFilename != this.ImageOutputName)
                {
                    this.BaseItem.SubItems[1].Text = strInternetFilename;
                    this.UpdateStatus();
                }
            }
        }
                
        /// <summary>
        /// Created by UpdateImage from a unique string and the source extension, and used as the
        /// file name inside every variant preview folder; setting it does not update the status.
        /// </summary>
        public string ImagePreviewName
        {
            get
            {
                return BaseItem.SubItems[2].Text;
            }
            set
            {
                this.BaseItem.SubItems[2].Text = value;
            }
        }
                
        /// <summary>
        /// Changing it while listed resets the width, height and byte lists to one zero per variant
        /// and runs UpdateImage in foreground mode with preview generation, so thumbnails and every
        /// variant preview are rebuilt before the status is refreshed. Unlisted, only the text is
        /// stored.
        /// </summary>
        public string ImageSourcePath
        {
            get
            {
                return BaseItem.SubItems[3].Text;
            }
            set
            {
                frmMain frmMain;
                int[] temp;

                if (value != this.ImageSourcePath)
                {
                    this.BaseItem.SubItems[3].Text = value;

                    if (this.BaseItem.ListView != null)
                    {
                        frmMain = (frmMain)BaseItem.ListView.TopLevelControl;
                        temp = new int[frmMain.lvwVariants.Items.Count];
                        this.ImageWidth = temp;
                        this.ImageHeight = temp;
                        this.ImageBytes = temp;
                        this.UpdateImage(true, false, false, "");
                    }

                    this.UpdateStatus();
                }
            }
        }
                
        /// <summary>
        /// Per-variant widths, stored as comma-separated text in sub-item 4 with entry x belonging
        /// to lvwVariants item x. UpdateImage uses 0 for "not generated yet" and -1 for "no image
        /// could be loaded".
        /// </summary>
        public int[] ImageWidth
        {
            get
            {
                return this.ArrayFromList(BaseItem.SubItems[4].Text);
            }
            set
            {
                BaseItem.SubItems[4].Text = this.ListFromArray(value);
            }
        }
                
        /// <summary>
        /// Raw text of the same sub-item; Insert and Validate test it directly, Validate by
        /// searching it for a zero entry.
        /// </summary>
        public string ImageWidthList
        {
            get
            {
                return BaseItem.SubItems[4].Text;
            }
            set
            {
                BaseItem.SubItems[4].Text = value;
            }
        }

        /// <summary>
        /// Same layout and markers as ImageWidth, held in sub-item 5.
        /// </summary>
        public int[] ImageHeight
        {
            get
            {
                return this.ArrayFromList(BaseItem.SubItems[5].Text);
            }
            set
            {
                BaseItem.SubItems[5].Text = this.ListFromArray(value);
            }
        }
                
        public string ImageHeightList
        {
            get
            {
                return BaseItem.SubItems[5].Text;
            }
            set
            {
                BaseItem.SubItems[5].Text = value;
            }
        }

        /// <summary>
        /// Same layout and markers as ImageWidth, holding the byte counts that
        /// AlbumVariant.GenerateImage reports, in sub-item 6.
        /// </summary>
        public int[] ImageBytes
        {
            get
            {
                return this.ArrayFromList(BaseItem.SubItems[6].Text);
            }
            set
            {
                BaseItem.SubItems[6].Text = this.ListFromArray(value);
            }
        }
                
        public string ImageBytesList
        {
            get
            {
                return BaseItem.SubItems[6].Text;
            }
            set
            {
                BaseItem.SubItems[6].Text = value;
            }
        }

        /// <summary>
        /// Normalized like ImageOutputName before it is compared and stored in sub-item 7.
        /// </summary>
        public string MediaOutputName
        {
            get
            {
                return BaseItem.SubItems[7].Text;
            }
            set
            {
                string strInternetFilename;
                strInternetFilename = Album.getInternetFilename(value, this.Album.Settings.ContentFilenameSafe, 
                         this.Album.Settings.ContentFilenameCase, this.Album.Settings.ContentExtensionCase);

                if (strInternetFilename != this.MediaOutputName)
                {
                    this.BaseItem.SubItems[7].Text = strInternetFilename;
                    this.UpdateStatus();
                }
            }
        }

        /// <summary>
        /// Name of this page's media copy in the album's preview media folder, set and cleared in
        /// this class only by UpdateMedia.
        /// </summary>
        public string MediaPreviewName
        {
            get
            {
                return BaseItem.SubItems[8].Text;
            }
            set
            {
                this.BaseItem.SubItems[8].Text = value;
            }
        }

        /// <summary>
        /// On change UpdateMedia runs before UpdateStatus, so the preview copy and MediaBytes are
        /// refreshed before the row is revalidated.
        /// </summary>
        public string MediaSourcePath
        {
            get
            {
                return BaseItem.SubItems[9].Text;
            }
            set
            {
                if (value != this.MediaSourcePath)
                {
                    this.BaseItem.SubItems[9].Text = value;
                    this.UpdateMedia();
                    this.UpdateStatus();
                }
            }
        }

        /// <summary>
        /// Empty or non-numeric text reads as 0.
        /// </summary>
        public int MediaBytes
        {
            get
            {
                try
                {
                    return int.Parse(BaseItem.SubItems[10].Text);
                }
                catch 
                {
                    return 0;
                }
            }
            set
            {
                BaseItem.SubItems[10].Text = value.ToString();
            }
        }

        /// <summary>
        /// Only the setter writes sub-item 11, as text formatted by Album.getFormattedBytes; the
        /// getter returns the stored number.
        /// </summary>
        public int PageBytes
        {
            get
            {
                return this.pageBytes;
            }
            set
            {
                this.pageBytes = value;
                BaseItem.SubItems[11].Text = Album.getFormattedBytes(value);
            }
        }
                
        /// <summary>
        /// Empty text reads as -1, meaning no rotation has been chosen, which lets UpdateImage
        /// apply the EXIF orientation.
        /// </summary>
        public int Rotate
        {
            get
            {
                try
                {
                    return int.Parse(BaseItem.SubItems[12].Text);
                }
                catch 
                {
                    return -1;
                }
            }
            set
            {
                string strValue;
                frmMain frmMain;
                int[] temp;

                if (value != this.Rotate)
                {
                    // -1 is stored as empty text; other angles from -360 upward land in 0..359,
                    // e.g. -90 gives 270 % 360 = 270 and 450 gives 810 % 360 = 90.
                    strValue = (value == -1) ? "" :  ((value + 360) % 360).ToString();
                    BaseItem.SubItems[12].Text = strValue;

                    // A listed page drops back to the placeholder thumbnail and zeroes every
                    // variant's counts, so the next UpdateImage rebuilds all previews with the new
                    // rotation; this setter does not call UpdateImage itself.
                    if (this.BaseItem.ListView != null)
                    {
                        this.setImageIndex(0);
                        frmMain = (frmMain)BaseItem.ListView.TopLevelControl;
                        temp = new int[frmMain.lvwVariants.Items.Count];
                        this.ImageWidth = temp;
                        this.ImageHeight = temp;
                        this.ImageBytes = temp;
                    }

                    this.UpdateStatus();
                }
            }
        }
                
        /// <summary>
        /// Empty text reads as -1, unset; UpdateImage turns 1 into a FlipX rotate-flip type.
        /// </summary>
        public int Flip
        {
            get
            {
                try
                {
                    return int.Parse(BaseItem.SubItems[13].Text);
                }
                catch 
                {
                    return -1;
                }
            }
            set
            {
                string strValue;
                frmMain frmMain;
                int[] temp;

                if (value != this.Flip)
                {
                    // -1 becomes empty text and other values keep their remainder by 2, e.g. 3 is
                    // stored as "1" and 2 as "0".
                    strValue = (value == -1) ? "" : (value % 2).ToString();
                    BaseItem.SubItems[13].Text = strValue;

                    // As in Rotate, a listed page falls back to the placeholder and all variant
                    // counts are zeroed for regeneration.
                    if (this.BaseItem.ListView != null)
                    {
                        this.setImageIndex(0);
                        frmMain = (frmMain)BaseItem.ListView.TopLevelControl;
                        temp = new int[frmMain.lvwVariants.Items.Count];
                        this.ImageWidth = temp;
                        this.ImageHeight = temp;
                        this.ImageBytes = temp;
                    }

                    this.UpdateStatus();
                }
            }
        }
                
        /// <summary>
        /// Empty or non-numeric text reads as 0; UpdateImage passes Watermark != 0 to
        /// AlbumVariant.GenerateImage as its watermark flag.
        /// </summary>
        public int Watermark
        {
            get
            {
                try
                {
                    return int.Parse(BaseItem.SubItems[14].Text);
                }
                catch
                {
                    return 0;
                }
            }
            set
            {
                if (value != this.Watermark)
                {
                    BaseItem.SubItems[14].Text = value.ToString();
                    this.UpdateStatus();
                }
            }
        }

        /// <summary>
        /// Splits on commas and parses each entry, so "640,,x" gives [640, 0, 0]; empty text gives
        /// an empty array, which Insert's emptiness check relies on.
        /// </summary>
        private int[] ArrayFromList(string List)
        {
            int[] array;
            int x;
            string[] text;

            if (List.Length > 0)
            {
                text = List.Split(new char[] {','});
                array = new int[text.Length];
                for (x = 0; x < text.Length; x++)
                {
                    try
                    {
                        array[x] = int.Parse(text[x]);
                    }
                    catch
                    {
                        array[x] = 0;
                    }
                }
            }
            else
            {
                array = new int[]{};
            }

            return array;
        }

        /// <summary>
        /// Joins with commas and trims the trailing one, e.g. [640, 480] gives "640,480" and an
        /// empty array gives "".
        /// </summary>
        private string ListFromArray(int[] Array)
        {
            string List = "";
            int x;

            for (x = 0; x < Array.Length; x++)
            {
                List = List + Array[x].ToString() + ",";
            }

            List = List.TrimEnd(new char[] {','});

            return List;
        }

        /// <summary>
        /// Listed, a page is the title page exactly when the album's albTitlePage refers to its
        /// BaseItem, so at most one listed page of an album reports true; unlisted, the titlePage
        /// field answers.
        /// </summary>
        public bool TitlePage
        {
            get
            {
                frmMain frmMain;
                if (this.BaseItem.ListView == null)
                {
                    return this.titlePage;
                }
                frmMain = (frmMain)BaseItem.ListView.TopLevelControl;
                return (frmMain.Album.albTitlePage == this.BaseItem);
            }
            set
            {
                frmMain frmMain;
                if (value != this.TitlePage)
                {
                    // The field is kept in either case so the value survives while the item is
                    // unlisted.
                    this.titlePage = value;
                    if (this.BaseItem.ListView != null)
                    {
                        frmMain = (frmMain)BaseItem.ListView.TopLevelControl;
                        if (value)
                        {
                            frmMain.Album.albTitlePage = this.BaseItem;
                        }
                        else
                        {
                            // Only clears the album reference when it still names this item, so
                            // demoting another page leaves the real title page alone.
                            if (frmMain.Album.albTitlePage == this.BaseItem)
                            {
                                frmMain.Album.albTitlePage = null;
                            }
                        }
                    }
                    // Revalidating also refreshes the state icon, which shows image 6 for the
                    // title page.
                    this.UpdateStatus();
                }
            }
        }

        public void UpdateStatus()
        {
            if (this.SuspendStatus)
            {
                return;
            }

            // Marks the page changed before validating, so any real edit through a setter leaves
            // Changed true even when the result is clean.
            Changed = true;

            this.UpdateStatus(this.Validate());
        }

        /// <summary>
        /// Warn rows turn yellow with state image 3 and Fail rows red with state image 4; any other
        /// result restores the window color and picks state image 6 for the title page, 5 for a
        /// page with media, or none. Errors while choosing the icon are ignored and leave the
        /// previous icon.
        /// </summary>
        public void UpdateStatus(ValidateResult Status)
        {
            if (this.SuspendStatus)
            {
                return;
            }

            switch (Status.Result)
            {
                case "Warn":
                    BaseItem.BackColor = Color.Yellow;
                    BaseItem.StateImageIndex = 3;
                    return;
                case "Fail":
                    BaseItem.BackColor = Color.Red;
                    BaseItem.StateImageIndex = 4;
                    return;
            }

            BaseItem.BackColor = SystemColors.Window;
            try
            {
                if (this.TitlePage)
                {
                    BaseItem.StateImageIndex = 6;
                }
                else if (this.MediaSourcePath.Length > 0)
                {
                    BaseItem.StateImageIndex = 5;
                }
                else
                {
                    BaseItem.StateImageIndex = -1;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Runs every check in turn rather than stopping at the first problem. Each problem is
        /// written into the one reused localResult and handed to Album.EscalateResult together with
        /// Status, which is returned; every problem raised here has the result "Warn".
        /// </summary>
        public ValidateResult Validate()
        {
            ValidateResult localResult = new ValidateResult();
            ValidateResult Status = new ValidateResult();

            // ***** Initialize
            Album.EscalateResult(ref localResult, ref localResult);
            Album.EscalateResult(ref Status, ref Status);

            // ***** Check values
            // AlbumPage
            if (this.Description == "")
            {
                localResult.Result = "Warn";
                localResult.ProblemDescription = "Photo has no caption";
                localResult.ProblemResolution = "Enter photo caption";
                localResult.ProblemControl = this.BaseItem.ListView;
                localResult.ProblemItem = this.BaseItem;
                Album.EscalateResult(ref Status, ref localResult);
            }

            // Image
            if (this.ImageSourcePath == "")
            {
                localResult.Result = "Warn";
                localResult.ProblemDescription = "Page has no image";
                localResult.ProblemResolution = "Specify page image";
                localResult.ProblemControl = this.BaseItem.ListView;
                localResult.ProblemItem = this.BaseItem;
                Album.EscalateResult(ref Status, ref localResult);
            }
            else
            {
                try
                {
                    // Constructing a FileInfo only checks the path's form, so a well-formed path
                    // to a missing image passes here; an image that cannot be opened shows up
                    // through the -1 thumbnail index checked below.
                    new FileInfo(this.ImageSourcePath);
                }
                catch 
                {
                    localResult.Result = "Warn";
                    localResult.ProblemDescription = "Invalid image source path";
                    localResult.ProblemResolution = "Fix source path for image";
                    localResult.ProblemControl = this.BaseItem.ListView;
                    localResult.ProblemItem = this.BaseItem;
                    Album.EscalateResult(ref Status, ref localResult);
                }
                // Image variant/source check
                if (this.BaseItem.ListView != null)
                {
                    try
                    {
                        frmMain frmMain = (frmMain)BaseItem.ListView.TopLevelControl;
                        // A zero in the width list means that variant was never generated. The
                        // added commas let ",0," match the first and last entries as well.
                        if ((this.BaseItem.ImageIndex == 0) | (("," + this.ImageWidthList + ",").IndexOf(",0,") > -1))
                        {
                            // Pages are flagged only while no load thread or progress dialog
                            // exists, so placeholders during a running load are not reported.
                            if ((frmMain.LoadThread == null) & (frmMain.ProgressDialog == null))
                            {
                                localResult.Result = "Warn";
                                localResult.ProblemDescription = "Image not loaded";
                                localResult.ProblemResolution = "Reload images";
                                localResult.ProblemControl = this.BaseItem.ListView;
                                localResult.ProblemItem = this.BaseItem;
                                Album.EscalateResult(ref Status, ref localResult);
                            }
                        }
                    }
                    catch
                    {
                    }                
                }
                // UpdateImage sets index -1 when neither the index variant nor the source image
                // could be opened.
                if ((this.BaseItem.ImageIndex < 0) & (this.BaseItem.ListView != null))
                {
                    localResult.Result = "Warn";
                    localResult.ProblemDescription = "Missing or invalid image";
                    localResult.ProblemResolution = "Specify valid image";
                    localResult.ProblemControl = this.BaseItem.ListView;
                    localResult.ProblemItem = this.BaseItem;
                    Album.EscalateResult(ref Status, ref localResult);
                }
            }
            // The output-name checks run even without an image source. An empty name fails both:
            // it is reported missing, and FileInfo rejects an empty path, adding the invalid-name
            // warning too.
            if (this.ImageOutputName == "")
            {
                localResult.Result = "Warn";
                localResult.ProblemDescription = "Missing image output name";
                localResult.ProblemResolution = "Specify output name for image";
                localResult.ProblemControl = this.BaseItem.ListView;
                localResult.ProblemItem = this.BaseItem;
                Album.EscalateResult(ref Status, ref localResult);
            }
            try
            {
                new FileInfo(this.ImageOutputName);
            }
            catch 
            {
                localResult.Result = "Warn";
                localResult.ProblemDescription = "Invalid image output name";
                localResult.ProblemResolution = "Fix output name for image";
                localResult.ProblemControl = this.BaseItem.ListView;
                localResult.ProblemItem = this.BaseItem;
                Album.EscalateResult(ref Status, ref localResult);
            }

            // Media
            if ((this.MediaSourcePath != "") | (this.MediaOutputName != ""))
            {
                // These checks run when either media field is set; unlike the image source, the
                // media source must also exist on disk.
                if (this.MediaSourcePath == "")
                {
                localResult.Result = "Warn";
                localResult.ProblemDescription = "Missing page media source path";
                localResult.ProblemResolution = "Specify source path for page media";
                localResult.ProblemControl = this.BaseItem.ListView;
                localResult.ProblemItem = this.BaseItem;
                Album.EscalateResult(ref Status, ref localResult);
            }
            try
            {
                // An empty source path is reported missing above and also makes FileInfo throw
                // here, adding the invalid-path warning.
                FileInfo file = new FileInfo(this.MediaSourcePath);
                if (!file.Exists)
                {
                    localResult.Result = "Warn";
                    localResult.ProblemDescription = "Can't find page media";
                    localResult.ProblemResolution = "Fix path for page media";
                    localResult.ProblemControl = this.BaseItem.ListView;
                    localResult.ProblemItem = this.BaseItem;
                    Album.EscalateResult(ref Status, ref localResult);
                } 
            }
            catch 
            {
                localResult.Result = "Warn";
                localResult.ProblemDescription = "Invalid page media source path";
                localResult.ProblemResolution = "Fix path for page media";
                localResult.ProblemControl = this.BaseItem.ListView;
                localResult.ProblemItem = this.BaseItem;
                Album.EscalateResult(ref Status, ref localResult);
            }
            if (this.MediaOutputName == "")
            {
                localResult.Result = "Warn";
                localResult.ProblemDescription = "Missing page media output name";
                localResult.ProblemResolution = "Specify output name for page media";
                localResult.ProblemControl = this.BaseItem.ListView;
                localResult.ProblemItem = this.BaseItem;
                Album.EscalateResult(ref Status, ref localResult);
            }
            try
            {
                new FileInfo(this.MediaOutputName);
            }
            catch 
            {
                localResult.Result = "Warn";
                localResult.ProblemDescription = "Invalid page media output name";
                localResult.ProblemResolution = "Fix output name for page media";
                localResult.ProblemControl = this.BaseItem.ListView;
                localResult.ProblemItem = this.BaseItem;
                Album.EscalateResult(ref Status, ref localResult);
            }
            }
            return Status;
        }

        /// <summary>
        /// Does nothing for an unlisted item. BackgroundMode makes each pause throw
        /// InterruptedByUserException once the form's StopLoading is set and otherwise pump
        /// messages on the window thread; UseIndexVariant first tries ImageOutputName inside
        /// IndexVariantPath; GeneratePreviewImages controls padding and variant previews.
        /// UpdateLoadStatus receives 1, 2, 3, 4 and then 5 plus each variant index as progress
        /// steps, the later ones only on branches that reach them.
        /// </summary>
        public void UpdateImage(bool GeneratePreviewImages, bool BackgroundMode, bool UseIndexVariant, string IndexVariantPath)
        {
            // Verify the item belongs to a list view
            if (this.BaseItem.ListView == null)
            {
                return;
            }

            // Get the main form
            frmMain frmMain = (frmMain)BaseItem.ListView.TopLevelControl;

            // Get the manipulated master image
            Bitmap master = null;

            if (UseIndexVariant)
            {
                try
                {
                    master = new Bitmap(Path.Combine(IndexVariantPath, this.ImageOutputName));
                }
                catch 
                {
                }
            }

            this.updateImagePause(BackgroundMode, frmMain.StopLoading);

            // Without the index variant, or when it cannot be opened, the source image is loaded;
            // a failure leaves master null, which later sets the thumbnail index to -1 and clears
            // the preview name.
            if (master == null)
            {
                try
                {
                    master = new Bitmap(this.ImageSourcePath);
                }
                catch 
                {
                }
            }

            this.updateImagePause(BackgroundMode, frmMain.StopLoading);

            frmMain.UpdateLoadStatus(1); // 1s

            RotateFlipType flipRotate = RotateFlipType.RotateNoneFlipNone;
            PropertyItem propItem;
            Bitmap thumbOriginal; // Original, possibly with padding

            if (master != null)
            {
                // Check for EXIF orientation and reset rotate/flip if specified
                if ((-1 == this.Rotate) & (0 < frmMain.Settings.AutoRotateEXIF))
                {
                    propItem = null;
                    try
                    {
                        propItem = master.GetPropertyItem(0x0112);
                    }
                    catch 
                    {
                    }
                    try
                    {
                        switch (propItem.Value[0])
                        {
                            case 1:
                                // Going through the Rotate and Flip setters also resets the
                                // thumbnail to the placeholder, zeroes the variant counts and
                                // revalidates, so an EXIF-oriented image has all its previews
                                // regenerated below when GeneratePreviewImages is set.
                                this.Rotate = 0;
                                this.Flip = 0;
                                break;
                            case 2:
                                this.Rotate = 0;
                                this.Flip = 1;
                                break;
                            case 3:
                                this.Rotate = 180;
                                this.Flip = 0;
                                break;
                            case 4:
                                this.Rotate = 180;
                                this.Flip = 1;
                                break;
                            case 5:
                                this.Rotate = 90;
                                this.Flip = 1;
                                break;
                            case 6:
                                this.Rotate = 90;
                                this.Flip = 0;
                                break;
                            case 7:
                                this.Rotate = 270;
                                this.Flip = 1;
                                break;
                            case 8:
                                this.Rotate = 270;
                                this.Flip = 0;
                                break;
                        }
                    }
	                catch 
                    {
	                }
                }

                // Rotate and/or flip the image
                if (-1 != this.Rotate | -1 != this.Flip)
                {
                    // Any angle other than -1, 0, 90, 180 or 270 hits default and leaves no
                    // rotation; with Rotate unset only the flip is applied. The chosen type is
                    // applied to master in place and later also passed to GenerateImage.
                    switch (this.Rotate)
                    {
                        default:
                            break;
                        case -1:
                            if (this.Flip == 1)
                            {
                                flipRotate = RotateFlipType.RotateNoneFlipX;
                            }
                            else
                            {
                                flipRotate = RotateFlipType.RotateNoneFlipNone;
                            }
                            break;
                        case 0:
                            if (this.Flip == 1)
                            {
                                flipRotate = RotateFlipType.RotateNoneFlipX;
                            }
                            else
                            {
                                flipRotate = RotateFlipType.RotateNoneFlipNone;
                            }
                            break;
                        case 90:
                            if (this.Flip == 1)
                            {
                                flipRotate = RotateFlipType.Rotate90FlipX;
                            }
                            else
                            {
                                flipRotate = RotateFlipType.Rotate90FlipNone;
                            }
                            break;
                        case 180:
                            if (this.Flip == 1)
                            {
                                flipRotate = RotateFlipType.Rotate180FlipX;
                            }
                            else
                            {
                                flipRotate = RotateFlipType.Rotate180FlipNone;
                            }
                            break;
                        case 270:
                            if (this.Flip == 1)
                            {
                                flipRotate = RotateFlipType.Rotate270FlipX;
                            }
                            else
                            {
                                flipRotate = RotateFlipType.Rotate270FlipNone;
                            }
                            break;
                    }
                    if (flipRotate != RotateFlipType.RotateNoneFlipNone)
                    {
                        try
                        {
                            master.RotateFlip(flipRotate);
                        }
                        catch 
                        {
                        }
                    }
                }
            }

            // Produce thumbnails and add images to the image lists
            if (master == null)
            {
                // Without an image the page gets thumbnail index -1, which Validate reports as a
                // missing or invalid image.
                this.setImageIndex(-1);
            }
            else
            {
                thumbOriginal = master;
                // With ThumbRendering 0 the five thumbnails are scaled from one intermediate 252
                // by 252 image without margin or border instead of from the full master; a 400 by
                // 200 photo first becomes 252 by 126, centered at (0, 63).
                if (frmMain.Settings.ThumbRendering == 0)
                {
                    thumbOriginal = AlbumPage.GenerateThumbnail(master, 252, 252, 0, 0, 0, 
                        frmMain.Settings.ThumbInterpolation);

                    this.updateImagePause(BackgroundMode, frmMain.StopLoading);    
                }
                // One thumbnail is added to each of the five image lists, each with a one-pixel
                // margin and a one-pixel border.
                frmMain.iml256.Images.Add(AlbumPage.GenerateThumbnail(thumbOriginal, 256, 256, 1, 1, 0, 
                    frmMain.Settings.ThumbInterpolation));
                this.updateImagePause(BackgroundMode, frmMain.StopLoading);  
                frmMain.iml128.Images.Add(AlbumPage.GenerateThumbnail(thumbOriginal, 128, 128, 1, 1, 0, 
                    frmMain.Settings.ThumbInterpolation));
                this.updateImagePause(BackgroundMode, frmMain.StopLoading);  
                frmMain.iml064.Images.Add(AlbumPage.GenerateThumbnail(thumbOriginal, 64, 64, 1, 1, 0, 
                    frmMain.Settings.ThumbInterpolation));
                this.updateImagePause(BackgroundMode, frmMain.StopLoading);  
                frmMain.iml032.Images.Add(AlbumPage.GenerateThumbnail(thumbOriginal, 32, 32, 1, 1, 0, 
                    frmMain.Settings.ThumbInterpolation));
                this.updateImagePause(BackgroundMode, frmMain.StopLoading);  
                frmMain.iml016.Images.Add(AlbumPage.GenerateThumbnail(thumbOriginal, 16, 16, 1, 1, 0, 
                    frmMain.Settings.ThumbInterpolation));
                this.updateImagePause(BackgroundMode, frmMain.StopLoading);  

                // Cleanup thumbnails (images have been added)
                if (thumbOriginal != master)
                {
                    // The intermediate is disposed only when it is a separate bitmap; master
                    // itself is still needed for the previews below.
                    thumbOriginal.Dispose();
                }
                thumbOriginal = null;

                // Set the page's image to the last item in the list
                this.setImageIndex(frmMain.iml256.Images.Count - 1);
            }

            frmMain.UpdateLoadStatus(2); // 1s

            // Write the manipulated master image to the output path
            if (this.ImagePreviewName == "") 
            {
                // The preview name is created once, from a unique string and the source's
                // extension, and kept across reloads, so each reload replaces the same preview
                // files.
                this.ImagePreviewName = Path.ChangeExtension(frmMain.Settings.UniqueString(), Path.GetExtension(this.ImageSourcePath));
            }

            if (GeneratePreviewImages)
            {
                // Edge padding enlarges the master by BuildEdgePadding on every side and fills
                // that border from the image's own edge pixels, e.g. a 100 by 80 image with
                // padding 2 becomes 104 by 84 with the original drawn at (2, 2).
                if ((master != null) & (frmMain.Settings.BuildEdgePadding > 0))
                {
                    Bitmap padded;
                    Graphics g;
                    padded = new Bitmap(master.Width + (frmMain.Settings.BuildEdgePadding * 2), master.Height + (frmMain.Settings.BuildEdgePadding * 2));
                    g = Graphics.FromImage(padded);
                    g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                    g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                    g.InterpolationMode = frmMain.Settings.BuildInterpolation;
                    g.PixelOffsetMode = frmMain.Settings.BuildPixelOffset;
                    g.SmoothingMode = frmMain.Settings.BuildSmoothing;
                    g.DrawImage(master, new Rectangle(frmMain.Settings.BuildEdgePadding, frmMain.Settings.BuildEdgePadding, master.Width, master.Height));
                    this.updateImagePause(BackgroundMode, frmMain.StopLoading);

                    frmMain.UpdateLoadStatus(3); // 1s

                    // The left and right strips stretch source columns 1 and Width - 2, the top
                    // and bottom strips rows 1 and Height - 2, and each corner square takes the
                    // color of the matching corner pixel. SourceCopy compositing copies those
                    // pixels, alpha included, instead of blending them over the empty canvas.
                    g.DrawImage(master, new Rectangle(0, frmMain.Settings.BuildEdgePadding, frmMain.Settings.BuildEdgePadding, master.Height), new Rectangle(1, 0, 1, master.Height), GraphicsUnit.Pixel);
                    this.updateImagePause(BackgroundMode, frmMain.StopLoading);
                    g.DrawImage(master, new Rectangle(padded.Width - frmMain.Settings.BuildEdgePadding, frmMain.Settings.BuildEdgePadding, frmMain.Settings.BuildEdgePadding, master.Height), new Rectangle(master.Width - 2, 0, 1, master.Height), GraphicsUnit.Pixel);
                    this.updateImagePause(BackgroundMode, frmMain.StopLoading);
                    g.DrawImage(master, new Rectangle(frmMain.Settings.BuildEdgePadding, 0, master.Width, frmMain.Settings.BuildEdgePadding), new Rectangle(0, 1, master.Width, 1), GraphicsUnit.Pixel);
                    this.updateImagePause(BackgroundMode, frmMain.StopLoading);
                    g.DrawImage(master, new Rectangle(frmMain.Settings.BuildEdgePadding, padded.Height - frmMain.Settings.BuildEdgePadding, master.Width, frmMain.Settings.BuildEdgePadding), new Rectangle(0, master.Height - 2, master.Width, 1), GraphicsUnit.Pixel);
                    this.updateImagePause(BackgroundMode, frmMain.StopLoading);
                    g.FillRectangle(new SolidBrush(master.GetPixel(0, 0)), new Rectangle(0, 0, frmMain.Settings.BuildEdgePadding, frmMain.Settings.BuildEdgePadding));
                    this.updateImagePause(BackgroundMode, frmMain.StopLoading);
                    g.FillRectangle(new SolidBrush(master.GetPixel(master.Width - 1, 0)), new Rectangle(padded.Width - frmMain.Settings.BuildEdgePadding, 0, frmMain.Settings.BuildEdgePadding, frmMain.Settings.BuildEdgePadding));
                    this.updateImagePause(BackgroundMode, frmMain.StopLoading);
                    g.FillRectangle(new SolidBrush(master.GetPixel(0, master.Height - 1)), new Rectangle(0, padded.Height - frmMain.Settings.BuildEdgePadding, frmMain.Settings.BuildEdgePadding, frmMain.Settings.BuildEdgePadding));
                    this.updateImagePause(BackgroundMode, frmMain.StopLoading);  
                    g.FillRectangle(new SolidBrush(master.GetPixel(master.Width - 1, master.Height - 1)), new Rectangle(padded.Width - frmMain.Settings.BuildEdgePadding, padded.Height - frmMain.Settings.BuildEdgePadding, frmMain.Settings.BuildEdgePadding, frmMain.Settings.BuildEdgePadding));
                    this.updateImagePause(BackgroundMode, frmMain.StopLoading);
                    g.Dispose();
                    // The padded bitmap replaces the master, so the variant previews are generated
                    // from it and it is the one disposed at the end.
                    master.Dispose();
                    master = padded;
                    padded = null;
                }

                frmMain.UpdateLoadStatus(4); // 1s

                // Create variant images
                lock (frmMain.lvwVariants)
                {
                    // Get the image metadata
                    int[] width = this.ImageWidth;
                    int[] height = this.ImageHeight;
                    int[] bytes = this.ImageBytes;

                    // Entry x of each list is read and written for variant x, so each list must
                    // hold at least one entry per variant, as Insert and the resetting setters
                    // arrange.
                    for (int x = 0; x < frmMain.lvwVariants.Items.Count; x++)
                    {
                        AlbumVariant imageVariant = new AlbumVariant(frmMain.lvwVariants.Items[x]);
                        if (master == null)
                        {
                            try
                            {
                                // With no image, each variant's stale preview is removed and its
                                // counts are set to -1.
                                File.Delete(Path.Combine(Path.Combine(frmMain.Album.PreviewImageFolder.FullName, imageVariant.PreviewPath), this.ImagePreviewName));
                            }
                            catch 
                            {
                            }
                            width[x] = -1;
                            height[x] = -1;
                            bytes[x] = -1;
                        }
                        else if ((width[x] == 0) | (height[x] == 0) | (bytes[x] == 0))
                        {
                            // Only variants with a zero count are rebuilt; the others keep their
                            // existing preview. The old file is removed first, then GenerateImage
                            // runs with "Replace All" and a fresh file history and writes the new
                            // width, height and byte count straight into entry x.
                            try
                            {
                                File.Delete(Path.Combine(Path.Combine(frmMain.Album.PreviewImageFolder.FullName, imageVariant.PreviewPath), this.ImagePreviewName));
                            }
                            catch 
                            {
                            }

                            try
                            {
                                string strOverwrite = "Replace All";
                                string strFileHistory = "|";
                                FileInfo imageSource = new FileInfo(this.ImageSourcePath);
                                FileInfo imageOutput = new FileInfo(Path.Combine(Path.Combine(frmMain.Album.PreviewImageFolder.FullName, imageVariant.PreviewPath), this.ImagePreviewName));
                                imageVariant.GenerateImage(frmMain, frmMain.Settings, frmMain, ref strOverwrite, ref strFileHistory, ref master,
                                    flipRotate, (this.Watermark != 0), imageSource, imageOutput, out width[x], out height[x], out bytes[x]);
                            }
                            catch 
                            {
                                // On failure the entry returns to 0, so the next UpdateImage
                                // retries it and Validate can report the image as not loaded.
                                width[x] = 0;
                                height[x] = 0;
                                bytes[x] = 0;
                            }
                            this.updateImagePause(BackgroundMode, frmMain.StopLoading);  
                        }
                        // Progress advances once per variant, whether it was rebuilt or skipped.
                        frmMain.UpdateLoadStatus(5 + x); // array.length s
                    }
                
                    // The edited arrays are written back as text only after every variant has been
                    // handled.
                    this.ImageWidth = width;
                    this.ImageHeight = height;
                    this.ImageBytes = bytes;
                }
            }

            // A page without an image loses its preview name; otherwise the master, padded or not,
            // is disposed here.
            if (master == null)
            {
                this.ImagePreviewName = "";
            }
            else
            {
                master.Dispose();
            }
        }

        /// <summary>
        /// The loader hands the item's image to the window's thread: Mono then measures the item's
        /// text with the one Graphics that all threads share. loadImages waits for it.
        /// </summary>
        private void setImageIndex(int ImageIndex)
        {
            // BeginInvoke queues the assignment and returns at once, so from the loader thread the
            // index changes later on the window thread; callers need a listed item because
            // ListView is dereferenced.
            if (this.BaseItem.ListView.InvokeRequired)
            {
                this.BaseItem.ListView.BeginInvoke(new MethodInvoker(delegate { this.BaseItem.ImageIndex = ImageIndex; }));
            }
            else
            {
                this.BaseItem.ImageIndex = ImageIndex;
            }
        }

        private void updateImagePause(bool BackgroundMode, bool StopLoading)
        {
            // Called between the slow steps of UpdateImage; outside background mode it does
            // nothing, and StopLoading is the value the caller read just before the call.
            if (BackgroundMode)
            {
                if (StopLoading)
                {
                    throw new InterruptedByUserException();
                }
                // The loader thread must not pump the window's messages.
                if (!this.BaseItem.ListView.InvokeRequired)
                {
                    Application.DoEvents();
                }
            }
        }
                
        public static Bitmap GenerateThumbnail(Bitmap Original, int Width, int Height, int Margin, int Border, int Padding, System.Drawing.Drawing2D.InterpolationMode Quality)
        {
            // Returns a new Width by Height bitmap that the caller owns. Inside the margin the
            // area is filled with the window color, a Border-wide ControlLight frame is drawn just
            // inside the margin, and Original, if given, is scaled to fit inside margin, border
            // and padding with its aspect ratio kept and centered.
            Bitmap thumbnail = new Bitmap(Width, Height);
            Graphics g = Graphics.FromImage(thumbnail);
            g.InterpolationMode = Quality;
            g.FillRectangle(new SolidBrush(SystemColors.Window), Margin, Margin, Width - (Margin * 2), Height - (Margin * 2));
            if (Border > 0)
            {
                g.FillRectangle(new SolidBrush(SystemColors.ControlLight), Margin, Margin, Border, Height - (Margin * 2));
                g.FillRectangle(new SolidBrush(SystemColors.ControlLight), Margin, Margin, Width - (Margin * 2), Border);
                g.FillRectangle(new SolidBrush(SystemColors.ControlLight), Width - Margin - Border, Margin, Border, Height - (Margin * 2));
                g.FillRectangle(new SolidBrush(SystemColors.ControlLight), Margin, Height - Margin - Border, Width - (Margin * 2), Border);
            }
            // With no original only the background and frame are drawn.
            if (Original != null)
            {
                Size ActualSize = Original.Size;
                int DrawWidth;
                int DrawHeight;
                // The image fills the width when it is relatively wider than the box, else the
                // height: 400 by 200 into 256 by 256 with margin 1 and border 1 gives 2 > 1, so
                // DrawWidth = 256 - 2 - 2 = 252, DrawHeight = round(200 × 252 / 400) = 126, drawn
                // at (2, 65).
                if ((System.Convert.ToDouble(ActualSize.Width) / System.Convert.ToDouble(ActualSize.Height)) > 
                    (System.Convert.ToDouble(Width) / System.Convert.ToDouble(Height)))
                {
                    DrawWidth = Width - (Margin * 2) - (Border * 2) - (Padding * 2);
                    DrawHeight = System.Convert.ToInt32(System.Math.Round(System.Convert.ToDouble(ActualSize.Height) * System.Convert.ToDouble(DrawWidth) / ActualSize.Width));
                }
                else
                {
                    DrawHeight = Height - (Margin * 2) - (Border * 2) - (Padding * 2);
                    DrawWidth = System.Convert.ToInt32(System.Math.Round(System.Convert.ToDouble(ActualSize.Width) * System.Convert.ToDouble(DrawHeight) / ActualSize.Height));
                }
                int xpos = (Width - DrawWidth) / 2;
                int ypos = (Height - DrawHeight) / 2;
                g.DrawImage(Original, new Rectangle(xpos, ypos, DrawWidth, DrawHeight));
            }
            g.Dispose();
            return thumbnail;
        }

        public void UpdateMedia()
        {
            // Does nothing for an unlisted item. It removes the previous preview copy, then copies
            // the source into the album's preview media folder under a new unique name with the
            // source's extension, overwriting any file of that name, and records the source's
            // length in MediaBytes.
            if (this.BaseItem.ListView == null)
            {
                return;
            }
            frmMain frmMain;
            frmMain = (frmMain)BaseItem.ListView.TopLevelControl;

            try
            {
                // Errors deleting the old copy, such as when there was none, are ignored.
                File.Delete(Path.Combine(frmMain.Album.PreviewMediaFolder.FullName, this.MediaPreviewName));
            }
            catch 
            {
            }

            this.MediaPreviewName = Path.ChangeExtension(frmMain.Settings.UniqueString(), Path.GetExtension(this.MediaSourcePath));
            try
            {
                FileInfo source = new FileInfo(this.MediaSourcePath);
                FileInfo preview = new FileInfo(Path.Combine(frmMain.Album.PreviewMediaFolder.FullName, this.MediaPreviewName));
                File.Copy(source.FullName, preview.FullName, true);
                this.MediaBytes = (int) source.Length;
            }
            catch 
            {
                // Any failure, such as an empty or missing source path, leaves no preview name and
                // a byte count of 0.
                this.MediaPreviewName = "";
                this.MediaBytes = 0;
            }
        }
    }
}
