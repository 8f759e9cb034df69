/*
 * Tests sign-in, password change, reading and editing one's own info, and adding, listing,
 * updating and deleting users, all through the BLL managers against the shared database. New users
 * come from the fixture's AddUser, which inserts and then signs in, and each test uses its own
 * login name because the database lives for the whole collection. The admin sign-in test expects a
 * user admin with password admin to exist before any test adds one.
 */
using System;
using System.Data;
using System.Linq;
using Model;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Sign-in, my info and the user jobs, through the BLL against the stand-in.
    /// </summary>
    [Collection("db")]
    public class UserTests
    {
        /// <summary>
        /// Shared with RulesTests, so rows added here stay in place for later tests.
        /// </summary>
        private readonly StandInFixture db;

        public UserTests(StandInFixture db)
        {
            this.db = db;
        }

        [Fact]
        public void SeededAdminSignsIn()
        {
            // Spaces around the login name are expected to be ignored.
            Model_User user = new Model_User { UserLoginName = " admin ", UserLoginPwd = "admin" };

            Assert.Equal(LoginReturnInfo.Success, db.BaseMgr.Login(user));
            Assert.True(user.Id > 0);
            // A successful Login fills Id and LastLoginTime on the model passed in.
            Assert.NotEqual(default(DateTime), user.LastLoginTime);
            Assert.Equal(PermissionLevel.Admin, db.BaseMgr.GetPermissionLevelByUserId(user.Id));
            Assert.Equal("管理员", db.BaseMgr.GetUserNameByUserId(user.Id));
            // An id with no user gives an empty string, not null.
            Assert.Equal(string.Empty, db.BaseMgr.GetUserNameByUserId(987654));
        }

        [Fact]
        public void WrongPasswordUnknownNameAndBlankName()
        {
            Assert.Equal(LoginReturnInfo.ErrorPsw, db.BaseMgr.Login(new Model_User { UserLoginName = "admin", UserLoginPwd = "wrong" }));
            Assert.Equal(LoginReturnInfo.ErrorUserName, db.BaseMgr.Login(new Model_User { UserLoginName = "nobody", UserLoginPwd = "admin" }));
            // A whitespace-only login name gives None, a result separate from the ErrorUserName
            // given for an unknown name.
            Assert.Equal(LoginReturnInfo.None, db.BaseMgr.Login(new Model_User { UserLoginName = "  ", UserLoginPwd = "admin" }));
        }

        [Fact]
        public void ChangePassword()
        {
            int id = db.AddUser("pswuser", "改密", PermissionLevel.Employee);

            // The old password is expected to match even with surrounding spaces.
            Assert.True(db.BaseMgr.ModifyPsw(id, " pw ", "newpw"));
            // After the change the old password no longer matches and ModifyPsw returns false; the
            // next two logins show the password stayed newpw.
            Assert.False(db.BaseMgr.ModifyPsw(id, "pw", "other"));
            Assert.Equal(LoginReturnInfo.ErrorPsw, db.BaseMgr.Login(new Model_User { UserLoginName = "pswuser", UserLoginPwd = "pw" }));
            Assert.Equal(LoginReturnInfo.Success, db.BaseMgr.Login(new Model_User { UserLoginName = "pswuser", UserLoginPwd = "newpw" }));
        }

        [Fact]
        public void MyInfoLoadModifyLoad()
        {
            int id = db.AddUser("infouser", "信息员", PermissionLevel.Principal);
            Model_UserInfo info = db.BaseMgr.LoadMyInfoByUserId(id);
            Assert.Equal("信息员", info.Name);
            Assert.Equal(PermissionLevel.Principal, info.PermLevel);

            // Set explicitly so ModifyMyInfo has the id of the user whose row it changes.
            info.UserId = id;
            info.Name = "李四";
            info.Sex = 0;
            info.addr = "北京路1号";
            info.Telphone = "13800000000";
            db.BaseMgr.ModifyMyInfo(info);

            Model_UserInfo again = db.BaseMgr.LoadMyInfoByUserId(id);
            // The four changed fields are compared in one assert through object arrays.
            Assert.Equal(new object[] { "李四", 0, "北京路1号", "13800000000" }, new object[] { again.Name, again.Sex, again.addr, again.Telphone });
        }

        [Fact]
        public void AddedUserSignsInAndALoginNameInUseIsRepeat()
        {
            int id = db.AddUser("newuser", "新用户", PermissionLevel.Employee);
            Assert.Equal("新用户", db.BaseMgr.GetUserNameByUserId(id));

            EnumError error = db.UserMgr.InsertUserInfo(
                new Model_User { UserLoginName = "newuser", UserLoginPwd = "other" },
                new Model_UserInfo { Name = "重名", PermLevel = PermissionLevel.Employee, Telphone = "", qq = "", email = "", addr = "" });
            // A login name already in use gives Repeat, and the load below shows no second row was
            // written.
            Assert.Equal(EnumError.Repeat, error);
            Assert.Equal(1, db.UserMgr.LoadUserData(new SM_UserInfo { LoginName = "newuser" }).Rows.Count);
        }

        [Fact]
        public void UserListShowsSuperiorAndLevelAndPrincipalsLeaveOutEscapedIds()
        {
            int principal = db.AddUser("listboss", "主管甲", PermissionLevel.Principal);
            // The employee's principal is the user just made, which LoadUserData then shows by
            // name.
            db.AddUser("listemp", "职员乙", PermissionLevel.Employee, principal);

            // Login name, sex (AddUser sets 1) and level together narrow the list to the one
            // employee.
            DataTable users = db.UserMgr.LoadUserData(new SM_UserInfo { LoginName = "listemp", Sex = 1, PermLevel = PermissionLevel.Employee });
            Assert.Single(users.Rows.Cast<DataRow>());
            Assert.Equal("主管甲", users.Rows[0]["PrincipalIdDisplay"]);
            Assert.Equal("员工", users.Rows[0]["PermissionLevelDisplay"]);
            // Filters combine: the principal's name together with the Employee level matches no
            // one.
            Assert.Equal(0, db.UserMgr.LoadUserData(new SM_UserInfo { Name = "主管甲", PermLevel = PermissionLevel.Employee }).Rows.Count);

            DataTable principals = db.UserMgr.LoadAllPrincipal("");
            // The first row is an empty choice with id 0 and a blank name.
            Assert.Equal(0, Convert.ToInt32(principals.Rows[0]["UserId"]));
            Assert.Equal("", principals.Rows[0]["Name"]);
            // Find needs a primary key on the result, which lets the principal be looked up by id.
            Assert.NotNull(principals.Rows.Find(principal));
            // Passing the principal's id as text leaves that principal out of the list.
            Assert.Null(db.UserMgr.LoadAllPrincipal(principal.ToString()).Rows.Find(principal));
        }

        [Fact]
        public void UpdateAndDeleteUser()
        {
            int id = db.AddUser("upduser", "待改", PermissionLevel.Employee);

            // Update can change the login name and password as well as the info; the next login
            // uses the new pair.
            EnumError error = db.UserMgr.UpdateUserInfo(
                new Model_User { Id = id, UserLoginName = "upduser2", UserLoginPwd = "pw2" },
                new Model_UserInfo { UserId = id, Name = "已改", Sex = 0, PermLevel = PermissionLevel.Principal, Telphone = "010-12345678", qq = "12345", email = "a@b.cn", addr = "" });
            Assert.Equal(EnumError.None, error);
            Assert.Equal(LoginReturnInfo.Success, db.BaseMgr.Login(new Model_User { UserLoginName = "upduser2", UserLoginPwd = "pw2" }));
            Model_UserInfo info = db.BaseMgr.LoadMyInfoByUserId(id);
            Assert.Equal(new object[] { "已改", PermissionLevel.Principal, "12345" }, new object[] { info.Name, info.PermLevel, info.qq });

            db.UserMgr.DeleteUserInfo(id);
            Assert.Equal(LoginReturnInfo.ErrorUserName, db.BaseMgr.Login(new Model_User { UserLoginName = "upduser2", UserLoginPwd = "pw2" }));
            // After the delete the login name is unknown and loading the info gives null.
            Assert.Null(db.BaseMgr.LoadMyInfoByUserId(id));
        }
    }
}
