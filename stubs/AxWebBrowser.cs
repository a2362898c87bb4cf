// Stand-in for the Internet Explorer WebBrowser ActiveX control (AxSHDocVw.AxWebBrowser and the
// SHDocVw namespace), which Mono does not have. It renders nothing: it keeps the last address given
// to Navigate, reports it through LocationURL and shows it as its text.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SHDocVw
{
	/// <summary>Placeholder for the imported ActiveX type library namespace.</summary>
	public interface IWebBrowser2 { }
}

namespace AxSHDocVw
{
	public class AxWebBrowser : Label, ISupportInitialize
	{
		private volatile string location = "";

		public AxWebBrowser()
		{
			UseMnemonic = false;
		}

		public ContainerControl ContainingControl { get; set; }
		public AxHost.State OcxState { get; set; }

		/// <summary>The last address given to Navigate, "" before the first.</summary>
		public string LocationURL { get { return location; } }

		public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			location = URL ?? "";
			if (InvokeRequired)
				BeginInvoke(new MethodInvoker(delegate { Text = location; }));
			else
				Text = location;
		}

		public void Stop() { }

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}
}
