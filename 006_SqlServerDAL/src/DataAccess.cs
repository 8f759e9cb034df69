/*
 * Runs parameterized SQL text and stored procedures against SQL Server through one shared instance
 * built from the first connection string given to GetInstance. Each call opens a new SqlConnection
 * from that stored string, attaches the caller's parameters to a new SqlCommand, executes it and
 * disposes the connection. GetDataReader is the exception: it hands its open connection to the
 * reader it returns. Output parameters are filled in the caller's own objects, so callers read
 * results from their parameter array after the call.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Transactions;

namespace SqlServerDAL
{
    public class DataAccess : IDAL.IDataAccess
    {
        /// <summary>
        /// This is set once by the constructor and is the only state each call uses to open its
        /// connection.
        /// </summary>
        string m_conStr = string.Empty;

        #region 单件模式
        /// <summary>
        /// This is the lock object guarding creation of the shared instance.
        /// </summary>
        private static object syncObj = new object();

        /// <summary>
        /// 单件实例
        /// </summary>
        static DataAccess m_Instance = null;
        
        /// <summary>
        /// 初始化数据访问类
        /// </summary>
        /// <param name="conStr">数据库连接字符串</param>
        private DataAccess(string conStr)
        {
            m_conStr = conStr;
        }

        /// <summary>
        /// 获得实例
        /// </summary>
        /// <returns>数据访问类实例</returns>
        public static DataAccess GetInstance(string conStr)
        {
            // Holding the lock for the whole check means threads calling at the same moment create
            // only one instance. The first caller's conStr is kept, and the conStr passed on later
            // calls is ignored.
            lock (syncObj)
            {
                if (m_Instance == null)
                {
                    lock (syncObj)
                    {
                        m_Instance = new DataAccess(conStr);
                    }
                }
            }
            return m_Instance;
        }
        #endregion

        #region  执行流程

        /// <summary>
        /// 执行存储过程
        /// </summary>
        /// <param name="procName">存储过程名称</param>
        /// <param name="parameters">Sql参数集</param>
        /// <returns>无</returns>
        public void ProcExecute(string procName, IList<SqlParameter> parameters)
        {
            // The using blocks dispose the command and the connection even when execution throws.
            using (SqlConnection con = new SqlConnection(m_conStr))
            {
                using (SqlCommand cmd = new SqlCommand ())
                {
                    cmd.Connection = con;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = procName;

                    // Parameters are attached before execution; output and return-value parameters
                    // receive their values during ExecuteNonQuery.
                    this.cmdAddParameters(cmd, parameters);
                    con.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        #endregion

        #region 执行SQL SELECT
        /// <summary>
        /// 执行查询，返回SqlDataReader
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <param name="parameters">SqlParameter集合</param>
        /// <returns>SqlDataReader</returns>
        public SqlDataReader GetDataReader(string sql, IList<SqlParameter> parameters)
        {
            // The connection is not in a using block because it must stay open after this method
            // returns, for the reader to use.
            SqlConnection con = new SqlConnection(m_conStr);
            try
            {
                SqlCommand cmd = new SqlCommand(sql, con);
                this.cmdAddParameters(cmd, parameters);
                con.Open();
                // CloseConnection ties the connection to the reader, so closing or disposing the
                // reader closes the connection. The caller therefore owns that disposal.
                return cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                // If anything fails before a reader exists, nothing else would release the
                // connection. It is disposed here and the original exception is rethrown
                // unchanged.
                con.Dispose();
                throw;
            }
        }

        /// <summary>
        /// 执行查询 返回DataTable
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <param name="parameters">SqlParameter集合</param>
        /// <returns>数据集</returns>
        public DataTable GetDataTable(string sql, IList<SqlParameter> parameters)
        {
            using (SqlConnection con = new SqlConnection(m_conStr))
            {
                using (SqlCommand cmd = new SqlCommand(sql, con))
                {
                    this.cmdAddParameters(cmd, parameters);

                    // The adapter runs the command on the connection already opened below. Fill
                    // leaves an already open connection open, and the using block closes it.
                    SqlDataAdapter sda = new SqlDataAdapter();
                    sda.SelectCommand = cmd;

                    DataTable dt = new DataTable();
                    con.Open();
                    sda.Fill(dt);

                    // AcceptChanges marks every loaded row as unchanged, so the returned table
                    // reports no pending edits.
                    dt.AcceptChanges();
                    return dt;
                }
            }
            
        }

        /// <summary>
        /// 执行查询，返回DataSet
        /// </summary>
        /// <param name="sqls">SQL语句</param>
        /// <param name="parameters">SqlParameter集合</param>
        /// <returns>数据集</returns>
        public DataSet GetDataSet(string sqls, IList<SqlParameter> parameters)
        {
            using (SqlConnection con = new SqlConnection(m_conStr))
            {
                using (SqlCommand cmd = new SqlCommand(sqls, con))
                {
                    this.cmdAddParameters(cmd, parameters);

                    SqlDataAdapter sda = new SqlDataAdapter();
                    sda.SelectCommand = cmd;

                    DataSet ds = new DataSet();
                    con.Open();
                    // Fill creates one DataTable per result set, so a batch of two SELECT
                    // statements returns a DataSet with two tables.
                    sda.Fill(ds);

                    ds.AcceptChanges();
                    return ds;
                }
            }
        }

        /// <summary>
        /// 执行查询，返回首行首列
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <param name="parameters">SqlParameter集合</param>
        /// <returns>首行首列的值</returns>
        public object ExecuteScalar(string sql, IList<SqlParameter> parameters)
        {
            using (SqlConnection con = new SqlConnection(m_conStr))
            {
                using (SqlCommand cmd = new SqlCommand(sql, con))
                {
                    this.cmdAddParameters(cmd, parameters);
                    con.Open();
                    // This returns null when the query yields no rows and DBNull when the first
                    // value is SQL NULL.
                    return cmd.ExecuteScalar();
                }
            }
        }
        #endregion

        #region 执行SQL DELETE UPDATE INSERT

        /// <summary>
        /// 执行新增、修改、删除
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <param name="parameters">SqlParameter集合</param>
        /// <returns>受影响的行数</returns>
        public int ExecuteNonQuery(string sql, IList<SqlParameter> parameters)
        {
            using (SqlConnection con = new SqlConnection(m_conStr))
            {
                using (SqlCommand cmd = new SqlCommand(sql, con))
                {
                    this.cmdAddParameters(cmd, parameters);
                    con.Open();
                    // The count is the number of affected rows; for statements that affect none it
                    // is 0.
                    return cmd.ExecuteNonQuery();
                }
            }
        }
        #endregion
        /// <summary>
        /// 给SqlCommand添加参数
        /// </summary>
        /// <param name="cmd">SqlCommand</param>
        /// <param name="parameters">SqlParameter集合</param>
        private void cmdAddParameters(SqlCommand cmd, IList<SqlParameter> parameters)
        {
            // A null or empty list adds nothing, so SQL without placeholders can pass either.
            if (parameters != null && parameters.Count > 0)
            {
                foreach (SqlParameter parameter in parameters)
                {
                    // A SqlParameter can belong to only one command's collection at a time.
                    // Passing the same parameter objects to a second command while another
                    // collection still holds them throws ArgumentException.
                    cmd.Parameters.Add(parameter);
                }
            }
        }
    }
}
