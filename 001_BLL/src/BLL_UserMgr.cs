/*
 * Business logic for user accounts. Inserts and updates run ValidateUserInfo first and reach the
 * data layer only when it reports no error. The load methods post-process data-layer tables for
 * display: LoadAllPrincipal adds a leading blank choice, and LoadUserData fills in readable
 * principal names and permission levels using one batched lookup. The instance is a process-wide
 * singleton built from the assembly passed on the first GetInstance call.
 */
using Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace BLL
{
    public class BLL_UserMgr
    {
        private IDAL.IDAL_UserMgr idal = null;

        private BLL_UserMgr(Assembly assembly, string assemblyName, string conStr)
        {
            idal = IDAL.ObjectInstanceFactory.ObjectInstance<IDAL.IDAL_UserMgr>(assembly, assemblyName, "DAL_UserMgr", conStr);
        }

        private static object syncObj = new object();

        private static BLL_UserMgr m_Instance = null;

        /// <summary>
        /// Creates the instance only on the first call; later calls ignore their arguments.
        /// </summary>
        public static BLL_UserMgr GetInstance(Assembly assembly, string assemblyName, string conStr)
        {
            lock (syncObj)
            {
                if (m_Instance == null)
                {
                    lock (syncObj)
                    {
                        m_Instance = new BLL_UserMgr(assembly, assemblyName, conStr);
                    }
                }
            }

            return m_Instance;
        }

        /// <summary>
        /// Returns validation flags if any are set. Otherwise the data layer's EnumError is OR-ed
        /// in.
        /// </summary>
        public EnumError InsertUserInfo(Model_User userModel, Model_UserInfo userInfoModel)
        {
            EnumError error = ValidateUserInfo(userModel, userInfoModel);

            // Error is None at this point, so the OR simply yields the data layer's result.
            if (error == EnumError.None)
                error = error | idal.InsertUserInfo(userModel, userInfoModel);

            return error;
        }

        public EnumError UpdateUserInfo(Model_User userModel, Model_UserInfo userInfoModel)
        {
            EnumError error = ValidateUserInfo(userModel, userInfoModel);

            if (error == EnumError.None)
                idal.UpdateUserInfo(userModel, userInfoModel);

            return error;
        }

        private EnumError ValidateUserInfo(Model_User userModel, Model_UserInfo userInfoModel)
        {
            // Failures are OR-ed into one value, so several problems can be reported at once.
            EnumError error = EnumError.None;

            // Trimming writes back into the caller's models, so the data layer receives the
            // trimmed values. A null login name, password or name throws here.
            userModel.UserLoginName = userModel.UserLoginName.Trim();
            userModel.UserLoginPwd = userModel.UserLoginPwd.Trim();
            userInfoModel.Name = userInfoModel.Name.Trim();

            //检查用户姓名，登录名称，密码，权限
            if (!(userModel.UserLoginName.Length > 0 && userModel.UserLoginPwd.Length > 0 && userInfoModel.Name.Length > 0 && userInfoModel.PermLevel > PermissionLevel.None))
                error = error | EnumError.Lack;

            //检查电子邮箱
            if (!(String.IsNullOrEmpty(userInfoModel.email) || new Regex(@"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$").IsMatch(userInfoModel.email)))
                error = error | EnumError.email;
            //检查QQ
            if (!(String.IsNullOrEmpty(userInfoModel.qq) || new Regex(@"^[1-9][0-9]{4,}$").IsMatch(userInfoModel.qq)))
                error = error | EnumError.QQ;
            //检查座机号码和手机号码
            if (!(String.IsNullOrEmpty(userInfoModel.Telphone) || new Regex(@"((\d{11})|^((\d{7,8})|(\d{4}|\d{3})-(\d{7,8})|(\d{4}|\d{3})-(\d{7,8})-(\d{4}|\d{3}|\d{2}|\d{1})|(\d{7,8})-(\d{4}|\d{3}|\d{2}|\d{1}))$)").IsMatch(userInfoModel.Telphone)))
                error = error | EnumError.Telphone;

            return error;
        }
      
        public void DeleteUserInfo(int userId)
        {
            idal.DeleteUserInfo(userId);
        }

        public DataTable LoadAllPrincipal(string escapeIds)
        {
            // UserId becomes the primary key, so a loaded row with UserId 0 would clash with the
            // blank row added below and make the insert throw.
            DataTable source = idal.LoadAllPrincipal(escapeIds);
            source.PrimaryKey = new DataColumn[] { source.Columns["UserId"] };

            // Blank first entry with UserId 0, the same value LoadUserData treats as having no
            // principal.
            DataRow row = source.NewRow();
            row["UserId"] = 0;
            row["Name"] = string.Empty;
            source.Rows.InsertAt(row, 0);

            // Marks the blank row as unchanged so it is not seen as a pending insert.
            source.AcceptChanges();

            return source;
        }

        public DataTable LoadUserData(SM_UserInfo sm_userInfo)
        {
            DataTable source = idal.LoadUserData(sm_userInfo);

            // Display-only columns filled below from PrincipalId and PermissionLevel.
            DataColumn[] columns = new DataColumn[] { 
                    new DataColumn("PrincipalIdDisplay",typeof(string)), 
                    new DataColumn("PermissionLevelDisplay",typeof(string)) 
                };

            source.Columns.AddRange(columns);

            // Groups the rows by principal id, so that one lookup can fill every row sharing a
            // principal. The id string may repeat ids, for example "3,3,5".
            Dictionary<int, List<DataRow>> dicRowForPrincipal = new Dictionary<int, List<DataRow>>();
            StringBuilder sbPrincipalIds = new StringBuilder(64);
            int rowCount = source.Rows.Count;            
            for (int i = 0; i < rowCount; i++)
            {
                DataRow row = source.Rows[i];

                if (row.RowState == DataRowState.Deleted)
                    continue;

                // Parsing the text form throws when PrincipalId is DBNull or not an integer; 0
                // means no principal, so no name is looked up.
                int principalId = int.Parse(row["PrincipalId"].ToString());
                if (principalId != 0)
                {
                    if (sbPrincipalIds.Length > 0)
                        sbPrincipalIds.Append(",");

                    sbPrincipalIds.Append(principalId.ToString());

                    if (!dicRowForPrincipal.ContainsKey(principalId))
                        dicRowForPrincipal.Add(principalId, new List<DataRow>());

                    dicRowForPrincipal[principalId].Add(row);
                }

                row["PermissionLevelDisplay"] = Comm.Utility.Int2StringForPermissionLevel(int.Parse(row["PermissionLevel"].ToString()));
            }

            if (dicRowForPrincipal.Count > 0)
            {
                //拉取所有上级名称
                DataTable dtPrincipal = idal.LoadAllPrincipalByIds(sbPrincipalIds.ToString());
                rowCount = dtPrincipal.Rows.Count;
                for (int i = 0; i < rowCount; i++)
                {
                    DataRow row = dtPrincipal.Rows[i];
                    int userId = int.Parse(row["UserId"].ToString());
                    if (dicRowForPrincipal.ContainsKey(userId))
                    {
                        List<DataRow> listDataRowForPrincipal = dicRowForPrincipal[userId];
                        int itemCount = listDataRowForPrincipal.Count;
                        for (int j = 0; j < itemCount; j++)
                        {
                            listDataRowForPrincipal[j]["PrincipalIdDisplay"] = row["Name"];
                        }
                    }
                }
            }

            // Accepts the filled display columns so the grid does not see them as pending edits.
            source.AcceptChanges();

            return source;
        }
    }


}
