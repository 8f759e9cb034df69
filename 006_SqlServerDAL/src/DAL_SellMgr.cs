/*
 * Reads and writes sale bills in SQL Server: a header row in SellBill and its lines in
 * SellBillSub, with stock balances kept per goods, store and price in GoodsStoreData. Every
 * statement goes through CurrentDataAccess from DAL_BaseComm with typed SqlParameters.
 * Multi-statement batches are built in a StringBuilder with numbered parameter names, so each line
 * gets its own set of values. SaveSellBill first rejects a clashing bill number, then nets the
 * requested change per stock key against current stock and writes nothing when any key falls
 * short. In this class stock is reduced only by AssessSellBill; saving and deleting a bill leave
 * GoodsStoreData as it is.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Model;
using System.Transactions;
using Comm;

namespace SqlServerDAL
{
    /// <summary>
    /// Implements the sale-bill data contract for SQL Server; it has no fields of its own and
    /// reaches the database only through the inherited CurrentDataAccess.
    /// </summary>
    public class DAL_SellMgr : DAL_BaseComm, IDAL.IDAL_SellMgr
    {
        /// <summary>
        /// The connection string is handed unchanged to DAL_BaseComm, which sets up the
        /// CurrentDataAccess that every method here uses.
        /// </summary>
        public DAL_SellMgr(String conStr)
            : base(conStr)
        {

        }

        /// <summary>
        /// 加载销售单
        /// </summary>
        public DataSet LoadSellBillByBillNo(string billNo)
        {
            // Two statements in one batch, so the returned DataSet holds the header result first
            // and the lines result second. Amount is worked out per line from Price and Quantity
            // rather than read from a column; for example a price of 2.5 and a quantity of 4 give
            // 10.
            string sqlString = "SELECT [BillNo],[BillDate],[SellUserId],[CardId],[AssessorId],[TotalAmount],[Remark]"
                    + " FROM [SellBill] WHERE BillNo=@billNo;"
                    + "SELECT [BillNo],[RowId],[GoodsCode],[StoreCode],[Price],[Quantity],([Price]*[Quantity]) AS Amount,[Remark]"
                    + " FROM [SellBillSub] WHERE BillNo=@billNo;";

            // The one @billNo parameter is shared by both SELECT statements in the batch.
            SqlParameter[] para ={  
                                     new SqlParameter(){ ParameterName="@billNo",SqlDbType=SqlDbType.VarChar,Size=30,Value=billNo}
                                 };

            // An unknown bill number still returns both result sets, each with no rows.
            return base.CurrentDataAccess.GetDataSet(sqlString, para);
        }

        /// <summary>
        /// 审核销售单
        /// </summary>
        public bool AssessSellBill(Int32 userId, string billNo)
        {
            // Only a user whose PermissionLevel is exactly 3 may approve a bill. Any other user
            // gets false, and the bill and the stock are left unchanged.
            string sqlString = "SELECT PermissionLevel FROM UserInfo Where UserId=@userId AND PermissionLevel=3;";
            // A List is used here rather than an array because the same list is cleared and
            // refilled for the later queries.
            List<SqlParameter> para = new List<SqlParameter>
            {
                new SqlParameter(){ ParameterName="@userId",SqlDbType=SqlDbType.VarChar,Size=20,Value=userId}
            };

            // A non-null scalar means a matching row was found, that is, the user exists at level
            // 3.
            if (base.CurrentDataAccess.ExecuteScalar(sqlString, para) != null)
            {
                //合计单号的商品数量，按商品、仓库、单价从库存中扣减
                sqlString = "SELECT GoodsCode,StoreCode,Price,SUM(Quantity) AS Quantity FROM SellBillSub WHERE BillNo=@billNo GROUP BY GoodsCode,StoreCode,Price";
                // The permission query's parameter must be removed before the lines query runs,
                // because that query only uses @billNo.
                para.Clear();
                para.Add(new SqlParameter() { ParameterName = "@billNo", SqlDbType = SqlDbType.VarChar, Size = 30, Value = billNo });
                // Because the query groups by goods, store and price, several lines that hit the
                // same stock row arrive as one row. For example, two lines for the same goods and
                // store at price 2.5 with quantities 3 and 4 become one row with quantity 7, which
                // leads to one UPDATE.
                DataTable dtSub = base.CurrentDataAccess.GetDataTable(sqlString, para);

                StringBuilder sbSql = new StringBuilder(512);
                // The list is cleared and refilled because the batch needs the summed lines as
                // well as the user id and the bill number.
                para.Clear();
                // Each grouped row adds one UPDATE. The row index i is the suffix that keeps its
                // parameter names apart: row 0 uses @quantity0 and @price0, row 1 uses @quantity1,
                // and so on.
                for (int i = 0, count = dtSub.Rows.Count; i < count; i++)
                {
                    DataRow row = dtSub.Rows[i];
                    string flag = i.ToString();
                    sbSql.AppendFormat("UPDATE GoodsStoreData SET Quantity=Quantity-@quantity{0} WHERE StoreCode=@storeCode{0} AND GoodsCode=@goodsCode{0} AND Price=@price{0};", flag);
                    para.Add(new SqlParameter() { ParameterName = "@quantity" + flag, SqlDbType = SqlDbType.Float, Value = row["Quantity"] });
                    para.Add(new SqlParameter() { ParameterName = "@goodsCode" + flag, SqlDbType = SqlDbType.VarChar, Size = 20, Value = row["GoodsCode"] });
                    para.Add(new SqlParameter() { ParameterName = "@storeCode" + flag, SqlDbType = SqlDbType.VarChar, Size = 20, Value = row["StoreCode"] });
                    para.Add(new SqlParameter() { ParameterName = "@price" + flag, SqlDbType = SqlDbType.Decimal, Value = row["Price"] });
                }
                // This statement is appended after all stock updates, so it is the last statement
                // in the batch. When the bill has no lines, it is the only statement.
                sbSql.Append("UPDATE SellBill SET AssessorId=@userId WHERE BillNo=@billNo;");
                para.Add(
                     new SqlParameter() { ParameterName = "@userId", SqlDbType = SqlDbType.VarChar, Size = 20, Value = userId});
                para.Add(new SqlParameter() { ParameterName = "@billNo", SqlDbType = SqlDbType.VarChar, Size = 30, Value = billNo });

                // The stock is taken and the approver recorded in one transaction, so neither
                // change stays without the other.
                using (TransactionScope tran = new TransactionScope())
                {
                    // All stock deductions and the approver update are sent as one batch under the
                    // scope; leaving the scope without Complete would roll them back.
                    base.CurrentDataAccess.ExecuteNonQuery(sbSql.ToString(), para);
                    tran.Complete();
                }
                // True is returned once the batch has run; the number of rows each UPDATE touched
                // is not checked.
                return true;
            }

            return false;
        }

        /// <summary>
        /// 保存销售单
        /// </summary>
        public EnumError SaveSellBill(Model_SellBill sellBillModel, List<Model_SellBillSub> lstSellData,ref string quantityError)
        {
            // Collects one message per line for every short stock key. An empty builder at the end
            // of the check is the only condition under which anything is written.
            StringBuilder quantityErrors = new StringBuilder(512);

            //验证单号是否存在
            string sqlString = "SELECT COUNT(*) FROM [SellBill] WHERE [BillNo]=@billNo";
            // COUNT(*) always yields one row, so obj holds the number of headers that already use
            // the requested number. LibSysUtils.ToInt32 turns it into the count compared below.
            object obj = base.CurrentDataAccess.ExecuteScalar(sqlString, new List<SqlParameter>
                {
                    new SqlParameter(){ ParameterName="@billNo",SqlDbType=SqlDbType.VarChar,Size=30,Value=sellBillModel.BillNo}
                });

            // When modifying under the same number, one existing row is the bill itself, so only a
            // count above one is a clash; under a new number, as for a new bill, any row is.
            if ((sellBillModel.operation == Model.Operation.Update && LibSysUtils.ToInt32(obj) > (string.Equals(sellBillModel.BillNo, sellBillModel.oldBillNo, StringComparison.OrdinalIgnoreCase) ? 1 : 0)) ||
                     (sellBillModel.operation == Model.Operation.Insert && LibSysUtils.ToInt32(obj) > 0))
            {
                // Returned before any stock check, so quantityError is left as the caller passed
                // it.
                return EnumError.Repeat;
            }

            #region 验证当前销售数量   商品、仓库、单价 确定的库存唯一记录

            // This builds a single SELECT that fetches current stock for every goods, store and
            // price key the bill's lines touch.
            StringBuilder sbQuantitySql = new StringBuilder(512);
            List<SqlParameter> quantityPara = new List<SqlParameter>();
            // Maps a goods_store_price key to the net quantity this save would take from that
            // stock row: positive means more is needed, negative means some is handed back.
            Dictionary<string, Single> dicQuantity = new Dictionary<string, float>();

            sbQuantitySql.Append(" SELECT [GoodsCode],[StoreCode],[Price],[Quantity] FROM [GoodsStoreData] ");
            bool isExistWhere = false;
            // nParaIndex numbers parameter groups starting at 1 and is kept apart from the line
            // index, because an Update line needs two groups. For example, lines Insert, Update,
            // Delete use groups 1; 2 and 3; 4.
            int nParaIndex = 0;
            var nSliceIndex = 0;
            var exeCount = lstSellData.Count;
            // Every line adds at least one OR condition, so a single query fetches every stock row
            // this bill touches. When the list is empty no WHERE is written, and the query reads
            // the whole table. Those rows have no balance to look up and are passed over.
            while (nSliceIndex < exeCount)
            {
                nParaIndex++;
                Model_SellBillSub cSellBillSub = lstSellData[nSliceIndex];
                string paraIndexStr = nParaIndex.ToString();

                if (isExistWhere == false)
                {
                    isExistWhere = true;
                    sbQuantitySql.Append(" WHERE ");
                }
                else
                {
                    sbQuantitySql.Append(" OR ");
                }

                // Lines with any other operation add nothing to the dictionary, yet the WHERE or
                // OR just written is still in the SQL text.
                switch (cSellBillSub.operation)
                {
                    case Operation.Insert://新增
                        {
                            // An inserted line needs its full quantity from its own key.
                            string strIndex = cSellBillSub.GoodsCode + "_" + cSellBillSub.StoreCode + "_" + PriceKey(cSellBillSub.Price);
                            if (dicQuantity.ContainsKey(strIndex) == false) dicQuantity.Add(strIndex, 0);
                            dicQuantity[strIndex] += cSellBillSub.Quantity;

                            sbQuantitySql.AppendFormat(" (GoodsCode=@goodsCode{0} AND StoreCode=@storeCode{0} AND Price=@price{0}) ", paraIndexStr);
                            quantityPara.Add(new SqlParameter()
                            {
                                ParameterName = "@goodsCode" + paraIndexStr,
                                SqlDbType = SqlDbType.VarChar,
                                Size = 20,
                                Value = cSellBillSub.GoodsCode
                            });
                            quantityPara.Add(new SqlParameter()
                            {
                                ParameterName = "@storeCode" + paraIndexStr,
                                SqlDbType = SqlDbType.VarChar,
                                Size = 20,
                                Value = cSellBillSub.StoreCode
                            });
                            quantityPara.Add(new SqlParameter()
                            {
                                ParameterName = "@Price" + paraIndexStr,
                                SqlDbType = SqlDbType.Decimal,
                                Value = cSellBillSub.Price
                            });
                        }
                        break;

                    case Operation.Update:
                        {
                            //减旧数
                            string strIndex = cSellBillSub.OldGoodsCode + "_" + cSellBillSub.OldStoreCode + "_" + PriceKey(cSellBillSub.OldPrice);
                            if (dicQuantity.ContainsKey(strIndex) == false) dicQuantity.Add(strIndex, 0);
                            dicQuantity[strIndex] -= cSellBillSub.OldQuantity;

                            sbQuantitySql.AppendFormat(" (GoodsCode=@goodsCode{0} AND StoreCode=@storeCode{0} AND Price=@price{0}) ", paraIndexStr);
                            quantityPara.Add(new SqlParameter()
                            {
                                ParameterName = "@goodsCode" + paraIndexStr,
                                SqlDbType = SqlDbType.VarChar,
                                Size = 20,
                                Value = cSellBillSub.OldGoodsCode
                            });
                            quantityPara.Add(new SqlParameter()
                            {
                                ParameterName = "@storeCode" + paraIndexStr,
                                SqlDbType = SqlDbType.VarChar,
                                Size = 20,
                                Value = cSellBillSub.OldStoreCode
                            });
                            quantityPara.Add(new SqlParameter()
                            {
                                ParameterName = "@Price" + paraIndexStr,
                                SqlDbType = SqlDbType.Decimal,
                                Value = cSellBillSub.OldPrice
                            });

                            // The new key gets the next group number and its own OR branch,
                            // because it may name a different stock row than the old values.
                            nParaIndex++;
                            paraIndexStr = nParaIndex.ToString();
                            sbQuantitySql.Append(" OR ");

                            //加新数
                            strIndex = cSellBillSub.GoodsCode + "_" + cSellBillSub.StoreCode + "_" + PriceKey(cSellBillSub.Price);
                            if (dicQuantity.ContainsKey(strIndex) == false) dicQuantity.Add(strIndex, 0);
                            dicQuantity[strIndex] += cSellBillSub.Quantity;

                            sbQuantitySql.AppendFormat(" (GoodsCode=@goodsCode{0} AND StoreCode=@storeCode{0} AND Price=@price{0}) ", paraIndexStr);
                            quantityPara.Add(new SqlParameter()
                            {
                                ParameterName = "@goodsCode" + paraIndexStr,
                                SqlDbType = SqlDbType.VarChar,
                                Size = 20,
                                Value = cSellBillSub.GoodsCode
                            });
                            quantityPara.Add(new SqlParameter()
                            {
                                ParameterName = "@storeCode" + paraIndexStr,
                                SqlDbType = SqlDbType.VarChar,
                                Size = 20,
                                Value = cSellBillSub.StoreCode
                            });
                            quantityPara.Add(new SqlParameter()
                            {
                                ParameterName = "@Price" + paraIndexStr,
                                SqlDbType = SqlDbType.Decimal,
                                Value = cSellBillSub.Price
                            });
                        }
                        break;

                    case Operation.Delete://减去前面的数量
                        {
                            // A deleted line only gives back its old quantity; a negative net for
                            // a key can never make it short.
                            string strIndex = cSellBillSub.OldGoodsCode + "_" + cSellBillSub.OldStoreCode + "_" + PriceKey(cSellBillSub.OldPrice);
                            if (dicQuantity.ContainsKey(strIndex) == false) dicQuantity.Add(strIndex, 0);
                            dicQuantity[strIndex] -= cSellBillSub.OldQuantity;

                            sbQuantitySql.AppendFormat(" (GoodsCode=@goodsCode{0} AND StoreCode=@storeCode{0} AND Price=@price{0}) ", paraIndexStr);
                            quantityPara.Add(new SqlParameter()
                            {
                                ParameterName = "@goodsCode" + paraIndexStr,
                                SqlDbType = SqlDbType.VarChar,
                                Size = 20,
                                Value = cSellBillSub.OldGoodsCode
                            });
                            quantityPara.Add(new SqlParameter()
                            {
                                ParameterName = "@storeCode" + paraIndexStr,
                                SqlDbType = SqlDbType.VarChar,
                                Size = 20,
                                Value = cSellBillSub.OldStoreCode
                            });
                            quantityPara.Add(new SqlParameter()
                            {
                                ParameterName = "@Price" + paraIndexStr,
                                SqlDbType = SqlDbType.Decimal,
                                Value = cSellBillSub.OldPrice
                            });
                        }
                        break;
                }

                nSliceIndex++;
            }

            //获取相应数量
            DataTable dtList = base.CurrentDataAccess.GetDataTable(sbQuantitySql.ToString(), quantityPara);

            //判断数量
            foreach (DataRow dr in dtList.Rows)
            {
                // The key is rebuilt in the same Goods_Store_Price form used when filling
                // dicQuantity, with the price rendered by PriceKey on both sides.
                var quantityKey = string.Format("{0}_{1}_{2}", dr["GoodsCode"], dr["StoreCode"], PriceKey(dr["Price"]));

                //销售数量大于库存数量即数量不足
                if (dicQuantity.ContainsKey(quantityKey) && dicQuantity[quantityKey] > LibSysUtils.ToSingle(dr["Quantity"]))
                {
                    // The message names the goods, store and price with the remaining stock, asks
                    // the user to confirm, and ends with a line break so several shortages can be
                    // listed.
                    quantityErrors.AppendFormat("商品为：‘{0}’、仓库为：‘{1}’、单价为：‘{2}’其库存数量不足,库存余量为：‘{3}’，请确认!"
                        , dr["GoodsCode"]
                        , dr["StoreCode"]
                        , dr["Price"]
                        , dr["Quantity"]).AppendLine();
                }

                // The key is removed so that, after this loop, the dictionary holds only keys for
                // which no stock row was found.
                dicQuantity.Remove(quantityKey);
            }

            // A key left here has no stock row at all. Any positive net is reported with a balance
            // of "0", while zero or negative nets, which only give stock back, pass.
            foreach (KeyValuePair<string, Single> keyValue in dicQuantity)
            {
                if (keyValue.Value > 0)
                {
                    // The key is split back into its goods, store and price parts for the message.
                    string[] arrValue = keyValue.Key.Split('_');
                    quantityErrors.AppendFormat("商品为：‘{0}’、仓库为：‘{1}’、单价为：‘{2}’其库存数量不足,库存余量为：‘{3}’，请确认!"
                        , arrValue[0], arrValue[1], arrValue[2], "0").AppendLine();
                }
            }

            // Handed back through the ref parameter on every path past the repeat check; an empty
            // string means the stock check passed.
            quantityError = quantityErrors.ToString();

            #endregion

            //如果存在错误则直接返回
            if (quantityErrors.Length <= 0)
            {
                //构建SQL
                StringBuilder sbSql = new StringBuilder();
                // Header parameters carry no suffix, while line parameters end in the line index.
                // That keeps @billNo and @billNo0 apart in the same batch.
                List<SqlParameter> para = new List<SqlParameter>();

                //SellBill
                switch (sellBillModel.operation)
                {
                    // The header INSERT is placed before the line statements in the batch. A
                    // header operation other than Insert or Update adds no header statement.
                    case Operation.Insert:
                        {
                            sbSql.Append(";INSERT INTO [SellBill]([BillNo],[BillDate],[CardId],[SellUserId],[AssessorId],[TotalAmount],[Remark])");
                            sbSql.Append("VALUES(@billNo,@BillDate,@cardId,@sellUserId,@assessorid,@totalAmount,@remark);");
                            para.Add(new SqlParameter() { ParameterName = "@billNo", SqlDbType = SqlDbType.VarChar, Size = 30, Value = sellBillModel.BillNo });
                            para.Add(new SqlParameter() { ParameterName = "@BillDate", SqlDbType = SqlDbType.Date, Size = 20, Value = sellBillModel.BillDate });
                            para.Add(new SqlParameter() { ParameterName = "@cardId", SqlDbType = SqlDbType.VarChar, Size = 20, Value = sellBillModel.CardId });
                            para.Add(new SqlParameter() { ParameterName = "@sellUserId", SqlDbType = SqlDbType.Decimal, Value = sellBillModel.SellUserId });
                            para.Add(new SqlParameter() { ParameterName = "@assessorid", SqlDbType = SqlDbType.VarChar, Size = 20, Value = sellBillModel.AssessorId });
                            para.Add(new SqlParameter() { ParameterName = "@totalAmount", SqlDbType = SqlDbType.Decimal, Value = sellBillModel.TotalAmount });
                            para.Add(new SqlParameter() { ParameterName = "@remark", SqlDbType = SqlDbType.Text, Size = -1, Value = sellBillModel.Remark });
                        }
                        break;

                    case Operation.Update:
                        {
                            // The header is found by oldBillNo, so this one statement can also
                            // rename the bill to BillNo.
                            sbSql.Append(";UPDATE [SellBill] SET [BillNo]=@billNo,[BillDate]=@BillDate,[CardId]=@cardId,[SellUserId]=@sellUserId,[AssessorId]=@assessorid,[TotalAmount]=@totalAmount,[Remark]=@remark WHERE BillNo=@oldBillNo;");
                            para.Add(new SqlParameter() { ParameterName = "@billNo", SqlDbType = SqlDbType.VarChar, Size = 30, Value = sellBillModel.BillNo });
                            para.Add(new SqlParameter() { ParameterName = "@BillDate", SqlDbType = SqlDbType.Date, Size = 20, Value = sellBillModel.BillDate });
                            para.Add(new SqlParameter() { ParameterName = "@cardId", SqlDbType = SqlDbType.VarChar, Size = 20, Value = sellBillModel.CardId });
                            para.Add(new SqlParameter() { ParameterName = "@sellUserId", SqlDbType = SqlDbType.Decimal, Value = sellBillModel.SellUserId });
                            para.Add(new SqlParameter() { ParameterName = "@assessorid", SqlDbType = SqlDbType.VarChar, Size = 20, Value = sellBillModel.AssessorId });
                            para.Add(new SqlParameter() { ParameterName = "@totalAmount", SqlDbType = SqlDbType.Decimal, Value = sellBillModel.TotalAmount });
                            para.Add(new SqlParameter() { ParameterName = "@remark", SqlDbType = SqlDbType.Text, Size = -1, Value = sellBillModel.Remark });
                            para.Add(new SqlParameter() { ParameterName = "@oldBillNo", SqlDbType = SqlDbType.VarChar, Size = 30, Value = sellBillModel.oldBillNo });
                        }
                        break;
                }

                //sellBillSub
                nSliceIndex = 0;
                exeCount = lstSellData.Count;
                while (nSliceIndex < exeCount)
                {
                    Model_SellBillSub cSellBillSub = lstSellData[nSliceIndex];
                    // The parameter suffix here is the 0-based line index, unlike the 1-based
                    // group number used in the stock query.
                    var indexStr = nSliceIndex.ToString();

                    switch (cSellBillSub.operation)
                    {
                        case Operation.Insert:
                            {
                                // RowId is not written here, so its value is left to the table.
                                sbSql.Append(";INSERT INTO [SellBillSub]([BillNo],[GoodsCode],[StoreCode],[Price],[Quantity],[Remark]) ");
                                sbSql.AppendFormat("VALUES(@billNo{0},@goodsCode{0},@storeCode{0},@Price{0},@Quantity{0},@remark{0});", indexStr);

                                para.Add(new SqlParameter()
                                {
                                    ParameterName = "@billNo" + indexStr,
                                    SqlDbType = SqlDbType.VarChar,
                                    Size = 30,
                                    Value = cSellBillSub.BillNo
                                });
                                para.Add(new SqlParameter()
                                {
                                    ParameterName = "@goodsCode" + indexStr,
                                    SqlDbType = SqlDbType.VarChar,
                                    Size = 20,
                                    Value = cSellBillSub.GoodsCode
                                });
                                para.Add(new SqlParameter()
                                {
                                    ParameterName = "@storeCode" + indexStr,
                                    SqlDbType = SqlDbType.VarChar,
                                    Size = 20,
                                    Value = cSellBillSub.StoreCode
                                });
                                para.Add(new SqlParameter()
                                {
                                    ParameterName = "@Price" + indexStr,
                                    SqlDbType = SqlDbType.Decimal,
                                    Value = cSellBillSub.Price
                                });
                                para.Add(new SqlParameter()
                                {
                                    ParameterName = "@Quantity" + indexStr,
                                    SqlDbType = SqlDbType.Decimal,
                                    Value = cSellBillSub.Quantity
                                });
                                para.Add(new SqlParameter()
                                {
                                    ParameterName = "@remark" + indexStr,
                                    SqlDbType = SqlDbType.Text,
                                    Size = -1,
                                    Value = cSellBillSub.Remark
                                });
                            }
                            break;

                        case Operation.Update:
                            {
                                // The line row is found by its old bill number and old RowId, so a
                                // line can be moved to a new bill number or changed in its goods,
                                // store, price and quantity in one statement.
                                sbSql.AppendFormat(";UPDATE [SellBillSub] SET [BillNo]=@billNo{0},[GoodsCode]=@goodsCode{0},[StoreCode]=@storeCode{0},[Price]=@Price{0},[Quantity]=@Quantity{0},[Remark]=@remark{0} WHERE [BillNo]=@oldBillNo{0} AND [RowId]=@oldRowId{0};", indexStr);

                                para.Add(new SqlParameter()
                                {
                                    ParameterName = "@billNo" + indexStr,
                                    SqlDbType = SqlDbType.VarChar,
                                    Size = 30,
                                    Value = cSellBillSub.BillNo
                                });
                                para.Add(new SqlParameter()
                                {
                                    ParameterName = "@goodsCode" + indexStr,
                                    SqlDbType = SqlDbType.VarChar,
                                    Size = 20,
                                    Value = cSellBillSub.GoodsCode
                                });
                                para.Add(new SqlParameter()
                                {
                                    ParameterName = "@storeCode" + indexStr,
                                    SqlDbType = SqlDbType.VarChar,
                                    Size = 20,
                                    Value = cSellBillSub.StoreCode
                                });
                                para.Add(new SqlParameter()
                                {
                                    ParameterName = "@Price" + indexStr,
                                    SqlDbType = SqlDbType.Decimal,
                                    Value = cSellBillSub.Price
                                });
                                para.Add(new SqlParameter()
                                {
                                    ParameterName = "@Quantity" + indexStr,
                                    SqlDbType = SqlDbType.Decimal,
                                    Value = cSellBillSub.Quantity
                                });
                                para.Add(new SqlParameter()
                                {
                                    ParameterName = "@remark" + indexStr,
                                    SqlDbType = SqlDbType.Text,
                                    Size = -1,
                                    Value = cSellBillSub.Remark
                                });


                                para.Add(new SqlParameter()
                                {
                                    ParameterName = "@oldBillNo" + indexStr,
                                    SqlDbType = SqlDbType.VarChar,
                                    Size = 30,
                                    Value = cSellBillSub.OldBillNo
                                });
                                para.Add(new SqlParameter()
                                {
                                    ParameterName = "@oldRowId" + indexStr,
                                    SqlDbType = SqlDbType.Int,
                                    Value = cSellBillSub.OldRowId
                                });
                            }
                            break;

                        case Operation.Delete:
                            {
                                // The delete is matched by old bill number and RowId only, so any
                                // other line data does not affect which row is removed.
                                sbSql.AppendFormat(";DELETE FROM [SellBillSub] WHERE BillNo=@oldBillNo{0} AND RowId=@oldRowId{0};", indexStr);

                                para.Add(new SqlParameter()
                                {
                                    ParameterName = "@oldBillNo" + indexStr,
                                    SqlDbType = SqlDbType.VarChar,
                                    Size = 30,
                                    Value = cSellBillSub.OldBillNo
                                });
                                para.Add(new SqlParameter()
                                {
                                    ParameterName = "@oldRowId" + indexStr,
                                    SqlDbType = SqlDbType.Int,
                                    Value = cSellBillSub.OldRowId
                                });
                            }
                            break;
                    }

                    nSliceIndex++;
                }

                //执行
                using (TransactionScope tran = new TransactionScope())
                {
                    // The header statement and every line statement run as one batch; without
                    // Complete the scope rolls all of them back together.
                    base.CurrentDataAccess.ExecuteNonQuery(sbSql.ToString(), para);
                    tran.Complete();
                }
            }

            return EnumError.None;
        }

        /// <summary>
        /// 删除销售单
        /// </summary>
        public void DelSellBillByBillNo(string billNo)
        {
            // Both deletes are enlisted in one scope, so the lines and the header are removed
            // together or not at all. Stock in GoodsStoreData is not changed here.
            using (TransactionScope tran = new TransactionScope())
            {
                // The lines are deleted before the header, and both statements share the one
                // @billNo parameter.
                string sqlString = "DELETE FROM SellBillSub WHERE BillNo=@billNo;DELETE FROM SellBill WHERE BillNo=@billNo;";
                SqlParameter[] para = { new SqlParameter() { ParameterName = "@billNo", SqlDbType = SqlDbType.VarChar, Size = 30, Value = billNo } };

                base.CurrentDataAccess.ExecuteNonQuery(sqlString, para);
                tran.Complete();
            }
        }

        /// <summary>
        /// 加载销售单列表
        /// </summary>
        public DataTable LoadSellBillList(SM_SellBill sm_SellBill)
        {
            // The inner joins leave out any bill whose SellUserId has no UserInfo row or whose
            // CardId has no CardData row.
            StringBuilder sb = new StringBuilder(126);
            sb.Append(" SELECT [BillNo],[BillDate],(CAST(C.CardCode AS Varchar)+',  '+C.[CardholderName]) AS CardholderName,(CAST(B.UserId AS Varchar)+',  '+B.[Name]) AS SellUserName,[TotalAmount] ");
            sb.Append(" FROM [SellBill] A ");
            sb.Append(" INNER JOIN UserInfo B ON A.SellUserId=B.UserId ");
            sb.Append(" INNER JOIN CardData C ON A.CardId=C.CardCode ");

            bool isWhere = false;
            // The list stays null when no filter is set, and is created only when the first WHERE
            // is written.
            List<SqlParameter> list = null;

            // Each filter follows the same pattern: the first filter that is set writes WHERE and
            // creates the list, and every later one writes AND. Any combination therefore yields a
            // valid condition.
            if (string.IsNullOrEmpty(sm_SellBill.BillNo) == false)
            {
                if (isWhere == false)
                {
                    isWhere = true;
                    sb.Append(" WHERE ");
                    list = new List<SqlParameter>();
                }
                else
                {
                    sb.Append(" AND ");
                }

                // The value is wrapped in % on both sides, so any bill number that contains the
                // text matches. For example, 123 finds both A1234 and 0123.
                list.Add(new SqlParameter() { ParameterName = "@billNo", SqlDbType = SqlDbType.VarChar, Size = 32, Value = string.Format("%{0}%", sm_SellBill.BillNo) });
                sb.Append(" A.BillNo LIKE @billNo ");
            }

            // DateTime.MinValue stands for no date filter; any other date must equal BillDate
            // exactly.
            if (sm_SellBill.BillDate != DateTime.MinValue)
            {
                if (isWhere == false)
                {
                    isWhere = true;
                    sb.Append(" WHERE ");
                    list = new List<SqlParameter>();
                }
                else
                {
                    sb.Append(" AND ");
                }

                list.Add(new SqlParameter() { ParameterName = "@billDate", SqlDbType = SqlDbType.Date, Size = 20, Value = sm_SellBill.BillDate });
                sb.Append(" A.BillDate = @billDate ");
            }

            if (string.IsNullOrEmpty(sm_SellBill.SellUserName) == false)
            {
                if (isWhere == false)
                {
                    isWhere = true;
                    sb.Append(" WHERE ");
                    list = new List<SqlParameter>();
                }
                else
                {
                    sb.Append(" AND ");
                }

                // This matches part of the seller's name in UserInfo, not the seller id stored on
                // the bill.
                list.Add(new SqlParameter() { ParameterName = "@name", SqlDbType = SqlDbType.VarChar, Size = 20, Value = string.Format("%{0}%", sm_SellBill.SellUserName) });
                sb.Append(" B.Name LIKE @name ");
            }


            if (string.IsNullOrEmpty(sm_SellBill.CardName) == false)
            {
                if (isWhere == false)
                {
                    isWhere = true;
                    sb.Append(" WHERE ");
                    list = new List<SqlParameter>();
                }
                else
                {
                    sb.Append(" AND ");
                }

                // This matches part of the cardholder's name in CardData, reached through the
                // bill's CardId.
                list.Add(new SqlParameter() { ParameterName = "@cardholderName", SqlDbType = SqlDbType.VarChar, Size = 22, Value = string.Format("%{0}%", sm_SellBill.CardName) });
                sb.Append(" C.CardholderName LIKE @cardholderName ");
            }

            return base.CurrentDataAccess.GetDataTable(sb.ToString(), list);
        }

        /// <summary>
        /// 库存键中的单价：不带末尾的零，2.5、2.50 与数据库 FLOAT 的 2.5 都为 "2.5"
        /// </summary>
        private static string PriceKey(object price)
        {
            // The value goes through LibSysUtils.ToDecimal, so the decimal model prices and the
            // values read from the database give the same text. A whole price such as 3.00 becomes
            // "3", with no decimal point.
            return LibSysUtils.ToDecimal(price).ToString("0.############################");
        }
    }
}
