/*
 * An MDI main window whose menu opens every other screen as a child form. The constructor builds
 * the menu, limits it to the guest set, opens the login child, then loads the data-access assembly
 * named in configuration into the static currentDAL. Each click handler creates a new child form
 * with this window as MDI parent, and some handlers pass the window itself to the child. The
 * public SetMenuEnableFor* methods switch menu items on and off by matching their Name strings, so
 * renaming a menu item silently changes which role sees it.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using Model;
using System.Reflection;

namespace SchoolMarket
{
    public partial class MainFrm : Form
    {
        /// <summary>
        /// Starts at -1 and keeps that value until something assigns UserId.
        /// </summary>
        private int m_userId = -1;

        /// <summary>
        /// These statics are read once, when the type is first used, so both the DBAssemblyName app
        /// setting and the conStr connection string must exist in the config file before startup.
        /// </summary>
        public static string DBAssemblyName = ConfigurationManager.AppSettings["DBAssemblyName"];
        /// <summary>
        /// Stays null until the constructor runs Assembly.Load.
        /// </summary>
        public static Assembly currentDAL = null;
        public static string conStr = ConfigurationManager.ConnectionStrings["conStr"].ConnectionString;
        public MainFrm()
        {
            InitializeComponent();
            // The guest state is applied before the login form opens, so only the start menu and
            // the goods query are usable until a role method runs.
            SetMenuEnableForTourist();
            // Raises the Login item's Click event, which runs MenuItemLogin_Click and shows the
            // login child form non-modally.
            MenuItemLogin.PerformClick();
            currentDAL = Assembly.Load(DBAssemblyName);
            
            // Each assembly the data-access assembly references is loaded up front, so a missing
            // dependency throws here during construction instead of later.
            var referenceAssemblyNames = currentDAL.GetReferencedAssemblies();
            foreach (AssemblyName refAssemblyName in referenceAssemblyNames)
            {
                Assembly.Load(refAssemblyName);
            }
        }

        public int UserId
        {
            get { return m_userId; }
            set { m_userId = value; }
        }

        private void MenuItemLogin_Click(object sender, EventArgs e)
        {
            LoginFrm frm = new LoginFrm();
            frm.MdiParent = this;
            frm.Show();
        }

        private void MenuItemExit_Click(object sender, EventArgs e)
        {
            // Only a Yes answer ends the application; No leaves every window open.
            DialogResult result =  MessageBox.Show("是否确认要推出校园超市？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
                Application.Exit();
        }

        private void MenuItemMyInfo_Click(object sender, EventArgs e)
        {
            // Receives this window, giving the child access to the public UserId property and the
            // menu methods.
            MyInfoFrm frm = new MyInfoFrm(this);
            frm.MdiParent = this;
            frm.Show();
        }

        private void MenuItemPsw_Click(object sender, EventArgs e)
        {
            ModifyPswFrm frm = new ModifyPswFrm(this);
            frm.MdiParent = this;
            frm.Show();
        }

        private void MenuItemAddUser_Click(object sender, EventArgs e)
        {
            AddUserFrm frm = new AddUserFrm();
            frm.MdiParent = this;
            frm.Show();
        }

        private void MenuItemUserDetail_Click(object sender, EventArgs e)
        {
            UserDetailFrm frm = new UserDetailFrm(this);
            frm.MdiParent = this;
            frm.Show();
        }

        private void MenuItemSellerData_Click(object sender, EventArgs e)
        {
            SellerDataFrm frm = new SellerDataFrm();
            frm.MdiParent = this;
            frm.Show();
        }

        private void MenuItemGoodsData_Click(object sender, EventArgs e)
        {
            GoodsDataFrm frm = new GoodsDataFrm();
            frm.MdiParent = this;
            frm.Show();
        }

        private void MenuItemStoreData_Click(object sender, EventArgs e)
        {
            StoreDataFrm frm = new StoreDataFrm();
            frm.MdiParent = this;
            frm.Show();
        }

        private void MenuItemCard_Click(object sender, EventArgs e)
        {
            CardDataFrm frm = new CardDataFrm();
            frm.MdiParent = this;
            frm.Show();
        }

        private void MenuItemAddPurchase_Click(object sender, EventArgs e)
        {
            // InitData is called after MdiParent is set and before Show, in add mode.
            PurchaseBillFrm frm = new PurchaseBillFrm(BillOperation.Add);
            frm.MdiParent = this;
            frm.InitData();
            frm.Show();
        }

        private void MenuItemPurchaseDetail_Click(object sender, EventArgs e)
        {
            PurchaseBillListFrm frm = new PurchaseBillListFrm();
            frm.MdiParent = this;
            frm.Show();
        }

        private void MenuItemAddSell_Click(object sender, EventArgs e)
        {
            // Follows the same order as the purchase bill: add mode, MdiParent set, InitData, then
            // Show.
            SellBillFrm frm = new SellBillFrm(BillOperation.Add);
            frm.MdiParent = this;
            frm.InitData();
            frm.Show();
        }

        private void MenuItemSellDetail_Click(object sender, EventArgs e)
        {
            SellBillListFrm frm = new SellBillListFrm();
            frm.MdiParent = this;
            frm.Show();
        }

        private void MenuItemGoodsQuery_Click(object sender, EventArgs e)
        {
            GoodsQueryFrm frm = new GoodsQueryFrm();
            frm.MdiParent = this;
            frm.Show();
        }

        /// <summary>
        /// Disables the user-management top menu without touching its sub-items. Every other top
        /// menu is enabled, along with all of its sub-items except Login, separators included. Name
        /// comparison ignores case.
        /// </summary>
        public void SetMenuEnableForEmployee()
        {
            //遍历顶级菜单
            int mainMenuCount = menuTop.Items.Count;
            for (int i = 0; i < mainMenuCount; i++)
            {
                // Every top-level item here is a ToolStripMenuItem; any other kind of item would
                // make the cast return null and the next line throw.
                ToolStripMenuItem mainMenuItem = menuTop.Items[i] as ToolStripMenuItem;
                if (string.Compare(mainMenuItem.Name, "MenuItemUserMgr", true) == 0)
                {
                    mainMenuItem.Enabled = false;
                }
                else
                {
                    mainMenuItem.Enabled = true;
                    //将子菜单设为可用
                    int subMenuItemCount = mainMenuItem.DropDownItems.Count;
                    for (int j = 0; j < subMenuItemCount; j++)
                    {
                        ToolStripItem subMenuItem = mainMenuItem.DropDownItems[j];
                        if (string.Compare(subMenuItem.Name, "MenuItemLogin", true) == 0)
                            subMenuItem.Enabled = false;
                        else
                            subMenuItem.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// A principal gets exactly the employee menu state.
        /// </summary>
        public void SetMenuEnableForPrincipal()
        {
            SetMenuEnableForEmployee();
        }

        /// <summary>
        /// Enables everything except the Login item, which stays off once a role is set.
        /// </summary>
        public void SetMenuEnableForAdmin()
        {
            //遍历顶级菜单
            int mainMenuCount = menuTop.Items.Count;
            for (int i = 0; i < mainMenuCount; i++)
            {
                ToolStripMenuItem mainMenuItem = menuTop.Items[i] as ToolStripMenuItem;
                mainMenuItem.Enabled = true;

                //将子菜单设为可用
                int subMenuItemCount = mainMenuItem.DropDownItems.Count;
                for (int j = 0; j < subMenuItemCount; j++)
                {
                    ToolStripItem subMenuItem = mainMenuItem.DropDownItems[j];
                    if(string.Compare(subMenuItem.Name,"MenuItemLogin",true)==0)
                        subMenuItem.Enabled = false;
                    else
                        subMenuItem.Enabled = true;
                }
            }
        }

        /// <summary>
        /// 仅开放信息查询功能
        /// </summary>
        public void SetMenuEnableForTourist()
        {
            //遍历顶级菜单
            int mainMenuCount = menuTop.Items.Count;
            for (int i = 0; i < mainMenuCount; i++)
            {
                ToolStripMenuItem mainMenuItem = menuTop.Items[i] as ToolStripMenuItem;
                // Only the start and goods-info menus stay enabled, matched by name and ignoring
                // case.
                if (string.Compare(mainMenuItem.Name, "MenuItemBaseMgr", true) == 0 || string.Compare(mainMenuItem.Name,"MenuItemGoodsMgr",true)==0)
                    mainMenuItem.Enabled = true;
                else
                {
                    mainMenuItem.Enabled = false;
                    // Skips the sub-items of disabled menus, so they keep whatever Enabled state
                    // an earlier call gave them.
                    continue;
                }

                //将子菜单设为可用
                int subMenuItemCount = mainMenuItem.DropDownItems.Count;
                for (int j = 0; j < subMenuItemCount; j++)
                {
                    ToolStripItem subMenuItem = mainMenuItem.DropDownItems[j];
                    // Inside the two open menus only Login and the goods query stay enabled. In
                    // the start menu, My Info, Password, the separator and Exit are all disabled.
                    if (string.Compare(subMenuItem.Name, "MenuItemLogin", true) == 0 || string.Compare(subMenuItem.Name,"MenuItemGoodsQuery",true)==0)
                        subMenuItem.Enabled = true;
                    else
                        subMenuItem.Enabled = false;
                }
            }
        }

    }
}
