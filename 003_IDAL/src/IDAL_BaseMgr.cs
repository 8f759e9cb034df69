/*
 * Declares the account data-access contract: login returning an int marker, password change
 * returning success, and reads and updates of a user's details, name and permission level by user
 * id.
 */
using Model;

namespace IDAL
{
    public interface IDAL_BaseMgr
    {
        int Login(Model_User modelUser);                                    // 用户登录，返回登录标记

        bool ModifyPsw(int userId, string oldPsw, string newPsw);           // 修改密码

        void ModifyMyInfo(Model_UserInfo userInfoModel);                    // 修改个人信息

        PermissionLevel GetPermissionLevelByUserId(int userId);             // 根据用户id获取权限

        string GetUserNameByUserId(int userId);                             // 根据用户id获取名称

        Model_UserInfo LoadMyInfoByUserId(int userId);                      // 根据用户id获取用户详情信息
    }
}
