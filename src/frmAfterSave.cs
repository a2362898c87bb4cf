/*
 * Builds a fixed-size modal dialog whose three buttons close it through their DialogResult values
 * alone, with no click handlers; Enter acts as View Album and Escape as Close.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telvovik
{
	/// <summary>
	/// Shown after a save. The caller acts on the result: OK opens the album, Abort publishes it,
	/// Cancel does nothing; it reads chbSuppress whichever button closed the dialog.
	/// </summary>
	public class frmAfterSave : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Button btnOpen;
		private System.Windows.Forms.Button btnPublish;
		private System.Windows.Forms.Button btnClose;
		/// <summary>
		/// Internal rather than private, so the caller can read Checked after the dialog has
		/// closed.
		/// </summary>
		internal System.Windows.Forms.CheckBox chbSuppress;
		private System.ComponentModel.Container components = null;

		public frmAfterSave()
		{
			InitializeComponent();
			this.DialogResult = DialogResult.Cancel;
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
			this.lblMessage = new System.Windows.Forms.Label();
			this.btnOpen = new System.Windows.Forms.Button();
			this.btnPublish = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.chbSuppress = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(8, 8);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(296, 32);
			this.lblMessage.TabIndex = 0;
			this.lblMessage.Text = "Your album has been saved. You can view it in your web browser or publish it to your web site.";
			// 
			// btnOpen
			// 
			this.btnOpen.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnOpen.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOpen.Location = new System.Drawing.Point(80, 72);
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.Size = new System.Drawing.Size(72, 24);
			this.btnOpen.TabIndex = 2;
			this.btnOpen.Text = "View Album";
			// 
			// btnPublish
			// 
			this.btnPublish.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnPublish.DialogResult = System.Windows.Forms.DialogResult.Abort;
			this.btnPublish.Location = new System.Drawing.Point(156, 72);
			this.btnPublish.Name = "btnPublish";
			this.btnPublish.Size = new System.Drawing.Size(72, 24);
			this.btnPublish.TabIndex = 3;
			this.btnPublish.Text = "Publish";
			// 
			// btnClose
			// 
			this.btnClose.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(232, 72);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(72, 24);
			this.btnClose.TabIndex = 4;
			this.btnClose.Text = "Close";
			// 
			// chbSuppress
			// 
			this.chbSuppress.Location = new System.Drawing.Point(8, 44);
			this.chbSuppress.Name = "chbSuppress";
			this.chbSuppress.Size = new System.Drawing.Size(296, 20);
			this.chbSuppress.TabIndex = 1;
			this.chbSuppress.Text = "Don't show this again";
			// 
			// frmAfterSave
			// 
			this.AcceptButton = this.btnOpen;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(312, 104);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lblMessage,
																		  this.chbSuppress,
																		  this.btnOpen,
																		  this.btnPublish,
																		  this.btnClose});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAfterSave";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Album Saved";
			this.ResumeLayout(false);

		}
	}
}
