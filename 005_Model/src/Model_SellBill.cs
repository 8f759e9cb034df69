/*
 * Sell bill header: number, date, seller, card, assessor, total amount and remark, plus an
 * operation marker and the previous bill number.
 */
#region

using System;

#endregion

namespace Model
{
    public class Model_SellBill
    {
        public Operation operation = Operation.None;

        public string BillNo;
        public DateTime BillDate;

        public string SellUserId;
        public string CardId;

        public string AssessorId;

        public decimal TotalAmount;

        public string Remark;
        public string oldBillNo;
    }
}
