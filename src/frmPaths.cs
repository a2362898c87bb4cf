using System;
using System.Windows.Forms;

namespace Telvovik
{
	public class frmPaths : System.Windows.Forms.Form
	{
		public frmPaths() { throw new NotImplementedException("Issue F: frmPaths"); }
		public frmMain MainForm;
		public void GetData() { throw new NotImplementedException("Issue F"); }
	}
}
