using System;
using System.Windows.Forms;

namespace Telvovik
{
	public class frmUnpublish : System.Windows.Forms.Form
	{
		public frmUnpublish() { throw new NotImplementedException("Issue H: frmUnpublish"); }
		public frmMain MainForm;
		public void GetData() { throw new NotImplementedException("Issue H"); }
	}
}
