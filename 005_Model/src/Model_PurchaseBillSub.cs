/*
 * One line of a purchase bill, tied to its header by BillNo, with goods, store, price, quantity,
 * seller, creation date and remark.
 */
#region

using System;

#endregion

namespace Model
{
    public class Model_PurchaseBillSub : KeyBase<string>
    {
        public int RowId;
        public string BillNo;

        private string m_GoodsCode;

        public string GoodsCode
        {
            get
            {
                return m_GoodsCode;
            }
            set
            {
                m_GoodsCode = value;
                // Writing GoodsCode also sets the inherited key, so lines compare by goods code.
                SetUniqueKey(value);
            }
        }

        public string StoreCode;
        public decimal Price;
        public float Quantity;
        public string SellerCode;
        public DateTime CreateDate;
        public string Remark;

        /// <summary>
        /// The previous row id and bill number are kept apart from RowId and BillNo.
        /// </summary>
        public int OldRowId;
        public string OldBillNo;
    }
}
