/*
 * Carries a bill number, bill date, seller name and card name.
 */
#region

using System;

#endregion

namespace Model
{
    public class SM_SellBill
    {
        public string BillNo;
        public DateTime BillDate;
        public string SellUserName;
        public string CardName;
    }
}
