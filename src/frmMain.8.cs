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

		private void UpdateMenuView() { throw new NotImplementedException("Issue B"); }
		private void UpdateMenuList() { throw new NotImplementedException("Issue B"); }
		private void cmnList_Popup(object sender, System.EventArgs e) { throw new NotImplementedException("Issue B"); }
		private void mnuView_Popup(object sender, System.EventArgs e) { throw new NotImplementedException("Issue B"); }
		private void mnuListRename_Click(object sender, System.EventArgs e) { throw new NotImplementedException("Issue B"); }
		private void mnuListTitlePage_Click(object sender, System.EventArgs e) { throw new NotImplementedException("Issue B"); }
		private void mnuListDefaultTheme_Click(object sender, System.EventArgs e) { throw new NotImplementedException("Issue B"); }
		private void mnuListSmallVariant_Click(object sender, System.EventArgs e) { throw new NotImplementedException("Issue B"); }
		private void mnuListLargeVariant_Click(object sender, System.EventArgs e) { throw new NotImplementedException("Issue B"); }
		private void mnuListPageVariant_Click(object sender, System.EventArgs e) { throw new NotImplementedException("Issue B"); }
		private void mnuListBestVariant_Click(object sender, System.EventArgs e) { throw new NotImplementedException("Issue B"); }
		private void mnuListDuplicate_Click(object sender, System.EventArgs e) { throw new NotImplementedException("Issue B"); }
		private void mnuListInsert_Click(object sender, System.EventArgs e) { throw new NotImplementedException("Issue B"); }
		private void mnuListDelete_Click(object sender, System.EventArgs e) { throw new NotImplementedException("Issue B"); }
		private void mnuListMoveFirst_Click(object sender, System.EventArgs e) { throw new NotImplementedException("Issue B"); }
		private void mnuListMoveUp_Click(object sender, System.EventArgs e) { throw new NotImplementedException("Issue B"); }
		private void mnuListMoveDown_Click(object sender, System.EventArgs e) { throw new NotImplementedException("Issue B"); }
		private void mnuListMoveLast_Click(object sender, System.EventArgs e) { throw new NotImplementedException("Issue B"); }
		private void mnuListRotate_Click(object sender, System.EventArgs e) { throw new NotImplementedException("Issue B"); }
		private string[] GetFileList(string[] paths) { throw new NotImplementedException("Issue B"); }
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
