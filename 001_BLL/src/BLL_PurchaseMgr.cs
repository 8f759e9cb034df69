/*
 * Purchase-bill rules sit between the caller and a data-layer object of type IDAL_PurchaseMgr,
 * created once and held by the one shared instance. GetInstance must be called first; every other
 * method passes its work to that data-layer object, some after reshaping the tables. A bill is
 * edited in the two tables from GetEmptyPurchaseBill or LoadPurchaseBillByBillNo, which get the
 * same defaults. SavePurchaseBill then reads each detail row's state, checks added and modified
 * rows with ValidateEmpty, and turns each change into a Model_PurchaseBillSub. Problems come back
 * as DgwErrorPoint entries, and an empty list means no error was found.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Model;
using System.Data;
using Comm;
using IDAL;

namespace BLL
{
    public class BLL_PurchaseMgr
    {
        private IDAL.IDAL_PurchaseMgr idal = null;
        /// <summary>
        /// Being private, the constructor is reached only through GetInstance; the data-layer class
        /// is chosen by the fixed name DAL_PurchaseMgr with the assembly, assembly name and
        /// connection string given.
        /// </summary>
        private BLL_PurchaseMgr(Assembly assembly, string assemblyName, string conStr)
        {
            idal = ObjectInstanceFactory.ObjectInstance<IDAL.IDAL_PurchaseMgr>(assembly, assemblyName, "DAL_PurchaseMgr", conStr);
        }
        private static object syncObj = new object();
        private static BLL_PurchaseMgr m_Instance = null;
        /// <summary>
        /// Only the first call builds the instance; later calls get that same instance and their
        /// arguments are ignored. The outer lock makes the null test and the creation one step, so
        /// two threads calling at once cannot both build one.
        /// </summary>
        public static BLL_PurchaseMgr GetInstance(Assembly assembly, string assemblyName, string conStr)
        {
            //lock  线程同步
            lock (syncObj)
            {
                if (m_Instance == null)
                {
                    lock (syncObj)
                    {
                        m_Instance = new BLL_PurchaseMgr(assembly, assemblyName, conStr);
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
            // Each table gets its Id column as primary key, so callers can use Rows.Find by Id;
            // each table the data layer returns is expected to have an Id column.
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
        /// 返回一张空白的采购单,2张Table，DataTable[0]为采购单信息表，DataTable[1]为采购单子表信息
        /// </summary>
        /// <returns></returns>
        public DataTable[] GetEmptyPurchaseBill()
        {
            DataTable dtPurchaseBill = new DataTable();
            dtPurchaseBill.Columns.AddRange(new DataColumn[]{
                new DataColumn("BillNo", typeof(string)),
                new DataColumn("BillDate", typeof(DateTime)),
                new DataColumn("StoreId", typeof(string)),
                new DataColumn("UserId", typeof(string)),
                new DataColumn("AssessorId", typeof(string)),
                new DataColumn("TotalAmount", typeof(decimal)),
                new DataColumn("Remark", typeof(string))
            });
            // The date string is converted to the column's DateTime type, so the default is today
            // at midnight; it has to be set before NewRow below so the single header row gets it.
            dtPurchaseBill.Columns["BillDate"].DefaultValue = DateTime.Now.ToString("yyyy-MM-dd");
            dtPurchaseBill.Rows.Add(dtPurchaseBill.NewRow());
            DataTable dtPurchaseBillSub = new DataTable();
            dtPurchaseBillSub.Columns.AddRange(new DataColumn[]{
                new DataColumn("BillNo", typeof(string)),
                new DataColumn("RowId", typeof(int)),
                new DataColumn("GoodsCode", typeof(string)),
                new DataColumn("StoreCode", typeof(string)),
                new DataColumn("Price", typeof(decimal)),
                new DataColumn("Quantity", typeof(decimal)),
                new DataColumn("Amount", typeof(decimal)),
                new DataColumn("SellerCode", typeof(string)),
                new DataColumn("CreateDate", typeof(DateTime)),
                new DataColumn("Remark", typeof(string))
            });
            // Added detail rows are numbered by the table itself from the default seed 0 in steps
            // of 1, so three new lines get RowId 0, 1 and 2 before saving.
            dtPurchaseBillSub.Columns["RowId"].AutoIncrement = true;
            dtPurchaseBillSub.Columns["CreateDate"].DefaultValue = DateTime.Now.ToString("yyyy-MM-dd");
            return new DataTable[] {
                dtPurchaseBill,
                dtPurchaseBillSub
            };
        }

        /// <summary>
        /// 保存采购单，返回错误列表，列表为空表示保存成功
        /// </summary>
        /// <returns></returns>
        public List<DgwErrorPoint> SavePurchaseBill(Model_PurchaseBill purchaseBillModel, DataTable subTable)
        {
            List<DgwErrorPoint> listErrPoint = new List<DgwErrorPoint>();
            List<Model_PurchaseBillSub> purchaseBillSubModelList = new List<Model_PurchaseBillSub>();
            // StoreCode is not in this list because a blank one is filled from the header before
            // the check.
            Dictionary<string, string> dicValidateNull = new Dictionary<string, string>();
            dicValidateNull.Add("GoodsCode", "商品编码不能为空");
            dicValidateNull.Add("Price", "单价不能为0");
            dicValidateNull.Add("Quantity", "数量不能为0");
            for (int i = 0, iCount = subTable.Rows.Count; i < iCount; i++)
            {
                DataRow dr = subTable.Rows[i];
                // Writing to a deleted row throws, so only live rows get the bill number and
                // store.
                if (dr.RowState != DataRowState.Deleted)
                {
                    dr["BillNo"] = purchaseBillModel.BillNo;
                    // A line without a store takes the header's StoreId, e.g. a blank StoreCode
                    // under header StoreId "S1" becomes "S1" and then passes.
                    if (LibSysUtils.IsNullOrEmpty(dr["StoreCode"]))
                    {
                        dr["StoreCode"] = purchaseBillModel.StoreId;
                    }
                }
                DataRowVersion drv = DataRowVersion.Default;
                Operation op = Operation.None;
                Model_PurchaseBillSub purchaseBillSubModel = null;
                // Unchanged rows match no case and yield no model, so only added, modified and
                // deleted lines are sent.
                switch (dr.RowState)
                {
                    case DataRowState.Added:
                        op = Operation.Insert;
                        drv = DataRowVersion.Current;
                        this.ValidateEmpty(i, listErrPoint, dr, drv, dicValidateNull);
                        // The count is of the whole list, not this row: once any earlier row
                        // failed, later rows are still checked but get no model. E.g. a missing
                        // GoodsCode on row 1 records an error at index 1, and row 2 is validated
                        // but not added.
                        if (listErrPoint.Count <= 0)
                        {
                            purchaseBillSubModel = new Model_PurchaseBillSub()
                            {
                                operation = op,
                                BillNo = dr["BillNo", drv].ToString(),
                                GoodsCode = dr["GoodsCode", drv].ToString(),
                                StoreCode = dr["StoreCode", drv].ToString(),
                                Price = LibSysUtils.ToDecimal(dr["Price", drv]),
                                Quantity = LibSysUtils.ToSingle(dr["Quantity", drv]),
                                SellerCode = dr["SellerCode", drv].ToString(),
                                CreateDate = LibSysUtils.ToDateTime(dr["CreateDate", drv]),
                                Remark = dr["Remark", drv].ToString()
                            };
                            purchaseBillSubModelList.Add(purchaseBillSubModel);
                        }
                        break;
                    case DataRowState.Modified:
                        op = Operation.Update;
                        drv = DataRowVersion.Current;
                        this.ValidateEmpty(i, listErrPoint, dr, drv, dicValidateNull);
                        if (listErrPoint.Count <= 0)
                        {
                            // OldRowId and OldBillNo are read from the Original version so the
                            // data layer can find the stored line by its key as loaded, even after
                            // the bill number changed.
                            purchaseBillSubModel = new Model_PurchaseBillSub()
                            {
                                operation = op,
                                RowId = LibSysUtils.ToInt32(dr["RowId", drv]),
                                BillNo = dr["BillNo", drv].ToString(),
                                GoodsCode = dr["GoodsCode", drv].ToString(),
                                StoreCode = dr["StoreCode", drv].ToString(),
                                Price = LibSysUtils.ToDecimal(dr["Price", drv]),
                                Quantity = LibSysUtils.ToSingle(dr["Quantity", drv]),
                                SellerCode = dr["SellerCode", drv].ToString(),
                                CreateDate = LibSysUtils.ToDateTime(dr["CreateDate", drv]),
                                Remark = dr["Remark", drv].ToString(),
                                OldRowId = LibSysUtils.ToInt32(dr["RowId", DataRowVersion.Original]),
                                OldBillNo = dr["BillNo", DataRowVersion.Original].ToString()
                            };
                            purchaseBillSubModelList.Add(purchaseBillSubModel);
                        }
                        break;
                    case DataRowState.Deleted:
                        op = Operation.Delete;
                        // A deleted row can be read only through its Original version, so it
                        // carries just the old key and is not validated.
                        drv = DataRowVersion.Original;

                        if (listErrPoint.Count <= 0)
                        {
                            purchaseBillSubModel = new Model_PurchaseBillSub()
                            {
                                operation = op,
                                OldRowId = LibSysUtils.ToInt32(dr["RowId", DataRowVersion.Original]),
                                OldBillNo = dr["BillNo", DataRowVersion.Original].ToString()
                            };
                            purchaseBillSubModelList.Add(purchaseBillSubModel);
                        }
                        break;
                }
            }
            // The data layer is called only when no row failed and at least one line changed; if
            // every detail row is unchanged nothing is sent and an empty list comes back, even
            // when the header was edited.
            if (listErrPoint.Count <= 0 && purchaseBillSubModelList.Count > 0)
            {
                EnumError enumError = idal.SavePurchaseBill(purchaseBillModel, purchaseBillSubModelList);
                // A duplicate bill number belongs to the header, not a grid row, hence RowIndex -1
                // with the BillNo column.
                if (enumError == EnumError.Repeat)
                    listErrPoint.Add(new DgwErrorPoint() { 
                        RowIndex=-1,
                        ColName="BillNo",
                        ErrorStr="记录单号重复，请确认！"
                    });
            }
            return listErrPoint;
         }

        /// <summary>
        /// 加载符合搜索条件的采购单列表
        /// </summary>
        /// <returns></returns>
        public DataTable LoadPurchaseBillList(SM_PurchaseBill sm_purchaseModel)
        {
            return idal.LoadPurchaseBillList(sm_purchaseModel);
        }

        /// <summary>
        /// 通过单号加载采购单信息
        /// </summary>
        /// <param name="billNo"></param>
        /// <returns></returns>
        public DataSet LoadPurchaseBillByBillNo(string billNo)
        {
            // The data layer has to return the header as Tables[0] and the lines as Tables[1],
            // with the columns named below.
            DataSet ds = idal.LoadPurchaseBillByBillNo(billNo);
            // These give a loaded bill the same date defaults and local RowId numbering as
            // GetEmptyPurchaseBill, so rows added while editing it behave as on a new bill.
            ds.Tables[0].Columns["BillDate"].DefaultValue = DateTime.Now.ToString("yyyy-MM-dd");
            ds.Tables[1].Columns["RowId"].AutoIncrement = true;
            ds.Tables[1].Columns["CreateDate"].DefaultValue = DateTime.Now.ToString("yyyy-MM-dd");
            return ds;
        }
        /// <summary>
        /// 删除采购单，完全物理删除
        /// </summary>
        /// <returns></returns>
        public void DelPurchaseBillByBillNo(string billNo)
        {
            idal.DelPurchaseBillByBillNo(billNo);
        }

        /// <summary>
        /// 审核采购单，并更新库存，返回true成功，返回false不成功
        /// </summary>
        /// <param name="userId">审核人编码</param>
        /// <param name="billNo">采购单单号</param>
        /// <returns></returns>
        public bool AssessPurchaseBill(int userId, string billNo)
        {
            return idal.AssessPurchaseBill(userId, billNo);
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
            // Every listed column is checked, so one row can collect several errors, one per
            // failing column.
            foreach (KeyValuePair<string, string> kvp in dicValidate)
            {
                // A blank string, DBNull or a number of 0 counts as missing.
                object value = curRow[kvp.Key, curRowVersion];
                // For example a Price of 0 or DBNull fails, while a GoodsCode of " " or "0"
                // passes, since a string is only tested for being empty.
                if (string.IsNullOrEmpty(value.ToString()) || (!(value is string) && LibSysUtils.ToDecimal(value) == 0))
                    listerrPoint.Add(new DgwErrorPoint()
                    {
                        RowIndex = curRowIndex,
                        ColName = kvp.Key,
                        ErrorStr = kvp.Value
                    });
            }
        }
    }
}
