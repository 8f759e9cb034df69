/*
 * Searches sell bills by bill number, optional date, seller name and card name, and lets the user
 * open or delete the selected bill. The constructor gets the business object from the main form's
 * static connection settings. LoadList builds the filter and rebinds the grid. Opening a bill goes
 * through BillFormHelper with the current row of bindingSource.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BLL;
using Model;

namespace SchoolMarket
{
    public partial class SellBillListFrm : Form
    {
        private BLL_SellMgr bll = null;

        public SellBillListFrm()
        {
            InitializeComponent();
            bll = BLL_SellMgr.GetInstance(MainFrm.currentDAL, MainFrm.DBAssemblyName, MainFrm.conStr);
        }

        private void LoadList()
        {
            // An unchecked date box sends DateTime.MinValue instead of a date, and every text
            // filter is trimmed first.
            SM_SellBill sm_sellBill = new SM_SellBill()
            {
                BillNo = txtBillNo.Text.Trim(),
                BillDate = chkBillDate.Checked ? dtpBillDate.Value.Date : DateTime.MinValue,
                SellUserName = txtSellUserName.Text.Trim(),
                CardName = txtCardName.Text.Trim()
            };
            bindingSource.DataSource = bll.LoadSellBillList(sm_sellBill);
            // 换了数据表后重新绑定表格：Mono 下不重绑时各列取不到值
            dgvList.DataSource = null;
            dgvList.DataSource = bindingSource;
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            LoadList();
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            if (bindingSource.Current == null)
                return;
            BillFormHelper.OpenBill(new SellBillFrm(BillOperation.Edit), bindingSource, this);
        }

        private void dgvList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells report row index -1, so double-clicking a header opens nothing.
            if (e.RowIndex >= 0)
                btnOpen_Click(sender, e);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (bindingSource.Current == null)
                return;
            // The current item must be a DataRowView with a BillNo column, so the loaded list has
            // to be row based.
            string billNo = ((DataRowView)bindingSource.Current)["BillNo"].ToString();
            if (!BillFormHelper.ConfirmDelete(billNo))
                return;
            bll.DelSellBillByBillNo(billNo);
            // Reloading with the same filters removes the deleted bill from the grid.
            LoadList();
        }
    }
}
