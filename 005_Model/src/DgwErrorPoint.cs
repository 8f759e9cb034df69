/*
 * Holds one grid error: a row index, a column name and the message text.
 */
#region


#endregion

namespace Model
{
    public class DgwErrorPoint
    {
        public int RowIndex;
        public string ColName;
        public string ErrorStr;
    }
}
