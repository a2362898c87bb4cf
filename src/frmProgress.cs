using System;
using System.Drawing;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace Telvovik
{
	/// <summary>
	/// Modal progress window for a worker thread (Save, Open, Import). The form starts the worker once
	/// it is shown; the worker reports through Title, Message, Value and Maximum, reads Stop, and ends
	/// the dialog with Hide or Close. Every member the worker uses is safe to call from its thread.
	/// </summary>
	public class frmProgress : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.ProgressBar pgbProgress;
		private System.Windows.Forms.Button btnStop;
		private System.Windows.Forms.Timer tmrWorker;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Thread the form starts when shown; set before ShowDialog.
		/// </summary>
		public Thread WorkerThread;

		// The worker writes these; the timer and Refresh copy them into the controls on the form's thread.
		private volatile string title = "";
		private volatile string message = "";
		private volatile int value = 0;
		private volatile int maximum = 100;
		private volatile bool stop = false;
		// Set by the worker's own Hide or Close, so that the close is not taken for the user's.
		private volatile bool workerClosing = false;

		public frmProgress()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblMessage = new System.Windows.Forms.Label();
			this.pgbProgress = new System.Windows.Forms.ProgressBar();
			this.btnStop = new System.Windows.Forms.Button();
			this.tmrWorker = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTitle.Location = new System.Drawing.Point(8, 8);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(344, 16);
			this.lblTitle.TabIndex = 0;
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(8, 28);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(344, 16);
			this.lblMessage.TabIndex = 1;
			// 
			// pgbProgress
			// 
			this.pgbProgress.Location = new System.Drawing.Point(8, 48);
			this.pgbProgress.Name = "pgbProgress";
			this.pgbProgress.Size = new System.Drawing.Size(344, 20);
			this.pgbProgress.TabIndex = 2;
			// 
			// btnStop
			// 
			this.btnStop.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnStop.Location = new System.Drawing.Point(280, 76);
			this.btnStop.Name = "btnStop";
			this.btnStop.Size = new System.Drawing.Size(72, 24);
			this.btnStop.TabIndex = 3;
			this.btnStop.Text = "Stop";
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// tmrWorker
			// 
			this.tmrWorker.Interval = 100;
			this.tmrWorker.Tick += new System.EventHandler(this.tmrWorker_Tick);
			// 
			// frmProgress
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(360, 108);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lblTitle,
																		  this.lblMessage,
																		  this.pgbProgress,
																		  this.btnStop});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmProgress";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Progress";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmProgress_Closing);
			this.Shown += new System.EventHandler(this.frmProgress_Shown);
			this.ResumeLayout(false);

		}

		public string Title
		{
			get { return title; }
			set { title = value; }
		}

		public string Message
		{
			get { return message; }
			set { message = value; }
		}

		public int Value
		{
			get { return this.value; }
			set { this.value = value; }
		}

		public int Maximum
		{
			get { return maximum; }
			set { maximum = value; }
		}

		/// <summary>
		/// True once the user asked to stop; the worker checks it and winds down. Stays readable after
		/// the form has closed.
		/// </summary>
		public bool Stop
		{
			get { return stop; }
			set { stop = value; }
		}

		public override void Refresh()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(this.Refresh));
				return;
			}
			ShowState();
			base.Refresh();
		}

		public new void Hide()
		{
			// Closed, not hidden: on Mono a modal loop ended by hiding leaves the owner unable to close.
			Close();
		}

		public new void Close()
		{
			workerClosing = true;
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(base.Close));
				return;
			}
			base.Close();
		}

		private void ShowState()
		{
			// Only changes are drawn, so the timer does not repaint the window ten times a second.
			string text = stop ? "Stopping..." : message;
			if (lblTitle.Text != title) {lblTitle.Text = title;}
			if (lblMessage.Text != text) {lblMessage.Text = text;}
			if (pgbProgress.Maximum != maximum) {pgbProgress.Maximum = maximum;}
			if (pgbProgress.Value != this.value) {pgbProgress.Value = this.value;}
		}

		private void frmProgress_Shown(object sender, System.EventArgs e)
		{
			ShowState();
			// The workers show forms and message boxes of their own, which need an STA thread.
			WorkerThread.SetApartmentState(ApartmentState.STA);
			WorkerThread.IsBackground = true;
			WorkerThread.Start();
			tmrWorker.Enabled = true;
		}

		private void tmrWorker_Tick(object sender, System.EventArgs e)
		{
			ShowState();
			// Safety net: a worker that ended without closing the form still ends the dialog.
			if (! WorkerThread.IsAlive)
			{
				tmrWorker.Enabled = false;
				if (Visible)
				{
					workerClosing = true;
					base.Close();
				}
			}
		}

		private void btnStop_Click(object sender, System.EventArgs e)
		{
			stop = true;
			ShowState();
		}

		private void frmProgress_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The code after ShowDialog relies on the worker having finished, so a close by the user
			// only asks the worker to stop.
			if (! workerClosing && WorkerThread != null && WorkerThread.IsAlive)
			{
				e.Cancel = true;
				stop = true;
				ShowState();
			}
		}
	}
}
