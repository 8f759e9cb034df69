/*
 * Sell-bill rules sit between the caller and a data-layer object of type IDAL_SellMgr, created
 * once by the one shared instance that GetInstance returns. Calls made after that go to this
 * data-layer object, some after the tables are reshaped. A bill is edited in the two tables from
 * GetEmptySellBill or LoadSellBillByBillNo; SaveSellBill reads each detail row's state, checks
 * added and modified rows with ValidateEmpty, and builds a Model_SellBillSub per change. Modified
 * and deleted lines also carry their values as first loaded, and a message from the data layer can
 * come back through quantityError.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Data;
using Model;
using Comm;
using IDAL;

namespace BLL
{
    public class BLL_SellMgr
    {
        private IDAL.IDAL_SellMgr idal = null;
        private BLL_SellMgr(Assembly assembly, string assemblyName, string conStr)
        {
            //assembly：DAL所在程序集
            //"DAL_SellMgr"：要实例化的类名
            idal = ObjectInstanceFactory.ObjectInstance<IDAL.IDAL_SellMgr>(assembly, assemblyName, "DAL_SellMgr", conStr);
        }
        private static object syncObj = new object();
        private static BLL_SellMgr m_Instance = null;
        /// <summary>
        /// The first call fixes the instance; later calls get it back and their arguments go
        /// unused. The lock keeps two threads calling at once from each building an instance.
        /// </summary>
        public static BLL_SellMgr GetInstance(Assembly assembly, string assemblyName, string conStr)
        {
            //lock  线程同步
            lock (syncObj)
            {
                if (m_Instance == null)
                {
                    lock (syncObj)
                    {
                        m_Instance = new BLL_SellMgr(assembly, assemblyName, conStr);
                    }
                }
            }
            return m_Instance;
        }

        /// <summary>
        /// 加载所有用到的Combox中的基础数据表
        /// </summary>
        /// <returns></returns>
        public DataSet LoadBaseData(bool requireUser, bool requireStore, bool requireSeller, bool requireGoods, bool requireCard)
        {
            DataSet dsBaseData = idal.LoadBaseData(requireUser, requireStore, requireSeller, requireGoods, requireCard);
            // Each returned table gets Id as its primary key so its rows can be found with
            // Rows.Find; every table is expected to carry an Id column.
            for (int i = 0, iCount = dsBaseData.Tables.Count; i < iCount; i++)
            {
                System.Data.DataTable dt = dsBaseData.Tables[i];
                dt.PrimaryKey = new DataColumn[] {
                    dt.Columns["Id"]
                };
            }
            return dsBaseData;
        }

        /// <summary>
        /// 返回一张空白的销售单,2张Table，DataTable[0]为销售单信息表，DataTable[1]为销售单子表信息
        /// </summary>
        /// <returns></returns>
        public DataTable[] GetEmptySellBill()
        {
            DataTable dtSellBill = new DataTable();
            dtSellBill.Columns.AddRange(new DataColumn[]{
                new DataColumn("BillNo", typeof(string)),
                new DataColumn("BillDate", typeof(DateTime)),
                new DataColumn("SellUserId", typeof(string)),
                new DataColumn("CardId", typeof(string)),
                new DataColumn("AssessorId", typeof(string)),
                new DataColumn("TotalAmount", typeof(decimal)),
                new DataColumn("Remark", typeof(string))
            });
            // The string becomes today at midnight in the DateTime column, and is set before
            // NewRow so the one header row starts with it.
            dtSellBill.Columns["BillDate"].DefaultValue = DateTime.Now.ToString("yyyy-MM-dd");
            dtSellBill.Rows.Add(dtSellBill.NewRow());
            // Unlike the header, the line table starts empty, one row per sold item, and has no
            // SellerCode or CreateDate column.
            DataTable dtSellBillSub = new DataTable();
            dtSellBillSub.Columns.AddRange(new DataColumn[]{
                new DataColumn("BillNo", typeof(string)),
                new DataColumn("RowId", typeof(int)),
                new DataColumn("GoodsCode", typeof(string)),
                new DataColumn("StoreCode", typeof(string)),
                new DataColumn("Price", typeof(decimal)),
                new DataColumn("Quantity", typeof(decimal)),
                new DataColumn("Amount", typeof(decimal)),
                new DataColumn("Remark", typeof(string))
            });
            // New lines are numbered by the table from seed 0 in steps of 1, so a bill's first
            // three added lines hold RowId 0, 1 and 2 until saved.
            dtSellBillSub.Columns["RowId"].AutoIncrement = true;
            return new DataTable[] {
                dtSellBill,
                dtSellBillSub
            };
        }

        /// <summary>
        /// 通过单号加载销售单信息
        /// </summary>
        /// <param name="billNo"></param>
        /// <returns></returns>
        public DataSet LoadSellBillByBillNo(string billNo)
        {
            DataSet ds = idal.LoadSellBillByBillNo(billNo);
            // Only BillDate and RowId are set up here; the data layer must return the header as
            // Tables[0] and the lines as Tables[1].
            ds.Tables[0].Columns["BillDate"].DefaultValue = DateTime.Now.ToString("yyyy-MM-dd");
            ds.Tables[1].Columns["RowId"].AutoIncrement = true;
            return ds;
        }

        /// <summary>
        /// 审核销售单，并扣减库存，返回true成功，返回false不成功
        /// </summary>
        /// <param name="userId">审核人编码</param>
        /// <param name="billNo">销售单单号</param>
        /// <returns></returns>
        public bool AssessSellBill(int userId, string billNo)
        {
            return idal.AssessSellBill(userId, billNo);
        }

        /// <summary>
        /// 保存销售单，返回错误列表，列表为空表示保存成功
        /// </summary>
        /// <returns></returns>
        public List<DgwErrorPoint> SaveSellBill(Model_SellBill sellBillModel, DataTable subTable, ref string quantityError)
        {
            // Errors from all rows are gathered, so the caller can mark every bad cell at once.
            List<DgwErrorPoint> listErrPoint = new List<DgwErrorPoint>();
            List<Model_SellBillSub> sellBillSubModelList = new List<Model_SellBillSub>();
            Dictionary<string, string> dicValidateNull = new Dictionary<string, string>();
            // Each key is a column to test and each value is the message shown for that column;
            // Price and Quantity fail when blank or 0.
            dicValidateNull.Add("GoodsCode", "商品编码不能为空");
            // Nothing fills a blank store from the header here, so a line without StoreCode is
            // always an error.
            dicValidateNull.Add("StoreCode", "仓库不能为空");
            dicValidateNull.Add("Price", "单价不能为0");
            dicValidateNull.Add("Quantity", "数量不能为0");
            for (int i = 0, iCount = subTable.Rows.Count; i < iCount; i++)
            {
                DataRow dr = subTable.Rows[i];
                // Deleted rows cannot be written, so only live rows are stamped with the header's
                // bill number.
                if (dr.RowState != DataRowState.Deleted)
                    dr["BillNo"] = sellBillModel.BillNo;
                DataRowVersion drv = DataRowVersion.Default;
                Operation op = Operation.None;
                Model_SellBillSub sellBillSubModel=null;
                // Unchanged rows fall through every case, so they produce no model and are not
                // sent.
                switch (dr.RowState)
                {
                    case DataRowState.Added:
                        op = Operation.Insert;
                        drv = DataRowVersion.Current;
                        this.ValidateEmpty(i, listErrPoint, dr, drv, dicValidateNull);
                        // This is the count for all rows so far: after one row fails, later rows
                        // are still checked, so their errors are listed, but no model is built.
                        // E.g. a blank StoreCode on row 0 stops rows 1 and 2 from being added even
                        // if they are valid.
                        if (listErrPoint.Count <= 0)
                        {
                            sellBillSubModel = new Model_SellBillSub()
                            {
                                operation = op,
                                BillNo = dr["BillNo", drv].ToString(),
                                GoodsCode = dr["GoodsCode", drv].ToString(),
                                StoreCode = dr["StoreCode", drv].ToString(),
                                Price = LibSysUtils.ToDecimal(dr["Price", drv]),
                                Quantity = LibSysUtils.ToSingle(dr["Quantity", drv]),
                                Remark = dr["Remark", drv].ToString()
                            };
                            sellBillSubModelList.Add(sellBillSubModel);
                        }
                        break;
                    case DataRowState.Modified:
                        op = Operation.Update;
                        drv = DataRowVersion.Current;
                        this.ValidateEmpty(i, listErrPoint, dr, drv, dicValidateNull);
                        if (listErrPoint.Count <= 0)
                        {
                            // The Old fields come from the Original version, giving the data layer
                            // both the key that finds the stored line and its goods, store, price
                            // and quantity before the edit, e.g. quantity 5 edited to 3 sends
                            // Quantity 3 with OldQuantity 5.
                            sellBillSubModel = new Model_SellBillSub()
                            {
                                operation = op,
                                RowId = LibSysUtils.ToInt32(dr["RowId", drv]),
                                BillNo = dr["BillNo", drv].ToString(),
                                GoodsCode = dr["GoodsCode", drv].ToString(),
                                StoreCode = dr["StoreCode", drv].ToString(),
                                Price = LibSysUtils.ToDecimal(dr["Price", drv]),
                                Quantity = LibSysUtils.ToSingle(dr["Quantity", drv]),
                                Remark = dr["Remark", drv].ToString(),

                                OldRowId = LibSysUtils.ToInt32(dr["RowId", DataRowVersion.Original]),
                                OldBillNo = dr["BillNo", DataRowVersion.Original].ToString(),
                                OldGoodsCode = dr["GoodsCode", DataRowVersion.Original].ToString(),
                                OldStoreCode = dr["StoreCode", DataRowVersion.Original].ToString(),
                                OldPrice = LibSysUtils.ToDecimal(dr["Price", DataRowVersion.Original]),
                                OldQuantity = LibSysUtils.ToSingle(dr["Quantity", DataRowVersion.Original])
                            };
                            sellBillSubModelList.Add(sellBillSubModel);
                        }
                        break;
                    case DataRowState.Deleted:
                        op = Operation.Delete;
                        // A deleted row is readable only through Original, so this model holds
                        // just the old values and is not validated.
                        drv = DataRowVersion.Original;

                        if (listErrPoint.Count <= 0)
                        {
                            sellBillSubModel = new Model_SellBillSub()
                            {
                                operation = op,
                                OldRowId = LibSysUtils.ToInt32(dr["RowId", DataRowVersion.Original]),
                                OldBillNo = dr["BillNo", DataRowVersion.Original].ToString(),
                                OldGoodsCode = dr["GoodsCode", DataRowVersion.Original].ToString(),
                                OldStoreCode = dr["StoreCode", DataRowVersion.Original].ToString(),
                                OldPrice = LibSysUtils.ToDecimal(dr["Price", DataRowVersion.Original]),
                                OldQuantity = LibSysUtils.ToSingle(dr["Quantity", DataRowVersion.Original])
                            };
                            sellBillSubModelList.Add(sellBillSubModel);
                        }
                        break;
                }
            }
            // Saving happens only with no errors and at least one changed line; when all lines are
            // unchanged the data layer is not called, quantityError keeps what the caller passed,
            // and an empty list is returned.
            if (listErrPoint.Count <= 0 && sellBillSubModelList.Count > 0)
            {
                // The data layer is the only writer of quantityError here; its message reaches the
                // caller apart from the error list.
                EnumError enumError = idal.SaveSellBill(sellBillModel, sellBillSubModelList, ref quantityError);
                // A repeated bill number is reported for the header, shown by RowIndex -1 and
                // column BillNo.
                if (enumError == EnumError.Repeat)
                    listErrPoint.Add(new DgwErrorPoint()
                    {
                        RowIndex = -1,
                        ColName = "BillNo",
                        ErrorStr = "记录单号重复，请确认！"
                    });
            }
            return listErrPoint;
        }

        /// <summary>
        /// 验证非空
        /// </summary>
        /// <param name="curRowIndex"></param>
        /// <param name="listerrPoint"></param>
        /// <param name="curRow"></param>
        /// <param name="curRowVersion"></param>
        /// <param name="dicValidate"></param>
        private void ValidateEmpty(int curRowIndex, List<DgwErrorPoint> listerrPoint, DataRow curRow, DataRowVersion curRowVersion, Dictionary<string, string> dicValidate)
        {
            // Each entry is tested, so a row can get one error for every failing column.
            foreach (KeyValuePair<string, string> kvp in dicValidate)
            {
                // DBNull and empty strings both render as "", so either counts as missing, and so
                // does a number of 0.
                object value = curRow[kvp.Key, curRowVersion];
                // For example Quantity 0 or DBNull fails, while a StoreCode of " " or "0" passes
                // because a string is only tested for being empty.
                if (string.IsNullOrEmpty(value.ToString()) || (!(value is string) && LibSysUtils.ToDecimal(value) == 0))
                    listerrPoint.Add(new DgwErrorPoint()
                    {
                        RowIndex = curRowIndex,
                        ColName = kvp.Key,
                        ErrorStr = kvp.Value
                    });
            }
        }

        /// <summary>
        /// 删除销售单，完全物理删除
        /// </summary>
        /// <returns></returns>
        public void DelSellBillByBillNo(string billNo)
        {
            idal.DelSellBillByBillNo(billNo);
        }

        /// <summary>
        /// 加载符合搜索条件的销售单列表
        /// </summary>
        /// <returns></returns>
        public DataTable LoadSellBillList(SM_SellBill sm_SellBill)
        {
            return idal.LoadSellBillList(sm_SellBill);
        }
    }
}
