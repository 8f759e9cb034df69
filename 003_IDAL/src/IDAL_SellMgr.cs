/*
 * Declares the sales-bill counterpart of the purchase contract, with the same base-data loader and
 * the same operations on single bills.
 */
using System.Collections.Generic;
using System.Data;

using Model;

namespace IDAL
{
    public interface IDAL_SellMgr
    {
        DataSet LoadSellBillByBillNo(string billNo);        // 根据单据编号获取销售单数据

        bool AssessSellBill(int userId, string billNo);     // 审核销售单

        /// <summary>
        /// quantityError is passed by ref, so an implementation can return a quantity message
        /// alongside the EnumError result.
        /// </summary>
        EnumError SaveSellBill(Model_SellBill sellBillModel, List<Model_SellBillSub> lstSellData, ref string quantityError);                  // 保存销售单数据

        DataSet LoadBaseData(bool requireUser, bool requireStore, bool requireSeller, bool requireGoods, bool requireCard);             // 获取基础数据

        void DelSellBillByBillNo(string billNo);            // 删除销售单

        DataTable LoadSellBillList(SM_SellBill sm_SellBill);                // 加载销售单列表
    }
}
