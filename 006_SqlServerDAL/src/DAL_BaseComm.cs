/*
 * Builds one SQL batch of up to five lookup queries, chosen by the boolean flags, and runs it
 * through the data access object the constructor creates from the connection string. Each query
 * yields an Id column and a display Name column, and the whole batch comes back in one DataSet.
 */
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace SqlServerDAL
{
    public class DAL_BaseComm
    {
        /// <summary>
        /// 数据访问接口
        /// </summary>
        protected DataAccess CurrentDataAccess = null;

        /// <summary>
        /// 基础信息类
        /// </summary>
        private DAL_BaseComm()
        {

        }

        /// <summary>
        /// 基础信息类
        /// </summary>
        /// <param name="conStr"></param>
        public DAL_BaseComm(string conStr)
        {
            CurrentDataAccess = DataAccess.GetInstance(conStr);
        }

        /// <summary>
        /// 加载登陆所需的基础数据
        /// </summary>
        /// <returns></returns>
        public DataSet LoadBaseData(bool requireUser, bool requireStore, bool requireSeller, bool requireGoods, bool requireCard)
        {
            StringBuilder strsql = new StringBuilder(128);
            // Each query casts its code to text and joins it to the name with a full-width comma
            // and two spaces, so user 7 named Admin becomes "7，  Admin". Only users with
            // permission levels 0 to 3 are listed.
            if (requireUser)
                strsql.Append("SELECT UserId AS Id,(CAST(UserId AS Varchar) +'，  '+Name) AS Name FROM UserInfo WHERE PermissionLevel IN (0,1,2,3);");
            if (requireStore)
                strsql.Append("SELECT [StoreCode] AS Id,(CAST(StoreCode AS Varchar) +'，  '+[StoreName]) AS Name FROM [StoreData];");
            if (requireSeller)
                strsql.Append("SELECT [SellerCode] AS Id,(CAST(SellerCode AS Varchar) +'，  '+SellerName) AS Name FROM [SellerData];");
            if (requireGoods)
                strsql.Append("SELECT [GoodsCode] AS Id,(CAST(GoodsCode AS Varchar) +'，  '+GoodsName) AS Name FROM [GoodsData];");
            if (requireCard)
                strsql.Append("SELECT [CardCode] AS Id,(CAST(CardCode AS Varchar) +'，  '+CardholderName) AS Name FROM [CardData];");
            
            // Table positions depend on which flags are set: with only stores and goods requested,
            // stores come first and goods second.
            return CurrentDataAccess.GetDataSet(strsql.ToString(), null);
        }
    }
}
