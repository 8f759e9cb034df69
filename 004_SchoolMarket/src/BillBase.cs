/*
 * Base window for bill editors that keeps a parent list binding, head and sub binding sources, a
 * shared DataSet, lookup tables and the add or edit mode for derived forms to fill. Only the
 * BillOperation constructor creates the binding sources and the error cell list; ShowErrorPoints
 * and ClearErrorPoints rely on that list, so forms built through the parameterless constructor
 * cannot use them. SetParentBindSource must run before GetParentRow or GetParentBillNo. A failed
 * save goes through ShowErrorPoints, and ClearErrorPoints removes those marks before the next
 * attempt.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Model;
using System.Data;

namespace SchoolMarket
{
    public class BillBase : Form
    {
        /// <summary>
        /// Binding over the caller's bill list; set only by SetParentBindSource, so it stays null
        /// until then.
        /// </summary>
        protected System.Windows.Forms.BindingSource m_parent_bindingSource = null;
        protected System.Windows.Forms.BindingSource m_head_bindingSource = null;
        protected System.Windows.Forms.BindingSource m_sub_bindingSource = null;

        protected DataSet ds = new DataSet();
        /// <summary>
        /// Grid cells that ShowErrorPoints marked, kept so ClearErrorPoints can reset exactly those
        /// cells.
        /// </summary>
        protected List<DataGridViewCell> lstErrorCell = null;

        protected BillOperation m_billOperation = BillOperation.Add;

        protected DataTable userTable = null;
        protected DataTable storeTable = null;
        protected DataTable goodsTable = null;
        protected DataTable sellerTable = null;
        protected DataTable cardTable = null;

        private System.ComponentModel.IContainer components = null;

        protected BillBase()
        {
        }

        public BillBase(BillOperation billOperation)
        {
            m_billOperation = billOperation;

            lstErrorCell = new List<DataGridViewCell>();
            m_head_bindingSource = new BindingSource();
            m_sub_bindingSource = new BindingSource();
        }

        public void SetParentBindSource(BindingSource parent_bindingSource)
        {
            m_parent_bindingSource = parent_bindingSource;
        }

        /// <summary>
        /// Empty hook for derived forms to load their data.
        /// </summary>
        public virtual void InitData()
        {
        }

        protected virtual void SetControlEnable(bool isModify)
        {
        }

        /// <summary>
        /// Returns false with a message box when Assessor has any text; null or empty allows
        /// editing.
        /// </summary>
        protected bool CheckBeforeEdit(string Assessor)
        {
            if (!(String.IsNullOrEmpty(Assessor)))
            {
                MessageBox.Show("记录已审核，不能再编辑！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }

        protected DataRow GetParentRow()
        {
            if (m_parent_bindingSource.Current != null)
            {
                // Current must be a DataRowView, otherwise the cast yields null and reading Row
                // throws.
                return (m_parent_bindingSource.Current as DataRowView).Row;
            }
            return null;
        }

        protected string GetParentBillNo()
        {
            if (m_parent_bindingSource.Current != null)
            {
                // The parent rows need a BillNo column; a DBNull value comes back as an empty
                // string.
                return (m_parent_bindingSource.Current as DataRowView).Row["BillNo"].ToString();
            }
            return String.Empty;
        }

        /// <summary>
        /// 显示保存返回的错误：RowIndex 为数据表中的行号（含已删除行），ColName 为数据列名；
        /// RowIndex 为 -1 时标在单号框上，并弹出提示。标过的单元格记入 lstErrorCell，供下次保存前清除。
        /// </summary>
        protected void ShowErrorPoints(List<DgwErrorPoint> errorPoints, DataGridView dgv, DataTable subTable, ErrorProvider errorProvider, Control billNoBox)
        {
            List<string> messages = new List<string>();
            foreach (DgwErrorPoint point in errorPoints)
            {
                // Duplicate texts are listed once, so two points with the same message on rows 0
                // and 2 mark two cells but add one line.
                if (!messages.Contains(point.ErrorStr))
                    messages.Add(point.ErrorStr);
                if (point.RowIndex < 0)
                {
                    errorProvider.SetError(billNoBox, point.ErrorStr);
                    continue;
                }
                // An index past the end of Rows throws here.
                DataRow dataRow = subTable.Rows[point.RowIndex];
                // Grid rows are matched by the bound DataRow, not by position, because grid order
                // can differ from table order; a row the grid does not show gets no mark.
                foreach (DataGridViewRow gridRow in dgv.Rows)
                {
                    DataRowView rowView = gridRow.DataBoundItem as DataRowView;
                    if (rowView == null || rowView.Row != dataRow)
                        continue;
                    foreach (DataGridViewColumn column in dgv.Columns)
                    {
                        // Every grid column bound to the named data column gets the error.
                        if (column.DataPropertyName == point.ColName)
                        {
                            DataGridViewCell cell = gridRow.Cells[column.Index];
                            cell.ErrorText = point.ErrorStr;
                            lstErrorCell.Add(cell);
                        }
                    }
                }
            }
            // Shown even when errorPoints is empty.
            MessageBox.Show("保存失败：" + Environment.NewLine + String.Join(Environment.NewLine, messages.ToArray()), "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// 清除上次保存标出的错误
        /// </summary>
        protected void ClearErrorPoints(ErrorProvider errorProvider, Control billNoBox)
        {
            foreach (DataGridViewCell cell in lstErrorCell)
            {
                cell.ErrorText = String.Empty;
            }
            lstErrorCell.Clear();
            errorProvider.SetError(billNoBox, String.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "BillBase";
        }
    }
}
