/*
 * Purchase bill header: number, date, store, user, assessor, total amount and remark, plus an
 * operation marker and the previous bill number.
 */
#region

using System;

#endregion

namespace Model
{
    public class Model_PurchaseBill
    {
        public Operation operation = Operation.None;

        public string BillNo;
        public DateTime BillDate;

        public string StoreId;
        public string UserId;

        public string AssessorId;

        public decimal TotalAmount;

        public string Remark;
        public string oldBillNo;
    }
}
