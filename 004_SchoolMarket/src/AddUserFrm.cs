/*
 * Collects a new user's login, password and personal details, wraps them in a Model_User and a
 * Model_UserInfo, and hands both to BLL_UserMgr.InsertUserInfo, which answers with EnumError
 * flags. The constructor gets the BLL instance from MainFrm's connection settings before binding
 * the combos, because the principal list is loaded through that instance. UserFrmHelper holds the
 * shared combo binding and reads the selected values back, with an empty selection mapping to None
 * or 0. It also turns the error flags into message lines.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using BLL;
using Model;

namespace SchoolMarket
{
    public partial class AddUserFrm : Form
    {
        private BLL_UserMgr bll = null;

        public AddUserFrm()
        {
            InitializeComponent();
            bll = BLL_UserMgr.GetInstance(MainFrm.currentDAL, MainFrm.DBAssemblyName, MainFrm.conStr);

            // 性别：0 女，1 男，即下拉框的序号
            cboSex.SelectedIndex = 1;
            UserFrmHelper.BindLevelCombo(cboLevel);
            // The returned table must have Name and UserId columns, because BindPrincipalCombo
            // uses them as the display and value members.
            UserFrmHelper.BindPrincipalCombo(cboPrincipal, bll.LoadAllPrincipal(string.Empty));
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Model_User user = new Model_User { UserLoginName = txtLoginName.Text, UserLoginPwd = txtPsw.Text };
            Model_UserInfo info = new Model_UserInfo
            {
                Name = txtName.Text,
                Sex = cboSex.SelectedIndex,
                Telphone = txtTel.Text,
                qq = txtQQ.Text,
                email = txtEmail.Text,
                addr = txtAddr.Text,
                PermLevel = UserFrmHelper.GetSelectedLevel(cboLevel),
                PrincipalId = UserFrmHelper.GetSelectedPrincipalId(cboPrincipal)
            };

            // A non-None result may combine several flags, and GetErrorMessage shows each one as
            // its own line.
            EnumError error = bll.InsertUserInfo(user, info);
            if (error == EnumError.None)
                MessageBox.Show("添加成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else
                MessageBox.Show(UserFrmHelper.GetErrorMessage(error), "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }

    /// <summary>
    /// 添加用户和用户信息两个窗体共用的下拉框绑定和错误提示
    /// </summary>
    internal static class UserFrmHelper
    {
        /// <summary>
        /// EnumError是位标记，每个标记一行提示
        /// </summary>
        public static string GetErrorMessage(EnumError error)
        {
            List<string> lstMsg = new List<string>();
            // Each flag is tested on its own, so Lack | QQ yields two lines in this fixed order; a
            // value with none of the listed flags yields an empty string.
            if ((error & EnumError.Lack) != 0)
                lstMsg.Add("信息不完整：登录名、密码、姓名和权限不能为空！");
            if ((error & EnumError.email) != 0)
                lstMsg.Add("电子邮箱格式错误！");
            if ((error & EnumError.QQ) != 0)
                lstMsg.Add("QQ号码格式错误！");
            if ((error & EnumError.Telphone) != 0)
                lstMsg.Add("电话号码格式错误！");
            if ((error & EnumError.Repeat) != 0)
                lstMsg.Add("登录名已存在！");
            if ((error & EnumError.Other) != 0)
                lstMsg.Add("其他错误！");
            return string.Join(Environment.NewLine, lstMsg.ToArray());
        }

        public static void BindLevelCombo(ComboBox cbo)
        {
            cbo.DisplayMember = "PermissionLevelName";
            cbo.ValueMember = "PermissionLevel";
            cbo.DataSource = Comm.Utility.BuilderDataTable4PermissionLevel();
        }

        /// <summary>
        /// 权限列是字符串列，空选项为None
        /// </summary>
        public static PermissionLevel GetSelectedLevel(ComboBox cbo)
        {
            if (cbo.SelectedValue == null)
                return PermissionLevel.None;
            // The value is parsed before the enum cast, so "2" becomes (PermissionLevel)2, while a
            // non-numeric value makes int.Parse throw FormatException.
            return (PermissionLevel)int.Parse(cbo.SelectedValue.ToString());
        }

        public static void BindPrincipalCombo(ComboBox cbo, DataTable principalTable)
        {
            cbo.DisplayMember = "Name";
            cbo.ValueMember = "UserId";
            cbo.DataSource = principalTable;
        }

        /// <summary>
        /// 空选项的UserId为0，表示没有上级
        /// </summary>
        public static int GetSelectedPrincipalId(ComboBox cbo)
        {
            if (cbo.SelectedValue == null)
                return 0;
            // Convert.ToInt32 accepts the boxed column value whether it is stored as int, long or
            // a numeric string.
            return Convert.ToInt32(cbo.SelectedValue);
        }
    }
}
