using System;
using System.IO;
using System.Windows.Forms;

namespace Telvovik
{
	public partial class frmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// The list of the current Edit tab: photos, themes or quality variants; null on any other tab.
		/// </summary>
		private ListView getCurrentListView()
		{
			if (tclEdit.SelectedTab == tbpEdit0) {return lvwPages;}
			if (tclEdit.SelectedTab == tbpEdit1) {return lvwThemes;}
			if (tclEdit.SelectedTab == tbpEdit2) {return lvwVariants;}
			return null;
		}

		/// <summary>
		/// The focused item of a list when it is the only one selected; null otherwise, and for a
		/// null list.
		/// </summary>
		private ListViewItem getFocusedItem(ListView lvw)
		{
			try
			{
				if (lvw.FocusedItem.Selected && lvw.SelectedItems.Count == 1)
				{
					return lvw.FocusedItem;
				}
			}
			catch
			{
			}
			return null;
		}

		/// <summary>
		/// The indexes of the selected items of the current list in ascending order; empty when
		/// there is no current list.
		/// </summary>
		private int[] getSelectedIndices()
		{
			ListView lvw = getCurrentListView();
			if (lvw == null)
			{
				return new int[0];
			}
			int[] Indices = new int[lvw.SelectedIndices.Count];
			lvw.SelectedIndices.CopyTo(Indices, 0);
			Array.Sort(Indices);
			return Indices;
		}

		private void UpdateMenuView()
		{
			ListView lvw = getCurrentListView();
			// No setting names the preset in use, so it is read from the items the presets set.
			this.mnuViewExpert.Checked = this.mnuAdvancedTabs.Checked;
			this.mnuViewBasic.Checked = !this.mnuAdvancedTabs.Checked && this.mnuQuickStart.Checked;
			this.mnuViewAdvanced.Checked = !this.mnuAdvancedTabs.Checked && !this.mnuQuickStart.Checked;
			this.mnuViewModeSeparator.Visible = (lvw != null);
			this.mnuViewMode.Visible = (lvw != null);
			this.mnuViewGridlines.Visible = (lvw != null);
			// The size items change only the photo list.
			this.mnuViewSize.Visible = (lvw == this.lvwPages);
			if (lvw != null)
			{
				this.mnuViewDetails.Checked = (lvw.View == View.Details);
				this.mnuViewLargeIcon.Checked = (lvw.View == View.LargeIcon);
				this.mnuViewList.Checked = (lvw.View == View.List);
				this.mnuViewGridlines.Checked = lvw.GridLines;
			}
			this.mnuView16.Checked = (this.lvwPages.LargeImageList == this.iml016);
			this.mnuView32.Checked = (this.lvwPages.LargeImageList == this.iml032);
			this.mnuView64.Checked = (this.lvwPages.LargeImageList == this.iml064);
			this.mnuView128.Checked = (this.lvwPages.LargeImageList == this.iml128);
			this.mnuView256.Checked = (this.lvwPages.LargeImageList == this.iml256);
		}

		/// <summary>
		/// Items that do not apply to the current list are hidden and disabled, because their
		/// shortcut keys fire even while hidden and without the popup.
		/// </summary>
		private void UpdateMenuList()
		{
			ListView lvw = getCurrentListView();
			bool isList = (lvw != null);
			bool isPages = (lvw == this.lvwPages);
			bool isThemes = (lvw == this.lvwThemes);
			bool isVariants = (lvw == this.lvwVariants);
			ListViewItem Item = getFocusedItem(lvw);
			bool isOne = (Item != null);
			int[] Indices = getSelectedIndices();
			int n = Indices.Length;
			int Count = isList ? lvw.Items.Count : 0;

			this.mnuListOpen.Visible = isList;
			this.mnuListOpen.Enabled = isOne;
			this.mnuListRename.Visible = isList;
			this.mnuListRename.Enabled = isOne;
			this.mnuListOpenImage.Visible = isPages;
			this.mnuListOpenImage.Enabled = isPages && isOne && new AlbumPage(Item).ImageSourcePath != "";
			this.mnuListOpenMedia.Visible = isPages;
			this.mnuListOpenMedia.Enabled = isPages && isOne && new AlbumPage(Item).MediaSourcePath != "";
			this.mnuListPreviewTheme.Visible = isThemes;
			this.mnuListPreviewTheme.Enabled = isThemes && isOne;
			this.mnuListPreviewVariant.Visible = isVariants;
			this.mnuListPreviewVariant.Enabled = isVariants && isOne;

			this.menuItem11.Visible = isList;
			this.mnuListTitlePage.Visible = isPages;
			this.mnuListTitlePage.Enabled = isPages && isOne;
			this.mnuListTitlePage.Checked = isPages && isOne && new AlbumPage(Item).TitlePage;
			this.mnuListDefaultTheme.Visible = isThemes;
			this.mnuListDefaultTheme.Enabled = isThemes && isOne;
			this.mnuListDefaultTheme.Checked = isThemes && isOne && new AlbumTheme(Item).DefaultTheme;
			this.mnuListSmallVariant.Visible = isVariants;
			this.mnuListSmallVariant.Enabled = isVariants && isOne;
			this.mnuListSmallVariant.Checked = isVariants && isOne && this.Album.albSmallVariant == Item;
			this.mnuListLargeVariant.Visible = isVariants;
			this.mnuListLargeVariant.Enabled = isVariants && isOne;
			this.mnuListLargeVariant.Checked = isVariants && isOne && this.Album.albLargeVariant == Item;
			this.mnuListPageVariant.Visible = isVariants;
			this.mnuListPageVariant.Enabled = isVariants && isOne;
			this.mnuListPageVariant.Checked = isVariants && isOne && this.Album.albPageVariant == Item;
			this.mnuListBestVariant.Visible = isVariants;
			this.mnuListBestVariant.Enabled = isVariants && isOne;
			this.mnuListBestVariant.Checked = isVariants && isOne && this.Album.albBestVariant == Item;

			this.menuItem5.Visible = isList;
			this.mnuListDuplicate.Visible = isList;
			this.mnuListDuplicate.Enabled = (n > 0);
			this.mnuListInsert.Visible = isList;
			this.mnuListInsert.Enabled = isList;
			this.mnuListDelete.Visible = isList;
			this.mnuListDelete.Enabled = (n > 0);

			this.menuItem3.Visible = isList;
			this.mnuListRotate.Visible = isPages;
			this.mnuListRotate.Enabled = isPages && (n > 0);
			this.mnuListMove.Visible = isList;
			this.mnuListMove.Enabled = (n > 0);
			// First is needed while the selection is not yet the first n items, Up while none is
			// first; Last and Down likewise at the bottom.
			this.mnuListMoveFirst.Enabled = (n > 0) && (Indices[n - 1] > n - 1);
			this.mnuListMoveUp.Enabled = (n > 0) && (Indices[0] > 0);
			this.mnuListMoveDown.Enabled = (n > 0) && (Indices[n - 1] < Count - 1);
			this.mnuListMoveLast.Enabled = (n > 0) && (Indices[0] < Count - n);
			this.mnuListSort.Visible = isPages;
			this.mnuListSort.Enabled = isPages && (Count > 0);
			this.mnuListAddPhotos.Visible = isPages;
			this.mnuListAddPhotos.Enabled = isPages;
			this.mnuListImport.Visible = isList;
			this.mnuListImport.Enabled = isList;
		}

		private void cmnList_Popup(object sender, System.EventArgs e)
		{
			UpdateMenuList();
		}

		private void mnuView_Popup(object sender, System.EventArgs e)
		{
			UpdateMenuView();
		}

		private void mnuListRename_Click(object sender, System.EventArgs e)
		{
			ListViewItem Item = getFocusedItem(getCurrentListView());
			if (Item != null)
			{
				Item.BeginEdit();
			}
		}

		private void mnuListTitlePage_Click(object sender, System.EventArgs e)
		{
			ListViewItem Item = getFocusedItem(this.lvwPages);
			if (Item != null)
			{
				Cursor.Current = Cursors.WaitCursor;
				ListViewItem OldItem = this.Album.albTitlePage;
				new AlbumPage(Item).TitlePage = true;
				// The setter redraws only the new title page, so the old one loses its icon here.
				if (OldItem != null)
				{
					new AlbumPage(OldItem).UpdateStatus();
				}
				UpdatePreview();
				UpdateStatus(true);
				Cursor.Current = Cursors.Default;
			}
		}

		private void mnuListDefaultTheme_Click(object sender, System.EventArgs e)
		{
			ListViewItem Item = getFocusedItem(this.lvwThemes);
			if (Item != null)
			{
				Cursor.Current = Cursors.WaitCursor;
				ListViewItem OldItem = this.Album.albDefaultTheme;
				new AlbumTheme(Item).DefaultTheme = true;
				if (OldItem != null)
				{
					new AlbumTheme(OldItem).UpdateStatus();
				}
				// The automatic default on selection relies on this preview update.
				UpdatePreview();
				UpdateStatus(true);
				Cursor.Current = Cursors.Default;
			}
		}

		private void mnuListSmallVariant_Click(object sender, System.EventArgs e)
		{
			setVariantRole(this.Album.albSmallVariant, delegate(AlbumVariant Variant) { Variant.SmallVariant = true; });
		}

		private void mnuListLargeVariant_Click(object sender, System.EventArgs e)
		{
			setVariantRole(this.Album.albLargeVariant, delegate(AlbumVariant Variant) { Variant.LargeVariant = true; });
		}

		private void mnuListPageVariant_Click(object sender, System.EventArgs e)
		{
			setVariantRole(this.Album.albPageVariant, delegate(AlbumVariant Variant) { Variant.PageVariant = true; });
		}

		private void mnuListBestVariant_Click(object sender, System.EventArgs e)
		{
			setVariantRole(this.Album.albBestVariant, delegate(AlbumVariant Variant) { Variant.BestVariant = true; });
		}

		/// <summary>
		/// Gives the focused variant a role and redraws the row of the variant that held it.
		/// </summary>
		private void setVariantRole(ListViewItem OldItem, Action<AlbumVariant> SetRole)
		{
			ListViewItem Item = getFocusedItem(this.lvwVariants);
			if (Item != null)
			{
				Cursor.Current = Cursors.WaitCursor;
				SetRole(new AlbumVariant(Item));
				if (OldItem != null)
				{
					new AlbumVariant(OldItem).UpdateStatus(false);
				}
				UpdatePreview();
				UpdateStatus(true);
				Cursor.Current = Cursors.Default;
			}
		}

		private void mnuListDuplicate_Click(object sender, System.EventArgs e)
		{
			ListView lvw = getCurrentListView();
			if (lvw == null || lvw.SelectedItems.Count == 0)
			{
				return;
			}
			Cursor.Current = Cursors.WaitCursor;
			// Duplicate moves the selection to each copy, so the originals are taken first.
			ListViewItem[] Items = new ListViewItem[lvw.SelectedItems.Count];
			lvw.SelectedItems.CopyTo(Items, 0);
			foreach (ListViewItem Item in Items)
			{
				if (lvw == this.lvwPages)
				{
					new AlbumPage(Item).Duplicate();
				}
				else if (lvw == this.lvwThemes)
				{
					new AlbumTheme(Item).Duplicate();
				}
				else
				{
					new AlbumVariant(Item).Duplicate();
				}
			}
			// A copied page has no sizes of its own yet, so its images are loaded again.
			if (lvw == this.lvwPages)
			{
				UpdateImages();
			}
			UpdatePreview();
			UpdateStatus(true);
			Cursor.Current = Cursors.Default;
		}

		private void mnuListInsert_Click(object sender, System.EventArgs e)
		{
			ListView lvw = getCurrentListView();
			if (lvw == null)
			{
				return;
			}
			Cursor.Current = Cursors.WaitCursor;
			int Index = (lvw.FocusedItem == null) ? lvw.Items.Count : lvw.FocusedItem.Index;
			ListViewItem Item;
			if (lvw == this.lvwPages)
			{
				AlbumPage Page = new AlbumPage(this.Album);
				Page.Insert(lvw, Index);
				Item = Page.BaseItem;
			}
			else if (lvw == this.lvwThemes)
			{
				AlbumTheme Theme = new AlbumTheme(this.Album);
				Theme.Insert(lvw, Index);
				Item = Theme.BaseItem;
			}
			else
			{
				AlbumVariant Variant = new AlbumVariant(this.Album);
				Variant.Insert(lvw, Index);
				Item = Variant.BaseItem;
			}
			lvw.SelectedItems.Clear();
			Item.EnsureVisible();
			Item.Selected = true;
			Item.Focused = true;
			UpdatePreview();
			UpdateStatus(true);
			Cursor.Current = Cursors.Default;
			mnuListOpen_Click(sender, e);
			// A new variant has no images yet.
			if (lvw == this.lvwVariants)
			{
				UpdateImages();
			}
		}

		private void mnuListDelete_Click(object sender, System.EventArgs e)
		{
			ListView lvw = getCurrentListView();
			if (lvw == null || lvw.SelectedItems.Count == 0)
			{
				return;
			}
			Cursor.Current = Cursors.WaitCursor;
			ListViewItem[] Items = new ListViewItem[lvw.SelectedItems.Count];
			lvw.SelectedItems.CopyTo(Items, 0);
			foreach (ListViewItem Item in Items)
			{
				if (lvw == this.lvwPages)
				{
					// The loader holds the page's item while it loads it.
					lock (Item)
					{
						new AlbumPage(Item).Delete();
					}
				}
				else if (lvw == this.lvwThemes)
				{
					new AlbumTheme(Item).Delete();
				}
				else
				{
					new AlbumVariant(Item).Delete();
				}
			}
			UpdatePreview();
			UpdateStatus(true);
			Cursor.Current = Cursors.Default;
		}

		// A moved item is replaced by a clone, so the moves look items up by index, in an order
		// that leaves the indexes of the items still to move unchanged.
		private void mnuListMoveFirst_Click(object sender, System.EventArgs e)
		{
			int[] Indices = getSelectedIndices();
			if (Indices.Length == 0 || Indices[Indices.Length - 1] == Indices.Length - 1)
			{
				return;
			}
			Cursor.Current = Cursors.WaitCursor;
			ListView lvw = getCurrentListView();
			for (int i = 0; i < Indices.Length; i++)
			{
				ListViewItemMove(lvw.Items[Indices[i]], i);
			}
			UpdatePreview();
			UpdateStatus(true);
			Cursor.Current = Cursors.Default;
		}

		private void mnuListMoveUp_Click(object sender, System.EventArgs e)
		{
			int[] Indices = getSelectedIndices();
			if (Indices.Length == 0 || Indices[0] == 0)
			{
				return;
			}
			Cursor.Current = Cursors.WaitCursor;
			ListView lvw = getCurrentListView();
			for (int i = 0; i < Indices.Length; i++)
			{
				ListViewItemMove(lvw.Items[Indices[i]], Indices[i] - 1);
			}
			UpdatePreview();
			UpdateStatus(true);
			Cursor.Current = Cursors.Default;
		}

		private void mnuListMoveDown_Click(object sender, System.EventArgs e)
		{
			int[] Indices = getSelectedIndices();
			ListView lvw = getCurrentListView();
			if (Indices.Length == 0 || Indices[Indices.Length - 1] == lvw.Items.Count - 1)
			{
				return;
			}
			Cursor.Current = Cursors.WaitCursor;
			for (int i = Indices.Length - 1; i >= 0; i--)
			{
				ListViewItemMove(lvw.Items[Indices[i]], Indices[i] + 1);
			}
			UpdatePreview();
			UpdateStatus(true);
			Cursor.Current = Cursors.Default;
		}

		private void mnuListMoveLast_Click(object sender, System.EventArgs e)
		{
			int[] Indices = getSelectedIndices();
			ListView lvw = getCurrentListView();
			if (Indices.Length == 0 || Indices[0] == lvw.Items.Count - Indices.Length)
			{
				return;
			}
			Cursor.Current = Cursors.WaitCursor;
			for (int i = Indices.Length - 1; i >= 0; i--)
			{
				ListViewItemMove(lvw.Items[Indices[i]], lvw.Items.Count - Indices.Length + i);
			}
			UpdatePreview();
			UpdateStatus(true);
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Both Rotate menus list Left, Right, Mirror and Reset in that order, so the item's index
		/// names the action.
		/// </summary>
		private void mnuListRotate_Click(object sender, System.EventArgs e)
		{
			if (this.lvwPages.SelectedItems.Count == 0)
			{
				return;
			}
			Cursor.Current = Cursors.WaitCursor;
			int Action = ((MenuItem)sender).Index;
			foreach (ListViewItem Item in this.lvwPages.SelectedItems)
			{
				lock (Item)
				{
					AlbumPage Page = new AlbumPage(Item);
					switch (Action)
					{
						case 0:
						case 1:
							// The photo is turned before it is mirrored, so on a mirrored photo a
							// turn the user sees runs the other way. An unset rotation (-1) counts
							// as 0.
							int Turn = ((Action == 0) ? -90 : 90) * ((Page.Flip == 1) ? -1 : 1);
							Page.Rotate = Math.Max(0, Page.Rotate) + Turn;
							break;
						case 2:
							Page.Flip = (Page.Flip == 1) ? 0 : 1;
							break;
						case 3:
							// Unset values let the loader apply the EXIF orientation again.
							Page.Rotate = -1;
							Page.Flip = -1;
							break;
					}
				}
			}
			UpdateImages();
			UpdateStatus(true);
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Keeps dropped files as they are and replaces each dropped folder by the photos in it
		/// and its subfolders.
		/// </summary>
		private string[] GetFileList(string[] paths)
		{
			System.Collections.ArrayList Files = new System.Collections.ArrayList();
			foreach (string FilePath in paths)
			{
				if (Directory.Exists(FilePath))
				{
					foreach (string FolderFile in Directory.GetFiles(FilePath, "*", SearchOption.AllDirectories))
					{
						switch (Path.GetExtension(FolderFile).ToLower())
						{
							case ".jpg":
							case ".jpeg":
							case ".tif":
							case ".tiff":
							case ".png":
							case ".bmp":
							case ".gif":
							case ".ico":
								Files.Add(FolderFile);
								break;
						}
					}
				}
				else
				{
					Files.Add(FilePath);
				}
			}
			return (string[])Files.ToArray(typeof(string));
		}
		/// <summary>
		/// Properties of the focused photo, theme or variant; also reached by Enter, double-click and Insert.
		/// </summary>
		private void mnuListOpen_Click(object sender, System.EventArgs e)
		{
			ListView lvw = getCurrentListView();
			ListViewItem item;
			try
			{
				item = lvw.FocusedItem;
				// Enter and double-click can come with nothing selected.
				if (!item.Selected) {return;}
			}
			catch
			{
				return;
			}
			frmProperties frmForm = new frmProperties();
			frmForm.MainForm = this;
			if (lvw == lvwPages) {frmForm.Page = new AlbumPage(item);}
			if (lvw == lvwThemes) {frmForm.Theme = new AlbumTheme(item);}
			if (lvw == lvwVariants) {frmForm.Variant = new AlbumVariant(item);}
			frmForm.GetData();
			frmForm.ShowDialog(this);
			if (frmForm.DialogResult != DialogResult.OK)
			{
				UpdateStatus(false);
				return;
			}
			Cursor.Current = Cursors.WaitCursor;
			// Only this variant's images go stale; zeroed sizes make the loader make them again.
			if (frmForm.Variant != null && frmForm.Variant.ReloadRequired)
			{
				frmForm.Variant.ClearPageProperties();
			}
			// A turned photo is left unloaded; a new photo file has already loaded in its setter.
			UpdateImages();
			UpdatePreview();
			UpdateStatus(true);
			Cursor.Current = Cursors.Default;
		}
		private void mnuListOpenImage_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (lvwPages.FocusedItem.Selected)
				{
					OpenPageFile(new AlbumPage(lvwPages.FocusedItem).ImageSourcePath, "photo");
				}
			}
			catch
			{
			}
		}
		private void mnuListOpenMedia_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (lvwPages.FocusedItem.Selected)
				{
					OpenPageFile(new AlbumPage(lvwPages.FocusedItem).MediaSourcePath, "audio/video");
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Opens a photo's source file with the desktop's program for it, or warns, as Preview in
		/// Browser does.
		/// </summary>
		private void OpenPageFile(string FilePath, string Kind)
		{
			FileInfo recFile = null;
			try
			{
				recFile = new FileInfo(FilePath);
			}
			catch
			{
			}
			if (recFile == null || !recFile.Exists)
			{
				MessageBox.Show("Unable to locate " + Kind + ".", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			try
			{
				OpenWithDesktop(recFile.FullName);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Unable to open " + Kind + ": " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
	}

	internal static class FolderBrowserDialogExtensions
	{
		/// <summary>
		/// The folder picked, or "" when the dialog is cancelled: frmMain.GetFolder tests for "".
		/// </summary>
		public static string GetFolder(this FolderBrowserDialog dialog)
		{
			return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : string.Empty;
		}
	}
}
