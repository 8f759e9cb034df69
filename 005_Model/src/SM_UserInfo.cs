/*
 * Carries a login name, name, sex and permission level; Sex defaults to -1 and PermLevel to None.
 */
#region


#endregion

namespace Model
{
    public class SM_UserInfo
    {
        public string LoginName;
        public string Name;
        public int Sex = -1;

        public PermissionLevel PermLevel = PermissionLevel.None;
    }
}
