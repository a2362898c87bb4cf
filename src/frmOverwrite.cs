/*
 * Confirms an overwrite with a message and three mutually exclusive choices. A caller can set
 * Title, Message and OverwriteMode before showing the form and read OverwriteMode after OK. The
 * radio buttons are the only place the choice is kept.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telvovik
{
	/// <summary>
	/// Asks before a save replaces an existing album, and how the album's other existing files are
	/// handled. OK carries the choice in OverwriteMode; Cancel abandons the save.
	/// </summary>
	public class frmOverwrite : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.RadioButton rdbReplaceAll;
		private System.Windows.Forms.RadioButton rdbAsk;
		private System.Windows.Forms.RadioButton rdbKeepAll;
		private System.ComponentModel.Container components = null;

		public frmOverwrite()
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
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblMessage = new System.Windows.Forms.Label();
			this.rdbReplaceAll = new System.Windows.Forms.RadioButton();
			this.rdbAsk = new System.Windows.Forms.RadioButton();
			this.rdbKeepAll = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(244, 124);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 24);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(320, 124);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 24);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(8, 8);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(384, 40);
			this.lblMessage.TabIndex = 0;
			// 
			// rdbReplaceAll
			// 
			this.rdbReplaceAll.Location = new System.Drawing.Point(16, 52);
			this.rdbReplaceAll.Name = "rdbReplaceAll";
			this.rdbReplaceAll.Size = new System.Drawing.Size(376, 20);
			this.rdbReplaceAll.TabIndex = 1;
			this.rdbReplaceAll.Text = "Replace all of the album's existing files";
			// 
			// rdbAsk
			// 
			this.rdbAsk.Location = new System.Drawing.Point(16, 72);
			this.rdbAsk.Name = "rdbAsk";
			this.rdbAsk.Size = new System.Drawing.Size(376, 20);
			this.rdbAsk.TabIndex = 2;
			this.rdbAsk.Text = "Ask before replacing each existing file";
			// 
			// rdbKeepAll
			// 
			this.rdbKeepAll.Location = new System.Drawing.Point(16, 92);
			this.rdbKeepAll.Name = "rdbKeepAll";
			this.rdbKeepAll.Size = new System.Drawing.Size(376, 20);
			this.rdbKeepAll.TabIndex = 3;
			this.rdbKeepAll.Text = "Keep existing photos, themes and engine files";
			// 
			// frmOverwrite
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(400, 156);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lblMessage,
																		  this.rdbReplaceAll,
																		  this.rdbAsk,
																		  this.rdbKeepAll,
																		  this.btnOK,
																		  this.btnCancel});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmOverwrite";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Confirm Overwrite";
			this.ResumeLayout(false);

		}

		public string Title
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		public string Message
		{
			get { return lblMessage.Text; }
			set { lblMessage.Text = value; }
		}

		/// <summary>
		/// "Replace All", "Ask" or "Keep All", spelled as Save compares them.
		/// </summary>
		public string OverwriteMode
		{
			get
			{
				if (rdbReplaceAll.Checked) {return "Replace All";}
				if (rdbKeepAll.Checked) {return "Keep All";}
				// Also reached when no button is checked, as happens before OverwriteMode is first
				// set.
				return "Ask";
			}
			set
			{
				rdbReplaceAll.Checked = (value == "Replace All");
				rdbKeepAll.Checked = (value == "Keep All");
				// Matching is exact and case-sensitive, so any other string, null included,
				// selects Ask; "keep all" in lower case gives Ask.
				rdbAsk.Checked = ! rdbReplaceAll.Checked && ! rdbKeepAll.Checked;
			}
		}
	}
}
