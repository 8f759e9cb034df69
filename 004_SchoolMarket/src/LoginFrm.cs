/*
 * Checks a login name and password through the BLL. On success it gives the user's id to the
 * MainFrm that is this form's MDI parent, enables that form's menus for the user's permission
 * level, and closes. On failure it shows a message and stays open for another try.
 */
using System;
using System.Windows.Forms;
using BLL;
using Model;

namespace SchoolMarket
{
    public partial class LoginFrm : Form
    {
        public LoginFrm()
        {
            InitializeComponent();
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            // MainFrm loads the data-access assembly after this form is built, so the BLL is taken
            // here and not in the constructor.
            BLL_BaseMgr bll = BLL_BaseMgr.GetInstance(MainFrm.currentDAL, MainFrm.DBAssemblyName, MainFrm.conStr);
            // Both texts are passed untrimmed. After Login returns, user.Id is read from this same
            // object.
            Model_User user = new Model_User { UserLoginName = txtLoginName.Text, UserLoginPwd = txtPsw.Text };

            switch (bll.Login(user))
            {
                case LoginReturnInfo.Success:
                    // The form must be shown as an MDI child of MainFrm, because UserId and the
                    // menu setters are reached through MdiParent.
                    MainFrm main = (MainFrm)this.MdiParent;
                    main.UserId = user.Id;
                    // A level not listed here enables no menus, but the form still closes.
                    switch (bll.GetPermissionLevelByUserId(user.Id))
                    {
                        case PermissionLevel.Employee: main.SetMenuEnableForEmployee(); break;
                        case PermissionLevel.Principal: main.SetMenuEnableForPrincipal(); break;
                        case PermissionLevel.Admin: main.SetMenuEnableForAdmin(); break;
                    }
                    this.Close();
                    break;
                case LoginReturnInfo.ErrorUserName:
                    MessageBox.Show("用户名不存在！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;
                case LoginReturnInfo.ErrorPsw:
                    MessageBox.Show("密码错误！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;
                // Every other result is reported as an empty name or password.
                default:
                    MessageBox.Show("用户名和密码不能为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;
            }
        }
    }
}
