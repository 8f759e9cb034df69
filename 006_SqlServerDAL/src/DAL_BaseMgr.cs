/*
 * Reads and writes user login and profile data in SQL Server by building typed SqlParameter arrays
 * and passing them, with a stored procedure name or an inline SQL statement, to CurrentDataAccess
 * from the base class. Login runs a stored procedure and reads its output parameters back by array
 * position, filling the user entity only on a success code. The other methods run parameterized
 * UPDATE or SELECT statements against the USER and UserInfo tables. They return a row-count flag,
 * a single scalar or one mapped entity.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Comm;
using IDAL;


namespace SqlServerDAL
{
    /// <summary>
    /// 基础功能数据访问类
    /// </summary>
    /// <remarks>
    ///     基础功能数据访问类
    /// </remarks>
    public class DAL_BaseMgr : DAL_BaseComm, IDAL_BaseMgr
    {
        /// <summary>
        /// 初始化一个<see cref="DAL_BaseMgr"/>类型的新实例
        /// </summary>
        /// <param name="conStr">数据库链接字符串</param>
        public DAL_BaseMgr(string conStr) : base(conStr) { }

        #region 登录

        /// <summary>
        /// 用户登录
        /// </summary>
        /// <param name="modelUser">待验证的用户实体</param>
        public int Login(Model.Model_User modelUser)
        {
            #region 构造参数

            // The -1 start value is overwritten from the @tag output parameter once the procedure
            // returns normally.
            int tag = -1;
            // The order is fixed because the outputs are read back by index below: @tag, @id and
            // @lastTime must stay at positions 2, 3 and 4.
            SqlParameter[] parameters = {
                  new SqlParameter { ParameterName = "@userName" , SqlDbType = SqlDbType.NVarChar , Size = 10 , Value = modelUser.UserLoginName },
                  new SqlParameter { ParameterName = "@userPsw"  , SqlDbType = SqlDbType.VarChar  , Size = 20 , Value = modelUser.UserLoginPwd },
                  new SqlParameter { ParameterName = "@tag"      , SqlDbType = SqlDbType.TinyInt                 , Direction = ParameterDirection.Output },
                  new SqlParameter { ParameterName = "@id"       , SqlDbType = SqlDbType.Int                     , Direction = ParameterDirection.Output },
                  new SqlParameter { ParameterName = "@lastTime" , SqlDbType = SqlDbType.DateTime                , Direction = ParameterDirection.Output },
            };

            #endregion

            #region 执行，返回结果

            // The procedure fills the three output parameters, and their Value fields are only set
            // once this call returns.
            CurrentDataAccess.ProcExecute("PROC_UserLOGIN", parameters);

            // The TinyInt output goes through ToString and int.Parse to become an int; if the
            // procedure leaves @tag as DBNull, the empty string makes int.Parse throw.
            tag = int.Parse(parameters[2].Value.ToString());
            // Only a tag of 1 copies the id and last login time into the entity; for any other
            // code the entity keeps its old values and the caller must rely on the returned code.
            if (tag == 1)
            {
                modelUser.Id = int.Parse(parameters[3].Value.ToString());
                // The direct cast needs @lastTime to hold a DateTime when the tag is 1; DBNull
                // there would throw InvalidCastException.
                modelUser.LastLoginTime = (DateTime)parameters[4].Value;
            }

            #endregion

            // The caller gets the procedure's raw code, for example 1 when the branch above ran.
            return tag;
        }

        #endregion

        #region 修改登录密码

        /// <summary>
        /// Changes the password only when the stored one matches oldPsw, reporting success as a
        /// bool.
        /// </summary>
        public bool ModifyPsw(int userId, string oldPsw, string newPsw)
        {
            #region 构造参数

            SqlParameter[] parameters = {
                  new SqlParameter { ParameterName = "@newPsw" , SqlDbType = SqlDbType.VarChar , Size = 20 , Value = newPsw },
                  new SqlParameter { ParameterName = "@oldPsw" , SqlDbType = SqlDbType.VarChar , Size = 20 , Value = oldPsw },
                  new SqlParameter { ParameterName = "@userId" , SqlDbType = SqlDbType.Int     , Value = userId },
            };

            #endregion

            #region SQL

            // The WHERE clause matches the id and the current password together, so a wrong old
            // password updates no rows instead of raising an error.
            string SQL = @"UPDATE [USER] SET UserLoginPsw=@newPsw WHERE Id=@userId AND UserLoginPsw=@oldPsw";

            #endregion

            #region 执行，返回结果

            // At least one updated row gives true; for example, a wrong old password gives 0 rows
            // and so false.
            return (CurrentDataAccess.ExecuteNonQuery(SQL, parameters) > 0);

            #endregion
        }

        #endregion

        #region 修改个人信息

        /// <summary>
        /// 修改个人资料
        /// </summary>
        /// <param name="userInfoModel">用户资料实体</param>
        public void ModifyMyInfo(Model.Model_UserInfo userInfoModel)
        {
            #region 构造参数

            // Every editable column is sent, so the UPDATE overwrites all of them with whatever
            // the entity holds, including blank fields.
            SqlParameter[] parameters = {
                 new SqlParameter { ParameterName = "@userId"    , SqlDbType = SqlDbType.Int                    , Value = userInfoModel.UserId } ,
                 new SqlParameter { ParameterName = "@name"      , SqlDbType = SqlDbType.NVarChar  , Size = 10  , Value = userInfoModel.Name } ,
                 new SqlParameter { ParameterName = "@sex"       , SqlDbType = SqlDbType.TinyInt                , Value = userInfoModel.Sex} ,
                 new SqlParameter { ParameterName = "@telphone"  , SqlDbType = SqlDbType.VarChar   , Size = 20  , Value = userInfoModel.Telphone } ,
                 new SqlParameter { ParameterName = "@qq"        , SqlDbType = SqlDbType.VarChar    , Size = 15  , Value = userInfoModel.qq } ,
                 new SqlParameter { ParameterName = "@email"     , SqlDbType = SqlDbType.NVarChar    , Size = 30  , Value = userInfoModel.email} ,
                 new SqlParameter { ParameterName = "@addr"      , SqlDbType = SqlDbType.NVarChar    , Size = 50  , Value = userInfoModel.addr } 
            };

            #endregion

            #region SQL

            // Rows are matched on UserId; an id with no UserInfo row updates nothing, and because
            // the row count is discarded the caller gets no signal.
            string SQL = @"UPDATE [USERInfo] SET Name=@name,Sex=@sex,Telphone=@telphone,QQ=@qq,email=@email,Addr=@addr WHERE UserId=@userId";

            #endregion

            #region 执行更新

            CurrentDataAccess.ExecuteNonQuery(SQL, parameters);

            #endregion
        }

        /// <summary>
        /// 根据用户id获取权限
        /// </summary>
        /// <param name="userId">用户id</param>
        /// <returns>权限级别</returns>
        public Model.PermissionLevel GetPermissionLevelByUserId(int userId)
        {
            string SQL = @"SELECT [PermissionLevel] FROM [UserInfo] WHERE UserId=@id";

            SqlParameter[] parameters = {	new SqlParameter { ParameterName = "@id" , SqlDbType = SqlDbType.Int , Value = userId } };

            // ExecuteScalar yields the first column of the first row, or null when no row matches;
            // LibSysUtils.ToInt32 turns that into the number cast below.
            object pl = CurrentDataAccess.ExecuteScalar(SQL, parameters);

            // The cast does not check that the number is a defined PermissionLevel member.
            return (Model.PermissionLevel)LibSysUtils.ToInt32(pl);
        }
        /// <summary>
        /// 根据用户id获取名称
        /// </summary>
        /// <param name="userId">用户id</param>
        /// <returns>用户名</returns>
        public string GetUserNameByUserId(int userId)
        {
            string SQL = @"SELECT [Name] FROM [UserInfo] WHERE UserId=@id";

            SqlParameter[] parameters = { new SqlParameter { ParameterName = "@id", SqlDbType = SqlDbType.Int, Value = userId } };

            // No matching row gives null, which becomes string.Empty below; a SQL NULL Name gives
            // DBNull, whose ToString is also empty.
            object name = CurrentDataAccess.ExecuteScalar(SQL, parameters);

            if (name == null)
                return string.Empty;
            return name.ToString();
        }
 
        #endregion

        #region 根据用户id获取用户详情信息

        /// <summary>
        /// Loads one user's profile through a data reader and returns null when no UserInfo row has
        /// this id.
        /// </summary>
        public Model.Model_UserInfo LoadMyInfoByUserId(int userId)
        {
            #region 变量
            Model.Model_UserInfo modelUserinfo = null;
            #endregion

            #region 构造参数

            SqlParameter[] parameters = {
                  new SqlParameter { ParameterName = "@userId" , SqlDbType = SqlDbType.Int , Value = userId }
            };

            #endregion

            #region SQL

            string SQL = @"SELECT Name,Sex,Telphone,PrincipalId,PermissionLevel,QQ,CreateTime,email,Addr FROM userInfo WHERE UserId=@userId;";

            #endregion

            #region 获取相关的基础权限信息

            // The reader keeps its connection open until it is disposed below.
            SqlDataReader dr = CurrentDataAccess.GetDataReader(SQL, parameters);
            // Only the first row is mapped; any further rows with the same UserId are ignored.
            if (dr.HasRows && dr.Read())
            {
                // PrincipalId is the only column checked for DBNull, where it maps to 0; DBNull in
                // Sex, PermissionLevel or CreateTime makes the parse throw.
                modelUserinfo = new Model.Model_UserInfo
                {
                    Name = dr["Name"].ToString(),
                    Sex = int.Parse(dr["Sex"].ToString()),
                    Telphone = dr["Telphone"].ToString(),
                    PrincipalId = Convert.IsDBNull(dr["PrincipalId"]) ? 0 : int.Parse(dr["PrincipalId"].ToString()),
                    PermLevel = (Model.PermissionLevel)int.Parse(dr["PermissionLevel"].ToString()),
                    qq=dr["QQ"].ToString(),
                    email=dr["email"].ToString(),
                    addr=dr["Addr"].ToString(),
                    createTime=DateTime.Parse( dr["CreateTime"].ToString ()),
                 };
            }
            // Releases the reader and the connection it holds before returning.
            dr.Dispose();
            dr.Close();

            #endregion

            // This is still null when the reader had no row.
            return modelUserinfo;
        }

        #endregion
    }
}
