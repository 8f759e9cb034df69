/*
 * User profile with contact details, a sex code, a principal id and a permission level that starts
 * at None.
 */
#region

using System;

#endregion

namespace Model
{
    public class Model_UserInfo
    {
        public int UserId;
        public string Name;
        public int Sex;
        public string Telphone;
        public int PrincipalId;
        public PermissionLevel PermLevel = PermissionLevel.None;

        public string qq;
        public DateTime createTime;
        public string email;
        public string addr;
    }
}
