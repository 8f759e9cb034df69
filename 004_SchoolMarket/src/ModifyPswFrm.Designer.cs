namespace SchoolMarket
{
    partial class ModifyPswFrm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblOldPsw = new System.Windows.Forms.Label();
            this.txtOldPsw = new System.Windows.Forms.TextBox();
            this.lblNewPsw = new System.Windows.Forms.Label();
            this.txtNewPsw = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblOldPsw
            // 
            this.lblOldPsw.AutoSize = true;
            this.lblOldPsw.Location = new System.Drawing.Point(20, 18);
            this.lblOldPsw.Name = "lblOldPsw";
            this.lblOldPsw.TabIndex = 0;
            this.lblOldPsw.Text = "旧密码：";
            // 
            // txtOldPsw
            // 
            this.txtOldPsw.Location = new System.Drawing.Point(85, 15);
            this.txtOldPsw.Name = "txtOldPsw";
            this.txtOldPsw.Size = new System.Drawing.Size(150, 21);
            this.txtOldPsw.TabIndex = 1;
            this.txtOldPsw.PasswordChar = '*';
            // 
            // lblNewPsw
            // 
            this.lblNewPsw.AutoSize = true;
            this.lblNewPsw.Location = new System.Drawing.Point(20, 48);
            this.lblNewPsw.Name = "lblNewPsw";
            this.lblNewPsw.TabIndex = 2;
            this.lblNewPsw.Text = "新密码：";
            // 
            // txtNewPsw
            // 
            this.txtNewPsw.Location = new System.Drawing.Point(85, 45);
            this.txtNewPsw.Name = "txtNewPsw";
            this.txtNewPsw.Size = new System.Drawing.Size(150, 21);
            this.txtNewPsw.TabIndex = 3;
            this.txtNewPsw.PasswordChar = '*';
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(160, 80);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // ModifyPswFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(260, 120);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtNewPsw);
            this.Controls.Add(this.lblNewPsw);
            this.Controls.Add(this.txtOldPsw);
            this.Controls.Add(this.lblOldPsw);
            this.AcceptButton = this.btnOK;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "ModifyPswFrm";
            this.Text = "密码修改";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblOldPsw;
        private System.Windows.Forms.TextBox txtOldPsw;
        private System.Windows.Forms.Label lblNewPsw;
        private System.Windows.Forms.TextBox txtNewPsw;
        private System.Windows.Forms.Button btnOK;
    }
}
