using System;
using System.Windows.Forms;

namespace Telvovik
{
	public class frmAfterSave : System.Windows.Forms.Form
	{
		public frmAfterSave() { throw new NotImplementedException("Issue D: frmAfterSave"); }
		internal CheckBox chbSuppress;
	}
}
