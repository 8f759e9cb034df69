/*
 * Tests purchase and sale bills end to end through db.PurchaseMgr, db.SellMgr and db.GoodsInfoMgr.
 * The tests cover saving headers with their line tables, listing by filters, renumbering,
 * deleting, approving and the stock that results. The constructor, which xUnit runs before each
 * test, makes sure the goods, store and card codes used here exist. It also logs in as admin to
 * get the Id placed on every bill. Each test uses its own bill numbers. Sale tests first buy and
 * approve stock of their own goods through Stock, so their balances start from a known figure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Model;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Purchase and sale bills, their approval and the stock they move, through the BLL against
    /// the stand-in.
    /// </summary>
    [Collection("db")]
    public class BillTests
    {
        private readonly StandInFixture db;
        /// <summary>
        /// The admin user's Id, read from the model after Login. It is the UserId on every bill and
        /// the approver that the tests expect to succeed.
        /// </summary>
        private readonly int admin;

        public BillTests(StandInFixture db)
        {
            this.db = db;
            Ensure(db.BaseDataMgr.LoadGoodsData, db.BaseDataMgr.SaveGoodsData, "BG1", "可乐");
            Ensure(db.BaseDataMgr.LoadGoodsData, db.BaseDataMgr.SaveGoodsData, "BG2", "雪碧");
            Ensure(db.BaseDataMgr.LoadStoreData, db.BaseDataMgr.SaveStoreData, "BS1", "一号仓");
            Ensure(db.BaseDataMgr.LoadCardData, db.BaseDataMgr.SaveCardData, "BC1", "王五");
            Model_User user = new Model_User { UserLoginName = "admin", UserLoginPwd = "admin" };
            db.BaseMgr.Login(user);
            admin = user.Id;
        }

        private static void Ensure(Func<SM_BaseSearchModel, DataTable> load, Func<DataTable, List<DgwErrorPoint>> save, string code, string name)
        {
            DataTable table = load(new SM_BaseSearchModel { Code = code });
            // Adds the row only when nothing is found, so rerunning the constructor for each test
            // does not trip the duplicate-code error.
            if (table.Rows.Count == 0)
            {
                table.Rows.Add(null, code, name, "");
                Assert.Empty(save(table));
            }
        }

        private static void AddLine(DataTable lines, string goods, decimal price, decimal quantity)
        {
            // NewRow gives a row shaped like the bill's line table, and every line is put in store
            // BS1.
            DataRow row = lines.NewRow();
            row["GoodsCode"] = goods;
            row["StoreCode"] = "BS1";
            row["Price"] = price;
            row["Quantity"] = quantity;
            lines.Rows.Add(row);
        }

        private List<DgwErrorPoint> SavePurchase(string billNo, Operation operation, DataTable lines, string oldBillNo = null)
        {
            // The total is price times quantity summed over the live lines, skipping Deleted rows
            // whose fields cannot be read. For BG1 at 3.5×2 and BG2 at 1.2×5 it is 7 + 6 = 13.
            // oldBillNo defaults to billNo unless a renumbered bill passes its old number.
            Model_PurchaseBill model = new Model_PurchaseBill
            {
                operation = operation, BillNo = billNo, BillDate = DateTime.Today, StoreId = "BS1", UserId = admin.ToString(),
                AssessorId = "", Remark = "", oldBillNo = oldBillNo ?? billNo,
                TotalAmount = lines.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).Sum(r => Convert.ToDecimal(r["Price"]) * Convert.ToDecimal(r["Quantity"]))
            };
            return db.PurchaseMgr.SavePurchaseBill(model, lines);
        }

        private DataTable NewPurchaseLines(params object[] goodsPriceQuantity)
        {
            // Index 1 of the empty bill is the line table and index 0 is the header, as
            // ABlankBillHoldsAFractionalTotal uses it.
            DataTable lines = db.PurchaseMgr.GetEmptyPurchaseBill()[1];
            // Arguments come in triples of goods code, price and quantity, and a count not
            // divisible by three runs past the end of the array.
            for (int i = 0; i < goodsPriceQuantity.Length; i += 3)
                AddLine(lines, (string)goodsPriceQuantity[i], Convert.ToDecimal(goodsPriceQuantity[i + 1]), Convert.ToDecimal(goodsPriceQuantity[i + 2]));
            return lines;
        }

        private int ListedPurchases(SM_PurchaseBill filter)
        {
            return db.PurchaseMgr.LoadPurchaseBillList(filter).Rows.Count;
        }

        [Fact]
        public void NewPurchaseBillLoadsBackAndIsListedByItsFilters()
        {
            Assert.Empty(SavePurchase("PB-001", Operation.Insert, NewPurchaseLines("BG1", 3.5, 2, "BG2", 1.2, 5)));

            DataSet bill = db.PurchaseMgr.LoadPurchaseBillByBillNo("PB-001");
            Assert.Equal(new object[] { "BS1", 13m }, new object[] { bill.Tables[0].Rows[0]["StoreId"], Convert.ToDecimal(bill.Tables[0].Rows[0]["TotalAmount"]) });
            // Line amounts are price times quantity. They are rounded to two places before being
            // compared as doubles, and sorted so that the order of the lines does not matter.
            Assert.Equal(new[] { 7.0, 6.0 }, bill.Tables[1].Rows.Cast<DataRow>().Select(r => Math.Round(Convert.ToDouble(r["Amount"]), 2)).OrderByDescending(a => a));

            DataTable list = db.PurchaseMgr.LoadPurchaseBillList(new SM_PurchaseBill { BillNo = "PB-001" });
            Assert.Contains("一号仓", list.Rows[0]["StoreName"].ToString());
            Assert.Contains("管理员", list.Rows[0]["UserName"].ToString());
            // Partial user and store names still match, while yesterday's date or another store's
            // name excludes the bill.
            Assert.Equal(1, ListedPurchases(new SM_PurchaseBill { BillNo = "PB-001", BillDate = DateTime.Today, UserName = "管理", StoreName = "一号" }));
            Assert.Equal(0, ListedPurchases(new SM_PurchaseBill { BillNo = "PB-001", BillDate = DateTime.Today.AddDays(-1) }));
            Assert.Equal(0, ListedPurchases(new SM_PurchaseBill { BillNo = "PB-001", StoreName = "二号" }));
        }

        [Fact]
        public void PurchaseEditChangesAddsAndDeletesLines()
        {
            Assert.Empty(SavePurchase("PB-002", Operation.Insert, NewPurchaseLines("BG1", 2, 1, "BG2", 2, 2)));
            DataTable lines = db.PurchaseMgr.LoadPurchaseBillByBillNo("PB-002").Tables[1];
            lines.Rows.Cast<DataRow>().Single(r => r["GoodsCode"].ToString() == "BG1")["Quantity"] = 7;
            lines.Rows.Cast<DataRow>().Single(r => r["GoodsCode"].ToString() == "BG2").Delete();
            // The old BG2 line is marked Deleted and this BG2 line is new, so the save has to
            // remove one line and insert another.
            AddLine(lines, "BG2", 4, 9);

            Assert.Empty(SavePurchase("PB-002", Operation.Update, lines));

            DataSet bill = db.PurchaseMgr.LoadPurchaseBillByBillNo("PB-002");
            Assert.Equal(new[] { "BG1 2 7", "BG2 4 9" }, bill.Tables[1].Rows.Cast<DataRow>().Select(r => r["GoodsCode"] + " " + r["Price"] + " " + r["Quantity"]).OrderBy(s => s));
            // After the edit the total is 2×7 + 4×9 = 14 + 36 = 50.
            Assert.Equal(50m, Convert.ToDecimal(bill.Tables[0].Rows[0]["TotalAmount"]));
        }

        [Fact]
        public void AReusedPurchaseBillNumberIsAnErrorOnTheHeader()
        {
            Assert.Empty(SavePurchase("PB-003", Operation.Insert, NewPurchaseLines("BG1", 1, 1)));

            List<DgwErrorPoint> points = SavePurchase("PB-003", Operation.Insert, NewPurchaseLines("BG2", 5, 5));

            // A RowIndex of -1 puts the error on the header's BillNo rather than on a line, and
            // the original bill keeps its single BG1 line.
            Assert.Equal(new[] { "-1 BillNo 记录单号重复，请确认！" }, points.Select(p => p.RowIndex + " " + p.ColName + " " + p.ErrorStr));
            Assert.Equal("BG1", db.PurchaseMgr.LoadPurchaseBillByBillNo("PB-003").Tables[1].Rows.Cast<DataRow>().Single()["GoodsCode"]);

            // An edited bill given the number of another bill clashes too.
            Assert.Empty(SavePurchase("PB-003B", Operation.Insert, NewPurchaseLines("BG2", 5, 5)));
            points = SavePurchase("PB-003", Operation.Update, db.PurchaseMgr.LoadPurchaseBillByBillNo("PB-003B").Tables[1], "PB-003B");
            Assert.Equal(new[] { "-1 BillNo 记录单号重复，请确认！" }, points.Select(p => p.RowIndex + " " + p.ColName + " " + p.ErrorStr));
            // The bill that tried to take the number PB-003 is still stored under its own number.
            Assert.Equal(1, db.PurchaseMgr.LoadPurchaseBillByBillNo("PB-003B").Tables[0].Rows.Count);
        }

        [Fact]
        public void DeletedPurchaseBillIsGone()
        {
            Assert.Empty(SavePurchase("PB-004", Operation.Insert, NewPurchaseLines("BG1", 1, 1)));

            db.PurchaseMgr.DelPurchaseBillByBillNo("PB-004");

            DataSet bill = db.PurchaseMgr.LoadPurchaseBillByBillNo("PB-004");
            // Both the header table and the line table come back empty after the delete.
            Assert.Equal(new[] { 0, 0 }, new[] { bill.Tables[0].Rows.Count, bill.Tables[1].Rows.Count });
        }

        [Fact]
        public void OnlyTheAdminApprovesAPurchaseAndTheStockIsShown()
        {
            int employee = db.AddUser("pemp", "采购员", PermissionLevel.Employee);
            Assert.Empty(SavePurchase("PB-005", Operation.Insert, NewPurchaseLines("BG1", 9.9, 3)));

            // A refused approval returns false and leaves AssessorId empty. The admin's approval
            // returns true and records the admin's Id.
            Assert.False(db.PurchaseMgr.AssessPurchaseBill(employee, "PB-005"));
            Assert.Equal("", db.PurchaseMgr.LoadPurchaseBillByBillNo("PB-005").Tables[0].Rows[0]["AssessorId"].ToString());
            Assert.True(db.PurchaseMgr.AssessPurchaseBill(admin, "PB-005"));
            Assert.Equal(admin.ToString(), db.PurchaseMgr.LoadPurchaseBillByBillNo("PB-005").Tables[0].Rows[0]["AssessorId"].ToString());

            Func<SM_GoodsStoreData, string[]> stock = filter => db.GoodsInfoMgr.GetGoodsStoreData(filter).Rows.Cast<DataRow>()
                .Select(r => r["GoodsName"] + " " + r["StoreName"] + " " + r["Price"] + " " + r["Quantity"]).ToArray();
            // Contains is used because other approved stock may also be listed. The partial goods
            // and store names must both match, so "二号" finds nothing.
            Assert.Contains("可乐 一号仓 9.9 3", stock(new SM_GoodsStoreData()));
            Assert.Contains("可乐 一号仓 9.9 3", stock(new SM_GoodsStoreData { GoodsName = "可", StoreName = "一号" }));
            Assert.Empty(stock(new SM_GoodsStoreData { GoodsName = "可乐", StoreName = "二号" }));
        }

        /// <summary>
        /// Buys and approves stock of a goods of its own, so each sale test starts from a known
        /// balance.
        /// </summary>
        private void Stock(string goods, string name, decimal price, decimal quantity)
        {
            // The bill number is STK- plus the goods code, which is unique per goods. Approval is
            // the step that puts the quantity into stock, as
            // OnlyTheAdminApprovesASaleAndTheStockFalls shows.
            Ensure(db.BaseDataMgr.LoadGoodsData, db.BaseDataMgr.SaveGoodsData, goods, name);
            Assert.Empty(SavePurchase("STK-" + goods, Operation.Insert, NewPurchaseLines(goods, price, quantity)));
            Assert.True(db.PurchaseMgr.AssessPurchaseBill(admin, "STK-" + goods));
        }

        private List<DgwErrorPoint> SaveSell(string billNo, DataTable lines, out string quantityError, string oldBillNo = null)
        {
            // An edit or renumbering is signalled by passing oldBillNo. The header total is a
            // fixed 1, since the sale tests check lines and stock, not totals.
            Model_SellBill model = new Model_SellBill
            {
                operation = oldBillNo == null ? Operation.Insert : Operation.Update, oldBillNo = oldBillNo, BillNo = billNo, BillDate = DateTime.Today, SellUserId = admin.ToString(), CardId = "BC1",
                AssessorId = "", Remark = "", TotalAmount = 1
            };
            // An out parameter must be assigned before it is passed on by ref. The BLL writes a
            // shortfall message into it, or an empty string after a successful save.
            quantityError = null;
            return db.SellMgr.SaveSellBill(model, lines, ref quantityError);
        }

        private DataTable NewSellLines(string goods, params decimal[] quantities)
        {
            DataTable lines = db.SellMgr.GetEmptySellBill()[1];
            foreach (decimal quantity in quantities)
                AddLine(lines, goods, 2.5m, quantity);
            return lines;
        }

        private string StockOf(string name)
        {
            // Reads the first matching stock row as text, so each sale test's goods name has to
            // pick out its own row.
            return db.GoodsInfoMgr.GetGoodsStoreData(new SM_GoodsStoreData { GoodsName = name }).Rows[0]["Quantity"].ToString();
        }

        [Fact]
        public void ASaleBeyondTheStockNamesTheShortfallAndSavesNothing()
        {
            Stock("SG1", "售货一", 2.5m, 10);
            string quantityError;

            DataTable lines = db.SellMgr.GetEmptySellBill()[1];
            // Priced as the sale form holds a price typed as 2.50, against stock bought at 2.5.
            AddLine(lines, "SG1", 2.50m, 6);
            AddLine(lines, "SG1", 2.50m, 5);

            // The two lines ask for 6 + 5 = 11 of SG1 against the 10 bought, so the save is
            // refused. It returns no error points, a shortfall message quoting the 10 on hand, and
            // stores no header.
            Assert.Empty(SaveSell("SB-001", lines, out quantityError));

            Assert.Contains("库存数量不足", quantityError);
            Assert.Contains("‘10’", quantityError);
            Assert.Equal(0, db.SellMgr.LoadSellBillByBillNo("SB-001").Tables[0].Rows.Count);
        }

        [Fact]
        public void ASaleWithinTheStockIsSavedListedLoadedAndDeleted()
        {
            Stock("SG2", "售货二", 2.5m, 10);
            string quantityError;

            Assert.Empty(SaveSell("SB-002", NewSellLines("SG2", 4), out quantityError));

            // A successful save leaves quantityError as an empty string, not null.
            Assert.Equal("", quantityError);
            DataSet bill = db.SellMgr.LoadSellBillByBillNo("SB-002");
            Assert.Equal("BC1", bill.Tables[0].Rows[0]["CardId"]);
            // One line of 4 at 2.5 gives an Amount of 10.
            Assert.Equal(10.0, Convert.ToDouble(bill.Tables[1].Rows[0]["Amount"]));
            DataTable list = db.SellMgr.LoadSellBillList(new SM_SellBill { BillNo = "SB-002", BillDate = DateTime.Today, SellUserName = "管理", CardName = "王五" });
            Assert.Contains("王五", list.Rows.Cast<DataRow>().Single()["CardholderName"].ToString());
            Assert.Equal(0, db.SellMgr.LoadSellBillList(new SM_SellBill { BillNo = "SB-002", CardName = "赵六" }).Rows.Count);

            db.SellMgr.DelSellBillByBillNo("SB-002");
            Assert.Equal(0, db.SellMgr.LoadSellBillByBillNo("SB-002").Tables[1].Rows.Count);
        }

        [Fact]
        public void ASaleBillRenumberedToAnotherBillsNumberIsAnErrorOnTheHeader()
        {
            Stock("SG4", "售货四", 2.5m, 10);
            string quantityError;
            Assert.Empty(SaveSell("SB-004", NewSellLines("SG4", 1), out quantityError));
            Assert.Empty(SaveSell("SB-005", NewSellLines("SG4", 2), out quantityError));

            // SB-005's lines are saved back under the number SB-004 as an update. This clashes
            // with the existing SB-004 and leaves SB-005 in place.
            List<DgwErrorPoint> points = SaveSell("SB-004", db.SellMgr.LoadSellBillByBillNo("SB-005").Tables[1], out quantityError, "SB-005");

            Assert.Equal(new[] { "-1 BillNo 记录单号重复，请确认！" }, points.Select(p => p.RowIndex + " " + p.ColName + " " + p.ErrorStr));
            Assert.Equal(1, db.SellMgr.LoadSellBillByBillNo("SB-005").Tables[0].Rows.Count);
        }

        [Fact]
        public void ABlankBillHoldsAFractionalTotal()
        {
            DataTable sale = db.SellMgr.GetEmptySellBill()[0], purchase = db.PurchaseMgr.GetEmptyPurchaseBill()[0];
            // The chained assignment writes 7.5 into both header tables. Reading back 7.5m shows
            // that the column keeps the fraction as a decimal.
            sale.Rows[0]["TotalAmount"] = purchase.Rows[0]["TotalAmount"] = 2.5m * 3;

            Assert.Equal(new object[] { 7.5m, 7.5m }, new[] { sale.Rows[0]["TotalAmount"], purchase.Rows[0]["TotalAmount"] });
        }

        [Fact]
        public void OnlyTheAdminApprovesASaleAndTheStockFalls()
        {
            int employee = db.AddUser("semp", "售货员", PermissionLevel.Employee);
            Stock("SG3", "售货三", 2.5m, 10);
            string quantityError;
            Assert.Empty(SaveSell("SB-003", NewSellLines("SG3", 4, 2), out quantityError));

            Assert.False(db.SellMgr.AssessSellBill(employee, "SB-003"));
            // Stock stays at 10 after a refused approval and falls by 4 + 2 to 4 once the admin
            // approves, so saving a sale alone does not move stock.
            Assert.Equal("10", StockOf("售货三"));
            Assert.True(db.SellMgr.AssessSellBill(admin, "SB-003"));
            Assert.Equal("4", StockOf("售货三"));
            Assert.Equal(admin.ToString(), db.SellMgr.LoadSellBillByBillNo("SB-003").Tables[0].Rows[0]["AssessorId"].ToString());
        }
    }
}
