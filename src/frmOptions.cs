using System;
using System.Windows.Forms;

namespace Telvovik
{
	public class frmOptions : System.Windows.Forms.Form
	{
		public frmOptions() { throw new NotImplementedException("Issue F: frmOptions"); }
		public frmMain ParentWindow;
		public void GetData(ApplicationSettings settings) { throw new NotImplementedException("Issue F"); }
	}
}
