/*
 * Provides a grid editor shared by the base-data forms. QueryData builds an SM_BaseSearchModel
 * from the trimmed code and name boxes, calls the virtual LoadData, and binds the resulting table,
 * kept in m_dataTable, to the grid. Add appends a DataRow to that same table. Save commits pending
 * edits, passes the whole table to the virtual SaveData, and maps each returned DgwErrorPoint back
 * to a grid cell through its DataRow; after a successful save the table is reloaded. A subclass
 * must call SetColumns in its constructor, before Load fires, so that binding and error lookup by
 * column name work.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using BLL;
using Model;

namespace SchoolMarket
{
    /// <summary>
    /// 基础数据（厂商、商品、仓库、一卡通）维护窗体的共同基类。
    /// 子类设置标题和编码、名称两列，并重写 LoadData/SaveData 调用对应的 BLL 方法。
    /// </summary>
    public partial class BaseDataFrm : Form
    {
        /// <summary>
        /// Stays null until the first query, and also whenever LoadData returns null, as the base
        /// version does; Add and Save then return without doing anything.
        /// </summary>
        protected DataTable m_dataTable = null;

        public BaseDataFrm()
        {
            InitializeComponent();
        }

        protected BLL_BaseDataMgr BaseDataMgr
        {
            // GetInstance is called on every access rather than cached in a field.
            get { return BLL_BaseDataMgr.GetInstance(MainFrm.currentDAL, MainFrm.DBAssemblyName, MainFrm.conStr); }
        }

        /// <summary>
        /// 设置编码列和名称列绑定的字段名及列标题（查询条件的标签随之改变）；列名与字段名相同，以便按错误点的列名找到单元格。
        /// </summary>
        protected void SetColumns(string codeColName, string codeHeader, string nameColName, string nameHeader)
        {
            colCode.Name = codeColName;
            colCode.DataPropertyName = codeColName;
            colCode.HeaderText = codeHeader;
            colName.Name = nameColName;
            colName.DataPropertyName = nameColName;
            colName.HeaderText = nameHeader;
            lblCode.Text = codeHeader + "：";
            lblName.Text = nameHeader + "：";
        }

        protected virtual DataTable LoadData(SM_BaseSearchModel sm_BaseSearchModel)
        {
            return null;
        }

        protected virtual List<DgwErrorPoint> SaveData(DataTable dataSource)
        {
            return new List<DgwErrorPoint>();
        }

        private void BaseDataFrm_Load(object sender, EventArgs e)
        {
            // Skips querying while the form is shown in the designer.
            if (DesignMode)
                return;
            QueryData();
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            QueryData();
        }

        private void QueryData()
        {
            SM_BaseSearchModel sm = new SM_BaseSearchModel()
            {
                Code = txtCode.Text.Trim(),
                Name = txtName.Text.Trim()
            };
            m_dataTable = LoadData(sm);
            dgvData.DataSource = m_dataTable;
        }

        /// <summary>
        /// 在表中加一空行并定位到它的编码单元格（Mono 下表格自带的新行会多出空行，故不用 AllowUserToAddRows）。
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (m_dataTable == null)
                return;
            DataRow dataRow = m_dataTable.NewRow();
            // Adding the row to the bound table makes the grid create a matching row, which
            // GetGridRow then finds by reference.
            m_dataTable.Rows.Add(dataRow);
            DataGridViewRow row = GetGridRow(dataRow);
            if (row != null)
            {
                dgvData.CurrentCell = row.Cells[colCode.Index];
                dgvData.Focus();
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (m_dataTable == null)
                return;

            // 提交正在编辑的单元格和行
            dgvData.EndEdit();
            // Pushes the current row's pending edits from the binding manager into its DataRow so
            // that SaveData sees them, since EndEdit only commits the cell.
            this.BindingContext[m_dataTable].EndCurrentEdit();

            // Clears the marks from a previous attempt so that only this save's errors are shown.
            ClearErrorText();

            List<DgwErrorPoint> lstErrorPoint = SaveData(m_dataTable);
            if (lstErrorPoint != null && lstErrorPoint.Count > 0)
            {
                List<string> lstErrorStr = new List<string>();
                foreach (DgwErrorPoint errorPoint in lstErrorPoint)
                {
                    DataGridViewCell cell = GetErrorCell(errorPoint);
                    if (cell != null)
                        cell.ErrorText = errorPoint.ErrorStr;
                    lstErrorStr.Add(errorPoint.ErrorStr);
                }
                // Every error is listed even when its cell cannot be found, for example on a
                // deleted row.
                MessageBox.Show("保存失败：\r\n" + string.Join("\r\n", lstErrorStr.ToArray()), "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            MessageBox.Show("保存成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            // Reloads the table so the grid shows what the data layer now holds, which drops the
            // row states left from this edit.
            QueryData();
        }

        private void ClearErrorText()
        {
            foreach (DataGridViewRow row in dgvData.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    cell.ErrorText = string.Empty;
                }
            }
        }

        /// <summary>
        /// RowIndex 是 DataTable.Rows 中的位置（含已删除的行），通过 DataRow 找到对应的表格行；
        /// 已删除的行没有表格行，返回 null。
        /// </summary>
        private DataGridViewCell GetErrorCell(DgwErrorPoint errorPoint)
        {
            // Guards against indexes outside DataTable.Rows, such as -1.
            if (errorPoint.RowIndex < 0 || errorPoint.RowIndex >= m_dataTable.Rows.Count)
                return null;
            DataGridViewRow row = GetGridRow(m_dataTable.Rows[errorPoint.RowIndex]);
            if (row == null || !dgvData.Columns.Contains(errorPoint.ColName))
                return null;
            return row.Cells[errorPoint.ColName];
        }

        private DataGridViewRow GetGridRow(DataRow dataRow)
        {
            // This is a linear scan comparing rows by reference, so its cost grows with the number
            // of rows.
            foreach (DataGridViewRow row in dgvData.Rows)
            {
                DataRowView rowView = row.DataBoundItem as DataRowView;
                if (rowView != null && rowView.Row == dataRow)
                    return row;
            }
            return null;
        }
    }
}
