/*
 * Reads and writes users in SQL Server, where each user is a login row in [User] plus a profile
 * row in UserInfo whose UserId equals the login row's Id. Insert, update and delete each run their
 * statements inside a TransactionScope that is completed only after every statement has returned.
 * The load methods build parameterised SELECTs, add WHERE clauses only for filled search fields,
 * and expand comma-separated id lists through AppendIdList. All SQL goes through CurrentDataAccess
 * from DAL_BaseComm.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Transactions;
using Model;
using IDAL;

namespace SqlServerDAL
{
    /// <summary>
    /// 用户管理数据访问类
    /// </summary>
    public class DAL_UserMgr : DAL_BaseComm, IDAL_UserMgr
    {
        public DAL_UserMgr(string conStr) : base(conStr) { }

        #region 新增、修改、删除用户

        /// <summary>
        /// 插入用户数据，登录名已存在时返回Repeat，不写入任何数据
        /// </summary>
        public EnumError InsertUserInfo(Model_User userModel, Model_UserInfo userInfoModel)
        {
            // The duplicate check runs before the transaction opens, and a count above zero
            // returns Repeat with nothing written.
            object count = CurrentDataAccess.ExecuteScalar("SELECT COUNT(*) FROM [User] WHERE UserLoginName=@loginName", new SqlParameter[] { LoginNameParameter(userModel) });
            if (Convert.ToInt32(count) > 0)
                return EnumError.Repeat;

            // 登录信息和用户资料在同一事务中写入，用户资料的UserId取新登录记录的Id
            using (TransactionScope tran = new TransactionScope())
            {
                SqlParameter[] userParameters = {
                      LoginNameParameter(userModel),
                      new SqlParameter { ParameterName = "@loginPsw"  , SqlDbType = SqlDbType.VarChar  , Size = 20 , Value = userModel.UserLoginPwd }
                };
                CurrentDataAccess.ExecuteNonQuery("INSERT INTO [User](UserLoginName,UserLoginPsw,LastLoginTime) VALUES(@loginName,@loginPsw,GETDATE())", userParameters);

                // The new Id is looked up again by login name, which the count check above left
                // unique. It is written into the caller's userInfoModel before that model's
                // parameters are built.
                userInfoModel.UserId = Convert.ToInt32(CurrentDataAccess.ExecuteScalar("SELECT Id FROM [User] WHERE UserLoginName=@loginName", new SqlParameter[] { LoginNameParameter(userModel) }));

                string SQL = @"INSERT INTO UserInfo(UserId,Name,Sex,Telphone,PrincipalId,PermissionLevel,QQ,CreateTime,email,Addr) VALUES(@userId,@name,@sex,@telphone,@principalId,@permissionLevel,@qq,GETDATE(),@email,@addr)";
                CurrentDataAccess.ExecuteNonQuery(SQL, BuildUserInfoParameters(userInfoModel));
                // Leaving the using block without Complete, for example after an exception in
                // either insert, rolls the scope back instead of committing it.
                tran.Complete();
            }

            return EnumError.None;
        }

        /// <summary>
        /// 修改用户的登录信息和用户资料
        /// </summary>
        public void UpdateUserInfo(Model_User userModel, Model_UserInfo userInfoModel)
        {
            // The @userId used in both WHERE clauses comes from userInfoModel.UserId, and
            // userModel.Id is never read, so the profile model also decides which login row
            // changes.
            List<SqlParameter> parameters = BuildUserInfoParameters(userInfoModel);
            parameters.Add(LoginNameParameter(userModel));
            parameters.Add(new SqlParameter { ParameterName = "@loginPsw", SqlDbType = SqlDbType.VarChar, Size = 20, Value = userModel.UserLoginPwd });

            // Both statements travel in one command and share one parameter list, and every listed
            // column is overwritten with the model's value.
            string SQL = @"UPDATE [User] SET UserLoginName=@loginName,UserLoginPsw=@loginPsw WHERE Id=@userId;"
                + "UPDATE UserInfo SET Name=@name,Sex=@sex,Telphone=@telphone,PrincipalId=@principalId,PermissionLevel=@permissionLevel,QQ=@qq,email=@email,Addr=@addr WHERE UserId=@userId;";

            using (TransactionScope tran = new TransactionScope())
            {
                CurrentDataAccess.ExecuteNonQuery(SQL, parameters);
                tran.Complete();
            }
        }

        /// <summary>
        /// 删除用户的用户资料和登录信息
        /// </summary>
        public void DeleteUserInfo(int userId)
        {
            SqlParameter[] parameters = {
                  new SqlParameter { ParameterName = "@userId" , SqlDbType = SqlDbType.Int , Value = userId }
            };

            using (TransactionScope tran = new TransactionScope())
            {
                // One @userId parameter serves both statements, and the profile row is removed
                // before the login row.
                CurrentDataAccess.ExecuteNonQuery("DELETE FROM UserInfo WHERE UserId=@userId;DELETE FROM [User] WHERE Id=@userId;", parameters);
                tran.Complete();
            }
        }

        #endregion

        #region 加载用户数据

        /// <summary>
        /// 加载所有负责人，escapeIds中的用户除外
        /// </summary>
        public DataTable LoadAllPrincipal(string escapeIds)
        {
            StringBuilder selectSqlStr = new StringBuilder("SELECT UserId,Name FROM UserInfo WHERE PermissionLevel=@permissionLevel");
            List<SqlParameter> lstSqlParameter = new List<SqlParameter>();
            // Only users at the Principal level are returned.
            lstSqlParameter.Add(new SqlParameter { ParameterName = "@permissionLevel", SqlDbType = SqlDbType.TinyInt, Value = (int)PermissionLevel.Principal });

            // Trimming commas and spaces first means that "" or ", ," adds no exclusion, while
            // "12" becomes "AND UserId NOT IN (@id0)". A null escapeIds throws at Trim.
            if (!string.IsNullOrEmpty(escapeIds.Trim(',', ' ')))
            {
                selectSqlStr.Append(" AND UserId NOT IN ");
                AppendIdList(selectSqlStr, lstSqlParameter, escapeIds);
            }

            return CurrentDataAccess.GetDataTable(selectSqlStr.ToString(), lstSqlParameter);
        }

        /// <summary>
        /// 根据ids（逗号分隔）加载用户编号和姓名
        /// </summary>
        public DataTable LoadAllPrincipalByIds(string ids)
        {
            StringBuilder selectSqlStr = new StringBuilder("SELECT UserId,Name FROM UserInfo WHERE UserId IN ");
            List<SqlParameter> lstSqlParameter = new List<SqlParameter>();
            // There is no emptiness check here, so an ids string without entries leaves "IN ()",
            // which SQL Server rejects.
            AppendIdList(selectSqlStr, lstSqlParameter, ids);

            return CurrentDataAccess.GetDataTable(selectSqlStr.ToString(), lstSqlParameter);
        }

        /// <summary>
        /// 根据搜索条件加载用户数据，登录名和姓名模糊匹配，性别为-1、权限为None时不作条件
        /// </summary>
        public DataTable LoadUserData(SM_UserInfo sm_userInfo)
        {
            StringBuilder selectSqlStr = new StringBuilder(256);
            selectSqlStr.Append("SELECT A.UserId,B.UserLoginName AS LoginName,A.Name,A.Sex,A.Telphone,A.PrincipalId,A.PermissionLevel,A.QQ,A.email,A.Addr,A.CreateTime ");
            // The alias LoginName is the column name that UserDetailFrm reads from each row, and
            // the inner join leaves out any user that lacks either of the two rows.
            selectSqlStr.Append(" FROM UserInfo A INNER JOIN [User] B ON A.UserId=B.Id ");

            List<SqlParameter> lstSqlParameter = new List<SqlParameter>();
            List<string> lstWhere = new List<string>();

            if (!string.IsNullOrEmpty(sm_userInfo.LoginName))
            {
                lstWhere.Add(" B.UserLoginName LIKE @loginName ");
                // Wrapping the text in % gives a contains match, so "ad" is sent as "%ad%".
                lstSqlParameter.Add(new SqlParameter { ParameterName = "@loginName", SqlDbType = SqlDbType.NVarChar, Size = 20, Value = string.Format("%{0}%", sm_userInfo.LoginName) });
            }
            if (!string.IsNullOrEmpty(sm_userInfo.Name))
            {
                lstWhere.Add(" A.Name LIKE @name ");
                lstSqlParameter.Add(new SqlParameter { ParameterName = "@name", SqlDbType = SqlDbType.NVarChar, Size = 20, Value = string.Format("%{0}%", sm_userInfo.Name) });
            }
            // -1 is the any-sex value, which UserDetailFrm produces from the first entry of its
            // search combo.
            if (sm_userInfo.Sex != -1)
            {
                lstWhere.Add(" A.Sex=@sex ");
                lstSqlParameter.Add(new SqlParameter { ParameterName = "@sex", SqlDbType = SqlDbType.TinyInt, Value = sm_userInfo.Sex });
            }
            if (sm_userInfo.PermLevel != PermissionLevel.None)
            {
                lstWhere.Add(" A.PermissionLevel=@permissionLevel ");
                lstSqlParameter.Add(new SqlParameter { ParameterName = "@permissionLevel", SqlDbType = SqlDbType.TinyInt, Value = (int)sm_userInfo.PermLevel });
            }

            // Clauses are joined with AND, so every filled field must match, and with none filled
            // every user is returned.
            if (lstWhere.Count > 0)
                selectSqlStr.Append(" WHERE ").Append(string.Join(" AND ", lstWhere));

            return CurrentDataAccess.GetDataTable(selectSqlStr.ToString(), lstSqlParameter);
        }

        #endregion

        #region 内部方法

        /// <summary>
        /// 登录名参数；SqlParameter不能加入两个命令，所以每次新建
        /// </summary>
        private SqlParameter LoginNameParameter(Model_User userModel)
        {
            return new SqlParameter { ParameterName = "@loginName", SqlDbType = SqlDbType.NVarChar, Size = 10, Value = userModel.UserLoginName };
        }

        /// <summary>
        /// 用户资料的参数，插入和修改共用
        /// </summary>
        private List<SqlParameter> BuildUserInfoParameters(Model_UserInfo userInfoModel)
        {
            // Each parameter takes its value from the model as it is, with PermLevel cast to int
            // for the TinyInt column. InsertUserInfo sets UserId on the model before calling this.
            return new List<SqlParameter> {
                 new SqlParameter { ParameterName = "@userId"          , SqlDbType = SqlDbType.Int                   , Value = userInfoModel.UserId } ,
                 new SqlParameter { ParameterName = "@name"            , SqlDbType = SqlDbType.NVarChar  , Size = 10 , Value = userInfoModel.Name } ,
                 new SqlParameter { ParameterName = "@sex"             , SqlDbType = SqlDbType.TinyInt               , Value = userInfoModel.Sex } ,
                 new SqlParameter { ParameterName = "@telphone"        , SqlDbType = SqlDbType.VarChar   , Size = 20 , Value = userInfoModel.Telphone } ,
                 new SqlParameter { ParameterName = "@principalId"     , SqlDbType = SqlDbType.Int                   , Value = userInfoModel.PrincipalId } ,
                 new SqlParameter { ParameterName = "@permissionLevel" , SqlDbType = SqlDbType.TinyInt               , Value = (int)userInfoModel.PermLevel } ,
                 new SqlParameter { ParameterName = "@qq"              , SqlDbType = SqlDbType.VarChar   , Size = 15 , Value = userInfoModel.qq } ,
                 new SqlParameter { ParameterName = "@email"           , SqlDbType = SqlDbType.NVarChar  , Size = 30 , Value = userInfoModel.email } ,
                 new SqlParameter { ParameterName = "@addr"            , SqlDbType = SqlDbType.NVarChar  , Size = 50 , Value = userInfoModel.addr }
            };
        }

        /// <summary>
        /// SQL参数无法自动拆分，逗号分隔的id逐个编号为参数，例如"5,5,7"得到"(@id0,@id1,@id2)"
        /// </summary>
        private void AppendIdList(StringBuilder sqlStr, List<SqlParameter> lstSqlParameter, string ids)
        {
            // RemoveEmptyEntries drops the blanks left by doubled commas, so "5,,7" gives
            // "(@id0,@id1)". Each entry is trimmed and parsed as an int, and a non-numeric entry
            // throws a FormatException.
            string[] arrIds = ids.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            sqlStr.Append("(");
            for (int i = 0; i < arrIds.Length; i++)
            {
                // Names restart at @id0 on each call, so a command can take only one list built
                // here without the names clashing.
                string paramId = string.Format("@id{0}", i);
                if (i > 0)
                    sqlStr.Append(",");
                sqlStr.Append(paramId);
                lstSqlParameter.Add(new SqlParameter { ParameterName = paramId, SqlDbType = SqlDbType.Int, Value = int.Parse(arrIds[i].Trim()) });
            }
            sqlStr.Append(")");
        }

        #endregion
    }
}
