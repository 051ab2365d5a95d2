/*
 * Collects a name and a registration key. On OK it refuses empty fields, stores both trimmed
 * values in the Registration section, checks them through Registration.IsRegistered and reports
 * the outcome. Cancel or Esc closes the dialog with Cancel and stores nothing.
 */
using System;
using System.Windows.Forms;

namespace Common.Forms
{
	/// <summary>
	/// Register takes the user's name and registration key and keeps them in the Registration section of the local settings.
	/// </summary>
	internal class Register : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblKey;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.TextBox txtKey;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public Register()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lblName = new System.Windows.Forms.Label();
			this.lblKey = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.txtKey = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.AutoSize = true;
			this.lblName.Location = new System.Drawing.Point(12, 15);
			this.lblName.Name = "lblName";
			this.lblName.Text = "Name";
			// 
			// lblKey
			// 
			this.lblKey.AutoSize = true;
			this.lblKey.Location = new System.Drawing.Point(12, 45);
			this.lblKey.Name = "lblKey";
			this.lblKey.Text = "Registration Key";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(110, 12);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(250, 20);
			this.txtName.TabIndex = 0;
			// 
			// txtKey
			// 
			this.txtKey.Location = new System.Drawing.Point(110, 42);
			this.txtKey.Name = "txtKey";
			this.txtKey.Size = new System.Drawing.Size(250, 20);
			this.txtKey.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(204, 76);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(285, 76);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// Register
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(374, 111);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.lblKey);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.txtKey);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Register";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Register";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Returns the first field left empty, or null when both are filled.
		/// </summary>
		internal string MissingField()
		{
			// Input that is only whitespace counts as empty. The name is checked first, so when
			// both fields are blank only the name is reported.
			if (txtName.Text.Trim() == "") return "name";
			if (txtKey.Text.Trim() == "") return "registration key";
			return null;
		}

		/// <summary>
		/// Saves the name and key, and returns whether the key was accepted.
		/// </summary>
		internal bool SaveRegistration()
		{
			LocalSettings.SaveSetting("UserName", txtName.Text.Trim(), LocalSettingsSections.Registration);
			LocalSettings.SaveSetting("RegistrationKey", txtKey.Text.Trim(), LocalSettingsSections.Registration);
			// This check runs after both saves because IsRegistered reads the values back from the
			// local settings.
			return Registration.IsRegistered();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			string missing = MissingField();
			if (missing != null)
			{
				MessageBox.Show("Please enter your " + missing + ".", "Register", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			// A rejected key stays saved, and the dialog closes with OK either way, so the outcome
			// is shown only in the message.
			if (SaveRegistration())
				MessageBox.Show("Thank you for registering.", "Register", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			else
				MessageBox.Show("The registration key was not accepted.", "Register", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			this.DialogResult = DialogResult.OK;
			Close();
		}
	}
}
