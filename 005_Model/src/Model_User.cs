/*
 * Login account record holding an id, login name, password and last login time.
 */
#region

using System;

#endregion

namespace Model
{
    public class Model_User
    {
        public int Id;
        public string UserLoginName;
        public string UserLoginPwd;
        public DateTime LastLoginTime;
    }
}
