namespace Telvovik {
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

/// <summary>
/// Wraps one row of the themes ListView. All theme data lives in the row's sub-items, so the row
/// itself is the theme and an AlbumTheme can be rebuilt from any row at any time.
/// </summary>
public class AlbumTheme
{
	public Album Album;
	
	public ListViewItem BaseItem;
	
	private bool defaultTheme;
	
	public bool Changed = false;
	public bool SuspendStatus = false;
	
	/// <summary>
	/// Each entry's position matches the SubItems index used by the properties below. Width 0 hides
	/// the preview, source and byte-count columns from the user.
	/// </summary>
	public static string[] ColumnNames = new string [] {"Name", "Settings", "Settings Preview", "Settings Source", "Settings Bytes", "Style", "Style Preview", "Style Source", "Style Bytes"};
	public static int[] ColumnWidths = new int [] {110, 107, 0, 0, 0, 107, 0, 0, 0};
	
	public AlbumTheme (Album Album)
	{
		//default constructor
		this.Album = Album;
		// Adds eight empty sub-items so that indexes 1 to 8 exist before any property setter
		// touches them.
		BaseItem = new ListViewItem("New Theme");
		BaseItem.SubItems.Add("");
		BaseItem.SubItems.Add("");
		BaseItem.SubItems.Add("");
		BaseItem.SubItems.Add("");
		BaseItem.SubItems.Add("");
		BaseItem.SubItems.Add("");
		BaseItem.SubItems.Add("");
		BaseItem.SubItems.Add("");
		BaseItem.ImageIndex = 0; //script icon
		defaultTheme = false;
	}
	public AlbumTheme(ListViewItem BaseItem)
	{
		//constructs from an existing ListViewItem
		Album = ((frmMain)(BaseItem.ListView.TopLevelControl)).Album;
		this.BaseItem = BaseItem;
		// The row is already in a list, so this getter reads the album's current default rather
		// than the private field.
		defaultTheme = DefaultTheme;
	}
	
	//insert a new item
	public void Insert(ListView TargetListView, int TargetIndex)
	{
		//make sure there are no duplicate names
		bool NameIsUnique = false;
		int Lcv;
		AlbumTheme OtherTheme;
		int Counter = 1;
		
		// Tries Name, then Name(2), Name(3) and so on until no row matches. For example, if
		// "Theme" and "Theme(2)" exist, the new theme is renamed "Theme(3)".
		do {
			for (Lcv = 0; Lcv < TargetListView.Items.Count; Lcv += 1)
			{
				//find duplicates
				OtherTheme = new AlbumTheme(TargetListView.Items[Lcv]);
				
				if ((Counter == 1 && OtherTheme.Name == Name) || (Counter > 1 && OtherTheme.Name == Name + "(" + Counter + ")")) {
					//object already exists
					break;
				}
			}
			
			if (Lcv == TargetListView.Items.Count) {
				//no more duplicates were found
				NameIsUnique = true;
				if (Counter > 1) {
					Name = Name + "(" + Counter + ")";
				}
			} else {
				Counter += 1;
			}
		} while (!NameIsUnique); //don't stop finding duplicates until we know that the names are unique
		
		//actually add the item to the listview
		TargetListView.Items.Insert(TargetIndex, BaseItem);
		// Before insertion only the private field held the default flag. Now that the row has a
		// ListView, setting it again writes it through to the album.
		DefaultTheme = defaultTheme;
		
		// Preview copies need the row's ListView, so they can only be made after insertion. A
		// preview name that is already set is kept, and its file is not copied again.
		if (ScriptSourcePath.Length > 0) {
			//new item has a source file for its preview
			if (ScriptPreviewName.Length == 0) {
				CopyPreviewScript();
			}
		}
		if (StylesheetSourcePath.Length > 0) {
			//new item has a source file for its preview
			if (StylesheetPreviewName.Length == 0) {
				CopyPreviewStylesheet();
			}
		}
	}
	
	//delete this item
	public void Delete() {
		if (BaseItem.ListView != null) {
			frmMain fMain = (frmMain) BaseItem.ListView.TopLevelControl;
			DefaultTheme = false;
			
			//see if any other themes are using the same preview resources
			
			AlbumTheme OtherTheme;
			bool ScriptShared = false;
			bool StylesheetShared = false;
			int Lcv;
			for (Lcv = 0; Lcv < fMain.lvwThemes.Items.Count; Lcv += 1) {
				// Skips this row itself. Empty preview names also count as equal, so an empty name
				// on another theme marks the resource as shared.
				if (Lcv != BaseItem.Index) {
					try {
						//type doesn't matter, we're just comparing paths
						OtherTheme = new AlbumTheme(fMain.lvwThemes.Items[Lcv]);
						
						if (OtherTheme.ScriptPreviewName == ScriptPreviewName) {
							ScriptShared = true;
						}
						if (OtherTheme.StylesheetPreviewName == StylesheetPreviewName) {
							StylesheetShared = true;
						}
					} catch {}
					// Once both files are known to be shared, nothing is deleted and the rest of
					// the scan can be skipped.
					if (ScriptShared && StylesheetShared) {
						break;
					}
				}
			}
			
			//delete the resources
			if (!ScriptShared) {
				try {
					File.Delete(Path.Combine(fMain.Album.PreviewThemeFolder.FullName, ScriptPreviewName));
				} catch {}
			}
			if (!StylesheetShared) {
				try {
					File.Delete(Path.Combine(fMain.Album.PreviewThemeFolder.FullName, StylesheetPreviewName));
				} catch {}
			}
			
			//remove the item from the GUI
			try {
				BaseItem.Remove();
			} catch {}
		}
	}
	
	//duplicate
	public AlbumTheme Duplicate()
	{
		if (BaseItem.ListView != null) {
			AlbumTheme NewTheme = new AlbumTheme(Album);
			NewTheme.Name = Name;
			NewTheme.ScriptSourcePath = ScriptSourcePath;
			//preview names must come after source path
			NewTheme.ScriptPreviewName = ScriptPreviewName;
			NewTheme.ScriptOutputName = ScriptOutputName;
			NewTheme.StylesheetSourcePath = StylesheetSourcePath;
			//preview names must come after source path
			NewTheme.StylesheetPreviewName = StylesheetPreviewName;
			NewTheme.StylesheetOutputName = StylesheetOutputName;
			NewTheme.Insert(BaseItem.ListView, BaseItem.ListView.Items.Count);
			
			//select the original item
			BaseItem.Selected = false;
			
			//select the new item
			NewTheme.BaseItem.Selected = true;
			
			return NewTheme;
		} else {
			return null;
		}
	}
	
	public string Name {
		get {
			return BaseItem.SubItems[0].Text;
		}
		set {
			// Renaming rebuilds both output names from the cleaned name, but only for a file that
			// has a source. An empty cleaned name clears the output name.
			if (value != Name) {
				//udpate internet output filename
				string ValidName = Album.getInternetFilename(value, Album.Settings.ResourceFilenameSafe, Album.Settings.ResourceFilenameCase, Album.Settings.ResourceExtensionCase);
				if (ValidName == "" || ScriptSourcePath == "") {
					ScriptOutputName = "";
				} else {
					// The output setter cleans the value again, so ValidName + ".js" goes through
					// getInternetFilename a second time.
					ScriptOutputName = ValidName + ".js";
				}
				if (ValidName == "" || StylesheetSourcePath == "") {
					StylesheetOutputName = "";
				} else {
					StylesheetOutputName = ValidName + ".css";
				}
				
				BaseItem.SubItems[0].Text = value;
				UpdateStatus();
			}
		}
	}
	
	public string ScriptOutputName {
		get {
			return BaseItem.SubItems[1].Text;
		}
		set {
			//udpate internet output filename
			string ValidName = Album.getInternetFilename(value, Album.Settings.ResourceFilenameSafe, Album.Settings.ResourceFilenameCase, Album.Settings.ResourceExtensionCase);
			
			// Only a change in the cleaned value updates the row and its status.
			if (ValidName != ScriptOutputName) {
				BaseItem.SubItems[1].Text = ValidName;
				UpdateStatus();
			}
		}
	}
	
	//theme preview file name is the file name in the theme preview directory for this theme
	public string ScriptPreviewName {
		get {
			return BaseItem.SubItems[2].Text;
		}
		set {
			BaseItem.SubItems[2].Text = value;
		}
	}
	
	//the theme's path is the full source path of a file
	public string ScriptSourcePath {
		get {
			return BaseItem.SubItems[3].Text;
		}
		set {
			// A new source path always replaces the preview copy and refreshes the status.
			if (value != ScriptSourcePath) {
				BaseItem.SubItems[3].Text = value;
				CopyPreviewScript();
				UpdateStatus();
			}
		}
	}
	
	public string ScriptBytes {
		get {
			return BaseItem.SubItems[4].Text;
		}
		set {
			BaseItem.SubItems[4].Text = value;
		}
	}
	
	public string StylesheetOutputName {
		get {
			return BaseItem.SubItems[5].Text;
		}
		set {
			//udpate internet output filename
			string ValidName = Album.getInternetFilename(value, Album.Settings.ResourceFilenameSafe, Album.Settings.ResourceFilenameCase, Album.Settings.ResourceExtensionCase);
			
			if (ValidName != StylesheetOutputName) {
				BaseItem.SubItems[5].Text = ValidName;
				UpdateStatus();
			}
		}
	}
	
	public string StylesheetPreviewName {
		get {
			return BaseItem.SubItems[6].Text;
		}
		set {
			BaseItem.SubItems[6].Text = value;
		}
	}
	
	public string StylesheetSourcePath {
		get {
			return BaseItem.SubItems[7].Text;
		}
		set {
			if (value != StylesheetSourcePath) {
				BaseItem.SubItems[7].Text = value;
				CopyPreviewStylesheet();
				UpdateStatus();
			}
		}
	}
	
	public string StylesheetBytes {
		get {
			return BaseItem.SubItems[8].Text;
		}
		set {
			BaseItem.SubItems[8].Text = value;
		}
	}
	
	private void CopyPreviewScript()
	{
		//copy the source to the theme preview folder
		if (BaseItem.ListView != null) {
			frmMain fMain = (frmMain)BaseItem.ListView.TopLevelControl;
			if (PreviewShared(2)) {
				// The other theme keeps the shared file, and this one copies to a new name.
				ScriptPreviewName = "";
			}
			try {
				// The old preview file is removed first. When the name is kept, the file is copied
				// again from the current source.
				File.Delete(Path.Combine(fMain.Album.PreviewThemeFolder.FullName, ScriptPreviewName));
			} catch {}
			if (ScriptSourcePath == "") {
				//delete the preview's filename
				ScriptPreviewName = "";
			} else {
				if (ScriptPreviewName == "") {
					//get a unique value for the preivew's filename
					try {
						// A fresh preview name keeps the source's extension. For example, a source
						// ending in ".js" gives a unique string ending in ".js".
						ScriptPreviewName = Path.ChangeExtension(fMain.Settings.UniqueString(), Path.GetExtension(ScriptSourcePath));
					} catch {}
				}
				
				FileInfo CopiedFile;
				
				try {
					//try to copy the file
					CopiedFile = new FileInfo(Path.Combine(fMain.Album.PreviewThemeFolder.FullName, ScriptPreviewName));
					// Overwrite is on because the preview name may be reused across copies.
					File.Copy(ScriptSourcePath, CopiedFile.FullName, true);
					ScriptBytes = CopiedFile.Length.ToString();
				} catch {
					//couldn't copy file
					ScriptBytes = "0";
				}
			}
		}
	}
	
	private void CopyPreviewStylesheet()
	{
		//copy the source to the theme preview folder
		if (BaseItem.ListView != null) {
			frmMain fMain = (frmMain)BaseItem.ListView.TopLevelControl;
			if (PreviewShared(6)) {
				StylesheetPreviewName = "";
			}
			try {
				// Same order as the script copy: delete the old preview, then name it and copy it.
				File.Delete(Path.Combine(fMain.Album.PreviewThemeFolder.FullName, StylesheetPreviewName));
			} catch {}
			if (StylesheetSourcePath == "") {
				//delete the preview's filename
				StylesheetPreviewName = "";
			} else {
				if (StylesheetPreviewName == "") {
					//get a unique value for the preivew's filename
					try {
						// A fresh preview name keeps the stylesheet source's extension.
						StylesheetPreviewName = Path.ChangeExtension(fMain.Settings.UniqueString(), Path.GetExtension(StylesheetSourcePath));
					} catch {}
				}
				
				FileInfo CopiedFile;
				
				try {
					//try to copy the file
					CopiedFile = new FileInfo(Path.Combine(fMain.Album.PreviewThemeFolder.FullName, StylesheetPreviewName));
					File.Copy(StylesheetSourcePath, CopiedFile.FullName, true);
					StylesheetBytes = CopiedFile.Length.ToString();
				} catch {
					//couldn't copy file
					StylesheetBytes = "0";
				}
			}
		}
	}
	
	// Tells whether another row uses this row's preview file in the given column: a duplicate,
	// or a theme loaded from the same file, shares it.
	private bool PreviewShared(int Column)
	{
		foreach (ListViewItem Item in BaseItem.ListView.Items) {
			if (Item != BaseItem && Item.SubItems[Column].Text == BaseItem.SubItems[Column].Text) {
				return true;
			}
		}
		return false;
	}
	
	public bool DefaultTheme {
		get {
			if (BaseItem.ListView == null) {
				return defaultTheme;
			} else {
				frmMain fMain = (frmMain)BaseItem.ListView.TopLevelControl;
				// The default is identified by reference to this row. Pointing the album at
				// another row makes this one non-default.
				return fMain.Album.albDefaultTheme == BaseItem;
			}
		}
		set {
			// Setting the same value returns early, so the status and the album are left
			// untouched.
			if (value != DefaultTheme) {
				
				//update default theme
				defaultTheme = value;
				if (BaseItem.ListView != null) {
					frmMain fMain = (frmMain)BaseItem.ListView.TopLevelControl;
					
					//remove or set default theme
					if (value) {
						fMain.Album.albDefaultTheme = BaseItem;
					} else if (fMain.Album.albDefaultTheme == BaseItem) {
						//set this variable to nothing only if this item actually is the null theme
						//we'd reach this line from the first few lines of this function and that wouldn't always be the case
						fMain.Album.albDefaultTheme = null;
					}
				}
				
				UpdateStatus();
			}
		}
	}
	
	public void UpdateStatus()
	{
		// While SuspendStatus is set, edits neither mark the theme as changed nor recolour the
		// row.
		if (SuspendStatus) {
			return;
		}
		
		Changed = true;
		UpdateStatus(Validate());
	}
	public void UpdateStatus(ValidateResult Status) {
		if (SuspendStatus) {
			return;
		}
		
		switch (Status.Result) {
			case "Warn":
				//yellow
				BaseItem.BackColor = Color.Yellow;
				// State image indexes refer to the ListView's state image list. An index of -1
				// shows no image.
				BaseItem.StateImageIndex = 3; //think yellow
				break;
			case "Fail":
				//red
				BaseItem.BackColor = Color.Red;
				BaseItem.StateImageIndex = 4; //think red
				break;
			default:
				//white
				BaseItem.BackColor = SystemColors.Window;
				if (DefaultTheme) {
					BaseItem.StateImageIndex = 7; //default theme
				} else {
					BaseItem.StateImageIndex = -1;
				}
				break;
		}
	}
	
	public ValidateResult Validate() {
		//validates the theme information
		
		ValidateResult CurrentStatus = new ValidateResult();
		ValidateResult FinalResult = new ValidateResult();
		
		Album.EscalateResult(ref CurrentStatus, ref CurrentStatus);
		Album.EscalateResult(ref FinalResult, ref FinalResult);
		// CurrentStatus is reused for every check. Each check overwrites Result,
		// ProblemDescription and ProblemResolution before escalating into FinalResult.
		CurrentStatus.ProblemControl = BaseItem.ListView;
		CurrentStatus.ProblemItem = BaseItem;
		
		//ensure name
		if (Name == "") {
			CurrentStatus.Result = "Warn";
			CurrentStatus.ProblemDescription = "Theme has no name";
			CurrentStatus.ProblemResolution = "Give theme a name";
			
			Album.EscalateResult(ref FinalResult, ref CurrentStatus);
		}
		
		
		//script preview name
		//this is allowed to be blank
		
		//validate script
		if (ScriptSourcePath != "" || ScriptOutputName != "") {
			//script source path
			if (ScriptSourcePath == "") {
				CurrentStatus.Result = "Warn";
				CurrentStatus.ProblemDescription = "Theme script has no source path";
				CurrentStatus.ProblemResolution = "Specify source path for theme script";
				Album.EscalateResult(ref FinalResult, ref CurrentStatus);
			}
			
			FileInfo ValidPath;
			try {
				// The FileInfo constructor throws on malformed paths. Only that exception is used
				// here; the file need not exist.
				ValidPath = new FileInfo(ScriptSourcePath);
			} catch {
				CurrentStatus.Result = "Warn";
				CurrentStatus.ProblemDescription = "Invalid theme script source path";
				CurrentStatus.ProblemResolution = "Fix source path for theme script";
				Album.EscalateResult(ref FinalResult, ref CurrentStatus);
			}
			
			
			//script output name
			if (ScriptOutputName == "") {
				CurrentStatus.Result = "Warn";
				CurrentStatus.ProblemDescription = "Theme script has no output name";
				CurrentStatus.ProblemResolution = "Specify output name for theme script";
				Album.EscalateResult(ref FinalResult, ref CurrentStatus);
			}
			//make sure the script output name is a valid filename
			try {
				ValidPath = new FileInfo(ScriptOutputName);
			} catch {
				CurrentStatus.Result = "Warn";
				CurrentStatus.ProblemDescription = "Invalid theme script output name";
				CurrentStatus.ProblemResolution = "Fix output name for theme script";
				Album.EscalateResult(ref FinalResult, ref CurrentStatus);
			}
			
			//check to see if the source actually exists
			if (BaseItem.ListView != null) {
				frmMain fMain = (frmMain)BaseItem.ListView.TopLevelControl;
				try {
					ValidPath = new FileInfo(Path.Combine(fMain.Album.PreviewThemeFolder.FullName, ScriptPreviewName));
					if (!ValidPath.Exists) {
						CurrentStatus.Result = "Warn";
						CurrentStatus.ProblemDescription = "Can't find theme script";
						CurrentStatus.ProblemResolution = "Fix source path for theme script";
						Album.EscalateResult(ref FinalResult, ref CurrentStatus);
					}
				} catch {}
			}
		}
		
		
		//stylesheet preview name
		//this is allowed to be blank
		
		//validate stylesheet
		if (StylesheetSourcePath != "" || StylesheetOutputName != "") {
			//stylesheet source path
			if (StylesheetSourcePath == "") {
				CurrentStatus.Result = "Warn";
				CurrentStatus.ProblemDescription = "Theme stylesheet has no source path";
				CurrentStatus.ProblemResolution = "Specify source path for theme stylesheet";
				Album.EscalateResult(ref FinalResult, ref CurrentStatus);
			}
			
			FileInfo ValidPath;
			try {
				ValidPath = new FileInfo(StylesheetSourcePath);
			} catch {
				CurrentStatus.Result = "Warn";
				CurrentStatus.ProblemDescription = "Invalid theme stylesheet source path";
				CurrentStatus.ProblemResolution = "Fix source path for theme stylesheet";
				Album.EscalateResult(ref FinalResult, ref CurrentStatus);
			}
			
			
			//stylesheet output name
			if (StylesheetOutputName == "") {
				CurrentStatus.Result = "Warn";
				CurrentStatus.ProblemDescription = "Theme stylesheet has no output name";
				CurrentStatus.ProblemResolution = "Specify output name for theme stylesheet";
				Album.EscalateResult(ref FinalResult, ref CurrentStatus);
			}
			//make sure the stylesheet output name is a valid filename
			try {
				ValidPath = new FileInfo(StylesheetOutputName);
			} catch {
				CurrentStatus.Result = "Warn";
				CurrentStatus.ProblemDescription = "Invalid theme stylesheet output name";
				CurrentStatus.ProblemResolution = "Fix output name for theme stylesheet";
				Album.EscalateResult(ref FinalResult, ref CurrentStatus);
			}
			
			//check to see if the source actually exists
			if (BaseItem.ListView != null) {
				frmMain fMain = (frmMain)BaseItem.ListView.TopLevelControl;
				try {
					ValidPath = new FileInfo(Path.Combine(fMain.Album.PreviewThemeFolder.FullName, StylesheetPreviewName));
					if (!ValidPath.Exists) {
						CurrentStatus.Result = "Warn";
						CurrentStatus.ProblemDescription = "Can't find theme stylesheet";
						CurrentStatus.ProblemResolution = "Fix source path for theme stylesheet";
						Album.EscalateResult(ref FinalResult, ref CurrentStatus);
					}
				} catch {}
			}
		}
		
		
		//OK to go
		return FinalResult;
	}
}
}
