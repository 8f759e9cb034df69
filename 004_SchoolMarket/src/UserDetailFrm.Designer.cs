namespace SchoolMarket
{
    partial class UserDetailFrm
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
            this.lblSearchLoginName = new System.Windows.Forms.Label();
            this.txtSearchLoginName = new System.Windows.Forms.TextBox();
            this.lblSearchName = new System.Windows.Forms.Label();
            this.txtSearchName = new System.Windows.Forms.TextBox();
            this.lblSearchSex = new System.Windows.Forms.Label();
            this.cboSearchSex = new System.Windows.Forms.ComboBox();
            this.lblSearchLevel = new System.Windows.Forms.Label();
            this.cboSearchLevel = new System.Windows.Forms.ComboBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.dgvUser = new System.Windows.Forms.DataGridView();
            this.gbUser = new System.Windows.Forms.GroupBox();
            this.lblLoginName = new System.Windows.Forms.Label();
            this.txtLoginName = new System.Windows.Forms.TextBox();
            this.lblPsw = new System.Windows.Forms.Label();
            this.txtPsw = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblSex = new System.Windows.Forms.Label();
            this.cboSex = new System.Windows.Forms.ComboBox();
            this.lblTel = new System.Windows.Forms.Label();
            this.txtTel = new System.Windows.Forms.TextBox();
            this.lblQQ = new System.Windows.Forms.Label();
            this.txtQQ = new System.Windows.Forms.TextBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.lblAddr = new System.Windows.Forms.Label();
            this.txtAddr = new System.Windows.Forms.TextBox();
            this.lblLevel = new System.Windows.Forms.Label();
            this.cboLevel = new System.Windows.Forms.ComboBox();
            this.lblPrincipal = new System.Windows.Forms.Label();
            this.cboPrincipal = new System.Windows.Forms.ComboBox();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.colLoginName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPrincipal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLevel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colQQ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colEmail = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAddr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCreateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvUser)).BeginInit();
            this.gbUser.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSearchLoginName
            // 
            this.lblSearchLoginName.AutoSize = true;
            this.lblSearchLoginName.Location = new System.Drawing.Point(12, 15);
            this.lblSearchLoginName.Name = "lblSearchLoginName";
            this.lblSearchLoginName.TabIndex = 0;
            this.lblSearchLoginName.Text = "登录名：";
            // 
            // txtSearchLoginName
            // 
            this.txtSearchLoginName.Location = new System.Drawing.Point(65, 12);
            this.txtSearchLoginName.Name = "txtSearchLoginName";
            this.txtSearchLoginName.Size = new System.Drawing.Size(90, 21);
            this.txtSearchLoginName.TabIndex = 1;
            // 
            // lblSearchName
            // 
            this.lblSearchName.AutoSize = true;
            this.lblSearchName.Location = new System.Drawing.Point(170, 15);
            this.lblSearchName.Name = "lblSearchName";
            this.lblSearchName.TabIndex = 2;
            this.lblSearchName.Text = "姓名：";
            // 
            // txtSearchName
            // 
            this.txtSearchName.Location = new System.Drawing.Point(211, 12);
            this.txtSearchName.Name = "txtSearchName";
            this.txtSearchName.Size = new System.Drawing.Size(90, 21);
            this.txtSearchName.TabIndex = 3;
            // 
            // lblSearchSex
            // 
            this.lblSearchSex.AutoSize = true;
            this.lblSearchSex.Location = new System.Drawing.Point(316, 15);
            this.lblSearchSex.Name = "lblSearchSex";
            this.lblSearchSex.TabIndex = 4;
            this.lblSearchSex.Text = "性别：";
            // 
            // cboSearchSex
            // 
            this.cboSearchSex.Items.AddRange(new object[] {
            "全部",
            "女",
            "男"});
            this.cboSearchSex.Location = new System.Drawing.Point(357, 12);
            this.cboSearchSex.Name = "cboSearchSex";
            this.cboSearchSex.Size = new System.Drawing.Size(60, 20);
            this.cboSearchSex.TabIndex = 5;
            this.cboSearchSex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSearchSex.FormattingEnabled = true;
            // 
            // lblSearchLevel
            // 
            this.lblSearchLevel.AutoSize = true;
            this.lblSearchLevel.Location = new System.Drawing.Point(432, 15);
            this.lblSearchLevel.Name = "lblSearchLevel";
            this.lblSearchLevel.TabIndex = 6;
            this.lblSearchLevel.Text = "权限：";
            // 
            // cboSearchLevel
            // 
            this.cboSearchLevel.Location = new System.Drawing.Point(473, 12);
            this.cboSearchLevel.Name = "cboSearchLevel";
            this.cboSearchLevel.Size = new System.Drawing.Size(90, 20);
            this.cboSearchLevel.TabIndex = 7;
            this.cboSearchLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSearchLevel.FormattingEnabled = true;
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(580, 11);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 23);
            this.btnSearch.TabIndex = 8;
            this.btnSearch.Text = "查询";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // dgvUser
            // 
            this.dgvUser.AllowUserToAddRows = false;
            this.dgvUser.AllowUserToDeleteRows = false;
            this.dgvUser.AutoGenerateColumns = false;
            this.dgvUser.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvUser.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colLoginName,
            this.colName,
            this.colSex,
            this.colTel,
            this.colPrincipal,
            this.colLevel,
            this.colQQ,
            this.colEmail,
            this.colAddr,
            this.colCreateTime});
            this.dgvUser.MultiSelect = false;
            this.dgvUser.ReadOnly = true;
            this.dgvUser.Location = new System.Drawing.Point(12, 40);
            this.dgvUser.Name = "dgvUser";
            this.dgvUser.Size = new System.Drawing.Size(760, 210);
            this.dgvUser.TabIndex = 9;
            this.dgvUser.RowTemplate.Height = 23;
            this.dgvUser.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvUser.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvUser_CellFormatting);
            // 
            // gbUser
            // 
            this.gbUser.Controls.Add(this.lblLoginName);
            this.gbUser.Controls.Add(this.txtLoginName);
            this.gbUser.Controls.Add(this.lblPsw);
            this.gbUser.Controls.Add(this.txtPsw);
            this.gbUser.Controls.Add(this.lblName);
            this.gbUser.Controls.Add(this.txtName);
            this.gbUser.Controls.Add(this.lblSex);
            this.gbUser.Controls.Add(this.cboSex);
            this.gbUser.Controls.Add(this.lblTel);
            this.gbUser.Controls.Add(this.txtTel);
            this.gbUser.Controls.Add(this.lblQQ);
            this.gbUser.Controls.Add(this.txtQQ);
            this.gbUser.Controls.Add(this.lblEmail);
            this.gbUser.Controls.Add(this.txtEmail);
            this.gbUser.Controls.Add(this.lblAddr);
            this.gbUser.Controls.Add(this.txtAddr);
            this.gbUser.Controls.Add(this.lblLevel);
            this.gbUser.Controls.Add(this.cboLevel);
            this.gbUser.Controls.Add(this.lblPrincipal);
            this.gbUser.Controls.Add(this.cboPrincipal);
            this.gbUser.Controls.Add(this.btnUpdate);
            this.gbUser.Controls.Add(this.btnDelete);
            this.gbUser.Location = new System.Drawing.Point(12, 260);
            this.gbUser.Name = "gbUser";
            this.gbUser.Size = new System.Drawing.Size(760, 175);
            this.gbUser.TabIndex = 10;
            this.gbUser.Text = "用户资料";
            // 
            // lblLoginName
            // 
            this.lblLoginName.AutoSize = true;
            this.lblLoginName.Location = new System.Drawing.Point(15, 23);
            this.lblLoginName.Name = "lblLoginName";
            this.lblLoginName.TabIndex = 0;
            this.lblLoginName.Text = "登录名：";
            // 
            // txtLoginName
            // 
            this.txtLoginName.Location = new System.Drawing.Point(70, 20);
            this.txtLoginName.Name = "txtLoginName";
            this.txtLoginName.Size = new System.Drawing.Size(140, 21);
            this.txtLoginName.TabIndex = 1;
            // 
            // lblPsw
            // 
            this.lblPsw.AutoSize = true;
            this.lblPsw.Location = new System.Drawing.Point(235, 23);
            this.lblPsw.Name = "lblPsw";
            this.lblPsw.TabIndex = 2;
            this.lblPsw.Text = "密码：";
            // 
            // txtPsw
            // 
            this.txtPsw.Location = new System.Drawing.Point(290, 20);
            this.txtPsw.Name = "txtPsw";
            this.txtPsw.Size = new System.Drawing.Size(140, 21);
            this.txtPsw.TabIndex = 3;
            this.txtPsw.PasswordChar = '*';
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(15, 53);
            this.lblName.Name = "lblName";
            this.lblName.TabIndex = 4;
            this.lblName.Text = "姓名：";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(70, 50);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(140, 21);
            this.txtName.TabIndex = 5;
            // 
            // lblSex
            // 
            this.lblSex.AutoSize = true;
            this.lblSex.Location = new System.Drawing.Point(235, 53);
            this.lblSex.Name = "lblSex";
            this.lblSex.TabIndex = 6;
            this.lblSex.Text = "性别：";
            // 
            // cboSex
            // 
            this.cboSex.Items.AddRange(new object[] {
            "女",
            "男"});
            this.cboSex.Location = new System.Drawing.Point(290, 50);
            this.cboSex.Name = "cboSex";
            this.cboSex.Size = new System.Drawing.Size(140, 20);
            this.cboSex.TabIndex = 7;
            this.cboSex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSex.FormattingEnabled = true;
            // 
            // lblTel
            // 
            this.lblTel.AutoSize = true;
            this.lblTel.Location = new System.Drawing.Point(15, 83);
            this.lblTel.Name = "lblTel";
            this.lblTel.TabIndex = 8;
            this.lblTel.Text = "电话：";
            // 
            // txtTel
            // 
            this.txtTel.Location = new System.Drawing.Point(70, 80);
            this.txtTel.Name = "txtTel";
            this.txtTel.Size = new System.Drawing.Size(140, 21);
            this.txtTel.TabIndex = 9;
            // 
            // lblQQ
            // 
            this.lblQQ.AutoSize = true;
            this.lblQQ.Location = new System.Drawing.Point(235, 83);
            this.lblQQ.Name = "lblQQ";
            this.lblQQ.TabIndex = 10;
            this.lblQQ.Text = "QQ：";
            // 
            // txtQQ
            // 
            this.txtQQ.Location = new System.Drawing.Point(290, 80);
            this.txtQQ.Name = "txtQQ";
            this.txtQQ.Size = new System.Drawing.Size(140, 21);
            this.txtQQ.TabIndex = 11;
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.Location = new System.Drawing.Point(15, 113);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.TabIndex = 12;
            this.lblEmail.Text = "邮箱：";
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(70, 110);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(140, 21);
            this.txtEmail.TabIndex = 13;
            // 
            // lblAddr
            // 
            this.lblAddr.AutoSize = true;
            this.lblAddr.Location = new System.Drawing.Point(235, 113);
            this.lblAddr.Name = "lblAddr";
            this.lblAddr.TabIndex = 14;
            this.lblAddr.Text = "地址：";
            // 
            // txtAddr
            // 
            this.txtAddr.Location = new System.Drawing.Point(290, 110);
            this.txtAddr.Name = "txtAddr";
            this.txtAddr.Size = new System.Drawing.Size(140, 21);
            this.txtAddr.TabIndex = 15;
            // 
            // lblLevel
            // 
            this.lblLevel.AutoSize = true;
            this.lblLevel.Location = new System.Drawing.Point(15, 143);
            this.lblLevel.Name = "lblLevel";
            this.lblLevel.TabIndex = 16;
            this.lblLevel.Text = "权限：";
            // 
            // cboLevel
            // 
            this.cboLevel.Location = new System.Drawing.Point(70, 140);
            this.cboLevel.Name = "cboLevel";
            this.cboLevel.Size = new System.Drawing.Size(140, 20);
            this.cboLevel.TabIndex = 17;
            this.cboLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLevel.FormattingEnabled = true;
            // 
            // lblPrincipal
            // 
            this.lblPrincipal.AutoSize = true;
            this.lblPrincipal.Location = new System.Drawing.Point(235, 143);
            this.lblPrincipal.Name = "lblPrincipal";
            this.lblPrincipal.TabIndex = 18;
            this.lblPrincipal.Text = "上级：";
            // 
            // cboPrincipal
            // 
            this.cboPrincipal.Location = new System.Drawing.Point(290, 140);
            this.cboPrincipal.Name = "cboPrincipal";
            this.cboPrincipal.Size = new System.Drawing.Size(140, 20);
            this.cboPrincipal.TabIndex = 19;
            this.cboPrincipal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPrincipal.FormattingEnabled = true;
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(480, 138);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(75, 23);
            this.btnUpdate.TabIndex = 20;
            this.btnUpdate.Text = "修改";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(570, 138);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 21;
            this.btnDelete.Text = "删除";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // colLoginName
            // 
            this.colLoginName.DataPropertyName = "LoginName";
            this.colLoginName.HeaderText = "登录名";
            this.colLoginName.Name = "colLoginName";
            this.colLoginName.ReadOnly = true;
            this.colLoginName.Width = 80;
            // 
            // colName
            // 
            this.colName.DataPropertyName = "Name";
            this.colName.HeaderText = "姓名";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.Width = 70;
            // 
            // colSex
            // 
            this.colSex.DataPropertyName = "Sex";
            this.colSex.HeaderText = "性别";
            this.colSex.Name = "colSex";
            this.colSex.ReadOnly = true;
            this.colSex.Width = 45;
            // 
            // colTel
            // 
            this.colTel.DataPropertyName = "Telphone";
            this.colTel.HeaderText = "电话";
            this.colTel.Name = "colTel";
            this.colTel.ReadOnly = true;
            this.colTel.Width = 95;
            // 
            // colPrincipal
            // 
            this.colPrincipal.DataPropertyName = "PrincipalIdDisplay";
            this.colPrincipal.HeaderText = "上级";
            this.colPrincipal.Name = "colPrincipal";
            this.colPrincipal.ReadOnly = true;
            this.colPrincipal.Width = 70;
            // 
            // colLevel
            // 
            this.colLevel.DataPropertyName = "PermissionLevelDisplay";
            this.colLevel.HeaderText = "权限";
            this.colLevel.Name = "colLevel";
            this.colLevel.ReadOnly = true;
            this.colLevel.Width = 60;
            // 
            // colQQ
            // 
            this.colQQ.DataPropertyName = "QQ";
            this.colQQ.HeaderText = "QQ";
            this.colQQ.Name = "colQQ";
            this.colQQ.ReadOnly = true;
            this.colQQ.Width = 80;
            // 
            // colEmail
            // 
            this.colEmail.DataPropertyName = "email";
            this.colEmail.HeaderText = "邮箱";
            this.colEmail.Name = "colEmail";
            this.colEmail.ReadOnly = true;
            this.colEmail.Width = 120;
            // 
            // colAddr
            // 
            this.colAddr.DataPropertyName = "Addr";
            this.colAddr.HeaderText = "地址";
            this.colAddr.Name = "colAddr";
            this.colAddr.ReadOnly = true;
            this.colAddr.Width = 120;
            // 
            // colCreateTime
            // 
            this.colCreateTime.DataPropertyName = "CreateTime";
            this.colCreateTime.HeaderText = "创建时间";
            this.colCreateTime.Name = "colCreateTime";
            this.colCreateTime.ReadOnly = true;
            this.colCreateTime.Width = 130;
            // 
            // UserDetailFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 447);
            this.Controls.Add(this.gbUser);
            this.Controls.Add(this.dgvUser);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.cboSearchLevel);
            this.Controls.Add(this.lblSearchLevel);
            this.Controls.Add(this.cboSearchSex);
            this.Controls.Add(this.lblSearchSex);
            this.Controls.Add(this.txtSearchName);
            this.Controls.Add(this.lblSearchName);
            this.Controls.Add(this.txtSearchLoginName);
            this.Controls.Add(this.lblSearchLoginName);
            this.Name = "UserDetailFrm";
            this.Text = "用户信息";
            ((System.ComponentModel.ISupportInitialize)(this.dgvUser)).EndInit();
            this.gbUser.ResumeLayout(false);
            this.gbUser.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblSearchLoginName;
        private System.Windows.Forms.TextBox txtSearchLoginName;
        private System.Windows.Forms.Label lblSearchName;
        private System.Windows.Forms.TextBox txtSearchName;
        private System.Windows.Forms.Label lblSearchSex;
        private System.Windows.Forms.ComboBox cboSearchSex;
        private System.Windows.Forms.Label lblSearchLevel;
        private System.Windows.Forms.ComboBox cboSearchLevel;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.DataGridView dgvUser;
        private System.Windows.Forms.GroupBox gbUser;
        private System.Windows.Forms.Label lblLoginName;
        private System.Windows.Forms.TextBox txtLoginName;
        private System.Windows.Forms.Label lblPsw;
        private System.Windows.Forms.TextBox txtPsw;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblSex;
        private System.Windows.Forms.ComboBox cboSex;
        private System.Windows.Forms.Label lblTel;
        private System.Windows.Forms.TextBox txtTel;
        private System.Windows.Forms.Label lblQQ;
        private System.Windows.Forms.TextBox txtQQ;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Label lblAddr;
        private System.Windows.Forms.TextBox txtAddr;
        private System.Windows.Forms.Label lblLevel;
        private System.Windows.Forms.ComboBox cboLevel;
        private System.Windows.Forms.Label lblPrincipal;
        private System.Windows.Forms.ComboBox cboPrincipal;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLoginName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSex;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTel;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPrincipal;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLevel;
        private System.Windows.Forms.DataGridViewTextBoxColumn colQQ;
        private System.Windows.Forms.DataGridViewTextBoxColumn colEmail;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAddr;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCreateTime;
    }
}
