using System;
using System.Reflection;
using Model;
using Comm;
using IDAL;

namespace BLL
{
    /// <summary>
    /// Business wrapper over the base data layer for sign-in, passwords and profiles; one shared
    /// instance per process.
    /// </summary>
    public class BLL_BaseMgr
    {
        private IDAL.IDAL_BaseMgr idal = null;
        private BLL_BaseMgr(Assembly assembly, string assemblyName, string conStr)
        {
            //assembly：DAL所在程序集
            //"DAL_BaseMgr"：要实例化的类名
            idal = ObjectInstanceFactory.ObjectInstance<IDAL.IDAL_BaseMgr>(assembly, assemblyName, "DAL_BaseMgr", conStr);
        }
        private static object syncObj = new object();
        private static BLL_BaseMgr m_Instance = null;
        public static BLL_BaseMgr GetInstance(Assembly assembly, string assemblyName, string conStr)
        {
            //lock  线程同步
            lock (syncObj)
            {
                // Later callers get the first instance regardless of the assembly or connection
                // string they pass.
                if (m_Instance == null)
                {
                    lock (syncObj)
                    {
                        m_Instance = new BLL_BaseMgr(assembly, assemblyName, conStr);
                    }
                }
            }
            return m_Instance;
        }

        /// <summary>
        /// 验证登录验证
        /// </summary>
        /// <param name="modelUser"></param>
        /// <returns></returns>
        public LoginReturnInfo Login(Model_User modelUser)
        {
            // Trimming changes the caller's model too, so the trimmed name and password are what
            // the data layer and the caller see afterwards; a null name or password throws here.
            modelUser.UserLoginName = modelUser.UserLoginName.Trim();
            modelUser.UserLoginPwd = modelUser.UserLoginPwd.Trim();
            // A blank name or password after trimming never reaches the data layer and is reported
            // as None.
            if (modelUser.UserLoginName.Length > 0 && modelUser.UserLoginPwd.Length > 0)
            {
                int iRes = idal.Login(modelUser);
                // Any code other than 1, 2 or 3 from the data layer maps to None.
                LoginReturnInfo lri = LoginReturnInfo.None;
                switch (iRes)
                {
                    case 1: lri = LoginReturnInfo.Success; break; //登录成功
                    case 2: lri = LoginReturnInfo.ErrorUserName; break;  //无此用户
                    case 3: lri = LoginReturnInfo.ErrorPsw; break; //无权限
                }
                return lri;
            }
            else
                return LoginReturnInfo.None;
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <param name="oldPsw">旧密码</param>
        /// <param name="newPsw">新密码</param>
        /// <returns>true成功，false失败</returns>
        public bool ModifyPsw(int userId, string oldPsw, string newPsw)
        {
            // Passwords are trimmed so leading or trailing spaces never count; null input throws
            // before the data layer is called.
            oldPsw = oldPsw.Trim();
            newPsw = newPsw.Trim();
            return idal.ModifyPsw(userId, oldPsw, newPsw);
        }

        /// <summary>
        /// 修改我的信息
        /// </summary>
        /// <param name="userInfoModel"></param>
        public void ModifyMyInfo(Model_UserInfo userInfoModel)
        {
            idal.ModifyMyInfo(userInfoModel);
        }

        /// <summary>
        /// 通过用户Id获取用户权限
        /// </summary>
        /// <returns></returns>
        public Model.PermissionLevel GetPermissionLevelByUserId(int userId)
        {
            return idal.GetPermissionLevelByUserId(userId);
        }

        /// <summary>
        /// 通过用户Id获取用户姓名，没查到返回string.Empty
        /// </summary>
        /// <returns></returns>
        public string GetUserNameByUserId(int userId)
        {
            return idal.GetUserNameByUserId(userId);
        }

        /// <summary>
        /// 通过用户Id载入用户信息
        /// </summary>
        /// <returns></returns>
        public Model_UserInfo LoadMyInfoByUserId(int userId)
        {
            return idal.LoadMyInfoByUserId(userId);
        }
    }
}
