/*
 * Manages one image variant of an album, stored as a row of a ListView, and renders its output
 * images. Every visible property reads and writes a subitem of BaseItem. The mode and format are
 * kept as compound strings such as "Fit(640, 480)" or "JPEG(85)" and parsed on each read. Insert,
 * Delete, Duplicate and MovePageProperties keep each page's comma-separated width, height and byte
 * lists aligned with the variant rows. GenerateImage chooses an encoder, decides whether to reuse,
 * copy or render, draws the resized and optionally watermarked image, and saves it.
 */
#region Using directives

using System;
using System.IO;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Xsl;

#endregion

namespace Telvovik {
	/// <summary>
	/// Each instance is only a view over BaseItem, so two AlbumVariant objects wrapping the same
	/// row see and change the same values.
	/// </summary>
	public class AlbumVariant {
		/// <summary>
		/// The seven names follow the subitem indexes 0 to 6 used by the properties below. The zero
		/// widths in ColumnWidths keep Path, Preview Path and Watermark out of view while the row
		/// still carries them.
		/// </summary>
		public static string[] ColumnNames = {"Name","Mode","Format","Size","Path","Preview Path","Watermark"};
		public static int[] ColumnWidths = {95,113,63,69,0,0,0};
		public ListViewItem BaseItem;
		public Album Album;
		/// <summary>
		/// These four flags hold the album roles while BaseItem is in no ListView. Insert writes
		/// them into the album once the row is in the list.
		/// </summary>
		private bool smallVariant;
		private bool largeVariant;
		private bool pageVariant;
		private bool bestVariant;
		/// <summary>
		/// Backing value for Bytes. Only its formatted text reaches the row, so the raw number
		/// lives here alone.
		/// </summary>
		private int bytes;
		public bool Changed = false;
		/// <summary>
		/// Set by UpdateStatus(true) even while SuspendStatus is on, so a caller can batch edits
		/// and still learn that images must be rebuilt.
		/// </summary>
		public bool ReloadRequired = false;
		/// <summary>
		/// While true, UpdateStatus neither marks Changed nor recolours the row.
		/// </summary>
		public bool SuspendStatus = false;
		
		/// <summary>
		/// Builds a detached row with defaults, filling the subitems in column order after the item
		/// text: mode "Copy", empty format and size, path "new/", empty preview path and watermark
		/// "1". The row belongs to no list, so the role flags live in the private fields.
		/// </summary>
		public AlbumVariant(Album Album) {
			this.Album = Album;
			BaseItem = new ListViewItem("New");
			BaseItem.SubItems.Add("Copy");
			BaseItem.SubItems.Add("");
			BaseItem.SubItems.Add("");
			BaseItem.SubItems.Add("new/");
			BaseItem.SubItems.Add("");
			BaseItem.SubItems.Add("1");
			BaseItem.ImageIndex = 0; // Default.
			smallVariant = false;
			largeVariant = false;
			pageVariant = false;
			bestVariant = false;
		}
		/// <summary>
		/// Wraps a row that is already in a list, so BaseItem.ListView must not be null here. The
		/// role getters read the album now, and the private copies keep those roles if the row is
		/// later taken out and reinserted.
		/// </summary>
		public AlbumVariant(ListViewItem BaseItem) {
			frmMain fMain = (frmMain)BaseItem.ListView.TopLevelControl;
			this.Album = fMain.Album;
			this.BaseItem = BaseItem;
			smallVariant = this.SmallVariant;
			largeVariant = this.LargeVariant;
			pageVariant = this.PageVariant;
			bestVariant = this.BestVariant;
		}
		/// <summary>
		/// Picks a name no other row uses, inserts the row, then gives it its roles, a fresh
		/// preview folder and a zero entry in every page list. Example: if "New" and "New(2)"
		/// exist, the loop tries j = 1 and 2, finds both taken, settles on j = 3, and renames the
		/// row "New(3)".
		/// </summary>
		public void Insert(ListView TargetListView, int TargetIndex) {
			frmMain fMain = (frmMain)TargetListView.TopLevelControl;
			// A lock on the same lvwVariants object serialises Insert, Delete and Duplicate.
			// Duplicate calls Insert while already holding it, and C# locks are re-entrant for the
			// same thread.
			lock (fMain.lvwVariants) {
				bool TargetAvailable = false;
				int j = 1;
				do {
					int i;
					for (i = 0; i < TargetListView.Items.Count; i++) {
						AlbumVariant TargetVariant = new AlbumVariant(TargetListView.Items[i]);
						// On the first pass the plain name is tested; on later passes the name
						// with the "(j)" suffix is tested.
						if ((j == 1 && TargetVariant.Name == this.Name) || (j > 1 && TargetVariant.Name == this.Name + "(" + j.ToString() + ")")) {
							break;
						}
					}
					// The loop ran to the end without a break, so no row uses the candidate name.
					if (i == TargetListView.Items.Count) {
						TargetAvailable = true;
						if (j > 1) {
							// Renaming through Name afterwards sets Path again from the new name,
							// for example "New(3)/".
							this.Path = "";
							this.Name = this.Name + "(" + j.ToString() + ")";
						}
					} else {
						j++;
					}
				} while (!TargetAvailable);
				// The row must be in the list before the role setters run, because they write to
				// the album only while BaseItem.ListView is set.
				TargetListView.Items.Insert(TargetIndex, this.BaseItem);
				this.SmallVariant = smallVariant;
				this.LargeVariant = largeVariant;
				this.PageVariant = pageVariant;
				this.BestVariant = bestVariant;
				// Each variant gets its own preview subfolder under the album's preview folder.
				// Create leaves an existing folder as it is.
				this.PreviewPath = fMain.Settings.UniqueString() + "/";
				DirectoryInfo buildPreviewFolder = new DirectoryInfo(System.IO.Path.Combine(fMain.Album.PreviewImageFolder.FullName, PreviewPath));
				buildPreviewFolder.Create();
				// The new row's Index is where a "0" goes in each page's width, height and byte
				// lists, so entry k of those lists keeps matching row k.
				for (int i = 0; i < fMain.lvwPages.Items.Count; i++) {
					ListViewItem Item = fMain.lvwPages.Items[i];
					AlbumPage Page = new AlbumPage(Item);
					Page.ImageWidthList = this.InsertElement(Page.ImageWidthList, this.BaseItem.Index);
					Page.ImageHeightList = this.InsertElement(Page.ImageHeightList, this.BaseItem.Index);
					Page.ImageBytesList = this.InsertElement(Page.ImageBytesList, this.BaseItem.Index);
				}
			}
		}
		/// <summary>
		/// Does nothing for a row that is no longer in a list. Otherwise it clears the roles,
		/// deletes the preview folder, drops this index from every page list and removes the row,
		/// in that order.
		/// </summary>
		public void Delete() {
			//Hack to check if the BaseItem is still in the lvwVariants ListView
			if (this.BaseItem.ListView != null) {
				frmMain fMain = (frmMain)this.BaseItem.ListView.TopLevelControl;
				lock (fMain.lvwVariants) {
					// Roles are cleared while the row is still listed, so the setters also clear
					// the album's reference to this row.
					this.SmallVariant = false;
					this.LargeVariant = false;
					this.PageVariant = false;
					this.BestVariant = false;
					try {
						// The preview folder is deleted recursively. Any failure, such as a folder
						// that is already gone, is ignored so the deletion still goes on.
						Directory.Delete(System.IO.Path.Combine(fMain.Album.PreviewImageFolder.FullName, this.PreviewPath), true);
					} catch {
					}
					// This must run before BaseItem.Remove, since BaseItem.Index is the position
					// to drop and is no longer meaningful once the row leaves the list.
					for (int i = 0; i < fMain.lvwPages.Items.Count; i++) {
						ListViewItem Item = fMain.lvwPages.Items[i];
						AlbumPage Page = new AlbumPage(Item);
						Page.ImageWidthList = this.RemoveElement(Page.ImageWidthList, this.BaseItem.Index);
						Page.ImageHeightList = this.RemoveElement(Page.ImageHeightList, this.BaseItem.Index);
						Page.ImageBytesList = this.RemoveElement(Page.ImageBytesList, this.BaseItem.Index);
					}
					try {
						this.BaseItem.Remove();
					} catch {
					}
				}
			}
		}
		/// <summary>
		/// Returns null when the row is in no list. Otherwise it copies name, path, mode and format
		/// (not watermark or roles) into a new row at the end, copies the preview files and copies
		/// this row's page values into the new slot.
		/// </summary>
		public AlbumVariant Duplicate() {
			if (this.BaseItem.ListView != null) {
				frmMain fMain = (frmMain)this.BaseItem.ListView.TopLevelControl;
				lock (fMain.lvwVariants) {
					AlbumVariant DuplicateVariant = new AlbumVariant(this.Album);
					// Name is set before Path because setting the name resets the path.
					DuplicateVariant.Name = this.Name;
					DuplicateVariant.Path = this.Path;
					DuplicateVariant.CompoundMode = this.CompoundMode;
					DuplicateVariant.CompoundFormat = this.CompoundFormat;
					// The source row has the same name, so Insert renames the copy with a "(n)"
					// suffix, and that rename sets the copy's Path from the new name.
					DuplicateVariant.Insert(this.BaseItem.ListView,this.BaseItem.ListView.Items.Count);
					try {
						// Preview files are copied without overwrite into the folder Insert
						// created. Any failure is ignored.
						DirectoryInfo SourcePreviewPath = new DirectoryInfo(System.IO.Path.Combine(fMain.Album.PreviewImageFolder.FullName, this.PreviewPath));
						DirectoryInfo DestinationPreviewPath = new DirectoryInfo(System.IO.Path.Combine(fMain.Album.PreviewImageFolder.FullName, DuplicateVariant.PreviewPath));
						foreach (FileInfo PreviewImage in SourcePreviewPath.GetFiles())
							PreviewImage.CopyTo(System.IO.Path.Combine(DestinationPreviewPath.FullName, PreviewImage.Name));
					} catch {
					}
					// Insert has already appended a "0" for the copy at the end of each list.
					// DuplicateElement swaps that last entry for this row's value, so "a,b,0" with
					// index 0 becomes "a,b,a".
					for (int i = 0; i < fMain.lvwPages.Items.Count; i++) {
						ListViewItem Item = fMain.lvwPages.Items[i];
						AlbumPage Page = new AlbumPage(Item);
						Page.ImageWidthList = this.DuplicateElement(Page.ImageWidthList, this.BaseItem.Index);
						Page.ImageHeightList = this.DuplicateElement(Page.ImageHeightList, this.BaseItem.Index);
						Page.ImageBytesList = this.DuplicateElement(Page.ImageBytesList, this.BaseItem.Index);
					}
					// Selection moves from the source row to the new copy.
					this.BaseItem.Selected = false;
					DuplicateVariant.BaseItem.Selected = true;
					return DuplicateVariant;
				}
			} else
				return null;
		}
		/// <summary>
		/// Sets this variant's width, height and byte entries to 0 on every page. Each array is
		/// read, changed at this row's index and assigned back through the page property. Nothing
		/// happens when the row is in no list.
		/// </summary>
		public void ClearPageProperties() {
			if (this.BaseItem.ListView != null) {
				frmMain fMain = (frmMain)this.BaseItem.ListView.TopLevelControl;
				for (int i = 0; i < fMain.lvwPages.Items.Count; i++) {
					ListViewItem Item = fMain.lvwPages.Items[i];
					AlbumPage Page = new AlbumPage(Item);
					int[] ImageWidths = Page.ImageWidth;
					ImageWidths[this.BaseItem.Index] = 0;
					Page.ImageWidth = ImageWidths;
					int[] ImageHeights = Page.ImageHeight;
					ImageHeights[this.BaseItem.Index] = 0;
					Page.ImageHeight = ImageHeights;
					int[] ImageBytes = Page.ImageBytes;
					ImageBytes[this.BaseItem.Index] = 0;
					Page.ImageBytes = ImageBytes;
				}
			}
		}
		/// <summary>
		/// The row's current Index is the source position, so this must run before the row itself
		/// is moved to TargetIndex.
		/// </summary>
		public void MovePageProperties(int TargetIndex) {
			if (this.BaseItem.ListView != null) {
				frmMain fMain = (frmMain)this.BaseItem.ListView.TopLevelControl;
				for (int i = 0; i < fMain.lvwPages.Items.Count; i++) {
					ListViewItem Item = fMain.lvwPages.Items[i];
					AlbumPage Page = new AlbumPage(Item);
					Page.ImageWidthList = this.MoveElement(Page.ImageWidthList, this.BaseItem.Index, TargetIndex);
					Page.ImageHeightList = this.MoveElement(Page.ImageHeightList, this.BaseItem.Index, TargetIndex);
					Page.ImageBytesList = this.MoveElement(Page.ImageBytesList, this.BaseItem.Index, TargetIndex);
				}
			}
		}
		public string Name {
			get {
				return this.BaseItem.SubItems[0].Text;
			}
			set {
				// Renaming also resets Path from the new name, replacing any path set earlier. The
				// path ends in "/", as the album script's paths do.
				if (value != this.Name) {
					this.Path = value + "/";
					this.BaseItem.SubItems[0].Text = value;
					// A name change passes false, so it does not set ReloadRequired.
					this.UpdateStatus(false);
				}
			}
		}
		/// <summary>
		/// The raw value is stored first so that Mode, Width, Height and Percent can parse it, and
		/// then it is rewritten in canonical form. For example, "fit(640,480)" becomes "Fit(640,
		/// 480)", "scale(50)" becomes "Scale(50)", and an unknown word becomes "".
		/// </summary>
		public string CompoundMode {
			get {
				return this.BaseItem.SubItems[1].Text;
			}
			set {
				if (value != this.CompoundMode) {
					this.BaseItem.SubItems[1].Text = value;
					if (this.Mode == "")
						this.BaseItem.SubItems[1].Text = "";
					else if (this.Width > 0)
						this.BaseItem.SubItems[1].Text = this.Mode + "(" + this.Width.ToString() + ", " + this.Height.ToString() + ")";
					else if (this.Percent > 0)
						this.BaseItem.SubItems[1].Text = this.Mode + "(" + this.Percent.ToString() + ")";
					else
						this.BaseItem.SubItems[1].Text = this.Mode;
					this.UpdateStatus(true);
				}
			}
		}
		/// <summary>
		/// Uses the same store-then-normalise approach as CompoundMode. For example, "jpeg(90)"
		/// becomes "JPEG(90)" and "tiff(lzw)" becomes "TIFF(LZW)". "JPEG(abc)" reads Quality as -1
		/// and Compression as "", so it becomes "JPEG".
		/// </summary>
		public string CompoundFormat {
			get {
				return this.BaseItem.SubItems[2].Text;
			}
			set {
				if (value != this.CompoundFormat) {
					this.BaseItem.SubItems[2].Text = value;
					if (this.Format == "")
						this.BaseItem.SubItems[2].Text = "";
					else if (this.Quality > -1)
						this.BaseItem.SubItems[2].Text = this.Format + "(" + this.Quality.ToString() + ")";
					else if (this.Compression.Length > 0)
						this.BaseItem.SubItems[2].Text = this.Format + "(" + this.Compression + ")";
					else
						this.BaseItem.SubItems[2].Text = this.Format;
					this.UpdateStatus(true);
				}
			}
		}
		/// <summary>
		/// Setting Bytes updates the column text only. It neither checks for a change nor calls
		/// UpdateStatus.
		/// </summary>
		public int Bytes {
			get {
				return this.bytes;
			}
			set {
				this.bytes = value;
				this.BaseItem.SubItems[3].Text = Album.getFormattedBytes(value);
			}
		}
		public string Path {
			get {
				return this.BaseItem.SubItems[4].Text;
			}
			set {
				// The value is passed through the album's path rule using the PathSafe and
				// PathCase settings. The comparison is made after that, so input that produces the
				// current path changes nothing.
				string Sanitized = Album.getInternetPath(value, Album.Settings.PathSafe, Album.Settings.PathCase);
				if (Sanitized != this.Path) {
					this.BaseItem.SubItems[4].Text = Sanitized;
					this.UpdateStatus(false);
				}
			}
		}
		/// <summary>
		/// Stored as given, with no sanitising or change check, and each set calls UpdateStatus.
		/// </summary>
		public string PreviewPath {
			get {
				return this.BaseItem.SubItems[5].Text;
			}
			set {
				this.BaseItem.SubItems[5].Text = value;
				this.UpdateStatus(false);
			}
		}
		/// <summary>
		/// Text that is missing or not a number reads as 0. GenerateImage draws watermarks only
		/// when this is above 0.
		/// </summary>
		public int Watermark {
			get {
				try {
					return int.Parse(this.BaseItem.SubItems[6].Text);
				} catch {
					return 0;
				}
			}
			set {
				if (value != this.Watermark) {
					this.BaseItem.SubItems[6].Text = value.ToString();
					this.UpdateStatus(false);
				}
			}
		}
		public string Mode {
			get {
				// The first token of the compound mode, read case-insensitively. "manual" reads as
				// "Copy", so this getter never returns "Manual". Unknown words read as "".
				switch(this.CompoundMode.Split(new Char[] {'(',',',')'},4)[0].Trim().ToLower()) {
					case "manual": return "Copy";
					case "copy": return "Copy";
					case "convert": return "Convert";
					case "scale": return "Scale";
					case "reduce": return "Reduce";
					case "enlarge": return "Enlarge";
					case "fit": return "Fit";
					case "fill": return "Fill";
					case "crop": return "Crop";
					case "stretch": return "Stretch";
				}
				return "";
			}
			// The new compound string is built from the current Width, Height or Percent, which
			// are parsed under the old mode. So switching from "Copy" to Scale gives "Scale(0)",
			// which CompoundMode turns into "Scale(1)". Switching from "Scale(50)" to Fit ends as
			// "Fit(1, 1)".
			set {
				if (value != this.Mode) {
					switch(value.Trim().ToLower()) {
						case "manual":
							this.CompoundMode = "Copy";
							// Copy needs no output format, so the format is cleared.
							this.CompoundFormat = "";
							break;
						case "copy":
							this.CompoundMode = "Copy";
							this.CompoundFormat = "";
							break;
						case "convert":
							this.CompoundMode = "Convert";
							break;
						case "scale":
							this.CompoundMode = "Scale(" + this.Percent.ToString() + ")";
							break;
						case "reduce":
							this.CompoundMode = "Reduce(" + this.Width.ToString() + ", " + this.Height.ToString() + ")";
							break;
						case "enlarge":
							this.CompoundMode = "Enlarge(" + this.Width.ToString() + ", " + this.Height.ToString() + ")";
							break;
						case "fit":
							this.CompoundMode = "Fit(" + this.Width.ToString() + ", " + this.Height.ToString() + ")";
							break;
						case "fill":
							this.CompoundMode = "Fill(" + this.Width.ToString() + ", " + this.Height.ToString() + ")";
							break;
						case "crop":
							this.CompoundMode = "Crop(" + this.Width.ToString() + ", " + this.Height.ToString() + ")";
							break;
						case "stretch":
							this.CompoundMode = "Stretch(" + this.Width.ToString() + ", " + this.Height.ToString() + ")";
							break;
					}
					// Runs even when the value matched no case, so an unknown mode still marks
					// ReloadRequired.
					this.UpdateStatus(true);
				}
			}
		}
		public int Percent {
			get {
				string[] t = this.CompoundMode.Split(new Char[] {'(',',',')'},4);
				int n;
				// A percent that is empty or not a number reads as the least, 1.
				return t.Length>1 && this.Mode=="Scale"?Math.Max(1,Math.Min(1600,int.TryParse(t[1].Trim(), out n)?n:0)):0;
			}
			set {
				if (value != this.Percent) {
					// Values outside 1 to 1600, or a mode other than Scale, leave the string
					// alone, but UpdateStatus(true) still runs.
					if (value >= 1 && value <= 1600 && this.Mode == "Scale") {
						this.CompoundMode = this.Mode + "(" + value.ToString() + ")";
					}
					this.UpdateStatus(true);
				}
			}
		}
		public int Width {
			get {
				string[] t = this.CompoundMode.Split(new Char[] {'(',',',')'},4);
				// Only the sized modes carry a width. Splitting on '(' ',' ')' puts the width in
				// t[1]. For example, "Fit(640, 480)" splits into "Fit", "640", " 480" and "".
				if(t.Length>1 && (this.Mode=="Reduce" || this.Mode=="Enlarge" || this.Mode=="Fit" || this.Mode=="Fill" || this.Mode=="Crop" || this.Mode=="Stretch")) {
					// Width and Height are clamped to 1..10000, and are 0 for modes without a
					// size. A missing or non-numeric size part gives 1, so "Fit(640)" reads as
					// "Fit(640, 1)".
					int n;
					return Math.Max(1,Math.Min(10000,int.TryParse(t[1].Trim(), out n)?n:0));
				} else {
					return 0;
				}
			}
			set {
				if(value != this.Width) {
					if(value >= 1 && value <= 10000) {
						if(this.Mode == "Reduce" || this.Mode == "Enlarge" || this.Mode == "Fit" || this.Mode == "Fill" || this.Mode == "Crop" || this.Mode=="Stretch") {
							// The current Height is kept, so setting Width to 800 on "Fit(640,
							// 480)" gives "Fit(800, 480)".
							this.CompoundMode = this.Mode + "(" + value.ToString() + ", " + this.Height.ToString() + ")";
						}
					}
					this.UpdateStatus(true);
				}
			}
		}
		public int Height {
			get {
				string[] t = this.CompoundMode.Split(new Char[] {'(',',',')'},4);
				// Height needs a third token. "Fit(640" splits into only two, so it reads 0.
				if(t.Length>2 && (this.Mode=="Reduce" || this.Mode=="Enlarge" || this.Mode=="Fit" || this.Mode=="Fill" || this.Mode=="Crop" || this.Mode=="Stretch")) {
					int n;
					return Math.Max(1,Math.Min(10000,int.TryParse(t[2].Trim(), out n)?n:0));
				} else {
					return 0;
				}
			}
			set {
				if(value != this.Height) {
					if(value >= 1 && value <= 10000) {
						if(this.Mode == "Reduce" || this.Mode == "Enlarge" || this.Mode == "Fit" || this.Mode == "Fill" || this.Mode == "Crop" || this.Mode=="Stretch") {
							// The current Width is kept when only the height changes.
							this.CompoundMode = this.Mode + "(" + this.Width.ToString() + ", " + value.ToString() + ")";
						}
					}
					this.UpdateStatus(true);
				}
			}
		}
		public string Format {
			get {
				// The first token of the compound format, read case-insensitively. Anything other
				// than the five known names reads as "".
				switch(this.CompoundFormat.Split(new Char[] {'(',',',')'},4)[0].Trim().ToLower()) {
					case "jpeg": return "JPEG";
					case "tiff": return "TIFF";
					case "png": return "PNG";
					case "gif": return "GIF";
					case "bmp": return "BMP";
				}
				return "";
			}
			set {
				if (value != this.Format) {
					switch(value.Trim().ToLower()) {
						// Quality reads -1 until the format is JPEG, so the new format takes the
						// properties dialog's default quality, 85.
						case "jpeg": this.CompoundFormat = "JPEG(85)"; break;
						// Compression reads "" until the format is TIFF, so this sets "TIFF()",
						// which CompoundFormat reduces to plain "TIFF".
						case "tiff": this.CompoundFormat = "TIFF(" + this.Compression + ")"; break;
						case "png": this.CompoundFormat = "PNG"; break;
						case "gif": this.CompoundFormat = "GIF"; break;
						case "bmp": this.CompoundFormat = "BMP"; break;
					}
					this.UpdateStatus(true);
				}
			}
		}
		public string Compression {
			get {
				string[] t = this.CompoundFormat.Split(new Char[] {'(',',',')'},4);
				// Only "None" and "LZW", in any case, are recognised. Any other token reads as "".
				if(t.Length>1 && this.Format=="TIFF") {	// If length>0 and Output Format =TIFF
					switch(t[1].Trim().ToLower()) {
						case "none": return "None";
						case "lzw": return "LZW";
					}
				}
				return "";
			}
			set {
				// Unknown values, or a format other than TIFF, leave the string as it is.
				// UpdateStatus(true) still runs, with no check for a change.
				if(this.Format=="TIFF") {
					switch(value.Trim().ToLower()) {
						case "none": this.CompoundFormat = this.Format+"(None)"; break;
						case "lzw": this.CompoundFormat = this.Format+"(LZW)"; break;
					}
				}
				this.UpdateStatus(true);
			}
		}
		public int Quality {
			get {
				string[] t = this.CompoundFormat.Split(new Char[] {'(',',',')'},4);
				int n;
				// Returns -1 unless the format is JPEG with a numeric argument. Numbers are
				// clamped, so "JPEG(150)" reads 100 and "JPEG(-5)" reads 0.
				if(t.Length>1 && this.Format=="JPEG") {
					try {
						n=Math.Max(0,Math.Min(100,int.Parse(t[1].Trim())));
					} catch {
						n=-1;
					}
				} else {
					return -1;
				}
				return n;
			}
			set {
				if (value != this.Quality) {
					if (value >= 0 && value <= 100 && this.Format == "JPEG") {
						this.CompoundFormat = this.Format + "(" + value.ToString() + ")";
					}
					this.UpdateStatus(true);
				}
			}
		}
		public string Extension {
			get {
				// Returns the file extension without a dot, or "" when no format is set, as in
				// Copy mode.
				switch(this.Format.ToLower()) {
					case "bmp": return "bmp";
					case "jpeg": return "jpg";
					case "gif": return "gif";
					case "tiff": return "tif";
					case "png": return "png";
				}
				return "";
			}
		}
		/// <summary>
		/// While listed, the album keeps one row per role, so this reads true only for the row the
		/// album points at. Setting true on another row moves the role to it. The private field
		/// always takes the value, so a detached row remembers it.
		/// </summary>
		public bool SmallVariant {
			get {
				if (this.BaseItem.ListView == null) {
					return smallVariant;
				} else {
					frmMain fMain = (frmMain)this.BaseItem.ListView.TopLevelControl;
					return fMain.Album.albSmallVariant==BaseItem;
				}
			}
			set {
				if (value != this.SmallVariant) {
					smallVariant = value;
					if (this.BaseItem.ListView != null) {
						frmMain fMain = (frmMain)this.BaseItem.ListView.TopLevelControl;
						if (value) {
							fMain.Album.albSmallVariant = this.BaseItem;
						} else if (fMain.Album.albSmallVariant==this.BaseItem) {
							fMain.Album.albSmallVariant = null;
						}
					}
					this.UpdateStatus(false);
				}
			}
		}
		/// <summary>
		/// Works the same way as SmallVariant, for the album's large role.
		/// </summary>
		public bool LargeVariant {
			get {
				if (this.BaseItem.ListView == null) {
					return largeVariant;
				} else {
					frmMain fMain = (frmMain)this.BaseItem.ListView.TopLevelControl;
					return fMain.Album.albLargeVariant==BaseItem;
				}
			}
			set {
				if (value != this.LargeVariant) {
					largeVariant = value;
					if (this.BaseItem.ListView != null) {
						frmMain fMain = (frmMain)this.BaseItem.ListView.TopLevelControl;
						if (value) {
							fMain.Album.albLargeVariant = this.BaseItem;
						} else if (fMain.Album.albLargeVariant==this.BaseItem) {
							fMain.Album.albLargeVariant = null;
						}
					}
					this.UpdateStatus(false);
				}
			}
		}
		/// <summary>
		/// Works the same way as SmallVariant, for the album's page role.
		/// </summary>
		public bool PageVariant {
			get {
				if (this.BaseItem.ListView == null) {
					return pageVariant;
				} else {
					frmMain fMain = (frmMain)this.BaseItem.ListView.TopLevelControl;
					return fMain.Album.albPageVariant==BaseItem;
				}
			}
			set {
				if (value != this.PageVariant) {
					pageVariant = value;
					if (this.BaseItem.ListView != null) {
						frmMain fMain = (frmMain)this.BaseItem.ListView.TopLevelControl;
						if (value) {
							fMain.Album.albPageVariant = BaseItem;
						} else if (fMain.Album.albPageVariant==this.BaseItem) {
							fMain.Album.albPageVariant = null;
						}
					}
					this.UpdateStatus(false);
				}
			}
		}
		/// <summary>
		/// Works the same way as SmallVariant, for the album's best role.
		/// </summary>
		public bool BestVariant {
			get {
				if (this.BaseItem.ListView == null) {
					return bestVariant;
				} else {
					frmMain fMain = (frmMain)this.BaseItem.ListView.TopLevelControl;
					return fMain.Album.albBestVariant==BaseItem;
				}
			}
			set {
				if (value != this.BestVariant) {
					bestVariant = value;
					if (this.BaseItem.ListView != null) {
						frmMain fMain = (frmMain)this.BaseItem.ListView.TopLevelControl;
						if (value) {
							fMain.Album.albBestVariant = this.BaseItem;
						} else if (fMain.Album.albBestVariant==this.BaseItem) {
							fMain.Album.albBestVariant = null;
						}
					}
					this.UpdateStatus(false);
				}
			}
		}
		/// <summary>
		/// Reload is recorded before the suspend check, so it survives batched edits. Otherwise the
		/// row is marked Changed and recoloured from a fresh Validate.
		/// </summary>
		public void UpdateStatus(bool Reload) {
			if (Reload) this.ReloadRequired = true;
			if (this.SuspendStatus) return;
			this.Changed = true;
			this.UpdateStatus(this.Validate());
		}
		/// <summary>
		/// "Warn" paints the row yellow with state image 3, and "Fail" paints it red with state
		/// image 4. Any other result restores the window colour and shows a role icon.
		/// </summary>
		public void UpdateStatus(ValidateResult Status) {
			if (this.SuspendStatus) return;
			switch(Status.Result) {
				case "Warn":
					this.BaseItem.BackColor=Color.Yellow;
					this.BaseItem.StateImageIndex=3;
					break;
				case "Fail":
					this.BaseItem.BackColor=Color.Red;
					this.BaseItem.StateImageIndex=4;
					break;
				default:
					this.BaseItem.BackColor=SystemColors.Window;
					// Roles are summed as bits: small 1, large 2, page 4, best 8. A single role
					// maps to images 8 to 11, small plus large (3) to 12, page plus best (12) to
					// 13, any other mix to 14, and no role to -1.
					int i=0;
					i+=this.SmallVariant?1:0;
					i+=this.LargeVariant?2:0;
					i+=this.PageVariant?4:0;
					i+=this.BestVariant?8:0;
					switch (i) {
						case 0: this.BaseItem.StateImageIndex=-1; break;
						case 1: this.BaseItem.StateImageIndex=8; break;
						case 2: this.BaseItem.StateImageIndex=9; break;
						case 3: this.BaseItem.StateImageIndex=12; break;
						case 4: this.BaseItem.StateImageIndex=10; break;
						case 5: this.BaseItem.StateImageIndex=14; break;
						case 6: this.BaseItem.StateImageIndex=14; break;
						case 7: this.BaseItem.StateImageIndex=14; break;
						case 8: this.BaseItem.StateImageIndex=11; break;
						case 9: this.BaseItem.StateImageIndex=14; break;
						case 10: this.BaseItem.StateImageIndex=14; break;
						case 11: this.BaseItem.StateImageIndex=14; break;
						case 12: this.BaseItem.StateImageIndex=13; break;
						case 13: this.BaseItem.StateImageIndex=14; break;
						case 14: this.BaseItem.StateImageIndex=14; break;
						case 15: this.BaseItem.StateImageIndex=14; break;
						default: this.BaseItem.StateImageIndex=-1; break;
					}
					break;
			}
		}
		/// <summary>
		/// Every check runs. Each failing check fills curResult and passes it to
		/// Album.EscalateResult together with maxResult, and maxResult is returned.
		/// </summary>
		public ValidateResult Validate() {
			ValidateResult curResult = new ValidateResult();
			ValidateResult maxResult = new ValidateResult();
			Album.EscalateResult(ref curResult,ref curResult);
			Album.EscalateResult(ref maxResult,ref maxResult);
			curResult.ProblemControl=BaseItem.ListView;
			curResult.ProblemItem=BaseItem;
			if (this.Name == "") {
				curResult.Result="Warn";
				curResult.ProblemDescription="Variant has no name";
				curResult.ProblemResolution="Give variant a name";
				Album.EscalateResult(ref maxResult,ref curResult);
			}
			if (this.Path == "") {
				curResult.Result="Fail";
				curResult.ProblemDescription="Variant has no path";
				curResult.ProblemResolution="Give variant a path";
				Album.EscalateResult(ref maxResult,ref curResult);
			}
			try {
				// Building a DirectoryInfo throws when the combined path is invalid, so this
				// checks the path's form without touching the disk.
				new DirectoryInfo(System.IO.Path.Combine(Application.StartupPath,this.Path));
			} catch {
				curResult.Result="Fail";
				curResult.ProblemDescription="Invalid variant path";
				curResult.ProblemResolution="Specify valid variant path";
				Album.EscalateResult(ref maxResult,ref curResult);
			}
			if (this.Mode == "") {
				curResult.Result="Warn";
				curResult.ProblemDescription="Variant has no mode";
				curResult.ProblemResolution="Specify variant output mode";
				Album.EscalateResult(ref maxResult,ref curResult);
			}
			// Copy needs no format. Any other mode, including an empty one, warns when the format
			// is empty.
			if (this.Mode != "Manual" && this.Mode != "Copy" && this.Format == "") {
				curResult.Result="Warn";
				curResult.ProblemDescription="Variant has no format";
				curResult.ProblemResolution="Specify variant output format";
				Album.EscalateResult(ref maxResult,ref curResult);
			}
			return maxResult;
		}
		/// <summary>
		/// Returns "" on success or an error message. The out values give the final pixel size and
		/// file length. OverwriteMode and FileHistory are ref values, so a "Replace All" or "Keep
		/// All" answer and the list of files already written carry over to later calls in the same
		/// build.
		/// </summary>
		public string GenerateImage(frmMain MainForm, ApplicationSettings Settings, Form OwnerForm, ref string OverwriteMode, ref string FileHistory, ref Bitmap SourceImage, RotateFlipType RotateFlip, bool PageWatermark, FileInfo SourceFile, FileInfo OutputFile, out int OutputWidth, out int OutputHeight, out int OutputBytes) {
			OutputWidth = 0;
			OutputHeight = 0;
			OutputBytes = 0;
			string Extension = this.Extension;
			ImageCodecInfo SaveCodec = null;
			EncoderParameters SaveParameters = null;
			// The encoder and parameters come from the format. For TIFF, 2 and 6 are the GDI+
			// EncoderValue numbers for LZW and for no compression.
			switch(this.Format.ToLower()) {
				case "bmp":
					SaveCodec = GetEncoderInfo("image/bmp");
					SaveParameters = new EncoderParameters(1);
					SaveParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.ColorDepth, 24L);
					break;
				case "jpeg":
					SaveCodec = GetEncoderInfo("image/jpeg");
					SaveParameters = new EncoderParameters(2);
					SaveParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, this.Quality);
					SaveParameters.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.ColorDepth, 24L);
					break;
				case "gif":
					SaveCodec = GetEncoderInfo("image/gif");
					SaveParameters = new EncoderParameters(1);
					SaveParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.ColorDepth, 8L);
					break;
				case "tiff":
					SaveCodec = GetEncoderInfo("image/tiff");
					SaveParameters = new EncoderParameters(2);
					SaveParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, this.Compression=="LZW"?2L:6L);
					SaveParameters.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.ColorDepth, 24L);
					break;
				case "png":
					SaveCodec = GetEncoderInfo("image/png");
					SaveParameters = new EncoderParameters(1);
					SaveParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.ColorDepth, 24L);
					break;
				default:
					// With no format, as in Copy, the source file's extension is kept and no
					// encoder is chosen.
					Extension = SourceFile.Extension;
					break;
			}
			// The extension is replaced only when the output name already has one, for example
			// "p1.png" becomes "p1.jpg" for JPEG.
			if (OutputFile.Extension.Length > 0) {
				try {
					OutputFile = new FileInfo(System.IO.Path.ChangeExtension(OutputFile.FullName,Extension));
				} catch (Exception oEx) {
					return "Invalid output filename: " + OutputFile.Name + ": " + oEx.Message;
				}
			}
			string OutputMode;
			if (OutputFile.Exists) {
				// Entries are appended as "source>output|". A match needs a '|' before the entry,
				// which the previous entry supplies; for the first entry it has to come from the
				// string passed in. A pair already written in this build is reused as it is.
				if (FileHistory.IndexOf("|" + SourceFile.FullName + ">" + OutputFile.FullName + "|") > -1) {
					OutputMode = "Manual";
				} else if (OverwriteMode == "Replace All") {
					OutputMode = this.Mode;
				} else if (OverwriteMode == "Keep All") {
					OutputMode = "Manual";
				} else {
					// The user's answer decides between keeping and replacing. "Replace All" or
					// "Keep All" is stored in OverwriteMode so the question is not asked again.
					// Any other answer returns an error without writing.
					string Result = MainForm.ShowOverwriteDialog(
						OwnerForm,
						"Replace image file '"+OutputFile.FullName+"'?",
						"Confirm Image File Replace",
						true
					);
					switch(Result) {
						case "Replace": OutputMode = this.Mode; break;
						case "Replace All": OverwriteMode = "Replace All"; OutputMode = this.Mode; break;
						case "Keep": OutputMode = "Manual"; break;
						case "Keep All": OverwriteMode = "Keep All"; OutputMode = "Manual"; break;
						default: return "Page image file already exists: " + OutputFile.FullName;
					}
				}
			} else {
				OutputMode = this.Mode;
			}
			// Manual reuses the existing output. It only opens it to read its size, disposes it
			// and reports its length.
			if (OutputMode == "Manual") {
				try {
					Bitmap manCheck = new Bitmap(OutputFile.FullName);
					OutputWidth = manCheck.Width;
					OutputHeight = manCheck.Height;
					manCheck.Dispose();
					OutputBytes = (int)OutputFile.Length;
					return "";
				} catch (Exception oEx) {
					return "Invalid page image output file: " + OutputFile.FullName + ": " + oEx.Message;
				}
			} else if (OutputMode == "Copy") {
				try {
					SourceFile.CopyTo(OutputFile.FullName, true);
					// SourceImage carries BuildEdgePadding on every side, so the copied file's
					// size is the bitmap less twice the padding. For example, 1004 x 804 with
					// padding 2 gives 1000 x 800.
					OutputWidth = SourceImage.Width - 2 * Settings.BuildEdgePadding;
					OutputHeight = SourceImage.Height - 2 * Settings.BuildEdgePadding;
					OutputFile.Refresh();
					OutputBytes = (int)OutputFile.Length;
					FileHistory += SourceFile.FullName + ">" + OutputFile.FullName + "|";
					return "";
				} catch (Exception oEx) {
					return "Unable to create page image output file " + OutputFile.FullName + ": " + oEx.Message;
				}
			}
			// The old file is deleted before rendering so Save does not write into it.
			if (OutputFile.Exists) {
				try {
					OutputFile.Delete();
				} catch (Exception oEx) {
					return "Unable to delete pre-existing page image file: " + OutputFile.FullName + ": " + oEx.Message;
				}
			}
			// The o values are the source rectangle read from SourceImage, and the r values are
			// the output size.
			int oX, oY, oWidth, oHeight, rWidth, rHeight;
			switch(Mode) {
				case "Scale":
					oX = Settings.BuildEdgePadding;
					oY = Settings.BuildEdgePadding;
					oWidth = SourceImage.Width - 2 * Settings.BuildEdgePadding;
					oHeight = SourceImage.Height - 2 * Settings.BuildEdgePadding;
					// Example: a 1000 x 800 inner image at Percent 50 becomes 500 x 400. Each side
					// is at least 1.
					rWidth = (int)Math.Round(oWidth * this.Percent / 100.0);
					rWidth = Math.Max(rWidth, 1);
					rHeight = (int)Math.Round(oHeight * this.Percent / 100.0);
					rHeight = Math.Max(rHeight, 1);
					break;
				case "Reduce":
					// An image already inside the box keeps its size, and anything larger in
					// either direction falls through to Fit. The test uses the padded bitmap's
					// size.
					if (SourceImage.Width <= this.Width && SourceImage.Height <= this.Height) {
						oX = Settings.BuildEdgePadding;
						oY = Settings.BuildEdgePadding;
						oWidth = SourceImage.Width - 2 * Settings.BuildEdgePadding;
						oHeight = SourceImage.Height - 2 * Settings.BuildEdgePadding;
						rWidth = oWidth;
						rHeight = oHeight;
						break;
					}
					goto case "Fit";
				case "Enlarge":
					// An image already at least as large as the box in both directions keeps its
					// size. Any other image goes to Fit, which can also shrink it when it is wider
					// but shorter.
					if (SourceImage.Width >= this.Width && SourceImage.Height >= this.Height) {
						oX = Settings.BuildEdgePadding;
						oY = Settings.BuildEdgePadding;
						oWidth = SourceImage.Width - 2 * Settings.BuildEdgePadding;
						oHeight = SourceImage.Height - 2 * Settings.BuildEdgePadding;
						rWidth = oWidth;
						rHeight = oHeight;
						break;
					}
					goto case "Fit";
				case "Fit":
					oX = Settings.BuildEdgePadding;
					oY = Settings.BuildEdgePadding;
					oWidth = SourceImage.Width - 2 * Settings.BuildEdgePadding;
					oHeight = SourceImage.Height - 2 * Settings.BuildEdgePadding;
					// if (source aspect ratio is greater than output aspect ratio) then use width else use height
					if ((double)oWidth / oHeight > (double)Width / Height) {
						rWidth = this.Width;
						rHeight = (int)Math.Round(oHeight * rWidth / (double)oWidth);
						rHeight = Math.Max(rHeight, 1);
						rHeight = Math.Min(rHeight, this.Height);
					} else {
						rHeight = this.Height;
						rWidth = (int)Math.Round(oWidth * rHeight / (double)oHeight);
						rWidth = Math.Max(rWidth, 1);
						rWidth = Math.Min(rWidth, this.Width);
					}
					break;
				case "Fill":
					oX = Settings.BuildEdgePadding;
					oY = Settings.BuildEdgePadding;
					oWidth = SourceImage.Width - 2 * Settings.BuildEdgePadding;
					oHeight = SourceImage.Height - 2 * Settings.BuildEdgePadding;
					// if (source aspect ratio is greater than output aspect ratio) then use height else use width
					if (SourceImage.Width / (double)SourceImage.Height > this.Width / (double)this.Height) {
						rHeight = this.Height;
						rWidth = (int)Math.Round(oWidth * rHeight / (double)oHeight);
						rWidth = Math.Max(rWidth, 1);
					} else {
						rWidth = this.Width;
						rHeight = (int)Math.Round(oHeight * rWidth / (double)oWidth);
						rHeight = Math.Max(rHeight, 1);
					}
					break;
				case "Crop":
					// Crop takes the largest centred source area with the box's ratio. Example:
					// with 1200 x 800 and no padding for a 640 x 480 box, oWidth is round(1066.67)
					// = 1067 and oX is Math.Round(66.5) = 66 (half rounds to even). That area is
					// then scaled to exactly 640 x 480.
					if (SourceImage.Width / (double)SourceImage.Height > this.Width / (double)this.Height) {
						oHeight = SourceImage.Height - 2 * Settings.BuildEdgePadding;
						oY = Settings.BuildEdgePadding;
						oWidth = (int)Math.Round(this.Width * oHeight / (double)this.Height);
						oWidth = Math.Max(oWidth, 1);
						oX = Settings.BuildEdgePadding + (int)Math.Round((SourceImage.Width - 2 * Settings.BuildEdgePadding - oWidth) / 2.0);
					} else {
						oWidth = SourceImage.Width - 2 * Settings.BuildEdgePadding;
						oX = Settings.BuildEdgePadding;
						oHeight = (int)Math.Round(this.Height * oWidth / (double)this.Width);
						oHeight = Math.Max(oHeight,1);
						oY = Settings.BuildEdgePadding + (int)Math.Round((SourceImage.Height - 2 * Settings.BuildEdgePadding - oHeight) / 2.0);
					}
					rWidth = this.Width;
					rHeight = this.Height;
					break;
				// The whole inner image is scaled to the box, whatever its ratio.
				case "Stretch":
					oX = Settings.BuildEdgePadding;
					oY = Settings.BuildEdgePadding;
					oWidth = SourceImage.Width - 2 * Settings.BuildEdgePadding;
					oHeight = SourceImage.Height - 2 * Settings.BuildEdgePadding;
					rWidth = this.Width;
					rHeight = this.Height;
					break;
				// Convert, and any other mode, keeps the inner size and only re-encodes.
				case "Convert":
				default:
					oX = Settings.BuildEdgePadding;
					oY = Settings.BuildEdgePadding;
					oWidth = SourceImage.Width - 2 * Settings.BuildEdgePadding;
					oHeight = SourceImage.Height - 2 * Settings.BuildEdgePadding;
					rWidth = oWidth;
					rHeight = oHeight;
					break;
			}
			Bitmap Output;
			try {
				// SourceCopy writes source pixels straight into the new 24-bit bitmap, with
				// sampling taken from the build settings.
				Output = new Bitmap(rWidth, rHeight, PixelFormat.Format24bppRgb);
				Graphics g = Graphics.FromImage(Output);
				g.CompositingMode = CompositingMode.SourceCopy;
				g.CompositingQuality = CompositingQuality.HighQuality;
				g.InterpolationMode = Settings.BuildInterpolation;
				g.PixelOffsetMode = Settings.BuildPixelOffset;
				g.SmoothingMode = Settings.BuildSmoothing;
				g.DrawImage(SourceImage, new Rectangle(0, 0, rWidth, rHeight), new Rectangle(oX, oY, oWidth, oHeight), GraphicsUnit.Pixel);
				g.Dispose();
				// Watermarks are drawn only when the page allows them, the variant's Watermark is
				// above 0 and an image or text watermark is enabled. They go onto a copy drawn
				// with SourceOver so their transparency blends.
				if (PageWatermark && Watermark > 0 && (Settings.WatermarkImage || Settings.WatermarkText)) {
					Bitmap Overlay = new Bitmap(Output);
					g = Graphics.FromImage(Overlay);
					g.CompositingMode = CompositingMode.SourceOver;
					g.CompositingQuality = CompositingQuality.HighQuality;
					g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
					g.InterpolationMode = Settings.BuildInterpolation;
					g.PixelOffsetMode = Settings.BuildPixelOffset;
					g.SmoothingMode = Settings.BuildSmoothing;
					if (Settings.WatermarkImage) {
						try {
							// A watermark image that fails to load or draw is skipped without a
							// message.
							Bitmap watermark = (Bitmap)Bitmap.FromFile(Settings.WatermarkImagePath);
							AlbumVariant.GenerateWatermarkImage(g, new Rectangle(0, 0, rWidth, rHeight), ref watermark, Settings.WatermarkImageSize, Settings.WatermarkImageOpacity, Settings.WatermarkImageMargin, Settings.WatermarkImagePosition);
							watermark.Dispose();
							watermark = null;
						} catch {
						}
					}
					if (Settings.WatermarkText) {
						try {
							Font font = new Font(Settings.WatermarkTextFont, Settings.WatermarkTextSize, Settings.WatermarkTextStyle); 
							// Output, the image without the watermark, is passed as the texture
							// that fills embossed text.
							AlbumVariant.GenerateWatermarkText(ref Output, ref g, new Rectangle(0, 0, Output.Width, Output.Height), Settings.WatermarkTextString, font, Settings.WatermarkTextPosition, Settings.WatermarkTextVertical, Settings.WatermarkTextColor, Settings.WatermarkTextOpacity, Settings.WatermarkTextMargin, Settings.WatermarkTextEmboss, Settings.WatermarkTextRelative);
							font.Dispose();
						} catch {
						}
					}
					// The watermarked copy replaces Output, and the plain bitmap is disposed.
					Output.Dispose();
					Output = Overlay;
					g.Dispose();
					Overlay = null;
				}
			} catch (Exception oEx) {
				return "Unable to \"" + Mode + "\" image: " + oEx.Message;
			}
			try {
				// After a successful save the pair is added to FileHistory, so a later request for
				// the same source and output reuses this file.
				Output.Save(OutputFile.FullName, SaveCodec, SaveParameters);
				OutputWidth = Output.Width;
				OutputHeight = Output.Height;
				Output.Dispose();
				OutputFile.Refresh();
				OutputBytes = (int)OutputFile.Length;
				FileHistory += SourceFile.FullName + ">" + OutputFile.FullName + "|";
				return "";
			} catch (Exception oEx) {
				Output.Dispose();
				return "Unable to save output file " + OutputFile.FullName + ": " + oEx.Message;
			}
		}
		/// <summary>
		/// Draws Text inside Canvas less a margin, using a black shadow brush and a coloured brush
		/// that share the alpha from Opacity. Returns at once for empty text. The caller's font is
		/// used unless Relative builds its own size.
		/// </summary>
		public static void GenerateWatermarkText(ref Bitmap Image, ref Graphics g, Rectangle Canvas, string Text, Font Font, ContentAlignment Position, bool Vertical, Color Color, float Opacity, int Margin, bool Emboss, bool Relative) {
			if (Text.Length == 0) return;
			StringFormat stringFormat = new StringFormat();
			stringFormat.Trimming = StringTrimming.EllipsisCharacter;
			// Vertical text runs top to bottom, with lines stacked right to left.
			if(Vertical) stringFormat.FormatFlags = StringFormatFlags.DirectionVertical | StringFormatFlags.DirectionRightToLeft;
			switch(Position) {
				// For vertical text, Alignment runs along the vertical axis and LineAlignment
				// along the horizontal. The pairs are therefore swapped, and LineAlignment is
				// mirrored to suit the right-to-left stacking.
				case ContentAlignment.TopLeft											: stringFormat.Alignment=Vertical?StringAlignment.Near:StringAlignment.Near;	  stringFormat.LineAlignment=Vertical?StringAlignment.Far:StringAlignment.Near;	break;
				case ContentAlignment.TopCenter											: stringFormat.Alignment=Vertical?StringAlignment.Near:StringAlignment.Center; stringFormat.LineAlignment=Vertical?StringAlignment.Center:StringAlignment.Near;	break;
				case ContentAlignment.TopRight											: stringFormat.Alignment=Vertical?StringAlignment.Near:StringAlignment.Far;	  stringFormat.LineAlignment=Vertical?StringAlignment.Near:StringAlignment.Near;	break;
				case ContentAlignment.MiddleLeft										: stringFormat.Alignment=Vertical?StringAlignment.Center:StringAlignment.Near; stringFormat.LineAlignment=Vertical?StringAlignment.Far:StringAlignment.Center;	break;
				case ContentAlignment.MiddleCenter										: stringFormat.Alignment=Vertical?StringAlignment.Center:StringAlignment.Center; stringFormat.LineAlignment=Vertical?StringAlignment.Center:StringAlignment.Center;	break;
				case ContentAlignment.MiddleRight										: stringFormat.Alignment=Vertical?StringAlignment.Center:StringAlignment.Far;	stringFormat.LineAlignment=Vertical?StringAlignment.Near:StringAlignment.Center;	break;
				case ContentAlignment.BottomLeft										: stringFormat.Alignment=Vertical?StringAlignment.Far:StringAlignment.Near;	  stringFormat.LineAlignment=Vertical?StringAlignment.Far:StringAlignment.Far;		break;
				case ContentAlignment.BottomCenter										: stringFormat.Alignment=Vertical?StringAlignment.Far:StringAlignment.Center; stringFormat.LineAlignment=Vertical?StringAlignment.Center:StringAlignment.Far;	break;
				case ContentAlignment.BottomRight										: stringFormat.Alignment=Vertical?StringAlignment.Far:StringAlignment.Far;	  stringFormat.LineAlignment=Vertical?StringAlignment.Near:StringAlignment.Far;		break;
			}
			int m;
			byte o;
			RectangleF c;
			float f;
			SizeF s;
			SolidBrush b,v;
			float x,y;
			TextureBrush t;
			// The margin is capped at a third of the shorter side. For example, a 300 x 200 canvas
			// with margin 100 uses 66.
			m = Math.Min(Margin, Math.Min(Canvas.Width,Canvas.Height)/3);
			o = (byte)Math.Round(Opacity * 255); // Opacity from 0 = none to 255 = full
			c = new RectangleF(Canvas.Left + m, Canvas.Top + m, Canvas.Width-2*m, Canvas.Height-2*m);
			// Font size grows from 1 point in 0.25 steps until the measured text reaches the share
			// of the area set by the given size divided by 48, then steps back once. A 24-point
			// font therefore aims at about half the width, or half the height when vertical.
			if(Relative) {
				f=1;
				do {
					using (Font trial = new Font(Font.FontFamily,f,Font.Style)) s = g.MeasureString(Text,trial,1000000,stringFormat);
					if ((Vertical || s.Width>=c.Width*(Font.SizeInPoints/48f)) && (!Vertical || s.Height>=c.Height*(Font.SizeInPoints/48f))) break;
					f+=0.25f;
				} while(true);
				f-=0.25f;
				Font = new Font(Font.FontFamily,f,Font.Style);
			}
			b = new SolidBrush(Color.FromArgb(o,0,0,0));
			v = new SolidBrush(Color.FromArgb(o,Color.R,Color.G,Color.B));
			// Emboss draws a dark copy one pixel down-right and a coloured copy one pixel up-left,
			// then fills the text with the image itself so it looks raised.
			if (Emboss) {
				x= 1; y=1; g.DrawString(Text,Font,b,new RectangleF(c.Left+x,c.Top+y,c.Width,c.Height),stringFormat);
				x=-1; y=-1; g.DrawString(Text,Font,v,new RectangleF(c.Left+x,c.Top+y,c.Width,c.Height),stringFormat);
				t = new TextureBrush(Image);
				g.DrawString(Text,Font,t,c,stringFormat);
				t.Dispose();
			} else {
				// Without emboss, four dark copies offset diagonally form an outline, and the
				// coloured text goes on top.
				x=-1; y=-1; g.DrawString(Text,Font,b,new RectangleF(c.Left+x,c.Top+y,c.Width,c.Height),stringFormat);
				x=-1; y= 1; g.DrawString(Text,Font,b,new RectangleF(c.Left+x,c.Top+y,c.Width,c.Height),stringFormat);
				x= 1; y=-1; g.DrawString(Text,Font,b,new RectangleF(c.Left+x,c.Top+y,c.Width,c.Height),stringFormat);
				x= 1; y= 1; g.DrawString(Text,Font,b,new RectangleF(c.Left+x,c.Top+y,c.Width,c.Height),stringFormat);
				g.DrawString(Text,Font,v,c,stringFormat);
			}
			b.Dispose();
			v.Dispose();
			// The relative size made a font of its own; the caller's font is left to the caller.
			if (Relative) Font.Dispose();
			stringFormat.Dispose();
		}
		/// <summary>
		/// Scales the watermark by Size, places it by Position inside Canvas less a margin capped
		/// at a third of the shorter side, and draws it with its alpha multiplied by Opacity.
		/// BottomRight and any unlisted value use the last case.
		/// </summary>
		public static void GenerateWatermarkImage(Graphics g, Rectangle Canvas, ref Bitmap Watermark, float Size, float Opacity, int Margin, ContentAlignment Position) {
			int m = Math.Min(Margin,Math.Min(Canvas.Width,Canvas.Height)/3);
			int widthOut = (int)(Watermark.Width * Size);
			int heightOut = (int)(Watermark.Height * Size);
			Rectangle target; // The image will be scaled to this rectangle
			switch(Position) {
				case ContentAlignment.TopLeft			:target=new Rectangle(Canvas.Left+m,Canvas.Top+m,widthOut,heightOut);break;
				// Centred positions use the canvas size alone, which fits the canvas at the origin
				// that GenerateImage passes.
				case ContentAlignment.TopCenter			:target=new Rectangle((Canvas.Width-widthOut)/2,Canvas.Top+m,widthOut,heightOut);break;
				case ContentAlignment.TopRight			:target=new Rectangle(Canvas.Left+Canvas.Width-m-widthOut,Canvas.Top+m,widthOut,heightOut);break;
				case ContentAlignment.MiddleLeft		:target=new Rectangle(Canvas.Left+m,(Canvas.Height-heightOut)/2,widthOut,heightOut);break;
				case ContentAlignment.MiddleCenter		:target=new Rectangle((Canvas.Width-widthOut)/2,(Canvas.Height-heightOut)/2,widthOut,heightOut);break;
				case ContentAlignment.MiddleRight		:target=new Rectangle(Canvas.Left+Canvas.Width-m-widthOut,(Canvas.Height-heightOut)/2,widthOut,heightOut);break;
				case ContentAlignment.BottomLeft		:target=new Rectangle(Canvas.Left+m,Canvas.Top+Canvas.Height-m-heightOut,widthOut,heightOut);break;
				case ContentAlignment.BottomCenter		:target=new Rectangle((Canvas.Width-widthOut)/2,Canvas.Top+Canvas.Height-m-heightOut,widthOut,heightOut);break;
				default					:target=new Rectangle(Canvas.Left+Canvas.Width-m-widthOut,Canvas.Top+Canvas.Height-m-heightOut,widthOut,heightOut);break;
			}
			// The identity matrix with Opacity in the alpha row scales every pixel's alpha, so 0.5
			// halves it and leaves colours as they are.
			float[][] ptsArray ={
							new float[] {1, 0, 0, 0, 0},
							new float[] {0, 1, 0, 0, 0},
							new float[] {0, 0, 1, 0, 0},
							new float[] {0, 0, 0, Opacity, 0},
							new float[] {0, 0, 0, 0, 1}
													};
			ColorMatrix clrMatrix = new ColorMatrix(ptsArray);
			ImageAttributes imgAttributes = new ImageAttributes();
			imgAttributes.SetColorMatrix(clrMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
			g.DrawImage(Watermark, target, 0, 0, Watermark.Width, Watermark.Height, GraphicsUnit.Pixel, imgAttributes);
			imgAttributes.Dispose();
		}
		/// <summary>
		/// Returns the first installed encoder whose MIME type matches, ignoring case, or null when
		/// none does.
		/// </summary>
		internal static ImageCodecInfo GetEncoderInfo(string mimeType) {
			ImageCodecInfo[] encoders;
			encoders = ImageCodecInfo.GetImageEncoders();
			for (int j = 0; j < encoders.Length; ++j) {
				if (encoders[j].MimeType.ToLower() == mimeType.ToLower())
					return encoders[j];
			}
			return null;
		}
		/// <summary>
		/// Puts "0" before the element at InsertIndex, or at the end when InsertIndex equals the
		/// count. For example, "5,7" at index 1 gives "5,0,7", and "5,7" at index 2 gives "5,7,0".
		/// The trims drop every leading and trailing comma, so an empty list gives "0".
		/// </summary>
		private string InsertElement(string List, int InsertIndex) {
			string Result = "";
			string[] oldElements;
			oldElements = List.Split(',');
			for (int i = 0; i <= oldElements.Length; i++) {
				if (i == InsertIndex)
					Result = Result + ",0";
				if ( i < oldElements.Length)
					Result = Result + "," + oldElements[i];
			}
			char[] charsToTrim = {','};
			Result = Result.TrimStart(charsToTrim).TrimEnd(charsToTrim);
			return Result;
		}
		/// <summary>
		/// Drops the element at RemoveIndex, so "5,0,7" at index 1 gives "5,7". An index outside
		/// the list leaves it unchanged.
		/// </summary>
		private string RemoveElement(string List, int RemoveIndex) {
			string[] oldElements;
			oldElements = List.Split(',');
			string Result = "";
			for (int i = 0; i < oldElements.Length; i++) {
				if (i != RemoveIndex)
					Result = Result + "," + oldElements[i];
			}
			if (Result.StartsWith(","))
				Result = Result.Remove(0,1);
			return Result;
		}
		/// <summary>
		/// Drops the last element and appends a copy of the element at DuplicateIndex. This assumes
		/// Insert has just appended a placeholder for the new row.
		/// </summary>
		private string DuplicateElement(string List, int DuplicateIndex) {
			string[] oldElements;
			oldElements = List.Split(',');
			string Result = "";
			for (int i = 0; i < oldElements.Length - 1; i++) {
				Result = Result + "," + oldElements[i];
			}
			Result = Result + "," + oldElements[DuplicateIndex];
			if (Result.StartsWith(","))
				Result = Result.Remove(0,1);
			return Result;
		}
		/// <summary>
		/// Moves the element at SourceIndex to TargetIndex and shifts those between by one,
		/// matching a row moved in the list. For example, "a,b,c,d" from 0 to 2 gives "b,c,a,d",
		/// and from 3 to 1 gives "a,d,b,c". Equal indexes leave the list as it is.
		/// </summary>
		private string MoveElement(string List, int SourceIndex, int TargetIndex) {
			string[] oldElements;
			oldElements = List.Split(',');
			string Result = "";
			for (int i = 0; i < oldElements.Length; i++) {
				if ((i < SourceIndex && i < TargetIndex) || (i > SourceIndex && i > TargetIndex)) {
					Result = Result + "," + oldElements[i];
				} else if (i == TargetIndex) {
					Result = Result + "," + oldElements[SourceIndex];
				}
				else if (SourceIndex > TargetIndex)
					Result = Result + "," + oldElements[i - 1];
				else if (SourceIndex < TargetIndex)
					Result = Result + "," + oldElements[i + 1];
				else
					Result = Result + "," + oldElements[i];
			}
			if (Result.StartsWith(","))
				Result = Result.Remove(0,1);
			return Result;
		}
	}
}
