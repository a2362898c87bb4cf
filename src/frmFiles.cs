using System;
using System.Windows.Forms;

namespace Telvovik
{
	public class frmFiles : System.Windows.Forms.Form
	{
		public frmFiles() { throw new NotImplementedException("Issue F: frmFiles"); }
		public frmMain MainForm;
		public void GetData() { throw new NotImplementedException("Issue F"); }
	}
}
