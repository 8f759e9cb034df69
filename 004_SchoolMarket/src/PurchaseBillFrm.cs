/*
 * Loads a purchase bill into a head/lines editing form and saves or assesses it through the
 * business layer. BillFormHelper holds the static helpers the form uses. InitData must run first:
 * it creates bll, fetches the lookup tables and binds the controls, then loads a blank bill (Add)
 * or an existing one. ShowBill replaces the shared ds on every load, with the head in table 0 and
 * the lines in table 1. The save and assess handlers read ds, and after success they reload
 * through LoadBill.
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
    public partial class PurchaseBillFrm : BillBase
    {
        /// <summary>
        /// Null until InitData assigns it; every handler below calls through it, so InitData must
        /// have run before any button is usable.
        /// </summary>
        private BLL_PurchaseMgr bll = null;

        public PurchaseBillFrm(BillOperation billOperation)
            : base(billOperation)
        {
            InitializeComponent();
        }

        public override void InitData()
        {
            bll = BLL_PurchaseMgr.GetInstance(MainFrm.currentDAL, MainFrm.DBAssemblyName, MainFrm.conStr);
            // 顺序：职员、仓库、厂商、商品
            DataSet dsBase = bll.LoadBaseData(true, true, true, true, false);
            // The Id columns become strings so lookup values compare equal to the code columns,
            // which ShowBill also converts to string; an int 3 and a string "3" would not match.
            userTable = BillFormHelper.Retype(dsBase.Tables[0], typeof(string), "Id");
            storeTable = BillFormHelper.Retype(dsBase.Tables[1], typeof(string), "Id");
            sellerTable = BillFormHelper.Retype(dsBase.Tables[2], typeof(string), "Id");
            goodsTable = BillFormHelper.Retype(dsBase.Tables[3], typeof(string), "Id");

            // OnPropertyChanged writes into the head row on each change rather than on leaving the
            // control; btnSave_Click still calls EndEdit to flush pending edits.
            txtBillNo.DataBindings.Add("Text", m_head_bindingSource, "BillNo", true, DataSourceUpdateMode.OnPropertyChanged);
            dtpBillDate.DataBindings.Add("Value", m_head_bindingSource, "BillDate", true, DataSourceUpdateMode.OnPropertyChanged);
            BillFormHelper.BindCombo(cboStore, storeTable, m_head_bindingSource, "StoreId");
            BillFormHelper.BindCombo(cboUser, userTable, m_head_bindingSource, "UserId");
            txtTotalAmount.DataBindings.Add("Text", m_head_bindingSource, "TotalAmount", true, DataSourceUpdateMode.OnPropertyChanged);
            txtRemark.DataBindings.Add("Text", m_head_bindingSource, "Remark", true, DataSourceUpdateMode.OnPropertyChanged);

            // The grid's combo columns share the lookup tables; FormatComboCell and
            // HookComboValues read them back through column.DataSource.
            BillFormHelper.BindColumn(colGoodsCode, goodsTable);
            BillFormHelper.BindColumn(colStoreCode, storeTable);
            BillFormHelper.BindColumn(colSellerCode, sellerTable);
            // Binds the grid now, but m_sub_bindingSource receives its table only in ShowBill.
            dgvSub.DataSource = m_sub_bindingSource;

            if (m_billOperation == BillOperation.Add)
            {
                DataTable[] tables = bll.GetEmptyPurchaseBill();
                // Writes the logged-in user into the only head row; this needs a MainFrm MDI
                // parent and a head table with at least one row.
                tables[0].Rows[0]["UserId"] = ((MainFrm)this.MdiParent).UserId.ToString();
                ShowBill(tables[0], tables[1]);
            }
            else
            {
                LoadBill(GetParentBillNo());
            }
        }

        private void LoadBill(string billNo)
        {
            // The result must hold the head table at index 0 and the lines table at index 1.
            DataSet dsBill = bll.LoadPurchaseBillByBillNo(billNo);
            ShowBill(dsBill.Tables[0], dsBill.Tables[1]);
        }

        private void ShowBill(DataTable head, DataTable sub)
        {
            // Retype returns new copies whose rows are Unchanged, so right after loading
            // ds.Tables[1].GetChanges() is null until the user edits a line.
            head = BillFormHelper.Retype(head, typeof(string), "StoreId", "UserId", "AssessorId");
            sub = BillFormHelper.Retype(sub, typeof(string), "GoodsCode", "StoreCode", "SellerCode");
            // The hooks attach to these new copies, and each load creates fresh tables, so every
            // reload must call the hooks again.
            BillFormHelper.HookAmounts(head, sub, txtTotalAmount);
            BillFormHelper.HookComboValues(dgvSub, sub);
            ds = new DataSet();
            ds.Tables.Add(head);
            ds.Tables.Add(sub);

            m_head_bindingSource.DataSource = head;
            m_sub_bindingSource.DataSource = sub;
            // A non-empty assessor name marks the bill as assessed, which locks the form; an empty
            // id gives "" and leaves it editable.
            txtAssessor.Text = BillFormHelper.AssessorName(head.Rows[0]["AssessorId"]);
            SetControlEnable(String.IsNullOrEmpty(txtAssessor.Text));
        }

        protected override void SetControlEnable(bool isModify)
        {
            // Passing false locks every editing control.
            txtBillNo.ReadOnly = !isModify;
            dtpBillDate.Enabled = isModify;
            cboStore.Enabled = isModify;
            cboUser.Enabled = isModify;
            txtRemark.ReadOnly = !isModify;
            dgvSub.ReadOnly = !isModify;
            btnAddLine.Enabled = isModify;
            btnDelLine.Enabled = isModify;
            // The amount is always read-only because HookAmounts computes it from price and
            // quantity.
            colAmount.ReadOnly = true;
            btnSave.Enabled = isModify;
            // Assessing is offered only for a bill that exists already (Edit), never for one not
            // yet saved.
            btnAssess.Enabled = isModify && m_billOperation == BillOperation.Edit;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The grid is flushed first so the last typed cell reaches its row, then both binding
            // sources commit; without this, GetChanges and the totals could miss the final edit.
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
            // Insert for a new bill, Update otherwise. The total is recomputed from the lines, and
            // the as-loaded bill number is sent alongside the current one because txtBillNo is
            // editable.
            Model_PurchaseBill model = new Model_PurchaseBill()
            {
                operation = m_billOperation == BillOperation.Add ? Operation.Insert : Operation.Update,
                BillNo = BillFormHelper.Str(head["BillNo"]),
                BillDate = LibSysUtils.ToDateTime(head["BillDate"]),
                StoreId = BillFormHelper.Str(head["StoreId"]),
                UserId = BillFormHelper.Str(head["UserId"]),
                AssessorId = BillFormHelper.Str(head["AssessorId"]),
                TotalAmount = BillFormHelper.SumAmount(ds.Tables[1]),
                Remark = BillFormHelper.Str(head["Remark"]),
                oldBillNo = BillFormHelper.OriginalBillNo(head)
            };

            List<DgwErrorPoint> errorPoints = bll.SavePurchaseBill(model, ds.Tables[1]);
            // On errors nothing is reloaded, so the user's edits stay in place for correction.
            if (errorPoints.Count > 0)
            {
                ShowErrorPoints(errorPoints, dgvSub, ds.Tables[1], errorProvider, txtBillNo);
                return;
            }

            MessageBox.Show("保存成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            // Switching to Edit makes the next save an Update and enables assessing. The reload by
            // the new number resets all row states to Unchanged.
            m_billOperation = BillOperation.Edit;
            LoadBill(model.BillNo);
            // Set only when the form was opened from a list; the list row then shows the saved
            // number, date and total.
            if (m_parent_bindingSource != null)
                BillFormHelper.RefreshListRow(GetParentRow(), model.BillNo, model.BillDate, model.TotalAmount);
        }

        private void btnAssess_Click(object sender, EventArgs e)
        {
            if (!CheckBeforeEdit(txtAssessor.Text))
                return;
            // Uses the number as loaded, not the textbox, so an unsaved number edit cannot
            // redirect the assessment.
            string billNo = BillFormHelper.OriginalBillNo(ds.Tables[0].Rows[0]);
            // A false result is reported to the user as a refused assessment.
            if (bll.AssessPurchaseBill(((MainFrm)this.MdiParent).UserId, billNo))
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
            // Current is null when there are no lines.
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

    /// <summary>
    /// 进货单、销售单窗体及其列表窗体共用的方法
    /// </summary>
    internal static class BillFormHelper
    {
        /// <summary>
        /// 复制表，把指定列改为 type 类型（下拉框的编码统一为字符串），行状态为未修改
        /// </summary>
        public static DataTable Retype(DataTable source, Type type, params string[] columnNames)
        {
            // Clone copies the schema without rows, and a column's DataType can only change while
            // the table is empty, so the types change before any row is copied.
            DataTable table = source.Clone();
            foreach (string name in columnNames)
            {
                table.Columns[name].DataType = type;
            }
            foreach (DataRow row in source.Rows)
            {
                object[] values = row.ItemArray;
                foreach (string name in columnNames)
                {
                    // Clone keeps the column order, so the source index also fits the copied
                    // values array; DBNull is left as is, and for example int 3 becomes "3".
                    int index = source.Columns.IndexOf(name);
                    if (values[index] != DBNull.Value)
                        values[index] = Convert.ChangeType(values[index], type);
                }
                table.Rows.Add(values);
            }
            // Marks every copied row Unchanged, so the table reports no changes until it is
            // edited.
            table.AcceptChanges();
            return table;
        }

        /// <summary>
        /// 空值返回 ""（SqlClient 不接受 null）
        /// </summary>
        public static string Str(object value)
        {
            // Null, DBNull or empty input becomes "" so the model never carries null strings.
            return LibSysUtils.IsNullOrEmpty(value) ? String.Empty : value.ToString();
        }

        /// <summary>
        /// 载入时的单号，新单为 ""
        /// </summary>
        public static string OriginalBillNo(DataRow head)
        {
            // Only a row that was added and never accepted lacks an Original version; rows passed
            // through Retype always have one.
            return head.HasVersion(DataRowVersion.Original) ? Str(head["BillNo", DataRowVersion.Original]) : String.Empty;
        }

        public static decimal SumAmount(DataTable sub)
        {
            decimal total = 0;
            foreach (DataRow row in sub.Rows)
            {
                // Deleted rows are skipped because their current values cannot be read. Example:
                // price 2.5 and quantity 4 add 10 to the total.
                if (row.RowState != DataRowState.Deleted)
                    total += LibSysUtils.ToDecimal(row["Price"]) * LibSysUtils.ToDecimal(row["Quantity"]);
            }
            return total;
        }

        /// <summary>
        /// 单价或数量改变时算出金额，明细增删改时更新单头的合计金额
        /// </summary>
        public static void HookAmounts(DataTable head, DataTable sub, TextBox totalBox)
        {
            sub.ColumnChanged += delegate(object sender, DataColumnChangeEventArgs e)
            {
                // Writing Amount raises ColumnChanged again, but this name test ignores Amount, so
                // the handler does not recurse.
                if (e.Column.ColumnName == "Price" || e.Column.ColumnName == "Quantity")
                {
                    e.Row["Amount"] = LibSysUtils.ToDecimal(e.Row["Price"]) * LibSysUtils.ToDecimal(e.Row["Quantity"]);
                    ShowTotal(head, sub, totalBox);
                }
            };
            // A newly added blank line does not change the total until its price or quantity is
            // set.
            sub.RowDeleted += delegate { ShowTotal(head, sub, totalBox); };
        }

        /// <summary>
        /// Mono 下绑定的文本框不随行的改动刷新，所以同时写文本框
        /// </summary>
        private static void ShowTotal(DataTable head, DataTable sub, TextBox totalBox)
        {
            decimal total = SumAmount(sub);
            // The head row and the textbox are both written, so the field shows the new total even
            // when the binding does not refresh.
            head.Rows[0]["TotalAmount"] = total;
            totalBox.Text = total.ToString();
        }

        /// <summary>
        /// 明细行用按钮增加（Mono 的 DataGridView 点新行时会多加空行，所以不用表格自带的新行）
        /// </summary>
        public static void AddLine(BindingSource sub)
        {
            // Assumes the source holds a DataTable, as ShowBill sets it; MoveLast makes the new
            // line current for editing.
            DataTable table = (DataTable)sub.DataSource;
            table.Rows.Add(table.NewRow());
            sub.MoveLast();
        }

        public static void BindCombo(ComboBox combo, DataTable table, BindingSource head, string member)
        {
            // The lookup table must have Name and Id columns; the selected Id is written into the
            // member column of the head row.
            combo.DataSource = table;
            combo.DisplayMember = "Name";
            combo.ValueMember = "Id";
            combo.DataBindings.Add("SelectedValue", head, member, true, DataSourceUpdateMode.OnPropertyChanged);
        }

        public static void BindColumn(DataGridViewComboBoxColumn column, DataTable table)
        {
            column.DataSource = table;
            column.DisplayMember = "Name";
            column.ValueMember = "Id";
        }

        /// <summary>
        /// 下拉列显示编码对应的名称（Mono 的下拉单元格不按 ValueMember/DisplayMember 转换）
        /// </summary>
        public static void FormatComboCell(DataGridView dgv, DataGridViewCellFormattingEventArgs e)
        {
            DataGridViewComboBoxColumn column = dgv.Columns[e.ColumnIndex] as DataGridViewComboBoxColumn;
            // Skips non-combo columns and empty codes; a code with no matching Id is shown
            // unchanged.
            if (column == null || LibSysUtils.IsNullOrEmpty(e.Value))
                return;
            foreach (DataRow row in ((DataTable)column.DataSource).Rows)
            {
                // Ids and values are compared as strings, so an int Id and a string code still
                // match.
                if (row["Id"].ToString() == e.Value.ToString())
                {
                    e.Value = row["Name"];
                    e.FormattingApplied = true;
                    return;
                }
            }
        }

        /// <summary>
        /// 下拉列写回的若是名称（Mono 下如此），换成对应的编码
        /// </summary>
        public static void HookComboValues(DataGridView dgv, DataTable sub)
        {
            // ColumnChanging lets the proposed value be replaced before it is stored in the row.
            sub.ColumnChanging += delegate(object sender, DataColumnChangeEventArgs e)
            {
                foreach (DataGridViewColumn column in dgv.Columns)
                {
                    DataGridViewComboBoxColumn comboColumn = column as DataGridViewComboBoxColumn;
                    if (comboColumn == null || comboColumn.DataPropertyName != e.Column.ColumnName || e.ProposedValue == null)
                        continue;
                    foreach (DataRow row in ((DataTable)comboColumn.DataSource).Rows)
                    {
                        // The scan does not stop at the first match, so if several lookup rows
                        // share a name, the last one's Id is stored.
                        if (row["Name"].ToString() == e.ProposedValue.ToString())
                            e.ProposedValue = row["Id"];
                    }
                }
            };
        }

        public static string AssessorName(object assessorId)
        {
            if (LibSysUtils.IsNullOrEmpty(assessorId))
                return String.Empty;
            // The assessor id is converted to int before the name is looked up.
            return BLL_BaseMgr.GetInstance(MainFrm.currentDAL, MainFrm.DBAssemblyName, MainFrm.conStr).GetUserNameByUserId(LibSysUtils.ToInt32(assessorId));
        }

        public static void RefreshListRow(DataRow listRow, string billNo, DateTime billDate, decimal totalAmount)
        {
            // A null row, for example when the list has no current row, leaves the list untouched.
            if (listRow == null)
                return;
            listRow["BillNo"] = billNo;
            listRow["BillDate"] = billDate;
            listRow["TotalAmount"] = totalAmount;
        }

        /// <summary>
        /// 从列表打开单据，保存后单据窗体会更新列表的当前行
        /// </summary>
        public static void OpenBill(BillBase frm, BindingSource listSource, Form listFrm)
        {
            // Both the parent source and MdiParent must be set before InitData, which reads the
            // parent bill number when not adding and casts MdiParent to MainFrm.
            frm.SetParentBindSource(listSource);
            frm.MdiParent = listFrm.MdiParent;
            frm.InitData();
            frm.Show();
        }

        public static bool ConfirmDelete(string billNo)
        {
            // Returns true only when the user answers Yes.
            return MessageBox.Show("确定要删除单号为“" + billNo + "”的单据吗？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }
    }
}
