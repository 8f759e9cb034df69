/*
 * Carries a bill number, bill date, user name and store name.
 */
#region

using System;

#endregion

namespace Model
{
    public class SM_PurchaseBill
    {
        public string BillNo;
        public DateTime BillDate;
        public string UserName;
        public string StoreName;
    }
}
