/*
 * Declares data access for sellers, goods, stores and cards. Each kind has a load method that
 * takes the shared SM_BaseSearchModel and returns a DataTable, and a batch save method that takes
 * a list of Model_BaseData.
 */
using System.Collections.Generic;
using System.Data;

using Model;

namespace IDAL
{
    public interface IDAL_BaseDataMgr
    {
        DataTable LoadSellerData(SM_BaseSearchModel sm_BaseSearchModel);            // 获取供应商数据

        /// <summary>
        /// Each save method returns a list of strings, and what those strings mean is left to the
        /// implementation.
        /// </summary>
        List<string> SaveSellerData(List<Model_BaseData> lstSellerData);            // 批量修改供应商数据

        DataTable LoadGoodsData(SM_BaseSearchModel sm_BaseSearchModel);             // 获取商品数据

        List<string> SaveGoodsData(List<Model_BaseData> lstGoodsData);              // 批量修改商品数据
        
        DataTable LoadStoreData(SM_BaseSearchModel sm_BaseSearchModel);             // 获取商店数据

        List<string> SaveStoreData(List<Model_BaseData> lstStoreData);              // 批量修改商店数据
        
        List<string> SaveCardData(List<Model_BaseData> lstCardData);                // 批量修改卡片数据

        DataTable LoadCardData(SM_BaseSearchModel sm_BaseSearchModel);              // 获取卡片数据
    }
}
