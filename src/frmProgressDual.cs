using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Telvovik
{
	/// <summary>
	/// Progress of a publish or unpublish: a main and a sub bar, set from the worker thread the
	/// dialog starts once it is shown. The worker ends the dialog with Hide.
	/// </summary>
	public class frmProgressDual : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblMessageMain;
		private System.Windows.Forms.ProgressBar pgbMain;
		private System.Windows.Forms.Label lblMessageSub;
		private System.Windows.Forms.ProgressBar pgbSub;
		private System.Windows.Forms.Button btnStop;
		private System.Windows.Forms.Timer tmrUpdate;
		private System.ComponentModel.IContainer components;

		public Thread WorkerThread;

		// The worker sets these on every 512-byte block; the timer shows them.
		private string messageMain = "";
		private string messageSub = "";
		private int valueMain = 0;
		private int valueSub = 0;
		private int maximumMain = 100;
		private int maximumSub = 100;
		private volatile bool stop = false;
		// Set by the worker's Hide, so that the close it brings is let through.
		private volatile bool workerDone = false;

		public frmProgressDual()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblMessageMain = new System.Windows.Forms.Label();
			this.pgbMain = new System.Windows.Forms.ProgressBar();
			this.lblMessageSub = new System.Windows.Forms.Label();
			this.pgbSub = new System.Windows.Forms.ProgressBar();
			this.btnStop = new System.Windows.Forms.Button();
			this.tmrUpdate = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTitle.Location = new System.Drawing.Point(8, 8);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(340, 20);
			this.lblTitle.TabIndex = 0;
			// 
			// lblMessageMain
			// 
			this.lblMessageMain.Location = new System.Drawing.Point(8, 32);
			this.lblMessageMain.Name = "lblMessageMain";
			this.lblMessageMain.Size = new System.Drawing.Size(340, 16);
			this.lblMessageMain.TabIndex = 1;
			// 
			// pgbMain
			// 
			this.pgbMain.Location = new System.Drawing.Point(8, 50);
			this.pgbMain.Name = "pgbMain";
			this.pgbMain.Size = new System.Drawing.Size(340, 16);
			this.pgbMain.TabIndex = 2;
			// 
			// lblMessageSub
			// 
			this.lblMessageSub.Location = new System.Drawing.Point(8, 74);
			this.lblMessageSub.Name = "lblMessageSub";
			this.lblMessageSub.Size = new System.Drawing.Size(340, 16);
			this.lblMessageSub.TabIndex = 3;
			// 
			// pgbSub
			// 
			this.pgbSub.Location = new System.Drawing.Point(8, 92);
			this.pgbSub.Name = "pgbSub";
			this.pgbSub.Size = new System.Drawing.Size(340, 16);
			this.pgbSub.TabIndex = 4;
			// 
			// btnStop
			// 
			this.btnStop.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnStop.Location = new System.Drawing.Point(276, 116);
			this.btnStop.Name = "btnStop";
			this.btnStop.Size = new System.Drawing.Size(72, 24);
			this.btnStop.TabIndex = 5;
			this.btnStop.Text = "Stop";
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// tmrUpdate
			// 
			this.tmrUpdate.Interval = 100;
			this.tmrUpdate.Tick += new System.EventHandler(this.tmrUpdate_Tick);
			// 
			// frmProgressDual
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(356, 148);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lblTitle,
																		  this.lblMessageMain,
																		  this.pgbMain,
																		  this.lblMessageSub,
																		  this.pgbSub,
																		  this.btnStop});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmProgressDual";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Progress";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmProgressDual_Closing);
			this.Shown += new System.EventHandler(this.frmProgressDual_Shown);
			this.ResumeLayout(false);

		}

		public string Title
		{
			get { return lblTitle.Text; }
			set { lblTitle.Text = value; }
		}

		public string MessageMain
		{
			get { return messageMain; }
			set { messageMain = value; }
		}

		public string MessageSub
		{
			get { return messageSub; }
			set { messageSub = value; }
		}

		/// <summary>The worker's KB text is computed from it, even past MaximumMain.</summary>
		public int ValueMain
		{
			get { return valueMain; }
			set { valueMain = value; }
		}

		public int ValueSub
		{
			get { return valueSub; }
			set { valueSub = value; }
		}

		public int MaximumMain
		{
			get { return maximumMain; }
			set { maximumMain = value; }
		}

		public int MaximumSub
		{
			get { return maximumSub; }
			set { maximumSub = value; }
		}

		/// <summary>Set once the user asks to stop; the worker reads it and ends itself.</summary>
		public bool Stop
		{
			get { return stop; }
			set { stop = value; }
		}

		/// <summary>Called by the worker when it is done; ends the modal loop.</summary>
		public new void Hide()
		{
			workerDone = true;
			// Closed, not hidden: on Mono a modal loop ended by hiding leaves the owner dialog unable to close.
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(base.Close));
			}
			else
			{
				base.Close();
			}
		}

		private void frmProgressDual_Shown(object sender, System.EventArgs e)
		{
			// The workers open message boxes, so they run in a single-threaded apartment.
			WorkerThread.SetApartmentState(ApartmentState.STA);
			WorkerThread.IsBackground = true;
			WorkerThread.Start();
			tmrUpdate.Start();
		}

		private void frmProgressDual_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Closing by hand while the worker runs only asks it to stop; it hides the dialog.
			if (!workerDone && WorkerThread != null && WorkerThread.IsAlive)
			{
				e.Cancel = true;
				stop = true;
			}
		}

		private void btnStop_Click(object sender, System.EventArgs e)
		{
			stop = true;
		}

		private void tmrUpdate_Tick(object sender, System.EventArgs e)
		{
			lblMessageMain.Text = messageMain;
			lblMessageSub.Text = messageSub;
			// The bars take their values clamped; a file grown since it was measured goes past its maximum.
			pgbMain.Maximum = maximumMain;
			pgbMain.Value = Math.Min(valueMain, maximumMain);
			pgbSub.Maximum = maximumSub;
			pgbSub.Value = Math.Min(valueSub, maximumSub);
			// Should the worker end without hiding the dialog, the dialog closes itself.
			if (!WorkerThread.IsAlive)
			{
				tmrUpdate.Stop();
				Close();
			}
		}
	}
}
