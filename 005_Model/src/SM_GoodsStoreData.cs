/*
 * Carries a goods name and a store name as public strings.
 */
#region


#endregion

namespace Model
{
    public class SM_GoodsStoreData
    {
        public string GoodsName;
        public string StoreName;
    }
}
