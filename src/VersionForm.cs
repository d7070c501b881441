using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PF
{
	/// <summary>
	///  バージョン表示画面
	/// </summary>
	public class VersionForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Label label_CORPORATION;
		private System.Windows.Forms.Label label_VERSION;
		private System.Windows.Forms.Label label_VERSION_TITLE;
		private System.ComponentModel.IContainer components;

		// コンストラクタ -------------------------------------------------------------
		public VersionForm()
		{
			InitializeComponent();
		}

		// OKボタン クリックイベント -------------------------------------
		private void button_OK_Click(object sender, System.EventArgs e)
		{
			// No DialogResult is set here, so a modal caller sees the same result whether the user
			// presses OK or closes the window.
			this.Close();
		}

		///<summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		///<summary>
		/// デザイナ・サポートに必要なメソッドです。
		/// このメソッドの内容をコード・エディタで修正しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VersionForm));
			this.button_OK = new System.Windows.Forms.Button();
			this.label_CORPORATION = new System.Windows.Forms.Label();
			this.label_VERSION = new System.Windows.Forms.Label();
			this.label_VERSION_TITLE = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// button_OK
			// 
			this.button_OK.Location = new System.Drawing.Point(165, 125);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(75, 23);
			this.button_OK.TabIndex = 9;
			this.button_OK.Text = "OK";
			this.button_OK.UseVisualStyleBackColor = true;
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// 
			// label_CORPORATION
			// 
			this.label_CORPORATION.AutoSize = true;
			this.label_CORPORATION.Location = new System.Drawing.Point(139, 99);
			this.label_CORPORATION.Name = "label_CORPORATION";
			this.label_CORPORATION.Size = new System.Drawing.Size(130, 12);
			this.label_CORPORATION.TabIndex = 7;
			this.label_CORPORATION.Text = "© 2014  Taro Sample";
			// 
			// label_VERSION
			// 
			this.label_VERSION.AutoSize = true;
			this.label_VERSION.Font = new System.Drawing.Font("MS UI Gothic", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label_VERSION.Location = new System.Drawing.Point(147, 71);
			this.label_VERSION.Name = "label_VERSION";
			this.label_VERSION.Size = new System.Drawing.Size(113, 19);
			this.label_VERSION.TabIndex = 6;
			this.label_VERSION.Text = "Verson  2.11";
			// 
			// label_VERSION_TITLE
			// 
			this.label_VERSION_TITLE.AutoSize = true;
			this.label_VERSION_TITLE.Font = new System.Drawing.Font("MS UI Gothic", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label_VERSION_TITLE.Location = new System.Drawing.Point(26, 27);
			this.label_VERSION_TITLE.Name = "label_VERSION_TITLE";
			this.label_VERSION_TITLE.Size = new System.Drawing.Size(398, 27);
			this.label_VERSION_TITLE.TabIndex = 5;
			this.label_VERSION_TITLE.Text = "ポイントアンドフィギュア株価チャート";
			// 
			// VersionForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(446, 171);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.label_CORPORATION);
			this.Controls.Add(this.label_VERSION);
			this.Controls.Add(this.label_VERSION_TITLE);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "VersionForm";
			this.Text = "VersionForm";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
