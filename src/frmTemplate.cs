using System;
using System.Windows.Forms;

namespace Telvovik
{
	public class frmTemplate : System.Windows.Forms.Form
	{
		public frmTemplate() { throw new NotImplementedException("Issue E: frmTemplate"); }
		public frmMain MainForm;
		public string Title { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Instructions { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public System.IO.FileInfo Template { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}
