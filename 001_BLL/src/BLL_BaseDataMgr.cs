/*
 * Business logic for seller, goods, store and card master data. Each Load method passes its search
 * model straight to a data-layer object built by reflection. Each Save method sends a grid's
 * DataTable through InnerSaveData. InnerSaveData reads each row's state, checks that code and name
 * are filled in, turns pending rows into Model_BaseData records and calls the matching data-layer
 * save only when no row failed. Codes that the data layer reports as duplicates are mapped back to
 * the rows holding them, and every problem comes back as a DgwErrorPoint, so an empty list means
 * success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Comm;
using Model;
using System.Reflection;
using IDAL;

namespace BLL
{
    public class BLL_BaseDataMgr
    {
        /// <summary>
        /// Data-layer implementation resolved once in the constructor; every Load and Save call
        /// goes through it.
        /// </summary>
        private IDAL.IDAL_BaseDataMgr idal = null;

        /// <summary>
        /// Asks the factory for the type named DAL_BaseDataMgr in the given assembly, built with
        /// the connection string; only GetInstance calls this.
        /// </summary>
        private BLL_BaseDataMgr(Assembly assembly, string assemblyName, string conStr)
        {
            idal = IDAL.ObjectInstanceFactory.ObjectInstance<IDAL_BaseDataMgr>(assembly, assemblyName, "DAL_BaseDataMgr", conStr);
        }

        private static object syncObj = new object();

        private static BLL_BaseDataMgr m_Instance = null;

        /// <summary>
        /// Creates the shared instance on the first call while holding syncObj. Later calls return
        /// that same instance and ignore their arguments, so the assembly and connection string of
        /// the first call stay in effect for the whole process.
        /// </summary>
        public static BLL_BaseDataMgr GetInstance(Assembly assembly, string assemblyName, string conStr)
        {
            lock (syncObj)
            {
                if (m_Instance == null)
                {
                    lock (syncObj)
                    {
                        m_Instance = new BLL_BaseDataMgr(assembly, assemblyName, conStr);
                    }
                }
            }
            return m_Instance;
        }

        public DataTable LoadSellerData(SM_BaseSearchModel sm_BaseSearchModel)
        {
            return idal.LoadSellerData(sm_BaseSearchModel);
        }

        public List<DgwErrorPoint> SaveSellerData(DataTable dataSource)
        {
            return InnerSaveData(dataSource, BaseDataType.Seller);
        }

        public DataTable LoadGoodsData(SM_BaseSearchModel sm_BaseSearchModel)
        {
            return idal.LoadGoodsData(sm_BaseSearchModel);
        }

        public List<DgwErrorPoint> SaveGoodsData(DataTable dataSource)
        {
            return InnerSaveData(dataSource, BaseDataType.Goods);
        }

        public DataTable LoadStoreData(SM_BaseSearchModel sm_BaseSearchModel)
        {
            return idal.LoadStoreData(sm_BaseSearchModel);
        }

        public DataTable LoadCardData(SM_BaseSearchModel sm_BaseSearchModel)
        {
            return idal.LoadCardData(sm_BaseSearchModel);
        }

        public List<DgwErrorPoint> SaveStoreData(DataTable dataSource)
        {
            return InnerSaveData(dataSource, BaseDataType.Store);
        }

        public List<DgwErrorPoint> SaveCardData(DataTable dataSource)
        {
            return InnerSaveData(dataSource, BaseDataType.Card);
        }

        /// <summary>
        /// Adds one error point for each of the code and name columns that is null or empty in the
        /// given row version.
        /// </summary>
        private void ValidateEmpty(int curRowIndex, List<DgwErrorPoint> listerrPoint, DataRow curRow, DataRowVersion curRowVersion, string codeColName, string codeErrorStr, string nameColName, string nameErrorStr)
        {
            if (string.IsNullOrEmpty(curRow[codeColName, curRowVersion].ToString()))
                listerrPoint.Add(new DgwErrorPoint()
                {
                    RowIndex = curRowIndex,
                    ColName = codeColName,
                    ErrorStr = codeErrorStr

                });

            if (string.IsNullOrEmpty(curRow[nameColName, curRowVersion].ToString()))
            {
                listerrPoint.Add(new DgwErrorPoint()
                {
                    RowIndex = curRowIndex,
                    ColName = nameColName,
                    ErrorStr = nameErrorStr
                });
            }
        }

        /// <summary>
        /// Validates and saves one table for the given data type and returns the error points, each
        /// with a row index into dataSource.Rows, a column name and a message.
        /// </summary>
        private List<DgwErrorPoint> InnerSaveData(DataTable dataSource, BaseDataType baseDataType)
        {
            string codeColName = string.Empty;
            string codeEmptyErrorStr = string.Empty;
            string nameColName = string.Empty;
            string nameEmptyErrorStr = string.Empty;
            string codeDupErrorStr = string.Empty;
            // Chooses the code and name columns and three messages: empty code, empty name, and a
            // duplicate-code format whose {0} receives the code. Card rows use CardholderName as
            // their name column.
            switch (baseDataType)
            {
                case BaseDataType.Seller:
                    {
                        codeColName = "SellerCode";
                        nameColName = "SellerName";

                        codeEmptyErrorStr = "厂商编码不能为空";
                        nameEmptyErrorStr = "厂商名称不能为空";
                        codeDupErrorStr = "厂商编码'{0}'已存在";
                    }
                    break;
                case BaseDataType.Goods:
                    {
                        codeColName = "GoodsCode";
                        nameColName = "GoodsName";

                        codeEmptyErrorStr = "商品编码不能为空";
                        nameEmptyErrorStr = "商品名称不能为空";
                        codeDupErrorStr = "商品编码'{0}'已存在";
                    }
                    break;
                case BaseDataType.Store:
                    {
                        codeColName = "StoreCode";
                        nameColName = "StoreName";

                        codeEmptyErrorStr = "仓库编码不能为空";
                        nameEmptyErrorStr = "仓库名称不能为空";
                        codeDupErrorStr = "仓库编码'{0}'已存在";
                    }
                    break;
                case BaseDataType.Card:
                    {
                        codeColName = "CardCode";
                        nameColName = "CardholderName";

                        codeEmptyErrorStr = "一卡通编码不能为空";
                        nameEmptyErrorStr = "持卡人姓名不能为空";
                        codeDupErrorStr = "一卡通编码'{0}'已存在";
                    }
                    break;
            }
            List<DgwErrorPoint> errorPointList = new List<DgwErrorPoint>();
            List<Model.Model_BaseData> saveOrUpdateBaseDataList = new List<Model_BaseData>();
            int rowCnt = dataSource.Rows.Count;
            for (int i = 0; i < rowCnt; i++)
            {

                DataRow curRow = dataSource.Rows[i];
                DataRowVersion curRowVersion = DataRowVersion.Default;
                Operation operation = Operation.None;
                // Unchanged and Detached rows match no case, so they are neither validated nor
                // saved.
                switch (curRow.RowState)
                {
                    case DataRowState.Added:
                        {
                            operation = Operation.Insert;
                            curRowVersion = DataRowVersion.Current;

                            ValidateEmpty(i, errorPointList, curRow, curRowVersion, codeColName, codeEmptyErrorStr, nameColName, nameEmptyErrorStr);

                            // The count includes errors from all earlier rows. Once any row fails,
                            // later rows are still validated but no longer queued. For example, if
                            // row 0 is Added with a blank name and row 1 is a valid edit, the
                            // result is one error point and no save.
                            if (errorPointList.Count <= 0)
                            {
                                Model.Model_BaseData modelBaseData = new Model.Model_BaseData()
                                {
                                    operation = operation,
                                    Code = curRow[codeColName, curRowVersion].ToString(),
                                    Name = curRow[nameColName, curRowVersion].ToString(),
                                    Remark = curRow["Remark", curRowVersion].ToString()
                                };
                                saveOrUpdateBaseDataList.Add(modelBaseData);
                            }

                        }
                        break;
                    case DataRowState.Modified:
                        {
                            operation = Operation.Update;

                            // For a modified row the Default version reads its current values, so
                            // validation sees what the user typed.
                            ValidateEmpty(i, errorPointList, curRow, curRowVersion, codeColName, codeEmptyErrorStr, nameColName, nameEmptyErrorStr);

                            curRowVersion = DataRowVersion.Current;
                            if (errorPointList.Count <= 0)
                            {
                                // Id and OldCode come from the Original version, so the data layer
                                // can find the stored record even when the user changed its code;
                                // Code carries the new value.
                                Model.Model_BaseData modelBaseData = new Model.Model_BaseData()
                                {
                                    operation = operation,
                                    Code = curRow[codeColName, curRowVersion].ToString(),
                                    Name = curRow[nameColName, curRowVersion].ToString(),
                                    Remark = curRow["Remark", curRowVersion].ToString(),
                                    Id = LibSysUtils.ToInt32(curRow["Id", DataRowVersion.Original]),
                                    OldCode = curRow[codeColName, DataRowVersion.Original].ToString()
                                };
                                saveOrUpdateBaseDataList.Add(modelBaseData);
                            }

                        }
                        break;
                    case DataRowState.Deleted:
                        {
                            operation = Operation.Delete;
                            // Deleted rows are not validated, and they carry only Id and the old
                            // code. Both are read from Original because a deleted row has no
                            // current values.
                            curRowVersion = DataRowVersion.Original;

                            if (errorPointList.Count <= 0)
                            {
                                Model.Model_BaseData modelBaseData = new Model.Model_BaseData()
                                {
                                    operation = operation,
                                    Id = LibSysUtils.ToInt32(curRow["Id", DataRowVersion.Original]),
                                    OldCode = curRow[codeColName, DataRowVersion.Original].ToString()
                                };
                                saveOrUpdateBaseDataList.Add(modelBaseData);
                            }
                        }
                        break;
                }
            }

            // The data layer is called once for the whole batch, and only when no row failed and
            // at least one change is queued. A table with no pending changes returns an empty list
            // without any call.
            if (errorPointList.Count <= 0 && saveOrUpdateBaseDataList.Count > 0)
            {
                List<string> listDupCodes = null;
                switch (baseDataType)
                {
                    case BaseDataType.Seller:
                        listDupCodes = idal.SaveSellerData(saveOrUpdateBaseDataList);
                        break;
                    case BaseDataType.Goods:
                        listDupCodes = idal.SaveGoodsData(saveOrUpdateBaseDataList);
                        break;
                    case BaseDataType.Store:
                        listDupCodes = idal.SaveStoreData(saveOrUpdateBaseDataList);
                        break;
                    case BaseDataType.Card:
                        listDupCodes = idal.SaveCardData(saveOrUpdateBaseDataList);
                        break;
                }

                // Each row that is not deleted and whose current code is in the returned list gets
                // a duplicate error. For example, a returned list holding A01 marks every live row
                // with code A01, using the message formatted with A01. Deleted rows are skipped
                // because reading their current code would throw.
                if (listDupCodes != null && listDupCodes.Count > 0)
                {
                    rowCnt = dataSource.Rows.Count;
                    for (int i = 0; i < rowCnt; i++)
                    {
                        DataRow curRow = dataSource.Rows[i];
                        if (curRow.RowState == DataRowState.Deleted)
                            continue;
                        string code = curRow[codeColName].ToString();
                        if (listDupCodes.Contains(code))
                        {
                            errorPointList.Add(new DgwErrorPoint()
                            {
                                RowIndex = i,
                                ColName = codeColName,
                                ErrorStr = string.Format(codeDupErrorStr,code)
                            });
                        }
                    }
                }
            }

            return errorPointList;
        }
    }
}
