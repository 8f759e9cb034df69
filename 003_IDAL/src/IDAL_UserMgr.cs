/*
 * Declares user data access: inserting, updating and deleting a user together with its user-info
 * record, and loading principals and user lists as DataTables.
 */
using System.Data;

using Model;

namespace IDAL
{
    public interface IDAL_UserMgr
    {
        EnumError InsertUserInfo(Model_User userModel, Model_UserInfo userInfoModel);       // 插入用户数据

        void UpdateUserInfo(Model_User userModel, Model_UserInfo userInfoModel);            // 修改用户数据

        void DeleteUserInfo(int userId);                       // 删除用户

        /// <summary>
        /// The ids are passed as a single string rather than as a collection.
        /// </summary>
        DataTable LoadAllPrincipal(string escapeIds);          // 加载所有临时权限数据

        DataTable LoadAllPrincipalByIds(string ids);           // 根据ids加载临时权限数据

        DataTable LoadUserData(SM_UserInfo sm_userInfo);       // 加载用户数据，根据搜索条件进行加载
    }
}
