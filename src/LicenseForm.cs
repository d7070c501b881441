/*
 * Shows a small dialog that asks for a license key. OK or Enter stores the typed text in
 * license_key and closes with DialogResult.OK, and Cancel closes with DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;

namespace PF
{
	public class LicenseForm : Form
	{
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label_LICENSE_KEY;
        private System.Windows.Forms.TextBox textBox_LICENSE_KEY;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_CANCEL;

        /// <summary>
        /// Stays null unless OK is chosen; on OK it holds the text exactly as typed, even when that
        /// is empty.
        /// </summary>
        public string license_key;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label_LICENSE_KEY = new System.Windows.Forms.Label();
            this.textBox_LICENSE_KEY = new System.Windows.Forms.TextBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_CANCEL = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_LICENSE_KEY
            // 
            this.label_LICENSE_KEY.AutoSize = true;
            this.label_LICENSE_KEY.Location = new System.Drawing.Point(13, 13);
            this.label_LICENSE_KEY.Name = "label_LICENSE_KEY";
            this.label_LICENSE_KEY.Size = new System.Drawing.Size(159, 12);
            this.label_LICENSE_KEY.TabIndex = 0;
            this.label_LICENSE_KEY.Text = "License Keyを入力してください。";
            // 
            // textBox_LICENSE_KEY
            // 
            this.textBox_LICENSE_KEY.Location = new System.Drawing.Point(15, 37);
            this.textBox_LICENSE_KEY.Name = "textBox_LICENSE_KEY";
            this.textBox_LICENSE_KEY.Size = new System.Drawing.Size(288, 19);
            this.textBox_LICENSE_KEY.TabIndex = 1;
            this.textBox_LICENSE_KEY.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_LICENSE_KEY_KeyDown);
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(57, 71);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 2;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_CANCEL
            // 
            this.button_CANCEL.Location = new System.Drawing.Point(170, 71);
            this.button_CANCEL.Name = "button_CANCEL";
            this.button_CANCEL.Size = new System.Drawing.Size(75, 23);
            this.button_CANCEL.TabIndex = 3;
            this.button_CANCEL.Text = "Cancel";
            this.button_CANCEL.UseVisualStyleBackColor = true;
            this.button_CANCEL.Click += new System.EventHandler(this.button_CANCEL_Click);
            // 
            // LicenseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(315, 116);
            this.Controls.Add(this.button_CANCEL);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.textBox_LICENSE_KEY);
            this.Controls.Add(this.label_LICENSE_KEY);
            this.Name = "LicenseForm";
            this.Text = "License Key";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        public LicenseForm()
		{
			InitializeComponent();
		}

        private void button_OK_Click(object sender, EventArgs e)
        {
            this.license_key = this.textBox_LICENSE_KEY.Text;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        private void textBox_LICENSE_KEY_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter takes the same path as clicking OK.
            if (e.KeyCode == Keys.Enter) this.button_OK_Click(sender, e);
        }
        private void button_CANCEL_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
	}
}
