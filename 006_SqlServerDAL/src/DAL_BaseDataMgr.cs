/*
 * Reads and saves four kinds of master data (sellers, goods, stores and cards), whose tables share
 * the layout Id, code, name, Remark and differ only in table and column names. Each public
 * Load/Save method only forwards to LoadBaseData or InnerSaveData with a BaseDataType, and those
 * helpers pick the table-specific SQL in a switch before building parameterized statements.
 * Loading turns optional code and name filters into LIKE conditions. Saving first looks up codes
 * that would clash with existing rows, and only when none clash runs every insert, update and
 * delete inside one TransactionScope. Database calls go through CurrentDataAccess from the
 * DAL_BaseComm base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Model;
using IDAL;
using Comm;
using System.Transactions;

namespace SqlServerDAL
{
    /// <summary>
    /// 数据表ＤＡＬ接口层实现
    /// </summary>
    public class DAL_BaseDataMgr : DAL_BaseComm, IDAL_BaseDataMgr
    {
        /// <summary>
        /// The connection string is handed to DAL_BaseComm, which supplies the CurrentDataAccess
        /// object both helpers use.
        /// </summary>
        public DAL_BaseDataMgr(string conStr) : base(conStr) { }

        /// <summary>
        /// The result has the columns Id, SellerCode, SellerName and Remark, as selected in
        /// LoadBaseData.
        /// </summary>
        public DataTable LoadSellerData(SM_BaseSearchModel sm_BaseSearchModel)
        {
            return LoadBaseData(sm_BaseSearchModel, BaseDataType.Seller);
        }

        /// <summary>
        /// Returns the codes that block the save; an empty list means nothing clashed and the batch
        /// was run, or that the input was empty.
        /// </summary>
        public List<string> SaveSellerData(List<Model_BaseData> lstSellerData)
        {
            return InnerSaveData(lstSellerData, BaseDataType.Seller);
        }

        /// <summary>
        /// Same flow as the seller pair, against GoodsData with GoodsCode and GoodsName.
        /// </summary>
        public DataTable LoadGoodsData(SM_BaseSearchModel sm_BaseSearchModel)
        {
            return LoadBaseData(sm_BaseSearchModel, BaseDataType.Goods);
        }

        public List<string> SaveGoodsData(List<Model_BaseData> lstGoodsData)
        {
            return InnerSaveData(lstGoodsData, BaseDataType.Goods);
        }

        public DataTable LoadStoreData(SM_BaseSearchModel sm_BaseSearchModel)
        {
            return LoadBaseData(sm_BaseSearchModel, BaseDataType.Store);
        }

        public List<string> SaveStoreData(List<Model_BaseData> lstStoreData)
        {
            return InnerSaveData(lstStoreData, BaseDataType.Store);
        }

        /// <summary>
        /// Cards use CardholderName as their name column, so name filters and saved names go to
        /// that column.
        /// </summary>
        public List<string> SaveCardData(List<Model_BaseData> lstCardData)
        {
            return InnerSaveData(lstCardData, BaseDataType.Card);
        }

        public DataTable LoadCardData(SM_BaseSearchModel sm_BaseSearchModel)
        {
            return LoadBaseData(sm_BaseSearchModel, BaseDataType.Card);
        }

        #region 内部方法

        /*
         * LoadBaseData和InnerSaveData
         * 由于卖家、商品、仓库、卡信息基本上结构相似，只有表名和主字段不一样，因此做了统一处理
         */ 
        private DataTable LoadBaseData(SM_BaseSearchModel sm_BaseSearchModel, BaseDataType baseDataType)
        {
            string selectStr = string.Empty;
            string codeName = string.Empty;
            string nameName = string.Empty;

            // Only the four BaseDataType values listed here get SQL; the three strings chosen here
            // drive every later step.
            switch (baseDataType)
            {
                case BaseDataType.Seller:
                    selectStr = @"SELECT [Id],[SellerCode],[SellerName],[Remark] FROM [SellerData]";
                    codeName = "SellerCode";
                    nameName = "SellerName";
                    break;
                case BaseDataType.Goods:
                    selectStr = @"SELECT [Id],[GoodsCode],[GoodsName],[Remark] FROM [GoodsData]";
                    codeName = "GoodsCode";
                    nameName = "GoodsName";
                    break;
                case BaseDataType.Store:
                    selectStr = @"SELECT [Id],[StoreCode],[StoreName],[Remark] FROM [StoreData]";
                    codeName = "StoreCode";
                    nameName = "StoreName";
                    break;
                case BaseDataType.Card:
                    selectStr = @"SELECT [Id],[CardCode],[CardholderName],[Remark] FROM [CardData]";
                    codeName = "CardCode";
                    nameName = "CardholderName";
                    break;
            }

            // Parameter names are the lowercased column names, so GoodsCode gives @goodscode.
            string paramCode = string.Format("@{0}", codeName.ToLower());
            string paramName = string.Format("@{0}", nameName.ToLower());

            StringBuilder selectSqlStr = new StringBuilder(126);
            selectSqlStr.Append(selectStr);

            // isWhereAdded makes the first condition open with WHERE and any later one join with
            // AND. The parameter list is created only at that point, so with no filter set, null
            // is passed on.
            bool isWhereAdded = false;
            List<SqlParameter> lstSqlParameter = null;

            // 编码查询条件
            if (!string.IsNullOrEmpty(sm_BaseSearchModel.Code))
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

                // The value is wrapped in % so the match is a substring search: Code "A1" becomes
                // "%A1%" and matches A1, XA12 and so on.
                lstSqlParameter.Add(new SqlParameter() { ParameterName = paramCode, SqlDbType = SqlDbType.VarChar, Size = 22, Value = string.Format("%{0}%", sm_BaseSearchModel.Code) });
                selectSqlStr.AppendFormat(" {0} LIKE {1} ", codeName, paramCode);
            }

            // 名称查询条件
            if (!string.IsNullOrEmpty(sm_BaseSearchModel.Name))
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

                // The name filter is declared NVarChar, a Unicode type, while the code filter is
                // VarChar.
                lstSqlParameter.Add(new SqlParameter() { ParameterName = paramName, SqlDbType = SqlDbType.NVarChar, Size = 22, Value = string.Format("%{0}%", sm_BaseSearchModel.Name) });
                selectSqlStr.AppendFormat(" {0} LIKE {1} ", nameName, paramName);
            }

            // Example: for sellers with Code "A1" and Name "Bo" the text ends in WHERE SellerCode
            // LIKE @sellercode AND SellerName LIKE @sellername, with values %A1% and %Bo%.
            return CurrentDataAccess.GetDataTable(selectSqlStr.ToString(), lstSqlParameter);

        }

        /// <summary>
        /// Checks code uniqueness for the whole batch before writing anything, then applies each
        /// item's operation in list order. When the returned list of clashing codes is non-empty,
        /// no write statement has been run.
        /// </summary>
        private List<string> InnerSaveData(List<Model_BaseData> lstBaseData, BaseDataType baseDataType)
        {
            string codeName = string.Empty;
            string nameName = string.Empty;
            string checkCodeSql = string.Empty;
            string updateSql = string.Empty;
            string insertSql = string.Empty;
            string deleteSql = string.Empty;

            // The insert and update SQL use the lowercased column names as parameter names, which
            // must match the names built for the parameter arrays further down.
            switch (baseDataType)
            {
                case BaseDataType.Seller:
                    codeName = "SellerCode";
                    nameName = "SellerName";
                    checkCodeSql = @"SELECT [SellerCode] FROM [SellerData]";
                    insertSql = string.Format("INSERT INTO [SellerData]([SellerCode],[SellerName],[Remark]) VALUES (@{0},@{1},@remark)", codeName.ToLower(), nameName.ToLower());
                    updateSql = string.Format("UPDATE [SellerData] SET SellerCode=@{0},SellerName=@{1},Remark=@remark WHERE Id=@id", codeName.ToLower(), nameName.ToLower());
                    deleteSql = "DELETE FROM [SellerData] WHERE Id=@id";
                    break;
                case BaseDataType.Goods:
                    codeName = "GoodsCode";
                    nameName = "GoodsName";
                    checkCodeSql = @"SELECT [GoodsCode] FROM [GoodsData]";
                    insertSql = string.Format("INSERT INTO [GoodsData]([GoodsCode],[GoodsName],[Remark]) VALUES (@{0},@{1},@remark)", codeName.ToLower(), nameName.ToLower());
                    updateSql = string.Format("UPDATE [GoodsData] SET GoodsCode=@{0},GoodsName=@{1},Remark=@remark WHERE Id=@id", codeName.ToLower(), nameName.ToLower());
                    deleteSql = "DELETE FROM [GoodsData] WHERE Id=@id";
                    break;
                case BaseDataType.Store:
                    codeName = "StoreCode";
                    nameName = "StoreName";
                    checkCodeSql = @"SELECT [StoreCode] FROM [StoreData]";
                    insertSql = string.Format("INSERT INTO [StoreData]([StoreCode],[StoreName],[Remark]) VALUES (@{0},@{1},@remark)", codeName.ToLower(), nameName.ToLower());
                    updateSql = string.Format("UPDATE [StoreData] SET StoreCode=@{0},StoreName=@{1},Remark=@remark WHERE Id=@id", codeName.ToLower(), nameName.ToLower());
                    deleteSql = "DELETE FROM [StoreData] WHERE Id=@id";
                    break;
                case BaseDataType.Card:
                    codeName = "CardCode";
                    nameName = "CardholderName";
                    checkCodeSql = @"SELECT [CardCode] FROM [CardData]";
                    insertSql = string.Format("INSERT INTO [CardData]([CardCode],[CardholderName],[Remark]) VALUES (@{0},@{1},@remark)", codeName.ToLower(), nameName.ToLower());
                    updateSql = string.Format("UPDATE [CardData] SET CardCode=@{0},CardholderName=@{1},Remark=@remark WHERE Id=@id", codeName.ToLower(), nameName.ToLower());
                    deleteSql = "DELETE FROM [CardData] WHERE Id=@id";
                    break;
            }

            List<string> lstDuplicateCode = new List<string>();
            // An empty input skips every database call and returns an empty list.
            if (lstBaseData.Count > 0)
            {
                /*
                 * （新增和修改时check）
                 * 先尝试取得编码的存在项，以便进行后续判断
                 * SQL参数无法自动拆分，所以需要手动编写代码
                 */
                StringBuilder selectSqlStr = new StringBuilder(128);
                List<string> lstOldCode = new List<string>();

                selectSqlStr.Append(checkCodeSql);
                // Builds, for example, SELECT [SellerCode] FROM [SellerData] WHERE SellerCode IN
                // (@sellercode0,@sellercode2), with one parameter per code to check, because a
                // single parameter cannot carry a list.
                selectSqlStr.AppendFormat(" WHERE {0} IN (", codeName);

                List<SqlParameter> lstSqlParameter = new List<SqlParameter>();
                bool isWhereAdded = false;
                for (int i = 0, cnt = lstBaseData.Count; i < cnt; i++)
                {
                    // Only inserts, and updates that change the code, need checking; updates that
                    // keep their code and deletes add no parameter.
                    Model_BaseData sd = lstBaseData[i];
                    // 新增或修改时，作编码check
                    if (sd.operation == Operation.Insert || (sd.operation == Operation.Update&&sd.Code!=sd.OldCode))
                    {
                        if (!isWhereAdded)
                        {
                            isWhereAdded = true;
                        }
                        else
                        {
                            selectSqlStr.Append(",");
                        }
                        // The suffix is the item's index in the whole list, so names stay unique
                        // even when skipped items leave gaps in the numbering.
                        string paramCode = string.Format("@{0}{1}", codeName.ToLower(), i.ToString());
                        selectSqlStr.Append(paramCode);
                        lstSqlParameter.Add(new SqlParameter() { ParameterName = paramCode, SqlDbType = SqlDbType.VarChar, Size = 20, Value = sd.Code });
                    }

                    // 修改时如果编码有变化或删除时，记录原编码作后续处理
                    if ((sd.operation == Operation.Update && string.Compare(sd.OldCode, sd.Code) != 0) || sd.operation == Operation.Delete)
                    {
                        // Codes this batch frees (the old code of a renamed row, or the code of a
                        // deleted row) are collected so that a clash against them can be ignored
                        // below.
                        lstOldCode.Add(sd.OldCode);
                    }
                }
                // The closing parenthesis is always appended, but the query runs only if at least
                // one parameter was added.
                selectSqlStr.Append(")");

                if (isWhereAdded)
                {
                    // 执行结果对数据进行筛选
                    SqlDataReader reader = CurrentDataAccess.GetDataReader(selectSqlStr.ToString(), lstSqlParameter);
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // Each returned row is a code already stored in the table that one of
                            // the checked items wants to use.
                            lstDuplicateCode.Add(reader[codeName].ToString());
                        }
                    }
                    reader.Dispose();
                    reader.Close();

                    // 去除已改变的存在项
                    foreach (string code in lstOldCode)
                    {
                        // Example: item 0 renames B01 to B02, and item 1 deletes the row holding
                        // B02 (OldCode B02). The query finds B02, but B02 is also in lstOldCode,
                        // so it is removed and the batch may proceed. Each freed code removes one
                        // occurrence.
                        if (lstDuplicateCode.Contains(code)) lstDuplicateCode.Remove(code);
                    }
                }
                selectSqlStr.Length = 0;

                // 如果存在新增或修改时编码重复项，则无法执行保存
                if (lstDuplicateCode.Count <= 0)
                {
                    string executeSql = string.Empty;

                    // Statements run in list order inside the scope. Complete is reached only when
                    // every ExecuteNonQuery returns, so an exception leaves the scope without
                    // completing it.
                    using (TransactionScope transactionScope = new TransactionScope())
                    {
                        for (int i = 0, cnt = lstBaseData.Count; i < cnt; i++)
                        {
                            Model_BaseData sd = lstBaseData[i];

                            switch (sd.operation)
                            {
                                // Inserts pass no Id; only code, name and remark are written.
                                case Operation.Insert:
                                    executeSql = insertSql;
                                    SqlParameter[] i_sqlParameters = new SqlParameter[]{
                                                                                        new SqlParameter(){ParameterName=string.Format("@{0}",codeName.ToLower()),SqlDbType=SqlDbType.VarChar,Size=20,Value=sd.Code},
                                                                                        new SqlParameter(){ParameterName=string.Format("@{0}",nameName.ToLower()),SqlDbType=SqlDbType.NVarChar,Size=20,Value=sd.Name},
                                                                                        new SqlParameter(){ParameterName="@remark",SqlDbType=SqlDbType.Text,Size=-1,Value=sd.Remark}
                                                                                      };
                                    CurrentDataAccess.ExecuteNonQuery(executeSql, i_sqlParameters);
                                    break;
                                case Operation.Update:
                                    // Rows are addressed by Id. The update rewrites code, name and
                                    // remark together, so unchanged fields must still carry their
                                    // current values.
                                    executeSql = updateSql;
                                    SqlParameter[] u_sqlParameters = new SqlParameter[]{
                                                                                        new SqlParameter(){ParameterName=string.Format("@{0}",codeName.ToLower()),SqlDbType=SqlDbType.VarChar,Size=20,Value=sd.Code},
                                                                                        new SqlParameter(){ParameterName=string.Format("@{0}",nameName.ToLower()),SqlDbType=SqlDbType.NVarChar,Size=20,Value=sd.Name},
                                                                                        new SqlParameter(){ParameterName="@id",SqlDbType=SqlDbType.VarChar,Size=20,Value=sd.Id},
                                                                                        new SqlParameter(){ParameterName="@remark",SqlDbType=SqlDbType.Text,Size=-1,Value=sd.Remark}
                                                                                      };
                                    CurrentDataAccess.ExecuteNonQuery(executeSql, u_sqlParameters);
                                    break;
                                case Operation.Delete:
                                    // Deletes need only the Id; the item's code is not used here.
                                    executeSql = deleteSql;
                                    SqlParameter[] d_sqlParameters = new SqlParameter[]{
                                                                                        new SqlParameter(){ParameterName="@id",SqlDbType=SqlDbType.VarChar,Size=20,Value=sd.Id}
                                                                                      };
                                    CurrentDataAccess.ExecuteNonQuery(executeSql, d_sqlParameters);
                                    break;
                            }
                        }

                        // Disposing the scope without this call aborts the transaction instead of
                        // committing it.
                        transactionScope.Complete();
                    }
                }
            }

            // A non-empty list means the batch was rejected; it holds the codes that clashed with
            // existing rows.
            return lstDuplicateCode;
        }
        #endregion
    }
}
