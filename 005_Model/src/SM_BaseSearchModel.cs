/*
 * Carries a code and a name, both as public string fields.
 */
#region


#endregion

namespace Model
{
    public class SM_BaseSearchModel
    {
        public string Code;
        public string Name;
    }
}
