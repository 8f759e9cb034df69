/*
 * Declares data access for purchase bills: loading lookup data, saving a bill header with its
 * detail lines, and listing, loading, deleting and approving bills by bill number.
 */
using System.Collections.Generic;
using System.Data;

using Model;

namespace IDAL
{
    public interface IDAL_PurchaseMgr
    {
        /// <summary>
        /// Each flag names one kind of base data the caller asks for.
        /// </summary>
        DataSet LoadBaseData(bool requireUser, bool requireStore, bool requireSeller, bool requireGoods, bool requireCard);          // 获取基础数据

        EnumError SavePurchaseBill(Model_PurchaseBill purchaseBillModel, List<Model_PurchaseBillSub> lstPurchaseData);             // 保存采购单数据

        DataTable LoadPurchaseBillList(SM_PurchaseBill sm_purchaseModel);                  // 加载采购单列表

        DataSet LoadPurchaseBillByBillNo(string billNo);                       // 通过单据编号加载采购单数据

        void DelPurchaseBillByBillNo(string billNo);                           // 删除采购单数据

        bool AssessPurchaseBill(int userId, string billNo);                    // 采购单审核
    }
}
