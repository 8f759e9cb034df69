/*
 * Shows the users matching a search in a grid and lets the selected one be edited or deleted.
 * Search builds an SM_UserInfo from the filter controls, loads a DataTable through BLL_UserMgr
 * into bindingSource, and each change of the current row copies that row into the edit controls
 * through ShowCurrentUser. Update and delete both read the current row's UserId, call the BLL,
 * then run Search again so the grid and the edit box match the database.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BLL;
using Model;

namespace SchoolMarket
{
    public partial class UserDetailFrm : Form
    {
        private MainFrm m_main = null;
        /// <summary>
        /// Obtained from BLL_UserMgr.GetInstance using the data-access settings held statically on
        /// MainFrm.
        /// </summary>
        private BLL_UserMgr bll = null;
        private BindingSource bindingSource = new BindingSource();

        public UserDetailFrm(MainFrm main)
        {
            InitializeComponent();
            m_main = main;
            bll = BLL_UserMgr.GetInstance(MainFrm.currentDAL, MainFrm.DBAssemblyName, MainFrm.conStr);

            // 查询性别：0 全部(-1)，1 女(0)，2 男(1)
            cboSearchSex.SelectedIndex = 0;
            // The level combos are bound before Search runs, because Search reads cboSearchLevel
            // and ShowCurrentUser sets cboLevel.
            UserFrmHelper.BindLevelCombo(cboSearchLevel);
            UserFrmHelper.BindLevelCombo(cboLevel);

            dgvUser.DataSource = bindingSource;
            bindingSource.CurrentChanged += new EventHandler(bindingSource_CurrentChanged);
            // Runs last so the grid binding and the CurrentChanged handler are already in place
            // when the first result arrives.
            Search();
        }

        private void Search()
        {
            // Sex is the combo index minus one, so index 0 gives -1, which LoadUserData treats as
            // no sex condition, and index 2 gives 1.
            SM_UserInfo sm = new SM_UserInfo
            {
                LoginName = txtSearchLoginName.Text,
                Name = txtSearchName.Text,
                Sex = cboSearchSex.SelectedIndex - 1,
                PermLevel = UserFrmHelper.GetSelectedLevel(cboSearchLevel)
            };
            bindingSource.DataSource = bll.LoadUserData(sm);
            // Called directly so the edit box is refreshed after every reload, including an empty
            // result, where the text boxes are cleared.
            ShowCurrentUser();
        }

        private DataRow GetCurrentRow()
        {
            if (bindingSource.Current == null)
                return null;
            // The DataSource is the DataTable from LoadUserData, so Current is a DataRowView whose
            // Row is the loaded record.
            return (bindingSource.Current as DataRowView).Row;
        }

        /// <summary>
        /// 当前行的数据放入下方编辑框；密码不在查询结果中，需重新输入
        /// </summary>
        private void ShowCurrentUser()
        {
            DataRow row = GetCurrentRow();
            if (row == null)
            {
                // 查询无结果时不留上一个用户的资料
                foreach (Control control in gbUser.Controls)
                {
                    if (control is TextBox)
                        control.Text = string.Empty;
                }
                return;
            }

            txtLoginName.Text = row["LoginName"].ToString();
            txtPsw.Text = string.Empty;
            txtName.Text = row["Name"].ToString();
            // The stored 0/1 sex value is used directly as the combo index, and btnUpdate_Click
            // writes the index back as Sex, so the two stay in step.
            cboSex.SelectedIndex = Convert.ToInt32(row["Sex"]);
            txtTel.Text = row["Telphone"].ToString();
            txtQQ.Text = row["QQ"].ToString();
            txtEmail.Text = row["email"].ToString();
            txtAddr.Text = row["Addr"].ToString();
            cboLevel.SelectedValue = row["PermissionLevel"].ToString();
            // 上级不能是自己
            UserFrmHelper.BindPrincipalCombo(cboPrincipal, bll.LoadAllPrincipal(row["UserId"].ToString()));
            // Set only after the principal list is rebound, since SelectedValue can only select an
            // entry that is in the list.
            cboPrincipal.SelectedValue = row["PrincipalId"];
        }

        private void bindingSource_CurrentChanged(object sender, EventArgs e)
        {
            ShowCurrentUser();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            Search();
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            DataRow row = GetCurrentRow();
            if (row == null)
                return;

            int userId = Convert.ToInt32(row["UserId"]);
            // The password sent is whatever txtPsw holds at the time of the click, because
            // ShowCurrentUser empties it on each row change.
            Model_User user = new Model_User { Id = userId, UserLoginName = txtLoginName.Text, UserLoginPwd = txtPsw.Text };
            Model_UserInfo info = new Model_UserInfo
            {
                UserId = userId,
                Name = txtName.Text,
                Sex = cboSex.SelectedIndex,
                Telphone = txtTel.Text,
                qq = txtQQ.Text,
                email = txtEmail.Text,
                addr = txtAddr.Text,
                PermLevel = UserFrmHelper.GetSelectedLevel(cboLevel),
                PrincipalId = UserFrmHelper.GetSelectedPrincipalId(cboPrincipal)
            };

            // Any result other than None is turned into text by UserFrmHelper.GetErrorMessage, and
            // only a success reloads the grid.
            EnumError error = bll.UpdateUserInfo(user, info);
            if (error == EnumError.None)
            {
                MessageBox.Show("修改成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Search();
            }
            else
                MessageBox.Show(UserFrmHelper.GetErrorMessage(error), "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            DataRow row = GetCurrentRow();
            if (row == null)
                return;

            DialogResult result = MessageBox.Show("是否确认要删除用户“" + row["LoginName"] + "”？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                // Runs only after a Yes answer, and the reload afterwards drops the deleted user
                // from the grid.
                bll.DeleteUserInfo(Convert.ToInt32(row["UserId"]));
                Search();
            }
        }

        private void dgvUser_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // 性别：0 女，1 男
            if (dgvUser.Columns[e.ColumnIndex] == colSex && e.Value != null && e.Value != DBNull.Value)
            {
                // Null and DBNull cells are left as they are, and FormattingApplied stops the grid
                // from formatting the replaced text any further.
                e.Value = Convert.ToInt32(e.Value) == 1 ? "男" : "女";
                e.FormattingApplied = true;
            }
        }
    }
}
