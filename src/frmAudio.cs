using System;
using System.Windows.Forms;

namespace Telvovik
{
	public class frmAudio : System.Windows.Forms.Form
	{
		public frmAudio(frmMain mainForm) { throw new NotImplementedException("Issue F: frmAudio"); }
		public void GetData(Album album) { throw new NotImplementedException("Issue F"); }
	}
}
