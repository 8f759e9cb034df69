/*
 * Tests saving and reloading the seller, goods, store and card grids through db.BaseDataMgr
 * against the fixture shared by the "db" collection. Each test loads a table filtered by its own
 * code prefix, adds, edits or deletes rows in it, and saves it back. It then checks the returned
 * error points, where an empty list marks a save that went through, and what a fresh load
 * contains. The row counts assume that no other rows with these prefixes already exist in the
 * fixture's store.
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
    /// Seller, goods, store and card grids saved and loaded back through BLL_BaseDataMgr.
    /// </summary>
    [Collection("db")]
    public class BaseDataTests
    {
        private readonly StandInFixture db;

        public BaseDataTests(StandInFixture db)
        {
            this.db = db;
        }

        private static DataRow Row(DataTable table, string codeCol, string code)
        {
            // Deleted rows are skipped because reading a field of a deleted DataRow throws. Single
            // fails when there are zero matches or more than one.
            return table.Rows.Cast<DataRow>().Single(r => r.RowState != DataRowState.Deleted && r[codeCol].ToString() == code);
        }

        [Fact]
        public void SellerRowsAddedModifiedDeletedAndFiltered()
        {
            SM_BaseSearchModel byCode = new SM_BaseSearchModel { Code = "SEL" };
            DataTable table = db.BaseDataMgr.LoadSellerData(byCode);
            // The leading null leaves the Id column empty on new rows. The columns run Id, code,
            // name, Remark, as the theory below checks.
            table.Rows.Add(null, "SEL01", "华联厂", "备注");
            table.Rows.Add(null, "SEL02", "光明厂", "");
            table.Rows.Add(null, "SEL03", "待删厂", "");
            Assert.Empty(db.BaseDataMgr.SaveSellerData(table));

            table = db.BaseDataMgr.LoadSellerData(byCode);
            Assert.Equal(3, table.Rows.Count);
            Row(table, "SellerCode", "SEL01")["SellerName"] = "华联食品厂";
            Row(table, "SellerCode", "SEL03").Delete();
            Assert.Empty(db.BaseDataMgr.SaveSellerData(table));

            Assert.Equal(2, db.BaseDataMgr.LoadSellerData(byCode).Rows.Count);
            // Only SEL01 was renamed to contain 食品, so the code-and-name filter returns that
            // single row with its remark kept.
            DataTable byName = db.BaseDataMgr.LoadSellerData(new SM_BaseSearchModel { Code = "SEL", Name = "食品" });
            Assert.Equal(new object[] { "SEL01", "华联食品厂", "备注" }, new[] { byName.Rows[0]["SellerCode"], byName.Rows[0]["SellerName"], byName.Rows[0]["Remark"] });
        }

        [Fact]
        public void ACodeInUseComesBackAsAnErrorPointOnItsRows()
        {
            DataTable table = db.BaseDataMgr.LoadCardData(new SM_BaseSearchModel { Code = "DUP" });
            table.Rows.Add(null, "DUP01", "持卡人甲", "");
            Assert.Empty(db.BaseDataMgr.SaveCardData(table));

            table = db.BaseDataMgr.LoadCardData(new SM_BaseSearchModel { Code = "DUP" });
            table.Rows.Add(null, "DUP01", "持卡人乙", "");
            List<DgwErrorPoint> points = db.BaseDataMgr.SaveCardData(table);

            // Both rows carrying DUP01 are reported, the saved row 0 and the new row 1, each on
            // the CardCode column. The unchanged count shows that the refused save wrote nothing.
            Assert.Equal(new[] { "0 CardCode 一卡通编码'DUP01'已存在", "1 CardCode 一卡通编码'DUP01'已存在" },
                points.Select(p => p.RowIndex + " " + p.ColName + " " + p.ErrorStr));
            Assert.Equal(1, db.BaseDataMgr.LoadCardData(new SM_BaseSearchModel { Code = "DUP" }).Rows.Count);
        }

        [Theory]
        [InlineData(BaseDataType.Goods, "GoodsCode", "GoodsName")]
        [InlineData(BaseDataType.Store, "StoreCode", "StoreName")]
        [InlineData(BaseDataType.Card, "CardCode", "CardholderName")]
        public void EachTypeSavesAndLoadsItsOwnTable(BaseDataType type, string codeCol, string nameCol)
        {
            Func<SM_BaseSearchModel, DataTable> load;
            Func<DataTable, List<DgwErrorPoint>> save;
            switch (type)
            {
                case BaseDataType.Goods: load = db.BaseDataMgr.LoadGoodsData; save = db.BaseDataMgr.SaveGoodsData; break;
                case BaseDataType.Store: load = db.BaseDataMgr.LoadStoreData; save = db.BaseDataMgr.SaveStoreData; break;
                default: load = db.BaseDataMgr.LoadCardData; save = db.BaseDataMgr.SaveCardData; break;
            }
            // For Goods the prefix is "TGoods", which gives the row code "TGoods1" and the name
            // "名称Goods".
            string code = "T" + type;
            DataTable table = load(new SM_BaseSearchModel { Code = code });
            Assert.Equal(new[] { "Id", codeCol, nameCol, "Remark" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            table.Rows.Add(null, code + "1", "名称" + type, "");
            Assert.Empty(save(table));

            DataTable loaded = load(new SM_BaseSearchModel { Code = code, Name = "名称" + type });
            Assert.Equal("名称" + type, loaded.Rows.Cast<DataRow>().Single()[nameCol]);
        }
    }
}
