/*
 * Queries stock records by joining GoodsStoreData to GoodsData and StoreData on their codes, so
 * each row shows goods name, store name, price and quantity. Optional goods-name and store-name
 * filters become substring LIKE conditions joined with AND.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Model;
using IDAL;
using Comm;

namespace SqlServerDAL
{
    /// <summary>
    /// Pairs one SQL text with its parameters; the list is created up front so items can be added
    /// without a null check.
    /// </summary>
    public class Sql_SqlParameters_Map
    {
        public string Sql;
        public List<SqlParameter> lstParams = new List<SqlParameter>();
    }

    /// <summary>
    /// 进销存ＤＡＬ接口层实现
    /// </summary>
    public class DAL_GoodsInfoMgr : DAL_BaseComm, IDAL_GoodsInfoMgr
    {
        public DAL_GoodsInfoMgr(string conStr) : base(conStr) { }

        /// <summary>
        /// Inner joins drop stock rows whose goods or store code has no match in GoodsData or
        /// StoreData.
        /// </summary>
        public DataTable GetGoodsStoreData(SM_GoodsStoreData sm_GoodsStoreData)
        {
            StringBuilder selectSqlStr = new StringBuilder(126);
            selectSqlStr.Append("SELECT B.[GoodsName],C.[StoreName],[Price],[Quantity] FROM [GoodsStoreData] A ");
            selectSqlStr.Append(" INNER JOIN GoodsData B ON A.GoodsCode=B.GoodsCode ");
            selectSqlStr.Append(" INNER JOIN StoreData C ON A.StoreCode=C.StoreCode ");

            bool isWhereAdded = false;
            List<SqlParameter> lstSqlParameter = null;


            if (!string.IsNullOrEmpty(sm_GoodsStoreData.GoodsName))
            {
                if (!isWhereAdded)
                {
                    isWhereAdded = true;
                    selectSqlStr.Append(" WHERE ");
                    lstSqlParameter = new List<SqlParameter>();
                }
                else
                {
                    selectSqlStr.Append(" AND ");
                }

                // Example: GoodsName "pen" and StoreName "East" give WHERE B.GoodsName LIKE
                // @goodsName AND C.StoreName LIKE @storeName with values %pen% and %East%. With
                // neither filter set, the parameter list stays null.
                lstSqlParameter.Add(new SqlParameter() { ParameterName = "@goodsName", SqlDbType = SqlDbType.VarChar, Size = 22, Value = string.Format("%{0}%", sm_GoodsStoreData.GoodsName) });
                selectSqlStr.Append(" B.GoodsName LIKE @goodsName ");
            }

            if (!string.IsNullOrEmpty(sm_GoodsStoreData.StoreName))
            {
                if (!isWhereAdded)
                {
                    isWhereAdded = true;
                    selectSqlStr.Append(" WHERE ");
                    lstSqlParameter = new List<SqlParameter>();
                }
                else
                {
                    selectSqlStr.Append(" AND ");
                }

                lstSqlParameter.Add(new SqlParameter() { ParameterName = "@storeName", SqlDbType = SqlDbType.VarChar, Size = 22, Value = string.Format("%{0}%", sm_GoodsStoreData.StoreName) });
                selectSqlStr.Append(" C.StoreName LIKE @storeName ");
            }

            return CurrentDataAccess.GetDataTable(selectSqlStr.ToString(), lstSqlParameter);
        }
    }
}
