/*
 * Declares a single query that returns stock data as a DataTable.
 */
using System.Data;

using Model;

namespace IDAL
{
    public interface IDAL_GoodsInfoMgr
    {
        DataTable GetGoodsStoreData(SM_GoodsStoreData sm_GoodsStoreData);      // 获取库存数据
    } 
}
