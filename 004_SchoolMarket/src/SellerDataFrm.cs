/*
 * Maintains seller records in the shared base data grid form. The constructor names the form and
 * sets its code and name columns, and both overrides hand loading and saving to BaseDataMgr's
 * seller methods, returning their table or DgwErrorPoint list unchanged.
 */
using System.Collections.Generic;
using System.Data;
using Model;

namespace SchoolMarket
{
    /// <summary>
    /// 厂家数据维护
    /// </summary>
    public class SellerDataFrm : BaseDataFrm
    {
        public SellerDataFrm()
        {
            this.Name = "SellerDataFrm";
            this.Text = "厂家数据";
            SetColumns("SellerCode", "厂商编码", "SellerName", "厂商名称");
        }

        protected override DataTable LoadData(SM_BaseSearchModel sm_BaseSearchModel)
        {
            return BaseDataMgr.LoadSellerData(sm_BaseSearchModel);
        }

        protected override List<DgwErrorPoint> SaveData(DataTable dataSource)
        {
            return BaseDataMgr.SaveSellerData(dataSource);
        }
    }
}
