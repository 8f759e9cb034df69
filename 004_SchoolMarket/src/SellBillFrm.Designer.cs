namespace SchoolMarket
{
    partial class SellBillFrm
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
            this.components = new System.ComponentModel.Container();
            this.lblBillNo = new System.Windows.Forms.Label();
            this.txtBillNo = new System.Windows.Forms.TextBox();
            this.lblBillDate = new System.Windows.Forms.Label();
            this.dtpBillDate = new System.Windows.Forms.DateTimePicker();
            this.lblSellUser = new System.Windows.Forms.Label();
            this.cboSellUser = new System.Windows.Forms.ComboBox();
            this.lblCard = new System.Windows.Forms.Label();
            this.cboCard = new System.Windows.Forms.ComboBox();
            this.lblAssessor = new System.Windows.Forms.Label();
            this.txtAssessor = new System.Windows.Forms.TextBox();
            this.lblTotalAmount = new System.Windows.Forms.Label();
            this.txtTotalAmount = new System.Windows.Forms.TextBox();
            this.lblRemark = new System.Windows.Forms.Label();
            this.txtRemark = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnAssess = new System.Windows.Forms.Button();
            this.btnAddLine = new System.Windows.Forms.Button();
            this.btnDelLine = new System.Windows.Forms.Button();
            this.dgvSub = new System.Windows.Forms.DataGridView();
            this.colGoodsCode = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colStoreCode = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colQuantity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRemark = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSub)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // lblBillNo
            // 
            this.lblBillNo.AutoSize = true;
            this.lblBillNo.Location = new System.Drawing.Point(12, 18);
            this.lblBillNo.Name = "lblBillNo";
            this.lblBillNo.Size = new System.Drawing.Size(29, 12);
            this.lblBillNo.TabIndex = 0;
            this.lblBillNo.Text = "单号";
            // 
            // txtBillNo
            // 
            this.txtBillNo.Location = new System.Drawing.Point(70, 15);
            this.txtBillNo.Name = "txtBillNo";
            this.txtBillNo.Size = new System.Drawing.Size(160, 21);
            this.txtBillNo.TabIndex = 1;
            // 
            // lblBillDate
            // 
            this.lblBillDate.AutoSize = true;
            this.lblBillDate.Location = new System.Drawing.Point(260, 18);
            this.lblBillDate.Name = "lblBillDate";
            this.lblBillDate.Size = new System.Drawing.Size(29, 12);
            this.lblBillDate.TabIndex = 2;
            this.lblBillDate.Text = "日期";
            // 
            // dtpBillDate
            // 
            this.dtpBillDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpBillDate.Location = new System.Drawing.Point(318, 15);
            this.dtpBillDate.Name = "dtpBillDate";
            this.dtpBillDate.Size = new System.Drawing.Size(160, 21);
            this.dtpBillDate.TabIndex = 3;
            // 
            // lblSellUser
            // 
            this.lblSellUser.AutoSize = true;
            this.lblSellUser.Location = new System.Drawing.Point(508, 18);
            this.lblSellUser.Name = "lblSellUser";
            this.lblSellUser.Size = new System.Drawing.Size(41, 12);
            this.lblSellUser.TabIndex = 4;
            this.lblSellUser.Text = "销售员";
            // 
            // cboSellUser
            // 
            this.cboSellUser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSellUser.FormattingEnabled = true;
            this.cboSellUser.Location = new System.Drawing.Point(566, 15);
            this.cboSellUser.Name = "cboSellUser";
            this.cboSellUser.Size = new System.Drawing.Size(160, 20);
            this.cboSellUser.TabIndex = 5;
            // 
            // lblCard
            // 
            this.lblCard.AutoSize = true;
            this.lblCard.Location = new System.Drawing.Point(12, 48);
            this.lblCard.Name = "lblCard";
            this.lblCard.Size = new System.Drawing.Size(41, 12);
            this.lblCard.TabIndex = 6;
            this.lblCard.Text = "一卡通";
            // 
            // cboCard
            // 
            this.cboCard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCard.FormattingEnabled = true;
            this.cboCard.Location = new System.Drawing.Point(70, 45);
            this.cboCard.Name = "cboCard";
            this.cboCard.Size = new System.Drawing.Size(160, 20);
            this.cboCard.TabIndex = 7;
            // 
            // lblAssessor
            // 
            this.lblAssessor.AutoSize = true;
            this.lblAssessor.Location = new System.Drawing.Point(260, 48);
            this.lblAssessor.Name = "lblAssessor";
            this.lblAssessor.Size = new System.Drawing.Size(41, 12);
            this.lblAssessor.TabIndex = 8;
            this.lblAssessor.Text = "审核人";
            // 
            // txtAssessor
            // 
            this.txtAssessor.Location = new System.Drawing.Point(318, 45);
            this.txtAssessor.Name = "txtAssessor";
            this.txtAssessor.ReadOnly = true;
            this.txtAssessor.Size = new System.Drawing.Size(160, 21);
            this.txtAssessor.TabIndex = 9;
            // 
            // lblTotalAmount
            // 
            this.lblTotalAmount.AutoSize = true;
            this.lblTotalAmount.Location = new System.Drawing.Point(508, 48);
            this.lblTotalAmount.Name = "lblTotalAmount";
            this.lblTotalAmount.Size = new System.Drawing.Size(53, 12);
            this.lblTotalAmount.TabIndex = 10;
            this.lblTotalAmount.Text = "合计金额";
            // 
            // txtTotalAmount
            // 
            this.txtTotalAmount.Location = new System.Drawing.Point(566, 45);
            this.txtTotalAmount.Name = "txtTotalAmount";
            this.txtTotalAmount.ReadOnly = true;
            this.txtTotalAmount.Size = new System.Drawing.Size(160, 21);
            this.txtTotalAmount.TabIndex = 11;
            // 
            // lblRemark
            // 
            this.lblRemark.AutoSize = true;
            this.lblRemark.Location = new System.Drawing.Point(12, 78);
            this.lblRemark.Name = "lblRemark";
            this.lblRemark.Size = new System.Drawing.Size(29, 12);
            this.lblRemark.TabIndex = 12;
            this.lblRemark.Text = "备注";
            // 
            // txtRemark
            // 
            this.txtRemark.Location = new System.Drawing.Point(70, 75);
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.Size = new System.Drawing.Size(408, 21);
            this.txtRemark.TabIndex = 13;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(566, 74);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 14;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnAssess
            // 
            this.btnAssess.Location = new System.Drawing.Point(647, 74);
            this.btnAssess.Name = "btnAssess";
            this.btnAssess.Size = new System.Drawing.Size(75, 23);
            this.btnAssess.TabIndex = 15;
            this.btnAssess.Text = "审核";
            this.btnAssess.UseVisualStyleBackColor = true;
            this.btnAssess.Click += new System.EventHandler(this.btnAssess_Click);
            // 
            // btnAddLine
            // 
            this.btnAddLine.Location = new System.Drawing.Point(728, 74);
            this.btnAddLine.Name = "btnAddLine";
            this.btnAddLine.Size = new System.Drawing.Size(75, 23);
            this.btnAddLine.TabIndex = 16;
            this.btnAddLine.Text = "新增行";
            this.btnAddLine.UseVisualStyleBackColor = true;
            this.btnAddLine.Click += new System.EventHandler(this.btnAddLine_Click);
            // 
            // btnDelLine
            // 
            this.btnDelLine.Location = new System.Drawing.Point(809, 74);
            this.btnDelLine.Name = "btnDelLine";
            this.btnDelLine.Size = new System.Drawing.Size(75, 23);
            this.btnDelLine.TabIndex = 17;
            this.btnDelLine.Text = "删除行";
            this.btnDelLine.UseVisualStyleBackColor = true;
            this.btnDelLine.Click += new System.EventHandler(this.btnDelLine_Click);
            // 
            // dgvSub
            // 
            this.dgvSub.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvSub.AllowUserToAddRows = false;
            this.dgvSub.AllowUserToDeleteRows = false;
            this.dgvSub.AutoGenerateColumns = false;
            this.dgvSub.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSub.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colGoodsCode,
            this.colStoreCode,
            this.colPrice,
            this.colQuantity,
            this.colAmount,
            this.colRemark});
            this.dgvSub.Location = new System.Drawing.Point(12, 108);
            this.dgvSub.Name = "dgvSub";
            this.dgvSub.RowTemplate.Height = 23;
            this.dgvSub.Size = new System.Drawing.Size(872, 330);
            this.dgvSub.TabIndex = 18;
            this.dgvSub.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvSub_CellFormatting);
            this.dgvSub.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvSub_DataError);
            // 
            // colGoodsCode
            // 
            this.colGoodsCode.DataPropertyName = "GoodsCode";
            this.colGoodsCode.HeaderText = "商品";
            this.colGoodsCode.Name = "colGoodsCode";
            this.colGoodsCode.Width = 140;
            // 
            // colStoreCode
            // 
            this.colStoreCode.DataPropertyName = "StoreCode";
            this.colStoreCode.HeaderText = "仓库";
            this.colStoreCode.Name = "colStoreCode";
            this.colStoreCode.Width = 120;
            // 
            // colPrice
            // 
            this.colPrice.DataPropertyName = "Price";
            this.colPrice.HeaderText = "单价";
            this.colPrice.Name = "colPrice";
            this.colPrice.Width = 70;
            // 
            // colQuantity
            // 
            this.colQuantity.DataPropertyName = "Quantity";
            this.colQuantity.HeaderText = "数量";
            this.colQuantity.Name = "colQuantity";
            this.colQuantity.Width = 70;
            // 
            // colAmount
            // 
            this.colAmount.DataPropertyName = "Amount";
            this.colAmount.HeaderText = "金额";
            this.colAmount.Name = "colAmount";
            this.colAmount.ReadOnly = true;
            this.colAmount.Width = 80;
            // 
            // colRemark
            // 
            this.colRemark.DataPropertyName = "Remark";
            this.colRemark.HeaderText = "备注";
            this.colRemark.Name = "colRemark";
            this.colRemark.Width = 120;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // SellBillFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(896, 450);
            this.Controls.Add(this.dgvSub);
            this.Controls.Add(this.btnDelLine);
            this.Controls.Add(this.btnAddLine);
            this.Controls.Add(this.btnAssess);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txtRemark);
            this.Controls.Add(this.lblRemark);
            this.Controls.Add(this.txtTotalAmount);
            this.Controls.Add(this.lblTotalAmount);
            this.Controls.Add(this.txtAssessor);
            this.Controls.Add(this.lblAssessor);
            this.Controls.Add(this.cboCard);
            this.Controls.Add(this.lblCard);
            this.Controls.Add(this.cboSellUser);
            this.Controls.Add(this.lblSellUser);
            this.Controls.Add(this.dtpBillDate);
            this.Controls.Add(this.lblBillDate);
            this.Controls.Add(this.txtBillNo);
            this.Controls.Add(this.lblBillNo);
            this.Name = "SellBillFrm";
            this.Text = "销售单";
            ((System.ComponentModel.ISupportInitialize)(this.dgvSub)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblBillNo;
        private System.Windows.Forms.TextBox txtBillNo;
        private System.Windows.Forms.Label lblBillDate;
        private System.Windows.Forms.DateTimePicker dtpBillDate;
        private System.Windows.Forms.Label lblSellUser;
        private System.Windows.Forms.ComboBox cboSellUser;
        private System.Windows.Forms.Label lblCard;
        private System.Windows.Forms.ComboBox cboCard;
        private System.Windows.Forms.Label lblAssessor;
        private System.Windows.Forms.TextBox txtAssessor;
        private System.Windows.Forms.Label lblTotalAmount;
        private System.Windows.Forms.TextBox txtTotalAmount;
        private System.Windows.Forms.Label lblRemark;
        private System.Windows.Forms.TextBox txtRemark;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnAssess;
        private System.Windows.Forms.Button btnAddLine;
        private System.Windows.Forms.Button btnDelLine;
        private System.Windows.Forms.DataGridView dgvSub;
        private System.Windows.Forms.DataGridViewComboBoxColumn colGoodsCode;
        private System.Windows.Forms.DataGridViewComboBoxColumn colStoreCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn colQuantity;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAmount;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRemark;
        private System.Windows.Forms.ErrorProvider errorProvider;
    }
}
