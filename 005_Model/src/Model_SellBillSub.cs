/*
 * One line of a sell bill, tied to its header by BillNo, holding goods, store, price, quantity and
 * remark alongside their previous values.
 */
#region


#endregion

namespace Model
{
    public class Model_SellBillSub : KeyBase<string>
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

        public string Remark;

        /// <summary>
        /// The Old fields copy the current row's identity and values, so previous and current
        /// states sit side by side in one object.
        /// </summary>
        public int OldRowId;
        public string OldBillNo;

        public string OldGoodsCode;
        public string OldStoreCode;

        public decimal OldPrice;
        public float OldQuantity;
    }
}
