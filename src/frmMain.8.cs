using System;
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
		private void mnuListOpen_Click(object sender, System.EventArgs e) { throw new NotImplementedException("Issue C"); }
		private void mnuListOpenImage_Click(object sender, System.EventArgs e) { throw new NotImplementedException("Issue G"); }
		private void mnuListOpenMedia_Click(object sender, System.EventArgs e) { throw new NotImplementedException("Issue G"); }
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
