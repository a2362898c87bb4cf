using System;
using System.Windows.Forms;

namespace Telvovik
{
	public class frmPublish : System.Windows.Forms.Form
	{
		public frmPublish() { throw new NotImplementedException("Issue H: frmPublish"); }
		public frmMain MainForm;
		public void GetData() { throw new NotImplementedException("Issue H"); }
	}
}
