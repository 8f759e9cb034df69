/*
 * Reads and writes purchase bills, each a header row in PurchaseBill with line rows in
 * PurchaseBillSub tied to it by bill number, through the CurrentDataAccess helper inherited from
 * DAL_BaseComm. Saving turns the header's and each line's operation into parameterized statements
 * and runs them together in one TransactionScope. Listing builds a filtered query joined to
 * UserInfo and StoreData, while loading by number and deleting act on a header and its lines
 * together. Approval checks the user's permission level, folds the bill's line quantities into
 * GoodsStoreData by goods, store and price, and records the approver on the header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IDAL;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Comm;
using Model;

namespace SqlServerDAL
{
    /// <summary>
    /// Each method builds its own SQL text and parameters and hands them to CurrentDataAccess; the
    /// class declares no fields of its own.
    /// </summary>
    public class DAL_PurchaseMgr : DAL_BaseComm, IDAL_PurchaseMgr
    {
        /// <summary>
        /// The connection string goes straight to DAL_BaseComm, which supplies the
        /// CurrentDataAccess object that every method here calls.
        /// </summary>
        public DAL_PurchaseMgr(string conStr) : base(conStr) { }

        /// <summary>
        /// 保存进货单
        /// </summary>
        /// <param name="purchaseBillModel"></param>
        /// <param name="lstPurchaseData"></param>
        /// <returns></returns>
        public EnumError SavePurchaseBill(Model_PurchaseBill purchaseBillModel, List<Model_PurchaseBillSub> lstPurchaseData)
        {
            // Counts header rows already carrying the requested number; the count decides below
            // whether the save is refused with EnumError.Repeat before any statement is built or
            // run.
            var sql = "SELECT COUNT(*) FROM [PurchaseBill] WHERE [BillNo]=@billNo";
            var result = this.CurrentDataAccess.ExecuteScalar(sql, new List<SqlParameter>
            {
                new SqlParameter{
                    ParameterName = "@billNo",
                    SqlDbType = SqlDbType.VarChar,
                    Size = 30,
                    Value = purchaseBillModel.BillNo
                }
            });
            // Duplicate bill number check. A new bill, or a changed bill given a new number, may not
            // reuse any existing number. A changed bill keeping its number is rejected only when
            // more than one row already carries it, because its own row is counted too.
            if ((purchaseBillModel.operation == Operation.Update && Convert.ToInt32(result) > (string.Equals(purchaseBillModel.BillNo, purchaseBillModel.oldBillNo, StringComparison.OrdinalIgnoreCase) ? 1 : 0)) || (purchaseBillModel.operation == Operation.Insert && Convert.ToInt32(result) > 0)) return EnumError.Repeat;

            //单号，日期、 库位、 职员
            sql = string.Empty;
            // Holds the one header statement; it is assigned only when the header operation is
            // Insert or Update.
            Map_SQL_Param mainParams = null;//PurchaseBill
            // Each statement below assigns a new array here, so a statement already wrapped keeps
            // the array it was built with when the next one is prepared.
            SqlParameter[] parames = null;

            // The header's operation alone picks the header statement; the lines choose their own
            // statements in the loop further down.
            switch (purchaseBillModel.operation)
            {
                case Operation.Insert:
                    // The header is written with all seven columns as the model holds them;
                    // AssessorId is later overwritten by AssessPurchaseBill when the bill is
                    // approved.
                    sql = "INSERT INTO [PurchaseBill]([BillNo],[BillDate],[StoreId],[UserId],[AssessorId],[TotalAmount],[Remark])VALUES(@billNo,@BillDate,@storeId,@userId,@assessorid,@totalAmount,@remark)";
                    parames = new SqlParameter[]
                    {
                        new SqlParameter{
                            ParameterName="@billNo",
                            SqlDbType= SqlDbType.VarChar,
                            Size=30,
                            Value = purchaseBillModel.BillNo
                        },
                        new SqlParameter{
                            ParameterName="@BillDate",
                            SqlDbType = SqlDbType.Date,
                            Size=20,
                            Value=purchaseBillModel.BillDate
                        },
                        new SqlParameter{
                            ParameterName="@storeId",
                            SqlDbType = SqlDbType.VarChar,
                            Size = 20,
                            Value = purchaseBillModel.StoreId
                        },
                        new SqlParameter{
                            ParameterName="@userId",
                            SqlDbType = SqlDbType.Decimal,
                            Value = purchaseBillModel.UserId
                        },
                        new SqlParameter{
                            ParameterName="@assessorid",
                            SqlDbType = SqlDbType.VarChar,
                            Size = 20,
                            Value = purchaseBillModel.AssessorId
                        },
                        new SqlParameter{
                            ParameterName="@totalAmount",
                            SqlDbType = SqlDbType.Decimal,
                            Value = purchaseBillModel.TotalAmount
                        },
                        new SqlParameter{
                            ParameterName="@remark",
                            SqlDbType= SqlDbType.Text,
                            Size = -1,
                            Value = purchaseBillModel.Remark
                        }
                    };

                    mainParams = new Map_SQL_Param(sql, parames);
                    break;
                case Operation.Update:
                    // Matches on the old number so a header can be renumbered: with oldBillNo P001
                    // and BillNo P002, the row stored as P001 is rewritten to carry P002 together
                    // with the other columns.
                    sql = "UPDATE [PurchaseBill] SET [BillNo]=@billNo,[BillDate]=@BillDate,[StoreId]=@storeId,[UserId]=@userId,[AssessorId]=@assessorid,[TotalAmount]=@totalAmount,[Remark]=@remark WHERE BillNo=@oldBillNo";
                    parames = new SqlParameter[]
                    {
                        new SqlParameter{
                            ParameterName="@billNo",
                            SqlDbType= SqlDbType.VarChar,
                            Size=30,
                            Value = purchaseBillModel.BillNo
                        },
                        new SqlParameter{
                            ParameterName="@BillDate",
                            SqlDbType = SqlDbType.Date,
                            Size=20,
                            Value=purchaseBillModel.BillDate
                        },
                        new SqlParameter{
                            ParameterName="@storeId",
                            SqlDbType = SqlDbType.VarChar,
                            Size = 20,
                            Value = purchaseBillModel.StoreId
                        },
                        new SqlParameter{
                            ParameterName="@userId",
                            SqlDbType = SqlDbType.Decimal,
                            Value = purchaseBillModel.UserId
                        },
                        new SqlParameter{
                            ParameterName="@assessorid",
                            SqlDbType = SqlDbType.VarChar,
                            Size = 20,
                            Value = purchaseBillModel.AssessorId
                        },
                        new SqlParameter{
                            ParameterName="@totalAmount",
                            SqlDbType = SqlDbType.Decimal,
                            Value = purchaseBillModel.TotalAmount
                        },
                        new SqlParameter{
                            ParameterName="@remark",
                            SqlDbType= SqlDbType.Text,
                            Size = -1,
                            Value = purchaseBillModel.Remark
                        },
                        new SqlParameter{
                            ParameterName="@oldBillNo",
                            SqlDbType= SqlDbType.VarChar,
                            Size=30,
                            Value = purchaseBillModel.oldBillNo
                        }
                    };
                    mainParams = new Map_SQL_Param(sql, parames);
                    break;
                case Operation.Delete:
                    break;
            }

            // Line statements are gathered in the order the lines arrive; the int slot holds 0 for
            // inserts and the line's OldRowId for updates and deletes.
            var lstSql = new List<Map_SQL_Params<int>>();//PurchaseBillSub
            //清单 主单号，商品条码，货号，库位，进货价，数量，供应商，进货日期
            foreach (var item in lstPurchaseData)
            {
                // Each line carries its own operation, independent of the header's; a line whose
                // operation matches none of the cases adds no statement.
                switch (item.operation)
                {
                    case Operation.Insert:
                        // The line takes its BillNo from the item itself; RowId is not in the
                        // column list, so the database fills it.
                        sql = "INSERT INTO [PurchaseBillSub]([BillNo],[GoodsCode],[StoreCode],[Price],[Quantity],[SellerCode],[CreateDate],[Remark]) VALUES(@billNo,@goodsCode,@storeCode,@Price,@Quantity,@sellerCode,@createDate,@remark);";
                        parames = new SqlParameter[]
                        {
                            new SqlParameter{
                                ParameterName ="@billNo",
                                SqlDbType = SqlDbType.VarChar,
                                Size = 30,
                                Value = item.BillNo
                            },
                            new SqlParameter{
                                ParameterName ="@goodsCode",
                                SqlDbType = SqlDbType.VarChar,
                                Size = 20,
                                Value = item.GoodsCode
                            },
                            new SqlParameter{
                                ParameterName ="@storeCode",
                                SqlDbType = SqlDbType.VarChar,
                                Size = 20,
                                Value = item.StoreCode
                            },
                            new SqlParameter{
                                ParameterName ="@Price",
                                SqlDbType= SqlDbType.Decimal,
                                Value = item.Price
                            },
                            new SqlParameter{
                                ParameterName ="@Quantity",
                                SqlDbType = SqlDbType.Decimal,
                                Value = item.Quantity
                            },
                            new SqlParameter{
                                ParameterName ="@sellerCode",
                                SqlDbType = SqlDbType.VarChar,
                                Size = 20,
                                Value = item.SellerCode
                            },
                            new SqlParameter{
                                ParameterName ="@createDate",
                                SqlDbType = SqlDbType.Date,
                                Value = item.CreateDate
                            },
                            new SqlParameter{
                                ParameterName ="@remark",
                                SqlDbType= SqlDbType.Text,
                                Size = -1,
                                Value = item.Remark
                            }
                        };

                        lstSql.Add(new Map_SQL_Params<int>(0, sql, parames));
                        break;
                    case Operation.Update:
                        // An existing line is found by its old bill number plus RowId, so a line
                        // follows a renumbered header when item.BillNo holds the new number and
                        // OldBillNo the old one.
                        sql = "UPDATE [PurchaseBillSub] SET [BillNo]=@billNo,[GoodsCode]=@goodsCode,[StoreCode]=@storeCode,[Price]=@Price,[Quantity]=@Quantity,[SellerCode]=@sellerCode,[CreateDate]=@createDate,[Remark]=@remark WHERE [BillNo]=@oldBillNo AND [RowId]=@oldRowId;";
                        parames = new SqlParameter[]
                        {
                            new SqlParameter{
                                ParameterName ="@billNo",
                                SqlDbType = SqlDbType.VarChar,
                                Size = 30,
                                Value = item.BillNo
                            },
                            new SqlParameter{
                                ParameterName ="@goodsCode",
                                SqlDbType = SqlDbType.VarChar,
                                Size = 20,
                                Value = item.GoodsCode
                            },
                            new SqlParameter{
                                ParameterName ="@storeCode",
                                SqlDbType = SqlDbType.VarChar,
                                Size = 20,
                                Value = item.StoreCode
                            },
                            new SqlParameter{
                                ParameterName ="@Price",
                                SqlDbType= SqlDbType.Decimal,
                                Value = item.Price
                            },
                            new SqlParameter{
                                ParameterName ="@Quantity",
                                SqlDbType = SqlDbType.Decimal,
                                Value = item.Quantity
                            },
                            new SqlParameter{
                                ParameterName ="@sellerCode",
                                SqlDbType = SqlDbType.VarChar,
                                Size = 20,
                                Value = item.SellerCode
                            },
                            new SqlParameter{
                                ParameterName ="@createDate",
                                SqlDbType = SqlDbType.Date,
                                Value = item.CreateDate
                            },
                            new SqlParameter{
                                ParameterName ="@remark",
                                SqlDbType= SqlDbType.Text,
                                Size = -1,
                                Value = item.Remark
                            },
                            new SqlParameter{
                                ParameterName="@oldBillNo",
                                SqlDbType = SqlDbType.VarChar,
                                Size = 30,
                                Value = item.OldBillNo
                            },
                            new SqlParameter{
                                ParameterName="@oldRowId",
                                SqlDbType = SqlDbType.Int,
                                Value = item.OldRowId
                            }
                        };
                        // The row being changed is identified by OldRowId, which is also stored
                        // alongside the statement.
                        lstSql.Add(new Map_SQL_Params<int>(item.OldRowId, sql, parames));
                        break;
                    case Operation.Delete:
                        // Removes a single line, located by the same old number and RowId pair
                        // that updates use.
                        sql = "DELETE FROM [PurchaseBillSub] WHERE BillNo=@oldBillNO AND RowId=@oldRowId;";
                        parames = new SqlParameter[]
                        {
                            new SqlParameter{
                                 ParameterName="@oldBillNo",
                                 SqlDbType= SqlDbType.VarChar,
                                 Size=30,
                                 Value = item.OldBillNo
                            },
                            new SqlParameter{
                                ParameterName="@oldRowId",
                                SqlDbType = SqlDbType.Int,
                                Value = item.OldRowId
                            }
                        };
                        lstSql.Add(new Map_SQL_Params<int>(item.OldRowId, sql, parames));
                        break;
                }
            }

            // The header statement runs first and then each line statement in list order, so a new
            // or renumbered header is in place before lines that refer to its number; leaving the
            // scope without Complete, as when any statement throws, rolls every one of them back.
            using (var trant = new System.Transactions.TransactionScope())
            {
                this.CurrentDataAccess.ExecuteNonQuery(mainParams.sql, mainParams.parameters);
                foreach (var item in lstSql)
                {
                    this.CurrentDataAccess.ExecuteNonQuery(item.sql, item.parameters);
                }
                // Commits the header and all line changes as a single unit; disposing the scope
                // without this call would discard them.
                trant.Complete();
            }
            // Reached only after the commit; the only other value this method returns is Repeat
            // from the duplicate check.
            return EnumError.None;
        }
        /// <summary>
        /// 加载进货单列表
        /// </summary>
        /// <param name="sm_purchaseModel"></param>
        /// <returns></returns>
        public DataTable LoadPurchaseBillList(SM_PurchaseBill sm_purchaseModel)
        {
            // 126 is only the starting capacity; the builder grows as filter clauses are appended.
            var sql = new StringBuilder(126);
            // Store and user are returned as combined code and name strings, for example store
            // code 5 named Main becomes "5,  Main".
            sql.Append(
                " SELECT [BillNo],[BillDate],(CAST(C.StoreCode AS Varchar)+',  '+C.[StoreName]) AS StoreName,(CAST(B.UserId AS Varchar)+',  '+B.[Name]) AS UserName,[TotalAmount] ");
            sql.Append(" FROM [PurchaseBill] A ");
            // Inner joins leave out any bill whose UserId or StoreId has no matching row in
            // UserInfo or StoreData.
            sql.Append(" INNER JOIN UserInfo B ON A.UserId=B.UserId ");
            sql.Append(" INNER JOIN StoreData C ON A.StoreId=C.StoreCode ");
            // The first active filter writes WHERE and creates the parameter list, and each later
            // filter writes AND; with no filter set, no WHERE is added and parames is passed on as
            // null.
            var isWhere = false;
            List<SqlParameter> parames = null;
            // The bill number is a contains match: a search value of P00 is sent as %P00% and
            // matches P001 as well as XP002.
            if (!string.IsNullOrEmpty(sm_purchaseModel.BillNo))
            {
                if (!isWhere)
                {
                    isWhere = true; sql.Append(" WHERE "); parames = new List<SqlParameter>();
                }
                else sql.Append(" AND ");
                parames.Add(new SqlParameter
                {
                    ParameterName = "@billNo",
                    SqlDbType = SqlDbType.VarChar,
                    Size = 32,
                    Value = string.Format("%{0}%", sm_purchaseModel.BillNo)
                });
                sql.Append(" A.BillNo LIKE @billNo ");
            }
            // DateTime.MinValue stands for no date chosen; any other value is sent as a SQL Date
            // and compared for equality with BillDate.
            if (sm_purchaseModel.BillDate != DateTime.MinValue)
            {
                if (!isWhere)
                {
                    isWhere = true; sql.Append(" WHERE "); parames = new List<SqlParameter>();
                }
                else sql.Append(" AND ");
                parames.Add(new SqlParameter
                {
                    ParameterName = "@billDate",
                    SqlDbType = SqlDbType.Date,
                    Size = 20,
                    Value = sm_purchaseModel.BillDate
                });
                sql.Append(" A.BillDate = @billDate ");
            }
            // The user name filter is a contains match on B.Name, wrapped in % the same way as the
            // bill number.
            if (!string.IsNullOrEmpty(sm_purchaseModel.UserName))
            {
                if (!isWhere)
                {
                    isWhere = true; sql.Append(" WHERE "); parames = new List<SqlParameter>();
                }
                else sql.Append(" AND ");
                parames.Add(new SqlParameter
                {
                    ParameterName = "@name",
                    SqlDbType = SqlDbType.VarChar,
                    Size = 20,
                    Value = string.Format("%{0}%", sm_purchaseModel.UserName)
                });
                sql.Append(" B.Name LIKE @name ");
            }
            // The store name filter is a contains match on C.StoreName.
            if (!string.IsNullOrEmpty(sm_purchaseModel.StoreName))
            {
                if (!isWhere)
                {
                    isWhere = true; sql.Append(" WHERE "); parames = new List<SqlParameter>();
                }
                else sql.Append(" AND ");
                parames.Add(new SqlParameter
                {
                    ParameterName = "@storeName",
                    SqlDbType = SqlDbType.VarChar,
                    Size = 22,
                    Value = string.Format("%{0}%", sm_purchaseModel.StoreName)
                });
                sql.Append(" C.StoreName LIKE @storeName ");
            }
            // With BillNo 12 and StoreName A set, the text ends in WHERE A.BillNo LIKE @billNo AND
            // C.StoreName LIKE @storeName, sent with the values %12% and %A%.
            return this.CurrentDataAccess.GetDataTable(sql.ToString(), parames);
        }

        /// <summary>
        /// 根据单号获取进货单详情数据
        /// </summary>
        /// <param name="billNo"></param>
        /// <returns></returns>
        public DataSet LoadPurchaseBillByBillNo(string billNo)
        {
            // Two SELECTs share @billNo in one batch: the first returns the header, the second its
            // lines with Amount computed per row, e.g. price 2.50 and quantity 4 give 10.00.
            var sql = "SELECT [BillNo],[BillDate],[StoreId],[UserId],[AssessorId],[TotalAmount],[Remark] FROM [PurchaseBill] WHERE BillNo=@billNo;"
                + "SELECT [BillNo],[RowId],[GoodsCode],[StoreCode],[Price],[Quantity],([Price]*[Quantity]) AS Amount,[SellerCode],[CreateDate],[Remark] FROM [PurchaseBillSub] WHERE BillNo=@billNo;";
            var parames = new SqlParameter[] 
            { 
                new SqlParameter
                {
                    ParameterName = "@billNo",
                    SqlDbType = SqlDbType.VarChar,
                    Size = 30,
                    Value = billNo
                }
            };
            // Both result sets come back from this one call, the header query first in the batch
            // and the lines second.
            return this.CurrentDataAccess.GetDataSet(sql, parames);
        }

        /// <summary>
        /// 删除进货单
        /// </summary>
        /// <param name="billNo"></param>
        public void DelPurchaseBillByBillNo(string billNo)
        {
            // Both deletes run as one command inside the scope; if it throws, the scope is
            // disposed without Complete and nothing is committed.
            using (var trant = new System.Transactions.TransactionScope())
            {
                // The lines are removed before the header row that carries their bill number.
                var sql = "DELETE FROM PurchaseBillSub WHERE BillNo=@billNo;"
                        + "DELETE FROM PurchaseBill WHERE BillNo=@billNo;";
                var parames = new SqlParameter[] 
                { 
                    new SqlParameter
                    {
                        ParameterName = "@billNo",
                        SqlDbType = SqlDbType.VarChar,
                        Size = 30,
                        Value = billNo
                    }
                };
                this.CurrentDataAccess.ExecuteNonQuery(sql, parames);
                trant.Complete();
            }

        }

        /// <summary>
        /// 审核进货单
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="billNo"></param>
        /// <returns></returns>
        public bool AssessPurchaseBill(Int32 userId, string billNo)
        {
            // Only a user whose PermissionLevel is 3 gets a row back; a user at any other level,
            // or an unknown id, gives no row and so reaches the null branch below.
            var sql = "SELECT PermissionLevel FROM UserInfo Where UserId=@userId AND PermissionLevel=3;";
            var parames = new List<SqlParameter> { new SqlParameter { ParameterName = "@userId", SqlDbType = SqlDbType.VarChar, Size = 20, Value = userId } };
            var result = this.CurrentDataAccess.ExecuteScalar(sql, parames);
            if (result != null)
            {
                var level = (PermissionLevel)LibSysUtils.ToInt32(result);
                // The level read back is still compared to Admin, so approval goes ahead only when
                // the enum value of 3 is Admin.
                if (level == PermissionLevel.Admin)
                {
                    // Any exception from the reads, the stock batch or the approver update is
                    // caught and turned into false; a throw inside the transaction scope leaves it
                    // without Complete, so its writes are rolled back.
                    try
                    {
                        //合计单单号的商品数量，然后跟商品统计表比较，如果在商品统计表中没有，则插入记录，否则修改；修改进货单的审核人
                        sql = "SELECT GoodsCode,StoreCode,Price,SUM(Quantity) AS Quantity FROM PurchaseBillSub WHERE BillNo=@billNo GROUP BY GoodsCode,StoreCode,Price";
                        // The bill's lines have just been summed per goods, store and price, e.g.
                        // two lines with the same three values and quantities 5 and 3 become one
                        // row with 8; the user query's parameter list is cleared and reused for
                        // @billNo.
                        parames.Clear();
                        parames.Add(new SqlParameter { ParameterName = "@billNo", SqlDbType = SqlDbType.VarChar, Size = 30, Value = billNo });
                        var dtSub = this.CurrentDataAccess.GetDataTable(sql, parames);

                        // Cleared again so the list carries only the numbered lookup parameters
                        // built next.
                        parames.Clear();
                        var sbuilder = new StringBuilder(128);
                        var index = 0;
                        var count = dtSub.Rows.Count;
                        // Each summed row adds one OR term whose parameter names end in its index,
                        // so row 0 uses @goodsCode0, @storeCode0 and @price0 and row 1 the same
                        // names ending in 1, keeping every name unique within one command.
                        for (; index < count; index++)
                        {
                            var row = dtSub.Rows[index];
                            if (sbuilder.Length > 0) sbuilder.Append(" OR ");
                            var flag = index.ToString();
                            sbuilder.AppendFormat(" (GoodsCode=@goodsCode{0} AND StoreCode=@storeCode{0} AND Price=@price{0}) ", flag);
                            parames.Add(new SqlParameter { ParameterName = "@goodsCode" + flag, SqlDbType = SqlDbType.VarChar, Size = 20, Value = row["GoodsCode"] });
                            parames.Add(new SqlParameter { ParameterName = "@storeCode" + flag, SqlDbType = SqlDbType.VarChar, Size = 20, Value = row["StoreCode"] });
                            parames.Add(new SqlParameter { ParameterName = "@price" + flag, SqlDbType = SqlDbType.Decimal, Value = row["Price"] });
                        }

                        // Fetches the GoodsStoreData rows that already exist for any of the bill's
                        // goods, store and price combinations.
                        sql = "SELECT GoodsCode,StoreCode,Price FROM GoodsStoreData WHERE " + sbuilder.ToString();
                        sbuilder.Length = 0;
                        var dtGS = this.CurrentDataAccess.GetDataTable(sql, parames);
                        var countGS = dtGS.Rows.Count;
                        // A three-column primary key lets Rows.Find look up rows by goods, store
                        // and price; it is set only when rows came back, and the Find below is
                        // skipped in exactly that empty case.
                        if (countGS > 0)
                            dtGS.PrimaryKey = new[] { dtGS.Columns["GoodsCode"], dtGS.Columns["StoreCode"], dtGS.Columns["Price"] };

                        // Parameters are rebuilt for the write batch; the index suffixes repeat
                        // those of the lookup, which has already run and no longer uses them.
                        parames.Clear();
                        var sbCmd = new StringBuilder(512);
                        // Each summed row becomes one statement in a single batch: if a stock row
                        // exists its Quantity is raised by the summed amount, e.g. 10 in stock
                        // plus 8 gives 18, and otherwise a new stock row starts at the summed
                        // amount.
                        index = 0; count = dtSub.Rows.Count;
                        for (; index < count; index++)
                        {
                            var row = dtSub.Rows[index];
                            // Find takes the key values in the primary key's column order: goods,
                            // store, then price.
                            var rowGS = countGS <= 0 ? null : dtGS.Rows.Find(new object[] { row["GoodsCode"], row["StoreCode"], row["Price"] });
                            var flag = index.ToString();
                            if (rowGS != null)
                            {
                                sbCmd.AppendFormat("UPDATE GoodsStoreData SET Quantity=Quantity+@quantity{0} WHERE StoreCode=@storeCode{0} AND GoodsCode=@goodsCode{0} AND Price=@price{0};", flag);
                                parames.Add(new SqlParameter { ParameterName = "@quantity" + flag, SqlDbType = SqlDbType.Decimal, Value = row["Quantity"] });
                                parames.Add(new SqlParameter { ParameterName = "@goodsCode" + flag, SqlDbType = SqlDbType.VarChar, Size = 20, Value = row["GoodsCode"] });
                                parames.Add(new SqlParameter { ParameterName = "@storeCode" + flag, SqlDbType = SqlDbType.VarChar, Size = 20, Value = row["StoreCode"] });
                                parames.Add(new SqlParameter { ParameterName = "@price" + flag, SqlDbType = SqlDbType.Decimal, Value = row["Price"] });
                            }
                            else
                            {
                                sbCmd.AppendFormat("INSERT INTO [GoodsStoreData]([GoodsCode],[StoreCode],[Price],[Quantity]) VALUES (@goodsCode{0},@storeCode{0},@price{0},@quantity{0})", flag);
                                parames.Add(new SqlParameter { ParameterName = "@goodsCode" + flag, SqlDbType = SqlDbType.VarChar, Size = 20, Value = row["GoodsCode"] });
                                parames.Add(new SqlParameter { ParameterName = "@storeCode" + flag, SqlDbType = SqlDbType.VarChar, Size = 20, Value = row["StoreCode"] });
                                parames.Add(new SqlParameter { ParameterName = "@price" + flag, SqlDbType = SqlDbType.Decimal, Value = row["Price"] });
                                parames.Add(new SqlParameter { ParameterName = "@quantity" + flag, SqlDbType = SqlDbType.Float, Value = row["Quantity"] });
                            }
                        }

                        // The stock batch and the approver update commit together; if either
                        // throws, the scope rolls both back and the catch returns false.
                        using (var trant = new System.Transactions.TransactionScope())
                        {
                            this.CurrentDataAccess.ExecuteNonQuery(sbCmd.ToString(), parames);
                            // Records the approving user as AssessorId on the bill header.
                            sql = "UPDATE PurchaseBill SET AssessorId=@userId WHERE BillNo=@billNo;";
                            parames.Clear();
                            parames.Add(new SqlParameter
                            {
                                ParameterName = "@userId",
                                SqlDbType = SqlDbType.VarChar,
                                Size = 20,
                                Value = userId
                            });
                            parames.Add(new SqlParameter
                            {
                                ParameterName = "@billNo",
                                SqlDbType = SqlDbType.VarChar,
                                Size = 30,
                                Value = billNo
                            });
                            this.CurrentDataAccess.ExecuteNonQuery(sql, parames);
                            trant.Complete();
                        }
                        // True only once the stock changes and the approver update have committed.
                        return true;
                    }
                    catch { return false; }
                }
                // False when the level read back does not map to Admin.
                return false;
            }
            // False when the permission query gave no value for this user.
            return false;
        }
    }
}
