using System;
using System.Windows.Forms;

namespace Telvovik
{
	public class frmProgressDual : System.Windows.Forms.Form
	{
		public frmProgressDual() { throw new NotImplementedException("Issue H: frmProgressDual"); }
		public System.Threading.Thread WorkerThread { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Title { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string MessageMain { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string MessageSub { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int ValueMain { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int ValueSub { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int MaximumMain { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int MaximumSub { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool Stop { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public new void Hide() { throw new NotImplementedException("Issue H"); }
	}
}
