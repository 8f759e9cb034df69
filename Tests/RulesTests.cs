/*
 * Checks that the BLL managers reject bad input with error points or error flags before anything
 * is written, and that the permission level helpers in Utility map names, numbers and rows as the
 * tests expect. Each test reaches the shared database through the injected StandInFixture, so each
 * one uses its own codes, bill numbers and login names to stay apart from the other tests.
 * Describe turns an error point list into strings, so one assert checks both the contents and the
 * order.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Comm;
using Model;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Rules that stop a save before it reaches the database.
    /// </summary>
    [Collection("db")]
    public class RulesTests
    {
        /// <summary>
        /// Injected by xUnit because the class is in the db collection; the same instance and
        /// database are shared with every other class in that collection.
        /// </summary>
        private readonly StandInFixture db;

        public RulesTests(StandInFixture db)
        {
            this.db = db;
        }

        /// <summary>
        /// Formats each point as row index, column name and message separated by spaces, so a whole
        /// list compares as plain strings without a custom comparer.
        /// </summary>
        private static string[] Describe(List<DgwErrorPoint> points)
        {
            return points.Select(p => p.RowIndex + " " + p.ColName + " " + p.ErrorStr).ToArray();
        }

        [Fact]
        public void BaseDataBlankCodeOrNameGivesErrorPointsAndSavesNothing()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("GoodsCode");
            table.Columns.Add("GoodsName");
            table.Columns.Add("Remark");
            table.Rows.Add(1, "RULE01", "旧名", "");
            // Accepting changes makes row 0 an unchanged, existing row, so the next line leaves it
            // Modified while the two rows added after it stay Added; the save is expected to check
            // both kinds.
            table.AcceptChanges();
            table.Rows[0]["GoodsName"] = "";
            table.Rows.Add(null, "", "无编码", "");
            table.Rows.Add(null, "RULE02", "好名", "");

            List<DgwErrorPoint> points = db.BaseDataMgr.SaveGoodsData(table);

            // Row indexes are positions in table.Rows: the edited row 0 gets a name error and the
            // added row 1 a code error, while row 2 is valid and gets no point.
            Assert.Equal(new[] { "0 GoodsName 商品名称不能为空", "1 GoodsCode 商品编码不能为空" }, Describe(points));
            // Nothing is expected under the code RULE0, not even the valid row 2, so a single
            // error point stops the save of the whole table.
            Assert.Equal(0, db.BaseDataMgr.LoadGoodsData(new SM_BaseSearchModel { Code = "RULE0" }).Rows.Count);
        }

        [Fact]
        public void PurchaseBlankLineFieldsGiveErrorPointsAndTakeTheHeaderStore()
        {
            // Index 1 of the empty bill is the lines table; a new row with no values leaves code,
            // price and quantity blank.
            DataTable lines = db.PurchaseMgr.GetEmptyPurchaseBill()[1];
            lines.Rows.Add(lines.NewRow());
            Model_PurchaseBill model = new Model_PurchaseBill { operation = Operation.Insert, BillNo = "RULE-P1", StoreId = "RS1" };

            List<DgwErrorPoint> points = db.PurchaseMgr.SavePurchaseBill(model, lines);

            // No store error is expected, because the line's store is taken from the header's
            // StoreId.
            Assert.Equal(new[] { "0 GoodsCode 商品编码不能为空", "0 Price 单价不能为0", "0 Quantity 数量不能为0" }, Describe(points));
            // The save fills StoreCode and BillNo in each line from the header even though it then
            // returns errors, so the caller's table is changed by a failed save.
            Assert.Equal("RS1", lines.Rows[0]["StoreCode"]);
            Assert.Equal("RULE-P1", lines.Rows[0]["BillNo"]);
            // Loading by the bill number returns no header row, so the bill was not written.
            Assert.Equal(0, db.PurchaseMgr.LoadPurchaseBillByBillNo("RULE-P1").Tables[0].Rows.Count);
        }

        [Fact]
        public void SellBlankLineFieldsGiveErrorPointsIncludingStore()
        {
            DataTable lines = db.SellMgr.GetEmptySellBill()[1];
            lines.Rows.Add(lines.NewRow());
            // Sentinel that shows the save leaves the ref message alone when field errors stop it.
            string quantityError = "unchanged";

            List<DgwErrorPoint> points = db.SellMgr.SaveSellBill(new Model_SellBill { operation = Operation.Insert, BillNo = "RULE-S1" }, lines, ref quantityError);

            // With no StoreId in the sell header the line's store stays blank too, so a store
            // error sits between the code and price errors.
            Assert.Equal(new[] { "0 GoodsCode 商品编码不能为空", "0 StoreCode 仓库不能为空", "0 Price 单价不能为0", "0 Quantity 数量不能为0" }, Describe(points));
            Assert.Equal("unchanged", quantityError);
        }

        private static Model_UserInfo ValidInfo()
        {
            // Blank contact fields pass the checks, so each test below changes one field and sees
            // only that field's result.
            return new Model_UserInfo { Name = "张三", PermLevel = PermissionLevel.Employee, email = "", qq = "", Telphone = "", addr = "" };
        }

        [Fact]
        public void UserInfoNeedsLoginNamePasswordNameAndLevel()
        {
            Model_UserInfo noName = ValidInfo();
            // A name of only whitespace counts as missing.
            noName.Name = " ";
            Assert.Equal(EnumError.Lack, db.UserMgr.InsertUserInfo(new Model_User { UserLoginName = "rule1", UserLoginPwd = "pw" }, noName));

            Model_UserInfo noNameNoPsw = ValidInfo();
            noNameNoPsw.Name = "";
            // A blank name together with a blank password still gives the single Lack value rather
            // than combined flags.
            Assert.Equal(EnumError.Lack, db.UserMgr.InsertUserInfo(new Model_User { UserLoginName = "rule2", UserLoginPwd = "" }, noNameNoPsw));

            Model_UserInfo noLevel = ValidInfo();
            noLevel.PermLevel = PermissionLevel.None;
            // Update keeps the same rule: PermissionLevel.None counts as no level.
            Assert.Equal(EnumError.Lack, db.UserMgr.UpdateUserInfo(new Model_User { UserLoginName = "rule3", UserLoginPwd = "pw" }, noLevel));

            Model_User user = new Model_User { UserLoginName = "rule1", UserLoginPwd = "pw" };
            // Login reports rule1 as unknown, so the Lack result from the first insert wrote no
            // user.
            Assert.Equal(LoginReturnInfo.ErrorUserName, db.BaseMgr.Login(user));
        }

        [Fact]
        public void UserInfoFormatErrorsCombineAsFlags()
        {
            Model_UserInfo info = ValidInfo();
            info.email = "not-an-email";
            info.qq = "123";
            info.Telphone = "12-34";

            EnumError error = db.UserMgr.InsertUserInfo(new Model_User { UserLoginName = "rule4", UserLoginPwd = "pw" }, info);

            // Each failing field adds its own flag, so three bad formats give the three values
            // ORed together; UserTests shows 12345 and 010-12345678 passing.
            Assert.Equal(EnumError.email | EnumError.QQ | EnumError.Telphone, error);
        }

        [Fact]
        public void PermissionLevelNamesAndTable()
        {
            Assert.Equal(PermissionLevel.Employee, Utility.String2PermissionLevel("员工"));
            Assert.Equal(PermissionLevel.Principal, Utility.String2PermissionLevel("负责人"));
            Assert.Equal(PermissionLevel.Admin, Utility.String2PermissionLevel("管理员"));
            // A name outside the three known levels gives None rather than an exception.
            Assert.Equal(PermissionLevel.None, Utility.String2PermissionLevel("经理"));
            Assert.Equal("负责人", Utility.Int2StringForPermissionLevel(2));
            // A number outside the levels, such as 9, gives a fallback name instead of throwing.
            Assert.Equal("游客", Utility.Int2StringForPermissionLevel(9));

            DataTable table = Utility.BuilderDataTable4PermissionLevel();
            // Four rows in level order, the first with a blank name for level 0.
            Assert.Equal(new[] { "", "员工", "负责人", "管理员" }, table.Rows.Cast<DataRow>().Select(r => r["PermissionLevelName"].ToString()));
            // Find needs a primary key on the table and looks up level 3 by it.
            Assert.Equal("管理员", table.Rows.Find("3")["PermissionLevelName"]);

            Assert.True(Utility.TableHasRow(table));
            foreach (DataRow row in table.Rows)
                row.Delete();
            // Rows deleted this way can stay in Rows in the Deleted state, so TableHasRow is
            // expected to judge by row state rather than by the count alone.
            Assert.False(Utility.TableHasRow(table));
        }
    }
}
