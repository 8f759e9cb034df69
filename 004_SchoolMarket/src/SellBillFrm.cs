/*
 * Edits one sale bill: a header row bound to the top controls and a detail table bound to the
 * grid, both kept in the DataSet ds. InitData loads the lookup tables and binds the controls once.
 * It then starts from an empty bill in Add mode, or loads the parent list's current bill. ShowBill
 * is where every loaded table reaches the bindings, and it locks the form once the bill has an
 * assessor. Saving commits pending edits, requires detail changes and sends a model plus the
 * detail table to the business layer, then switches to Edit mode and reloads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using BLL;
using Comm;
using Model;

namespace SchoolMarket
{
    public partial class SellBillFrm : BillBase
    {
        /// <summary>
        /// This is set in InitData, not in the constructor, so it is null until InitData has run.
        /// </summary>
        private BLL_SellMgr bll = null;

        public SellBillFrm(BillOperation billOperation)
            : base(billOperation)
        {
            InitializeComponent();
        }

        public override void InitData()
        {
            bll = BLL_SellMgr.GetInstance(MainFrm.currentDAL, MainFrm.DBAssemblyName, MainFrm.conStr);
            // 顺序：职员、仓库、商品、一卡通
            DataSet dsBase = bll.LoadBaseData(true, true, false, true, true);
            // The tables are taken by position, in the order of the flags passed above. Lookup Id
            // columns and the bill's key columns are both passed to Retype as string, and a new
            // bill's SellUserId is written as a string, so combo values and bound keys share one
            // type.
            userTable = BillFormHelper.Retype(dsBase.Tables[0], typeof(string), "Id");
            storeTable = BillFormHelper.Retype(dsBase.Tables[1], typeof(string), "Id");
            goodsTable = BillFormHelper.Retype(dsBase.Tables[2], typeof(string), "Id");
            cardTable = BillFormHelper.Retype(dsBase.Tables[3], typeof(string), "Id");

            // OnPropertyChanged writes each edit into the head row at once, rather than when focus
            // leaves the control.
            txtBillNo.DataBindings.Add("Text", m_head_bindingSource, "BillNo", true, DataSourceUpdateMode.OnPropertyChanged);
            dtpBillDate.DataBindings.Add("Value", m_head_bindingSource, "BillDate", true, DataSourceUpdateMode.OnPropertyChanged);
            BillFormHelper.BindCombo(cboSellUser, userTable, m_head_bindingSource, "SellUserId");
            BillFormHelper.BindCombo(cboCard, cardTable, m_head_bindingSource, "CardId");
            txtTotalAmount.DataBindings.Add("Text", m_head_bindingSource, "TotalAmount", true, DataSourceUpdateMode.OnPropertyChanged);
            txtRemark.DataBindings.Add("Text", m_head_bindingSource, "Remark", true, DataSourceUpdateMode.OnPropertyChanged);

            BillFormHelper.BindColumn(colGoodsCode, goodsTable);
            BillFormHelper.BindColumn(colStoreCode, storeTable);
            // The grid is bound to the binding source only once; ShowBill later swaps only the
            // source's DataSource.
            dgvSub.DataSource = m_sub_bindingSource;

            if (m_billOperation == BillOperation.Add)
            {
                // Rows[0] is read without a check, so the empty bill's head table must hold a row.
                DataTable[] tables = bll.GetEmptySellBill();
                // MdiParent is cast to MainFrm, so the form must be opened as a child of it.
                tables[0].Rows[0]["SellUserId"] = ((MainFrm)this.MdiParent).UserId.ToString();
                ShowBill(tables[0], tables[1]);
            }
            else
            {
                LoadBill(GetParentBillNo());
            }
        }

        private void LoadBill(string billNo)
        {
            DataSet dsBill = bll.LoadSellBillByBillNo(billNo);
            ShowBill(dsBill.Tables[0], dsBill.Tables[1]);
        }

        private void ShowBill(DataTable head, DataTable sub)
        {
            head = BillFormHelper.Retype(head, typeof(string), "SellUserId", "CardId", "AssessorId");
            sub = BillFormHelper.Retype(sub, typeof(string), "GoodsCode", "StoreCode");
            BillFormHelper.HookAmounts(head, sub, txtTotalAmount);
            BillFormHelper.HookComboValues(dgvSub, sub);
            // ds is rebuilt on every show, so Tables[0] is always the head and Tables[1] the
            // detail that save and assess read.
            ds = new DataSet();
            ds.Tables.Add(head);
            ds.Tables.Add(sub);

            m_head_bindingSource.DataSource = head;
            m_sub_bindingSource.DataSource = sub;
            txtAssessor.Text = BillFormHelper.AssessorName(head.Rows[0]["AssessorId"]);
            // An empty assessor name leaves the bill editable; once the bill is assessed, every
            // edit control is locked.
            SetControlEnable(String.IsNullOrEmpty(txtAssessor.Text));
        }

        protected override void SetControlEnable(bool isModify)
        {
            txtBillNo.ReadOnly = !isModify;
            dtpBillDate.Enabled = isModify;
            cboSellUser.Enabled = isModify;
            cboCard.Enabled = isModify;
            txtRemark.ReadOnly = !isModify;
            dgvSub.ReadOnly = !isModify;
            btnAddLine.Enabled = isModify;
            btnDelLine.Enabled = isModify;
            // This is applied in both states, so the amount column stays read-only when the grid
            // is unlocked.
            colAmount.ReadOnly = true;
            btnSave.Enabled = isModify;
            // Only a bill in Edit mode can be assessed; a new bill still in Add mode cannot.
            btnAssess.Enabled = isModify && m_billOperation == BillOperation.Edit;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Committing the grid cell and then both binding sources puts the last typed value
            // into the tables before GetChanges reads them. Without this, the edit in progress
            // would be missed.
            dgvSub.EndEdit();
            m_head_bindingSource.EndEdit();
            m_sub_bindingSource.EndEdit();
            ClearErrorPoints(errorProvider, txtBillNo);
            // 业务层只在明细有增删改时才保存（单头一并保存）
            if (ds.Tables[1].GetChanges() == null)
            {
                MessageBox.Show("明细没有改动，不需要保存！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            DataRow head = ds.Tables[0].Rows[0];
            // TotalAmount is summed again from the detail table instead of being read from the
            // head row.
            Model_SellBill model = new Model_SellBill()
            {
                operation = m_billOperation == BillOperation.Add ? Operation.Insert : Operation.Update,
                BillNo = BillFormHelper.Str(head["BillNo"]),
                BillDate = LibSysUtils.ToDateTime(head["BillDate"]),
                SellUserId = BillFormHelper.Str(head["SellUserId"]),
                CardId = BillFormHelper.Str(head["CardId"]),
                AssessorId = BillFormHelper.Str(head["AssessorId"]),
                TotalAmount = BillFormHelper.SumAmount(ds.Tables[1]),
                Remark = BillFormHelper.Str(head["Remark"]),
                oldBillNo = BillFormHelper.OriginalBillNo(head)
            };

            string quantityError = String.Empty;
            // Field errors are marked on the grid and header and stop the save here, leaving the
            // form as typed. quantityError is checked only when there are none.
            List<DgwErrorPoint> errorPoints = bll.SaveSellBill(model, ds.Tables[1], ref quantityError);
            if (errorPoints.Count > 0)
            {
                ShowErrorPoints(errorPoints, dgvSub, ds.Tables[1], errorProvider, txtBillNo);
                return;
            }
            if (!String.IsNullOrEmpty(quantityError))
            {
                // 库存不足时没有保存
                MessageBox.Show(quantityError, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            MessageBox.Show("保存成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            // This is set before LoadBill because ShowBill calls SetControlEnable, which enables
            // Assess only in Edit mode. Any later save then goes out as Update.
            m_billOperation = BillOperation.Edit;
            LoadBill(model.BillNo);
            // Only a form opened from a list has a parent source whose row needs the new number,
            // date and total.
            if (m_parent_bindingSource != null)
                BillFormHelper.RefreshListRow(GetParentRow(), model.BillNo, model.BillDate, model.TotalAmount);
        }

        private void btnAssess_Click(object sender, EventArgs e)
        {
            if (!CheckBeforeEdit(txtAssessor.Text))
                return;
            // The number comes from OriginalBillNo, as the save model's oldBillNo does, rather
            // than from the bound text box.
            string billNo = BillFormHelper.OriginalBillNo(ds.Tables[0].Rows[0]);
            // A false result is reported as a permission failure. On success the bill is reloaded
            // and therefore locked.
            if (bll.AssessSellBill(((MainFrm)this.MdiParent).UserId, billNo))
            {
                MessageBox.Show("审核成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                LoadBill(billNo);
            }
            else
            {
                MessageBox.Show("审核失败，只有管理员可以审核！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void btnAddLine_Click(object sender, EventArgs e)
        {
            BillFormHelper.AddLine(m_sub_bindingSource);
        }

        private void btnDelLine_Click(object sender, EventArgs e)
        {
            // With no current row this does nothing. Removing a loaded row marks it Deleted in the
            // DataTable, so GetChanges still reports it on save.
            if (m_sub_bindingSource.Current != null)
                m_sub_bindingSource.RemoveCurrent();
        }

        private void dgvSub_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            BillFormHelper.FormatComboCell(dgvSub, e);
        }

        private void dgvSub_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // 输入无法转换的值时不弹出异常，单元格恢复原值
            e.ThrowException = false;
        }
    }
}
