namespace SchoolMarket
{
    partial class MainFrm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFrm));
            this.menuTop = new System.Windows.Forms.MenuStrip();
            this.MenuItemBaseMgr = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemLogin = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemMyInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemPsw = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemUserMgr = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemAddUser = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemUserDetail = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemBaseDataMgr = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemSellerData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemGoodsData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemStoreData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemCard = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemPurchaseMgr = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemAddPurchase = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemPurchaseDetail = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemSellMgr = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemAddSell = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemSellDetail = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemGoodsMgr = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemGoodsQuery = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuTop
            // 
            this.menuTop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemBaseMgr,
            this.MenuItemUserMgr,
            this.MenuItemBaseDataMgr,
            this.MenuItemPurchaseMgr,
            this.MenuItemSellMgr,
            this.MenuItemGoodsMgr});
            this.menuTop.Location = new System.Drawing.Point(0, 0);
            this.menuTop.Name = "menuTop";
            this.menuTop.Size = new System.Drawing.Size(989, 25);
            this.menuTop.TabIndex = 1;
            this.menuTop.Text = "menuStrip1";
            // 
            // MenuItemBaseMgr
            // 
            this.MenuItemBaseMgr.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemLogin,
            this.MenuItemMyInfo,
            this.MenuItemPsw,
            this.toolStripMenuItem2,
            this.MenuItemExit});
            this.MenuItemBaseMgr.Name = "MenuItemBaseMgr";
            this.MenuItemBaseMgr.Size = new System.Drawing.Size(44, 21);
            this.MenuItemBaseMgr.Text = "开始";
            // 
            // MenuItemLogin
            // 
            this.MenuItemLogin.Name = "MenuItemLogin";
            this.MenuItemLogin.Size = new System.Drawing.Size(124, 22);
            this.MenuItemLogin.Text = "登录";
            this.MenuItemLogin.Click += new System.EventHandler(this.MenuItemLogin_Click);
            // 
            // MenuItemMyInfo
            // 
            this.MenuItemMyInfo.Name = "MenuItemMyInfo";
            this.MenuItemMyInfo.Size = new System.Drawing.Size(124, 22);
            this.MenuItemMyInfo.Text = "个人信息";
            this.MenuItemMyInfo.Click += new System.EventHandler(this.MenuItemMyInfo_Click);
            // 
            // MenuItemPsw
            // 
            this.MenuItemPsw.Name = "MenuItemPsw";
            this.MenuItemPsw.Size = new System.Drawing.Size(124, 22);
            this.MenuItemPsw.Text = "密码修改";
            this.MenuItemPsw.Click += new System.EventHandler(this.MenuItemPsw_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(121, 6);
            // 
            // MenuItemExit
            // 
            this.MenuItemExit.Name = "MenuItemExit";
            this.MenuItemExit.Size = new System.Drawing.Size(124, 22);
            this.MenuItemExit.Text = "退出";
            this.MenuItemExit.Click += new System.EventHandler(this.MenuItemExit_Click);
            // 
            // MenuItemUserMgr
            // 
            this.MenuItemUserMgr.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemAddUser,
            this.toolStripMenuItem3,
            this.MenuItemUserDetail});
            this.MenuItemUserMgr.Name = "MenuItemUserMgr";
            this.MenuItemUserMgr.Size = new System.Drawing.Size(68, 21);
            this.MenuItemUserMgr.Text = "用户管理";
            // 
            // MenuItemAddUser
            // 
            this.MenuItemAddUser.Name = "MenuItemAddUser";
            this.MenuItemAddUser.Size = new System.Drawing.Size(148, 22);
            this.MenuItemAddUser.Text = "快速添加用户";
            this.MenuItemAddUser.Click += new System.EventHandler(this.MenuItemAddUser_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(145, 6);
            // 
            // MenuItemUserDetail
            // 
            this.MenuItemUserDetail.Name = "MenuItemUserDetail";
            this.MenuItemUserDetail.Size = new System.Drawing.Size(148, 22);
            this.MenuItemUserDetail.Text = "用户信息";
            this.MenuItemUserDetail.Click += new System.EventHandler(this.MenuItemUserDetail_Click);
            // 
            // MenuItemBaseDataMgr
            // 
            this.MenuItemBaseDataMgr.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemSellerData,
            this.toolStripMenuItem8,
            this.MenuItemGoodsData,
            this.toolStripMenuItem1,
            this.MenuItemStoreData,
            this.toolStripMenuItem9,
            this.MenuItemCard});
            this.MenuItemBaseDataMgr.Name = "MenuItemBaseDataMgr";
            this.MenuItemBaseDataMgr.Size = new System.Drawing.Size(92, 21);
            this.MenuItemBaseDataMgr.Text = "基础数据录入";
            // 
            // MenuItemSellerData
            // 
            this.MenuItemSellerData.Name = "MenuItemSellerData";
            this.MenuItemSellerData.Size = new System.Drawing.Size(136, 22);
            this.MenuItemSellerData.Text = "厂家数据";
            this.MenuItemSellerData.Click += new System.EventHandler(this.MenuItemSellerData_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(133, 6);
            // 
            // MenuItemGoodsData
            // 
            this.MenuItemGoodsData.Name = "MenuItemGoodsData";
            this.MenuItemGoodsData.Size = new System.Drawing.Size(136, 22);
            this.MenuItemGoodsData.Text = "商品数据";
            this.MenuItemGoodsData.Click += new System.EventHandler(this.MenuItemGoodsData_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(133, 6);
            // 
            // MenuItemStoreData
            // 
            this.MenuItemStoreData.Name = "MenuItemStoreData";
            this.MenuItemStoreData.Size = new System.Drawing.Size(136, 22);
            this.MenuItemStoreData.Text = "仓库数据";
            this.MenuItemStoreData.Click += new System.EventHandler(this.MenuItemStoreData_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(133, 6);
            // 
            // MenuItemCard
            // 
            this.MenuItemCard.Name = "MenuItemCard";
            this.MenuItemCard.Size = new System.Drawing.Size(136, 22);
            this.MenuItemCard.Text = "一卡通数据";
            this.MenuItemCard.Click += new System.EventHandler(this.MenuItemCard_Click);
            // 
            // MenuItemPurchaseMgr
            // 
            this.MenuItemPurchaseMgr.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemAddPurchase,
            this.toolStripMenuItem4,
            this.MenuItemPurchaseDetail});
            this.MenuItemPurchaseMgr.Name = "MenuItemPurchaseMgr";
            this.MenuItemPurchaseMgr.Size = new System.Drawing.Size(68, 21);
            this.MenuItemPurchaseMgr.Text = "进货管理";
            // 
            // MenuItemAddPurchase
            // 
            this.MenuItemAddPurchase.Name = "MenuItemAddPurchase";
            this.MenuItemAddPurchase.Size = new System.Drawing.Size(148, 22);
            this.MenuItemAddPurchase.Text = "添加进货记录";
            this.MenuItemAddPurchase.Click += new System.EventHandler(this.MenuItemAddPurchase_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(145, 6);
            // 
            // MenuItemPurchaseDetail
            // 
            this.MenuItemPurchaseDetail.Name = "MenuItemPurchaseDetail";
            this.MenuItemPurchaseDetail.Size = new System.Drawing.Size(148, 22);
            this.MenuItemPurchaseDetail.Text = "进货记录数据";
            this.MenuItemPurchaseDetail.Click += new System.EventHandler(this.MenuItemPurchaseDetail_Click);
            // 
            // MenuItemSellMgr
            // 
            this.MenuItemSellMgr.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemAddSell,
            this.toolStripMenuItem6,
            this.MenuItemSellDetail});
            this.MenuItemSellMgr.Name = "MenuItemSellMgr";
            this.MenuItemSellMgr.Size = new System.Drawing.Size(68, 21);
            this.MenuItemSellMgr.Text = "销售管理";
            // 
            // MenuItemAddSell
            // 
            this.MenuItemAddSell.Name = "MenuItemAddSell";
            this.MenuItemAddSell.Size = new System.Drawing.Size(152, 22);
            this.MenuItemAddSell.Text = "添加销售订单";
            this.MenuItemAddSell.Click += new System.EventHandler(this.MenuItemAddSell_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(149, 6);
            // 
            // MenuItemSellDetail
            // 
            this.MenuItemSellDetail.Name = "MenuItemSellDetail";
            this.MenuItemSellDetail.Size = new System.Drawing.Size(152, 22);
            this.MenuItemSellDetail.Text = "销售订单数据";
            this.MenuItemSellDetail.Click += new System.EventHandler(this.MenuItemSellDetail_Click);
            // 
            // MenuItemGoodsMgr
            // 
            this.MenuItemGoodsMgr.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemGoodsQuery});
            this.MenuItemGoodsMgr.Name = "MenuItemGoodsMgr";
            this.MenuItemGoodsMgr.Size = new System.Drawing.Size(68, 21);
            this.MenuItemGoodsMgr.Text = "商品信息";
            // 
            // MenuItemGoodsQuery
            // 
            this.MenuItemGoodsQuery.Name = "MenuItemGoodsQuery";
            this.MenuItemGoodsQuery.Size = new System.Drawing.Size(152, 22);
            this.MenuItemGoodsQuery.Text = "查询";
            this.MenuItemGoodsQuery.Click += new System.EventHandler(this.MenuItemGoodsQuery_Click);
            // 
            // MainFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(989, 570);
            this.Controls.Add(this.menuTop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuTop;
            this.Name = "MainFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "校园超市";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.menuTop.ResumeLayout(false);
            this.menuTop.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuTop;
  private System.Windows.Forms.ToolStripMenuItem MenuItemBaseMgr;
  private System.Windows.Forms.ToolStripMenuItem MenuItemLogin;
  private System.Windows.Forms.ToolStripMenuItem MenuItemMyInfo;
  private System.Windows.Forms.ToolStripMenuItem MenuItemPsw;
  private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
  private System.Windows.Forms.ToolStripMenuItem MenuItemExit;
  private System.Windows.Forms.ToolStripMenuItem MenuItemUserMgr;
  private System.Windows.Forms.ToolStripMenuItem MenuItemAddUser;
  private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
  private System.Windows.Forms.ToolStripMenuItem MenuItemUserDetail;
  private System.Windows.Forms.ToolStripMenuItem MenuItemPurchaseMgr;
  private System.Windows.Forms.ToolStripMenuItem MenuItemAddPurchase;
  private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
  private System.Windows.Forms.ToolStripMenuItem MenuItemPurchaseDetail;
        private System.Windows.Forms.ToolStripMenuItem MenuItemSellMgr;
        private System.Windows.Forms.ToolStripMenuItem MenuItemAddSell;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem MenuItemSellDetail;
        private System.Windows.Forms.ToolStripMenuItem MenuItemGoodsMgr;
        private System.Windows.Forms.ToolStripMenuItem MenuItemGoodsQuery;
        private System.Windows.Forms.ToolStripMenuItem MenuItemBaseDataMgr;
        private System.Windows.Forms.ToolStripMenuItem MenuItemSellerData;
        private System.Windows.Forms.ToolStripMenuItem MenuItemGoodsData;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem MenuItemStoreData;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem MenuItemCard;
    }
}
