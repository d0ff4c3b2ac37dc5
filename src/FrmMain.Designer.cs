namespace yse2txt
{
    partial class FrmMain
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.txtYDFFilePath = new System.Windows.Forms.TextBox();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.btnYdfText = new System.Windows.Forms.Button();
            this.btnGO = new System.Windows.Forms.Button();
            this.ofdYDF = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // txtYDFFilePath
            // 
            this.txtYDFFilePath.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.txtYDFFilePath.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.txtYDFFilePath.Location = new System.Drawing.Point(12, 12);
            this.txtYDFFilePath.Name = "txtYDFFilePath";
            this.txtYDFFilePath.Size = new System.Drawing.Size(342, 19);
            this.txtYDFFilePath.TabIndex = 0;
            // 
            // txtLog
            // 
            this.txtLog.Location = new System.Drawing.Point(12, 66);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtLog.Size = new System.Drawing.Size(368, 195);
            this.txtLog.TabIndex = 2;
            // 
            // btnYdfText
            // 
            this.btnYdfText.Image = ((System.Drawing.Image)(resources.GetObject("btnYdfText.Image")));
            this.btnYdfText.Location = new System.Drawing.Point(360, 12);
            this.btnYdfText.Name = "btnYdfText";
            this.btnYdfText.Size = new System.Drawing.Size(20, 20);
            this.btnYdfText.TabIndex = 1;
            this.btnYdfText.UseVisualStyleBackColor = true;
            this.btnYdfText.Click += new System.EventHandler(this.btnYdfText_Click);
            // 
            // btnGO
            // 
            this.btnGO.Location = new System.Drawing.Point(12, 37);
            this.btnGO.Name = "btnGO";
            this.btnGO.Size = new System.Drawing.Size(368, 23);
            this.btnGO.TabIndex = 3;
            this.btnGO.Text = "GO!";
            this.btnGO.UseVisualStyleBackColor = true;
            this.btnGO.Click += new System.EventHandler(this.btnGO_Click);
            // 
            // ofdYDF
            // 
            this.ofdYDF.DefaultExt = "ydf";
            this.ofdYDF.Filter = "YDFファイル|*.ydf|全てのファイル|**";
            this.ofdYDF.RestoreDirectory = true;
            this.ofdYDF.Title = "ゆ～なの辞書ファイルを開く";
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(392, 273);
            this.Controls.Add(this.btnGO);
            this.Controls.Add(this.txtLog);
            this.Controls.Add(this.btnYdfText);
            this.Controls.Add(this.txtYDFFilePath);
            this.Name = "FrmMain";
            this.Text = "ydf2txt";
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
