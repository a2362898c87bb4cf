/*
 * Exercises the main window's list commands on the pages, themes and variants lists: context menu
 * states, rename, roles, duplicate, delete, move, rotate, sort, drag and drop, selection, the View
 * menu, insert and the background photo loader. Handlers are called through reflection on the
 * window's thread, either by name or, with Raise, with event data of their own type. Selections
 * are made directly on the ListView items. All tests share one window, so each starts a new album
 * and puts back the tabs and views it changed.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Telvovik;
using Xunit;

public class ListTests
{
	static frmMain W => App.Window;

	/// <summary>Calls a list event handler of the main window with event data of its own type.</summary>
	static void Raise(string name, object sender, EventArgs e) => App.Do(() =>
	{
		// This runs on the window's thread inside App.Do. The rethrow below keeps the inner
		// exception's own stack, so a failing assertion inside a handler shows where it failed.
		try { typeof(frmMain).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(W, new object[] { sender, e }); }
		catch (TargetInvocationException x) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(x.InnerException).Throw(); }
	});

	static MenuItem Item(string name) => App.Field<MenuItem>(name);

	/// <summary>Selects only the given items of a list and focuses the first, as clicks would.</summary>
	static void Select(ListView lvw, params int[] indices) => App.Do(() =>
	{
		// The focused item matters as well as the selection, because Insert places its new photo
		// at the focus.
		lvw.SelectedItems.Clear();
		lvw.Items[indices[0]].Focused = true;
		foreach (int i in indices) lvw.Items[i].Selected = true;
	});

	/// <summary>
	/// For example, three new photos give "Photo1,Photo2,Photo3".
	/// </summary>
	static string Captions(ListView lvw) => App.Do(() => string.Join(",", lvw.Items.Cast<ListViewItem>().Select(i => i.Text)));

	/// <summary>Shows the Themes and Quality tabs and makes the given one current.</summary>
	static void ExpertTab(TabPage tab)
	{
		// This handler toggles the extra tabs, and BasicTabs calls it again to hide them. Every
		// test that opens the tabs must therefore call BasicTabs before it ends.
		App.Handler("mnuAdvancedTabs_Click");
		App.Do(() => { App.Field<TabControl>("tclEdit").SelectedTab = tab; });
	}

	static void BasicTabs() => App.Handler("mnuAdvancedTabs_Click");

	/// <summary>Opens the View menu, which brings its checks up to date, and clicks an item.</summary>
	static void ViewClick(string handler)
	{
		Raise("mnuView_Popup", W, EventArgs.Empty);
		App.Handler(handler);
	}

	[Fact]
	public void ListMenuFollowsListAndSelection()
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(3));
		// With one photo of three selected, rename, move and rotate are on, media is off and the
		// theme item is hidden.
		Select(W.lvwPages, 1);
		App.Do(() =>
		{
			Assert.True(Item("mnuListRename").Enabled);
			Assert.True(Item("mnuListOpenImage").Enabled);
			Assert.False(Item("mnuListOpenMedia").Enabled);
			Assert.True(Item("mnuListTitlePage").Visible && !Item("mnuListTitlePage").Checked);
			Assert.False(Item("mnuListDefaultTheme").Visible || Item("mnuListDefaultTheme").Enabled);
			Assert.True(Item("mnuListRotate").Enabled && Item("mnuListMoveUp").Enabled && Item("mnuListMoveLast").Enabled);
			// No popup is raised after these changes, so the states below come from the selection
			// change itself. The selected items are 0 and 2, which are not next to each other.
			W.lvwPages.Items[1].Selected = false;
			W.lvwPages.Items[0].Selected = true;
			W.lvwPages.Items[2].Selected = true;
			Assert.False(Item("mnuListRename").Enabled);
			Assert.True(Item("mnuListDelete").Enabled && Item("mnuListInsert").Enabled);
			// With a gap in the selection, Up and Down are off while First and Last stay on.
			Assert.False(Item("mnuListMoveUp").Enabled || Item("mnuListMoveDown").Enabled);
			Assert.True(Item("mnuListMoveFirst").Enabled && Item("mnuListMoveLast").Enabled);
		});
		ExpertTab(App.Field<TabPage>("tbpEdit1"));
		Select(W.lvwThemes, 0);
		// The menu is rebuilt for the themes list only when it pops up.
		Raise("cmnList_Popup", W, EventArgs.Empty);
		App.Do(() =>
		{
			// The Default theme is the album's default, so its item is enabled and checked, and
			// the photo-only items are hidden.
			Assert.True(Item("mnuListDefaultTheme").Enabled && Item("mnuListDefaultTheme").Checked);
			Assert.False(Item("mnuListRotate").Visible || Item("mnuListRotate").Enabled);
			Assert.False(Item("mnuListTitlePage").Visible || Item("mnuListSort").Visible);
		});
		BasicTabs();
	}

	[Fact]
	public void RenameEditsTheCaptionInPlace()
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(2));
		Select(W.lvwPages, 1);
		// Starts the in-place label edit. The edit box is reached below through Mono's ListView
		// internals.
		App.Handler("mnuListRename_Click");
		// The list's edit box is not among its Controls, so it is found where the list keeps it.
		App.Do(() =>
		{
			// While the box is open, the Rename item has no shortcut. After Enter commits the
			// edit, the shortcut is back to F2.
			Assert.Equal(Shortcut.None, Item("mnuListRename").Shortcut);
			object items = typeof(ListView).GetField("item_control", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(W.lvwPages);
			TextBox box = (TextBox)items.GetType().GetField("edit_text_box", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(items);
			box.Text = "Beach";
			// Sending Enter to the box commits the edit, as a key press would.
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) });
		});
		App.Do(() =>
		{
			// AlbumPage wraps the list item, so the caption is read from the item itself.
			Assert.Equal("Beach", new AlbumPage(W.lvwPages.Items[1]).Description);
			Assert.Equal(Shortcut.F2, Item("mnuListRename").Shortcut);
			Assert.True(W.Album.Changed);
		});
	}

	[Fact]
	public void TitlePhotoMovesTheRoleAndRedrawsBothRows()
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(3));
		Select(W.lvwPages, 2);
		App.Handler("mnuListTitlePage_Click");
		Raise("cmnList_Popup", W, EventArgs.Empty);
		App.Do(() =>
		{
			Assert.Same(W.lvwPages.Items[2], W.Album.albTitlePage);
			// State image 6 marks the title photo. The first photo, which was not chosen, must not
			// show it.
			Assert.Equal(6, W.lvwPages.Items[2].StateImageIndex);
			Assert.NotEqual(6, W.lvwPages.Items[0].StateImageIndex);
			Assert.True(Item("mnuListTitlePage").Checked);
		});
	}

	[Fact]
	public void PhotosDuplicateReloadAndDelete()
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(2));
		Select(W.lvwPages, 0, 1);
		// The two copies are added after the originals, in order, and the selection moves to them.
		App.Handler("mnuListDuplicate_Click");
		App.WaitLoaded();
		App.Do(() =>
		{
			Assert.Equal("Photo1,Photo2,Photo1,Photo2", Captions(W.lvwPages));
			// Index 0 is the loader's first image, so a larger index means the copy got its
			// thumbnail.
			Assert.True(W.lvwPages.Items[3].ImageIndex > 0);
			Assert.Equal(2, W.lvwPages.SelectedItems.Count);
			Assert.True(W.lvwPages.Items[2].Selected && W.lvwPages.Items[3].Selected);
		});
		Select(W.lvwPages, 0, 3);
		// Deleting the first and last of "Photo1,Photo2,Photo1,Photo2" leaves "Photo2,Photo1",
		// with no title photo.
		App.Handler("mnuListDelete_Click");
		App.Do(() =>
		{
			Assert.Equal("Photo2,Photo1", Captions(W.lvwPages));
			Assert.Null(W.Album.albTitlePage);
		});
	}

	[Fact]
	public void ThemesDuplicateTakeDefaultAndDelete()
	{
		App.NewAlbum();
		ExpertTab(App.Field<TabPage>("tbpEdit1"));
		Select(W.lvwThemes, 0);
		// The copy of "Default" is named "Default(2)".
		App.Handler("mnuListDuplicate_Click");
		Select(W.lvwThemes, 1);
		App.Handler("mnuListDefaultTheme_Click");
		App.Do(() =>
		{
			Assert.Equal("Default,Default(2)", Captions(W.lvwThemes));
			Assert.Same(W.lvwThemes.Items[1], W.Album.albDefaultTheme);
			// State image 7 marks the default theme. The original loses its mark and shows none
			// (-1).
			Assert.Equal(7, W.lvwThemes.Items[1].StateImageIndex);
			Assert.Equal(-1, W.lvwThemes.Items[0].StateImageIndex);
		});
		// Item 1, the default, is still selected. Deleting it leaves the album with no default
		// theme rather than passing the role on.
		App.Handler("mnuListDelete_Click");
		App.Do(() =>
		{
			Assert.Equal("Default", Captions(W.lvwThemes));
			Assert.Null(W.Album.albDefaultTheme);
		});
		BasicTabs();
	}

	[Fact]
	public void DuplicatedPhotoKeepsItsThumbnail()
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(1));
		App.Do(() =>
		{
			// Duplicate returns a page whose item already shares the original's thumbnail index,
			// without waiting for a load.
			AlbumPage copy = new AlbumPage(W.lvwPages.Items[0]).Duplicate();
			Assert.True(copy.BaseItem.ImageIndex > 0);
			Assert.Equal(W.lvwPages.Items[0].ImageIndex, copy.BaseItem.ImageIndex);
		});
		// A fresh album keeps this test's pages away from the next test.
		App.NewAlbum();
	}

	[Fact]
	public void ThemeCopyWithOtherFilesLeavesTheOriginalsPreviews()
	{
		App.NewAlbum();
		string js = Path.Combine(App.Temp, "copy.js");
		File.WriteAllText(js, "var copy = 1;");
		App.Do(() =>
		{
			AlbumTheme original = new AlbumTheme(W.lvwThemes.Items[0]);
			// The original theme's preview paths are taken before the copy is changed, so they can
			// be compared afterwards.
			string script = Path.Combine(W.Album.PreviewThemeFolder.FullName, original.ScriptPreviewName);
			string style = Path.Combine(W.Album.PreviewThemeFolder.FullName, original.StylesheetPreviewName);
			string text = File.ReadAllText(script);
			AlbumTheme copy = original.Duplicate();
			copy.ScriptSourcePath = js;
			// Changing the copy's script and emptying its stylesheet must leave the original's
			// preview files untouched. The copy gets its own script preview under its own name.
			copy.StylesheetSourcePath = "";
			Assert.Equal(text, File.ReadAllText(script));
			Assert.True(File.Exists(style));
			Assert.Equal("var copy = 1;", File.ReadAllText(Path.Combine(W.Album.PreviewThemeFolder.FullName, copy.ScriptPreviewName)));
		});
		App.NewAlbum();
	}

	[Fact]
	public void VariantsDuplicateTakeEachRoleAndDelete()
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(1));
		ExpertTab(App.Field<TabPage>("tbpEdit2"));
		Select(W.lvwVariants, 0);
		App.Handler("mnuListDuplicate_Click");
		Select(W.lvwVariants, 1);
		// Each role handler runs on the copy, so the copy ends up holding all four roles.
		foreach (string role in new[] { "Small", "Large", "Page", "Best" })
		{
			App.Handler("mnuList" + role + "Variant_Click");
		}
		Raise("cmnList_Popup", W, EventArgs.Empty);
		App.Do(() =>
		{
			Assert.True(Item("mnuListSmallVariant").Checked && Item("mnuListLargeVariant").Checked && Item("mnuListPageVariant").Checked && Item("mnuListBestVariant").Checked);
			ListViewItem copy = W.lvwVariants.Items[1];
			Assert.Equal("Standard,Standard(2)", Captions(W.lvwVariants));
			Assert.True(W.Album.albSmallVariant == copy && W.Album.albLargeVariant == copy && W.Album.albPageVariant == copy && W.Album.albBestVariant == copy);
			// 14 is the state image expected for an item holding all four roles. The original
			// shows none (-1).
			Assert.Equal(14, copy.StateImageIndex);
			Assert.Equal(-1, W.lvwVariants.Items[0].StateImageIndex);
			// A page carries one image width per variant, two here. After the copy is deleted it
			// has one.
			Assert.Equal(2, new AlbumPage(W.lvwPages.Items[0]).ImageWidth.Length);
		});
		// The copy, still selected, is deleted, and the page variant role it held is left empty.
		App.Handler("mnuListDelete_Click");
		App.Do(() =>
		{
			Assert.Equal("Standard", Captions(W.lvwVariants));
			Assert.Null(W.Album.albPageVariant);
			Assert.Single(new AlbumPage(W.lvwPages.Items[0]).ImageWidth);
		});
		BasicTabs();
	}

	[Fact]
	public void MoveCommandsKeepTheSelectionTogether()
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(4));
		// Trace: Photo1 to Photo4 with Photo2 and Photo4 selected. First gives
		// Photo2,Photo4,Photo1,Photo3 and turns First and Up off, so Up then changes nothing. Down
		// moves both one place, giving Photo1,Photo2,Photo4,Photo3. Last gives
		// Photo1,Photo3,Photo2,Photo4. Up gives Photo1,Photo2,Photo4,Photo3, leaving the pair at 1
		// and 2.
		Select(W.lvwPages, 1, 3);
		App.Handler("mnuListMoveFirst_Click");
		Assert.Equal("Photo2,Photo4,Photo1,Photo3", Captions(W.lvwPages));
		Assert.False(App.Do(() => Item("mnuListMoveFirst").Enabled || Item("mnuListMoveUp").Enabled));
		App.Handler("mnuListMoveUp_Click");
		Assert.Equal("Photo2,Photo4,Photo1,Photo3", Captions(W.lvwPages));
		App.Handler("mnuListMoveDown_Click");
		Assert.Equal("Photo1,Photo2,Photo4,Photo3", Captions(W.lvwPages));
		App.Handler("mnuListMoveLast_Click");
		Assert.Equal("Photo1,Photo3,Photo2,Photo4", Captions(W.lvwPages));
		App.Handler("mnuListMoveUp_Click");
		Assert.Equal("Photo1,Photo2,Photo4,Photo3", Captions(W.lvwPages));
		App.Do(() => Assert.Equal(new[] { 1, 2 }, W.lvwPages.SelectedIndices.Cast<int>().OrderBy(i => i)));
	}

	[Fact]
	public void RotateTurnsMirrorsAndResetsTheSelectedPhotos()
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(1));
		Select(W.lvwPages, 0);
		// The Edit menu's Rotate submenu and the list's Rotate submenu use the same handler. It
		// acts on the clicked submenu item, which is passed as sender.
		MenuItem[] edit = App.Do(() => Item("mnuRotate").MenuItems.Cast<MenuItem>().ToArray());
		MenuItem[] list = App.Do(() => Item("mnuListRotate").MenuItems.Cast<MenuItem>().ToArray());
		Func<AlbumPage> page = () => new AlbumPage(W.lvwPages.Items[0]);

		// The photo is 120 by 90, so after the 90 degree turn its height is the larger.
		App.Call("mnuListRotate_Click", edit[1], EventArgs.Empty);
		// The sizes are read only after the loader ends, each time.
		App.WaitLoaded();
		App.Do(() => { Assert.Equal(90, page().Rotate); Assert.True(page().ImageHeight[0] > page().ImageWidth[0]); });
		// These two items together leave the photo at 180 with Flip 1, landscape again. The last
		// item resets both to -1 and marks the album changed.
		App.Call("mnuListRotate_Click", list[2], EventArgs.Empty);
		App.WaitLoaded();
		App.Call("mnuListRotate_Click", list[0], EventArgs.Empty);
		App.WaitLoaded();
		App.Do(() => { Assert.Equal(180, page().Rotate); Assert.Equal(1, page().Flip); Assert.True(page().ImageWidth[0] > page().ImageHeight[0]); });
		App.Call("mnuListRotate_Click", list[3], EventArgs.Empty);
		App.WaitLoaded();
		App.Do(() => { Assert.Equal(-1, page().Rotate); Assert.Equal(-1, page().Flip); Assert.True(W.Album.Changed); });
	}

	[Fact]
	public void SortByCaptionThenByFilenameInDetailsView()
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(3));
		App.Handler("mnuViewDetails_Click");
		App.Do(() =>
		{
			string[] names = { "c", "b", "a" };
			// Captions c, b and a go on Photo1, Photo2 and Photo3.
			for (int i = 0; i < 3; i++) new AlbumPage(W.lvwPages.Items[i]).Description = names[i];
		});
		App.Handler("mnuSortCaption_Click");
		Assert.Equal("a,b,c", Captions(W.lvwPages));
		App.Handler("mnuSortFilename_Click");
		// Sorting by file name puts photo1, photo2 and photo3 back in order, so the captions read
		// c,b,a again.
		Assert.Equal("c,b,a", Captions(W.lvwPages));
		// Large icons is the default view, so it is put back for later tests.
		App.Handler("mnuViewLargeIcon_Click");
	}

	[Fact]
	public void DroppedFoldersAddTheirPhotosAndMarkTheAlbumChanged()
	{
		App.NewAlbum();
		string folder = Path.Combine(App.Temp, "drop-" + Guid.NewGuid().ToString("N"));
		App.MakePhotos(2, folder);
		App.MakePhotos(1, Path.Combine(folder, "sub"));
		File.WriteAllText(Path.Combine(folder, "notes.txt"), "");
		string single = App.MakePhotos(1)[0];
		// The drop holds a folder with two photos, a subfolder with one photo and a text file,
		// plus one loose photo. Four pages come from it, so the subfolder is read and the text
		// file is skipped.
		DataObject data = new DataObject(DataFormats.FileDrop, new[] { folder, single });
		App.Do(() =>
		{
			// DragDrop is called directly, with the pages list as sender.
			typeof(frmMain).GetMethod("List_DragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(W, new object[] { W.lvwPages, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
			// Checked before the loader ends, which marks the album changed too.
			Assert.True(W.Album.Changed);
		});
		App.WaitLoaded();
		Assert.Equal(4, App.Do(() => W.lvwPages.Items.Count));
	}

	/// <summary>
	/// Over the dragged item's own slot the drop index is -1 (no move); near the top edge the list
	/// still scrolls a row.
	/// </summary>
	[Fact]
	public void DragOverTheSourceAtTheTopEdgeOfScrolledIcons()
	{
		App.NewAlbum();
		// Sixty pages, scrolled to the last one, push the first rows out of view.
		App.Do(() => { for (int i = 0; i < 60; i++) new AlbumPage(W.Album).Insert(W.lvwPages, 0); W.lvwPages.EnsureVisible(59); });
		// The first item whose bottom lies below y = 8 is the top row still showing.
		ListViewItem target = App.Do(() => W.lvwPages.Items.Cast<ListViewItem>().First(i => i.Bounds.Bottom > 8));
		// The data holds the target's own index, so the drag is over the dragged item's own slot.
		DataObject data = new DataObject(App.Do(() => target.Index));
		// DragEventArgs carry screen coordinates, so the point is converted. It lies two pixels
		// inside the icon and eight below the list's top.
		Point p = App.Do(() => W.lvwPages.PointToScreen(new Point(target.GetBounds(ItemBoundsPortion.Icon).Left + 2, 8)));
		Raise("List_DragEnter", W.lvwPages, new DragEventArgs(data, 0, p.X, p.Y, DragDropEffects.Move, DragDropEffects.Move));
		// The test passes if DragOver throws nothing. DragLeave runs in any case to clear the drag
		// state that DragEnter set up.
		try { Raise("List_DragOver", W.lvwPages, new DragEventArgs(data, 0, p.X, p.Y, DragDropEffects.Move, DragDropEffects.Move)); }
		finally { Raise("List_DragLeave", W.lvwPages, EventArgs.Empty); }
	}

	/// <summary>Over empty space in List view the target is clamped to the items, also when there is only one.</summary>
	[Fact]
	public void DragOverEmptySpaceInListViewWithOnePhoto()
	{
		App.NewAlbum();
		App.Handler("mnuViewList_Click");
		// The finally block puts back large icons even if the drag fails.
		try
		{
			App.Do(() => { new AlbumPage(W.Album).Insert(W.lvwPages, 0); });
			// Index 0 is the only page.
			DataObject data = new DataObject(0);
			Point c = App.Do(() => new Point(W.lvwPages.ClientSize.Width - 4, W.lvwPages.ClientSize.Height - 4));
			// The bottom right corner of the client area must hold no item, so that the drag
			// really is over empty space.
			Assert.Null(App.Do(() => W.lvwPages.GetItemAt(c.X, c.Y)));
			Point p = App.Do(() => W.lvwPages.PointToScreen(c));
			Raise("List_DragEnter", W.lvwPages, new DragEventArgs(data, 0, p.X, p.Y, DragDropEffects.Move, DragDropEffects.Move));
			try { Raise("List_DragOver", W.lvwPages, new DragEventArgs(data, 0, p.X, p.Y, DragDropEffects.Move, DragDropEffects.Move)); }
			finally { Raise("List_DragLeave", W.lvwPages, EventArgs.Empty); }
		}
		finally { App.Handler("mnuViewLargeIcon_Click"); }
	}

	/// <summary>Text dragged in from another program is neither files nor an item, and is refused.</summary>
	[Fact]
	public void DragOverWithTextIsRefused()
	{
		App.NewAlbum();
		App.Do(() => { new AlbumPage(W.Album).Insert(W.lvwPages, 0); });
		DataObject data = new DataObject(DataFormats.Text, "some text");
		// Copy and Move are allowed and Copy is proposed. The handler must set the effect to None.
		DragEventArgs e = new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.Copy);
		Raise("List_DragEnter", W.lvwPages, e);
		try { Raise("List_DragOver", W.lvwPages, e); }
		finally { Raise("List_DragLeave", W.lvwPages, EventArgs.Empty); }
		Assert.Equal(DragDropEffects.None, e.Effect);
	}

	[Fact]
	public void SelectAllThenInvert()
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(3));
		App.Handler("mnuSelectAll_Click");
		Assert.Equal(3, App.Do(() => W.lvwPages.SelectedItems.Count));
		Select(W.lvwPages, 0);
		App.Handler("mnuInvertSelection_Click");
		// Starting from photo 0 alone, inverting the selection selects 1 and 2.
		App.Do(() => Assert.Equal(new[] { 1, 2 }, W.lvwPages.SelectedIndices.Cast<int>().OrderBy(i => i)));
	}

	[Fact]
	public void ViewMenuChecksFollowTheWindow()
	{
		App.NewAlbum();
		// A fresh registry gives the defaults: basic mode, large icons at 64, gridlines on.
		Raise("mnuView_Popup", W, EventArgs.Empty);
		App.Do(() =>
		{
			Assert.True(Item("mnuViewBasic").Checked && !Item("mnuViewExpert").Checked);
			Assert.True(Item("mnuViewLargeIcon").Checked && Item("mnuView64").Checked && Item("mnuViewSize").Visible);
			Assert.True(Item("mnuViewGridlines").Checked);
		});
		// These clicks turn gridlines off, then choose Details, then size 128, then expert mode
		// with the first expert tab current.
		ViewClick("mnuViewGridlines_Click");
		ViewClick("mnuViewDetails_Click");
		ViewClick("mnuView128_Click");
		ViewClick("mnuViewExpert_Click");
		App.Do(() => { App.Field<TabControl>("tclEdit").SelectedTab = App.Field<TabPage>("tbpEdit1"); });
		App.Handler("mnuRefresh_Click");
		App.Do(() =>
		{
			// The pages list stays in large icons without gridlines. The menu, read after the tab
			// switch and refresh, shows Details and 32 with the size item hidden. Expert mode also
			// checks the tabs item, the toolbar with no text, and the page count.
			Assert.False(W.lvwPages.GridLines);
			Assert.Equal(View.LargeIcon, W.lvwPages.View);
			Assert.True(Item("mnuViewExpert").Checked && !Item("mnuViewBasic").Checked && Item("mnuAdvancedTabs").Checked);
			Assert.True(Item("mnuViewDetails").Checked && !Item("mnuViewSize").Visible);
			Assert.True(Item("mnuView32").Checked && !Item("mnuView128").Checked);
			Assert.True(Item("mnuToolBar").Checked && Item("mnuToolBarTextNone").Checked && Item("mnuPageCount").Checked);
		});
		// Back in basic mode, gridlines are turned on again, and the toolbar item shows unchecked.
		ViewClick("mnuViewBasic_Click");
		ViewClick("mnuViewGridlines_Click");
		Raise("mnuView_Popup", W, EventArgs.Empty);
		App.Do(() => Assert.True(Item("mnuViewBasic").Checked && W.lvwPages.GridLines && !Item("mnuToolBar").Checked));
	}

	[Fact]
	public void InsertPutsANewPhotoAtTheFocusAndOpensItsProperties()
	{
		App.NewAlbum();
		App.AddPhotos(App.MakePhotos(2));
		Select(W.lvwPages, 1);
		// Insert opens the properties dialog modally, so the answer is set up first. Its caption
		// names the new photo.
		App.Answer<frmProperties>(f => { f.txtCaption.Text = "Inserted"; f.btnOK.PerformClick(); });
		App.Handler("mnuListInsert_Click");
		// The new photo takes the focused slot 1, pushes Photo2 down, and is selected.
		Assert.Equal("Photo1,Inserted,Photo2", Captions(W.lvwPages));
		App.Do(() => Assert.True(W.lvwPages.Items[1].Selected && W.Album.Changed));
	}

	[Fact]
	public void TheLoaderLeavesTheWindowsMessagesToTheWindowsThread()
	{
		App.NewAlbum();
		Thread loader = App.AddPhotos(App.MakePhotos(5));
		// Mono's X11 driver keeps a message queue for each thread that has pumped messages.
		Hashtable queues = (Hashtable)typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("MessageQueues", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		Assert.NotNull(loader);
		// The loader thread must never have pumped messages itself, so it has no queue in the
		// table.
		Assert.False(queues.ContainsKey(loader));
	}

	/// <summary>
	/// Adds a photo and gives its item the image given before the loader may start; then holds the
	/// window's thread while the loader makes the photo's thumbnails. Returns the image the item
	/// showed then, once the load has ended.
	/// </summary>
	static int ShownWhileTheLoaderRuns(string[] photo, int image, out int thumbnails)
	{
		// The count of small images before the add is the index where the new thumbnail will land.
		// -2 is only a starting value.
		int before = App.Do(() => W.iml016.Images.Count), shown = -2;
		App.Do(() =>
		{
			// The loader waits for the list's lock before it takes a page.
			lock (W.lvwPages)
			{
				App.StartAddingPhotos(photo);
				W.lvwPages.Items[0].ImageIndex = image;
			}
			// This waits on the window's thread, so nothing the loader posts to that thread can
			// run before the read below. For example, with 5 images before, the thumbnail lands at
			// index 5 while the item still shows the image that was set.
			App.Wait(() => W.iml016.Images.Count > before);
			Thread.Sleep(300);
			shown = W.lvwPages.Items[0].ImageIndex;
		});
		App.WaitLoaded();
		// The new thumbnail's index is the old count.
		thumbnails = before;
		return shown;
	}

	[Fact]
	public void TheLoaderLeavesEachPhotosImageToTheWindowsThread()
	{
		App.NewAlbum();
		// Image 0 stays while the window's thread is held, and the item switches to the thumbnail
		// only afterwards.
		Assert.Equal(0, ShownWhileTheLoaderRuns(App.MakePhotos(1), 0, out int thumbnails));
		Assert.Equal(thumbnails, W.lvwPages.Items[0].ImageIndex);
	}

	[Fact]
	public void TheLoaderLeavesTheImageOfAnEXIFTurnToTheWindowsThread()
	{
		App.NewAlbum();
		string[] photo = App.MakePhotos(1);
		// A little-endian EXIF block with orientation 6 (turn 90), after the JPEG's first two bytes.
		byte[] jpeg = File.ReadAllBytes(photo[0]), exif = { 0xFF, 0xE1, 0, 34, 69, 120, 105, 102, 0, 0, 73, 73, 42, 0, 8, 0, 0, 0, 1, 0, 0x12, 1, 3, 0, 1, 0, 0, 0, 6, 0, 0, 0, 0, 0, 0, 0 };
		// The EXIF block goes right after the JPEG's first two bytes.
		File.WriteAllBytes(photo[0], jpeg.Take(2).Concat(exif).Concat(jpeg.Skip(2)).ToArray());
		// Index 1 marks the item: the loader's own images (0, then the thumbnail) wait for the window's thread.
		Assert.Equal(1, ShownWhileTheLoaderRuns(photo, 1, out int thumbnails));
		App.Do(() =>
		{
			AlbumPage page = new AlbumPage(W.lvwPages.Items[0]);
			// The EXIF turn has been applied: Rotate is 90, and the 120 by 90 photo is now taller
			// than it is wide.
			Assert.Equal(90, page.Rotate);
			Assert.True(page.ImageHeight[0] > page.ImageWidth[0]);
			Assert.Equal(thumbnails, page.BaseItem.ImageIndex);
		});
	}

	[Fact]
	public void BackgroundLoadTipShowsItsWholeText()
	{
		App.NewAlbum();
		// Both the stored switch and the session switch are turned on, so the tip shows during
		// this add.
		App.Do(() => { W.Settings.BackgroundLoadTip = true; W.Settings.SessionBackgroundLoadTip = true; });
		bool whole = false;
		// This is set up before the add, because the tip opens while the photos are being added.
		App.Answer(f => f.Text.EndsWith(" Tip"), f =>
		{
			Label text = f.Controls.OfType<Label>().Single();
			CheckBox check = f.Controls.OfType<CheckBox>().Single();
			// The label and the check box count as whole when each is at least its preferred size.
			whole = text.Width >= text.PreferredWidth && text.Height >= text.PreferredHeight && check.Width >= check.PreferredSize.Width;
			// Ticking the box is expected to turn the setting off, as the last assertion checks.
			check.Checked = true;
			f.AcceptButton.PerformClick();
		});
		App.AddPhotos(App.MakePhotos(2));
		Assert.True(whole);
		Assert.False(W.Settings.BackgroundLoadTip);
	}
}
