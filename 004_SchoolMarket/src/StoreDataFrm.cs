/*
 * Maintains warehouse records in the shared base data grid form. The constructor names the form
 * and sets its code and name columns, and both overrides hand loading and saving to BaseDataMgr's
 * store methods, returning their results unchanged.
 */
using System.Collections.Generic;
using System.Data;
using Model;

namespace SchoolMarket
{
    /// <summary>
    /// 仓库数据维护
    /// </summary>
    public class StoreDataFrm : BaseDataFrm
    {
        public StoreDataFrm()
        {
            this.Name = "StoreDataFrm";
            this.Text = "仓库数据";
            SetColumns("StoreCode", "仓库编码", "StoreName", "仓库名称");
        }

        protected override DataTable LoadData(SM_BaseSearchModel sm_BaseSearchModel)
        {
            return BaseDataMgr.LoadStoreData(sm_BaseSearchModel);
        }

        protected override List<DgwErrorPoint> SaveData(DataTable dataSource)
        {
            return BaseDataMgr.SaveStoreData(dataSource);
        }
    }
}
