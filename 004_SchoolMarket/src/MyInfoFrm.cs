/*
 * Loads and saves the logged-in user's personal details. The constructor fetches the record for
 * the main form's UserId and fills the fields. Save builds a new record from the fields and passes
 * it to ModifyMyInfo.
 */
using System;
using System.Windows.Forms;
using BLL;
using Model;

namespace SchoolMarket
{
    public partial class MyInfoFrm : Form
    {
        private MainFrm m_main = null;
        private BLL_BaseMgr bll = null;

        public MyInfoFrm(MainFrm main)
        {
            InitializeComponent();
            m_main = main;
            bll = BLL_BaseMgr.GetInstance(MainFrm.currentDAL, MainFrm.DBAssemblyName, MainFrm.conStr);

            Model_UserInfo info = bll.LoadMyInfoByUserId(m_main.UserId);
            // When no record is found, the fields stay blank and the sex box has no selection, so
            // Save would send Sex as -1.
            if (info != null)
            {
                txtName.Text = info.Name;
                // 性别：0 女，1 男，即下拉框的序号
                cboSex.SelectedIndex = info.Sex;
                txtTel.Text = info.Telphone;
                txtQQ.Text = info.qq;
                txtEmail.Text = info.email;
                txtAddr.Text = info.addr;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Model_UserInfo info = new Model_UserInfo
            {
                UserId = m_main.UserId,
                Name = txtName.Text,
                Sex = cboSex.SelectedIndex,
                Telphone = txtTel.Text,
                qq = txtQQ.Text,
                email = txtEmail.Text,
                addr = txtAddr.Text
            };
            bll.ModifyMyInfo(info);
            // The success message follows ModifyMyInfo without checking any result from it.
            MessageBox.Show("保存成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }
}
