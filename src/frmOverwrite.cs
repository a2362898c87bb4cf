using System;
using System.Windows.Forms;

namespace Telvovik
{
	public class frmOverwrite : System.Windows.Forms.Form
	{
		public frmOverwrite() { throw new NotImplementedException("Issue D: frmOverwrite"); }
		public string Title { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Message { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string OverwriteMode { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}
