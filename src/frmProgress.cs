using System;
using System.Windows.Forms;

namespace Telvovik
{
	public class frmProgress : System.Windows.Forms.Form
	{
		public frmProgress() { throw new NotImplementedException("Issue D: frmProgress"); }
		public System.Threading.Thread WorkerThread { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Title { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Message { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int Value { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int Maximum { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool Stop { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public new void Hide() { throw new NotImplementedException("Issue D"); }
		public new void Close() { throw new NotImplementedException("Issue D"); }
	}
}
