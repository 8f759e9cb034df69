/*
 * Changes the logged-in user's password. The user id comes from the MainFrm passed in, and
 * ModifyPsw's bool result picks the message.
 */
using System;
using System.Windows.Forms;
using BLL;

namespace SchoolMarket
{
    public partial class ModifyPswFrm : Form
    {
        private MainFrm m_main = null;

        public ModifyPswFrm(MainFrm main)
        {
            InitializeComponent();
            m_main = main;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            BLL_BaseMgr bll = BLL_BaseMgr.GetInstance(MainFrm.currentDAL, MainFrm.DBAssemblyName, MainFrm.conStr);
            // A false result is always reported as a wrong old password. The form stays open
            // either way.
            if (bll.ModifyPsw(m_main.UserId, txtOldPsw.Text, txtNewPsw.Text))
                MessageBox.Show("密码修改成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else
                MessageBox.Show("密码修改失败，旧密码错误！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }
}
