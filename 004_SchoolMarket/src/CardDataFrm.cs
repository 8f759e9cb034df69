/*
 * Configures the shared base-data grid for card records with CardCode and CardholderName columns,
 * and routes loading and saving to the card methods of BLL_BaseDataMgr; all grid, query and error
 * handling come from BaseDataFrm.
 */
using System.Collections.Generic;
using System.Data;
using Model;

namespace SchoolMarket
{
    /// <summary>
    /// 一卡通数据维护
    /// </summary>
    public class CardDataFrm : BaseDataFrm
    {
        public CardDataFrm()
        {
            this.Name = "CardDataFrm";
            this.Text = "一卡通数据";
            SetColumns("CardCode", "一卡通编码", "CardholderName", "持卡人姓名");
        }

        protected override DataTable LoadData(SM_BaseSearchModel sm_BaseSearchModel)
        {
            return BaseDataMgr.LoadCardData(sm_BaseSearchModel);
        }

        protected override List<DgwErrorPoint> SaveData(DataTable dataSource)
        {
            return BaseDataMgr.SaveCardData(dataSource);
        }
    }
}
