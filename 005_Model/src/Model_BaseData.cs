/*
 * Record with an id, code, name and remark, plus copies of their previous values, whose Id is
 * mirrored into the inherited key.
 */
#region


#endregion

namespace Model
{
    public class Model_BaseData : KeyBase<int>
    {
        private int k_Id;

        public int Id
        {
            get
            {
                return this.k_Id;
            }
            set
            {
                this.k_Id = value;
                // Keeps Key equal to Id, so CompareTo always works on the current Id.
                SetUniqueKey(value);
            }
        }

        public string Code;
        public string Name;
        public string Remark;

        /// <summary>
        /// Previous code, name and remark are held apart from the current fields.
        /// </summary>
        public string OldCode;
        public string OldName;
        public string OldRemark;
    }
}
