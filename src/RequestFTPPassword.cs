/*
 * Dialog that shows a device name and collects a masked password. The caller sets Device before
 * showing the form, and Load copies it into the label. When the form is shown modally, OK stores
 * the typed text in EnteredPassword and closes with DialogResult.OK. Cancel, or Escape through
 * CancelButton, closes with Cancel and leaves EnteredPassword unchanged.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using HPRO.SDIG.Storage;

namespace RALRAREX.Common
{
	/// <summary>
	/// Summary description for RequestFTPPassword.
	/// </summary>
	public class RequestFTPPassword : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label DeviceName;
		private System.Windows.Forms.TextBox Password;

		/// <summary>
		/// Stays empty unless OK is clicked, so callers should check the DialogResult rather than
		/// test this for empty.
		/// </summary>
		public string EnteredPassword = "";
        public string Device = "";
        private System.Windows.Forms.Button cb;
        private System.Windows.Forms.Button okb;

		public RequestFTPPassword()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        private void RequestFTPPassword_Load(object sender, System.EventArgs e)
        {
            // The label is filled only once, here, so Device must be set before the form is shown;
            // later changes are not displayed.
            DeviceName.Text = Device;
        }

        private void okb_Click(object sender, System.EventArgs e)
        {
            EnteredPassword = Password.Text;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.DeviceName = new System.Windows.Forms.Label();
            this.Password = new System.Windows.Forms.TextBox();
            this.cb = new System.Windows.Forms.Button();
            this.okb = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(182, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Please enter the password for device";
            // 
            // DeviceName
            // 
            this.DeviceName.AutoSize = true;
            this.DeviceName.Location = new System.Drawing.Point(15, 26);
            this.DeviceName.Name = "DeviceName";
            this.DeviceName.Size = new System.Drawing.Size(27, 13);
            this.DeviceName.TabIndex = 1;
            this.DeviceName.Text = "xxxx";
            // 
            // Password
            // 
            this.Password.Location = new System.Drawing.Point(12, 52);
            this.Password.Name = "Password";
            this.Password.Size = new System.Drawing.Size(268, 20);
            this.Password.TabIndex = 2;
            this.Password.UseSystemPasswordChar = true;
            // 
            // cb
            // 
            this.cb.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cb.Location = new System.Drawing.Point(205, 94);
            this.cb.Name = "cb";
            this.cb.Size = new System.Drawing.Size(75, 23);
            this.cb.TabIndex = 3;
            this.cb.Text = "Cancel";
            this.cb.UseVisualStyleBackColor = true;
            // 
            // okb
            // 
            this.okb.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okb.Location = new System.Drawing.Point(124, 94);
            this.okb.Name = "okb";
            this.okb.Size = new System.Drawing.Size(75, 23);
            this.okb.TabIndex = 4;
            this.okb.Text = "OK";
            this.okb.UseVisualStyleBackColor = true;
            this.okb.Click += new System.EventHandler(this.okb_Click);
            // 
            // RequestFTPPassword
            // 
            this.AcceptButton = this.okb;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cb;
            this.ClientSize = new System.Drawing.Size(292, 129);
            this.ControlBox = false;
            this.Controls.Add(this.okb);
            this.Controls.Add(this.cb);
            this.Controls.Add(this.Password);
            this.Controls.Add(this.DeviceName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RequestFTPPassword";
            this.Text = "Password Required";
            this.Load += new System.EventHandler(this.RequestFTPPassword_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion
	}
}
