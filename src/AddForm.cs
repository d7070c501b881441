/*
 * Dialog that collects a name, market, code and step for a new item and writes them into the
 * pf_items object handed to the constructor. The OK handler validates the inputs, copies them into
 * that object, sets DialogResult.OK and closes. Cancel closes without touching the object.
 * Choosing 日経平均 in the market list clears and disables the code box, and OK then skips code
 * validation for it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PF
{
	/// <summary>
	/// 銘柄追加画面クラス
	/// </summary>
	public class AddForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox textBox_CODE;
		private System.Windows.Forms.TextBox textBox_STEP;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Label label_CODE;
		private System.Windows.Forms.Label label_STEP;
		private System.Windows.Forms.Button button_CANCEL;
		private System.Windows.Forms.Label label_NAME;
		private System.Windows.Forms.TextBox textBox_NAME;
		private System.Windows.Forms.Label label_Market;
		private System.Windows.Forms.ComboBox cmb_Market;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Caller-owned target that the OK handler writes into without a null check, so the
		/// constructor argument must not be null.
		/// </summary>
		private pf_items	my_pf_item;


		/// <summary>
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
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddForm));
			this.textBox_CODE = new System.Windows.Forms.TextBox();
			this.textBox_STEP = new System.Windows.Forms.TextBox();
			this.button_OK = new System.Windows.Forms.Button();
			this.label_CODE = new System.Windows.Forms.Label();
			this.label_STEP = new System.Windows.Forms.Label();
			this.button_CANCEL = new System.Windows.Forms.Button();
			this.label_NAME = new System.Windows.Forms.Label();
			this.textBox_NAME = new System.Windows.Forms.TextBox();
			this.label_Market = new System.Windows.Forms.Label();
			this.cmb_Market = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// textBox_CODE
			// 
			this.textBox_CODE.Location = new System.Drawing.Point(72, 61);
			this.textBox_CODE.Name = "textBox_CODE";
			this.textBox_CODE.Size = new System.Drawing.Size(106, 19);
			this.textBox_CODE.TabIndex = 2;
			// 
			// textBox_STEP
			// 
			this.textBox_STEP.Location = new System.Drawing.Point(72, 86);
			this.textBox_STEP.Name = "textBox_STEP";
			this.textBox_STEP.Size = new System.Drawing.Size(106, 19);
			this.textBox_STEP.TabIndex = 3;
			// 
			// button_OK
			// 
			this.button_OK.Location = new System.Drawing.Point(39, 121);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(75, 23);
			this.button_OK.TabIndex = 5;
			this.button_OK.Text = "OK";
			this.button_OK.UseVisualStyleBackColor = true;
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// 
			// label_CODE
			// 
			this.label_CODE.AutoSize = true;
			this.label_CODE.Location = new System.Drawing.Point(15, 64);
			this.label_CODE.Name = "label_CODE";
			this.label_CODE.Size = new System.Drawing.Size(56, 12);
			this.label_CODE.TabIndex = 7;
			this.label_CODE.Text = "証券コード";
			// 
			// label_STEP
			// 
			this.label_STEP.AutoSize = true;
			this.label_STEP.Location = new System.Drawing.Point(37, 89);
			this.label_STEP.Name = "label_STEP";
			this.label_STEP.Size = new System.Drawing.Size(29, 12);
			this.label_STEP.TabIndex = 9;
			this.label_STEP.Text = "値幅";
			// 
			// button_CANCEL
			// 
			this.button_CANCEL.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_CANCEL.Location = new System.Drawing.Point(120, 121);
			this.button_CANCEL.Name = "button_CANCEL";
			this.button_CANCEL.Size = new System.Drawing.Size(75, 23);
			this.button_CANCEL.TabIndex = 6;
			this.button_CANCEL.Text = "Cancel";
			this.button_CANCEL.UseVisualStyleBackColor = true;
			this.button_CANCEL.Click += new System.EventHandler(this.button_CANCEL_Click);
			// 
			// label_NAME
			// 
			this.label_NAME.AutoSize = true;
			this.label_NAME.Location = new System.Drawing.Point(32, 14);
			this.label_NAME.Name = "label_NAME";
			this.label_NAME.Size = new System.Drawing.Size(29, 12);
			this.label_NAME.TabIndex = 12;
			this.label_NAME.Text = "名称";
			// 
			// textBox_NAME
			// 
			this.textBox_NAME.Location = new System.Drawing.Point(72, 11);
			this.textBox_NAME.Name = "textBox_NAME";
			this.textBox_NAME.Size = new System.Drawing.Size(106, 19);
			this.textBox_NAME.TabIndex = 0;
			// 
			// label_Market
			// 
			this.label_Market.AutoSize = true;
			this.label_Market.Location = new System.Drawing.Point(32, 38);
			this.label_Market.Name = "label_Market";
			this.label_Market.Size = new System.Drawing.Size(29, 12);
			this.label_Market.TabIndex = 13;
			this.label_Market.Text = "市場";
			// 
			// cmb_Market
			// 
			this.cmb_Market.FormattingEnabled = true;
			this.cmb_Market.Items.AddRange(new object[] {
            "東証",
            "日経平均",
            "名証",
            "札証",
            "福証"});
			this.cmb_Market.Location = new System.Drawing.Point(72, 35);
			this.cmb_Market.Name = "cmb_Market";
			this.cmb_Market.Size = new System.Drawing.Size(106, 20);
			this.cmb_Market.TabIndex = 1;
			this.cmb_Market.Text = "東証";
			this.cmb_Market.SelectedIndexChanged += new System.EventHandler(this.cmb_Market_SelectedIndexChanged);
			// 
			// AddForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(223, 157);
			this.Controls.Add(this.cmb_Market);
			this.Controls.Add(this.label_Market);
			this.Controls.Add(this.label_NAME);
			this.Controls.Add(this.textBox_NAME);
			this.Controls.Add(this.button_CANCEL);
			this.Controls.Add(this.label_STEP);
			this.Controls.Add(this.label_CODE);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.textBox_STEP);
			this.Controls.Add(this.textBox_CODE);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "AddForm";
			this.Text = "追加";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		// コンストラクタ -------------------------------------------------------
		public AddForm(pf_items item)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			this.my_pf_item = item;
			InitializeComponent();
		}


		// OKボタン イベント ======================================================
		private void button_OK_Click(object sender, System.EventArgs e)
		{
			//入力値のチェック
			if (this.textBox_NAME.Text == ""){
				MessageBox.Show("名称を入力してください");
				return;
			}
			double d_val;
			int i_val;
			// The market test compares the combo box text, so a typed market that is not in the
			// list is validated like an ordinary market. For example, "7203" passes, while "abc",
			// "-1" and "10000" are rejected with the same message.
			if (this.cmb_Market.Text.CompareTo("日経平均") != 0)
			{
				if( int.TryParse(this.textBox_CODE.Text, out i_val) == false ){
					MessageBox.Show("証券コード番号を 0 - 9999の範囲で入力してください");
					return;
				}
				if( i_val<0 || 9999<i_val ){
					MessageBox.Show("証券コード番号を 0 - 9999の範囲で入力してください");
					return;
				}
			}
			// Only parsing is checked, so zero or negative steps pass, and the box text is copied
			// below exactly as typed.
			if( double.TryParse(this.textBox_STEP.Text, out d_val) == false ){
				MessageBox.Show("値幅を入力してください");
				return;
			}
		
			this.my_pf_item.name = this.textBox_NAME.Text;
			if (this.cmb_Market.Text.CompareTo("日経平均") != 0)
			{
				this.my_pf_item.text_CODE.Text = this.textBox_CODE.Text;
				this.my_pf_item.label_code.Text = this.cmb_Market.Text + " 証券コード";
			}
			else {
				// For 日経平均 a fixed code replaces any input, and the item's code box is hidden.
				this.my_pf_item.text_CODE.Text = "998407";
				this.my_pf_item.text_CODE.Visible = false;		//日経平均の時は、銘柄コード入力ボックスは非表示とする
				this.my_pf_item.label_code.Text = this.cmb_Market.Text;
			}
			this.my_pf_item.market_name = this.cmb_Market.Text;
			this.my_pf_item.text_STEP.Text = this.textBox_STEP.Text;
			this.my_pf_item.text_DATA_NUM.Text = "90";	//初期値設定

			// Signals a modal caller to keep the item. The Cancel button's designer DialogResult
			// leaves the item unchanged.
			this.DialogResult = DialogResult.OK;		//保存フラグを設定
			this.Close();					//画面を閉じる
		}

		// Cancelボタン イベント ==================================================
		private void button_CANCEL_Click(object sender, System.EventArgs e)
		{
			//何も返さず画面を閉じる
			this.Close();
		}

		/// <summary>
		/// Re-enabling the code box does not restore text cleared by an earlier 日経平均 selection.
		/// </summary>
		private void cmb_Market_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.cmb_Market.Text.CompareTo("日経平均") == 0)
			{
				this.textBox_CODE.Text = "";
				this.textBox_CODE.Enabled = false;
			}
			else {
				this.textBox_CODE.Enabled = true;
			}
		}

	}
}
