/*
 * Maps permission levels between their display names, their integer ids and a lookup table, and
 * checks whether a DataTable still holds a row that is not deleted. The name-to-level and
 * id-to-name conversions are separate switches over the same three display names. Adding a level
 * therefore means updating each switch and the table builder together. The built table is keyed by
 * level id and accepted before it is returned.
 */
using System.Data;

namespace Comm
{
    public static class Utility
    {
        /// <summary>
        /// Matching is exact and case-sensitive; null, blank or unknown names all map to
        /// PermissionLevel.None.
        /// </summary>
        public static Model.PermissionLevel String2PermissionLevel(string str)
        {
            Model.PermissionLevel result = Model.PermissionLevel.None;

            switch (str)
            {
                case "员工":
                    result = Model.PermissionLevel.Employee;
                    break;
                case "负责人":
                    result = Model.PermissionLevel.Principal;
                    break;
                case "管理员":
                    result = Model.PermissionLevel.Admin;
                    break;
                default:
                    result = Model.PermissionLevel.None;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Any id outside the known levels is shown with the same name as the None level.
        /// </summary>
        public static string Int2StringForPermissionLevel(int permissionLevelId)
        {
            string result = string.Empty;
            switch (permissionLevelId)
            {
                case (int)Model.PermissionLevel.None:
                    result = "游客";
                    break;
                case (int)Model.PermissionLevel.Employee:
                    result = "员工";
                    break;
                case (int)Model.PermissionLevel.Principal:
                    result = "负责人";
                    break;
                case (int)Model.PermissionLevel.Admin:
                    result = "管理员";
                    break;
                default:
                    result = "游客";
                    break;
            }
            return result;
        }

        public static DataTable BuilderDataTable4PermissionLevel()
        {
            DataTable dt = new DataTable();

            // PermissionLevel is a string column, so the int level ids assigned below are stored
            // as their text form.
            DataColumn[] columns = new DataColumn[] { new DataColumn("PermissionLevel", typeof(string)), new DataColumn("PermissionLevelName", typeof(string)) };
            dt.Columns.AddRange(columns);
            // With the id as primary key, a duplicate level fails when EndLoadData re-enables
            // constraints.
            dt.PrimaryKey = new DataColumn[] { columns[0] };

            // BeginLoadData suspends notifications, index upkeep and constraint checks while the
            // four rows are added. EndLoadData in the finally block restores them even if an add
            // throws.
            dt.BeginLoadData();
            try
            {
                DataRow newRow = dt.NewRow();
                newRow["PermissionLevel"] = (int)Model.PermissionLevel.None;
                // The None level gets an empty display name so a pick list can show a blank "no
                // selection" entry, unlike Int2StringForPermissionLevel, which names it as a
                // visitor.
                newRow["PermissionLevelName"] = string.Empty;
                dt.Rows.Add(newRow);

                newRow = dt.NewRow();
                newRow["PermissionLevel"] = (int)Model.PermissionLevel.Employee;
                newRow["PermissionLevelName"] = "员工";
                dt.Rows.Add(newRow);

                newRow = dt.NewRow();
                newRow["PermissionLevel"] = (int)Model.PermissionLevel.Principal;
                newRow["PermissionLevelName"] = "负责人";
                dt.Rows.Add(newRow);

                newRow = dt.NewRow();
                newRow["PermissionLevel"] = (int)Model.PermissionLevel.Admin;
                newRow["PermissionLevelName"] = "管理员";
                dt.Rows.Add(newRow);
            }
            finally
            {
                dt.EndLoadData();
                // AcceptChanges marks every row Unchanged, so the returned table reports no
                // pending changes.
                dt.AcceptChanges();
            }

            return dt;
        }

        public static bool TableHasRow(DataTable table)
        {
            foreach (DataRow row in table.Rows)
            {
                // Deleted rows stay in Rows until AcceptChanges, so Rows.Count can be nonzero when
                // no row is usable. An empty table, or one whose rows are all deleted, gives
                // false.
                if (row.RowState != DataRowState.Deleted)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
