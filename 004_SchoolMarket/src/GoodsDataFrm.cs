/*
 * Configures the shared base-data grid for goods with GoodsCode and GoodsName columns, and routes
 * loading and saving to the goods methods of BLL_BaseDataMgr; all grid, query and error handling
 * come from BaseDataFrm.
 */
using System.Collections.Generic;
using System.Data;
using Model;

namespace SchoolMarket
{
    /// <summary>
    /// 商品数据维护
    /// </summary>
    public class GoodsDataFrm : BaseDataFrm
    {
        public GoodsDataFrm()
        {
            this.Name = "GoodsDataFrm";
            this.Text = "商品数据";
            SetColumns("GoodsCode", "商品编码", "GoodsName", "商品名称");
        }

        protected override DataTable LoadData(SM_BaseSearchModel sm_BaseSearchModel)
        {
            return BaseDataMgr.LoadGoodsData(sm_BaseSearchModel);
        }

        protected override List<DgwErrorPoint> SaveData(DataTable dataSource)
        {
            return BaseDataMgr.SaveGoodsData(dataSource);
        }
    }
}
