/*
 * Runs one SqlServerStandIn process for all tests in the db collection and gives them its
 * connection string and BLL managers. The constructor finds the solution folder, picks a free
 * local port, starts the built program with a new database file in a temporary folder, then polls
 * the port until it accepts a connection, and only then sets ConStr. AddUser is a shared helper
 * that creates a signed-in user, and Dispose kills the process and removes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using BLL;
using Model;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Starts the built SQL Server stand-in on a free port with a fresh database made from the
    /// schema, and stops it after the run. The BLL managers keep the first connection string they
    /// are given for the whole process, so every test goes through this one.
    /// </summary>
    public class StandInFixture : IDisposable
    {
        /// <summary>
        /// Enlist=false keeps SqlClient connections out of any ambient System.Transactions
        /// transaction; the user and password pass whatever they are, since SqlServerStandIn checks
        /// no login.
        /// </summary>
        public readonly string ConStr;
        private readonly Process process;
        private readonly string dir;
        /// <summary>
        /// Collects the process's standard error; the handler runs on another thread, hence the
        /// lock, and the text goes into the startup failure message.
        /// </summary>
        private readonly StringBuilder log = new StringBuilder();

        public StandInFixture()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test output folder to the folder holding SchoolMarket.sln; if none
            // is found, the path becomes null and Path.Combine throws.
            while (!File.Exists(Path.Combine(root, "SchoolMarket.sln")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            // The DLL must already be built in Debug for net10.0 at this fixed path.
            string dll = Path.Combine(root, "stubs", "SqlServerStandIn", "bin", "Debug", "net10.0", "SqlServerStandIn.dll");
            string schema = Path.Combine(root, "006_SqlServerDAL", "SchoolMarket.sql");
            // A new folder per run means the database file never exists yet, so SqlServerStandIn
            // runs the schema script on it.
            dir = Path.Combine(Path.GetTempPath(), "schoolmarket-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);

            // Binding port 0 lets the OS pick a free port; the listener is stopped at once so the
            // other process can bind it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            // Arguments follow the order SqlServerStandIn expects: port, database file, schema
            // script.
            ProcessStartInfo psi = new ProcessStartInfo("dotnet", string.Format("\"{0}\" {1} \"{2}\" \"{3}\"", dll, port, Path.Combine(dir, "t.db"), schema))
            {
                UseShellExecute = false,
                RedirectStandardError = true
            };
            process = Process.Start(psi);
            // The handler is attached before BeginErrorReadLine so no early lines are missed.
            process.ErrorDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
            process.BeginErrorReadLine();

            // Tries again every 100 ms; once i passes 300 (about 30 seconds) or the process has
            // exited, it gives up and reports the collected error output.
            for (int i = 0; ; i++)
            {
                try
                {
                    // A successful connect is only a readiness check, and the client is closed at
                    // once.
                    using (TcpClient client = new TcpClient("127.0.0.1", port)) break;
                }
                catch (SocketException)
                {
                    if (i > 300 || process.HasExited)
                        throw new InvalidOperationException("stand-in did not start: " + log);
                    Thread.Sleep(100);
                }
            }
            ConStr = string.Format("Data Source=127.0.0.1,{0};Initial Catalog=SchoolMarket;User ID=sa;Password=sa;Enlist=false", port);
        }

        /// <summary>
        /// Loaded by name each time it is read; every manager property passes it, the name
        /// SqlServerDAL and ConStr to GetInstance.
        /// </summary>
        public Assembly DAL { get { return Assembly.Load("SqlServerDAL"); } }

        public BLL_BaseMgr BaseMgr { get { return BLL_BaseMgr.GetInstance(DAL, "SqlServerDAL", ConStr); } }
        public BLL_UserMgr UserMgr { get { return BLL_UserMgr.GetInstance(DAL, "SqlServerDAL", ConStr); } }
        public BLL_BaseDataMgr BaseDataMgr { get { return BLL_BaseDataMgr.GetInstance(DAL, "SqlServerDAL", ConStr); } }
        public BLL_PurchaseMgr PurchaseMgr { get { return BLL_PurchaseMgr.GetInstance(DAL, "SqlServerDAL", ConStr); } }
        public BLL_SellMgr SellMgr { get { return BLL_SellMgr.GetInstance(DAL, "SqlServerDAL", ConStr); } }
        public BLL_GoodsInfoMgr GoodsInfoMgr { get { return BLL_GoodsInfoMgr.GetInstance(DAL, "SqlServerDAL", ConStr); } }

        /// <summary>
        /// Adds a user through the BLL and signs in with it, returning the new user's id.
        /// </summary>
        public int AddUser(string loginName, string name, PermissionLevel level, int principalId = 0)
        {
            // Contact fields are blank so the info checks pass, and the password is always pw.
            EnumError error = UserMgr.InsertUserInfo(
                new Model_User { UserLoginName = loginName, UserLoginPwd = "pw" },
                new Model_UserInfo { Name = name, Sex = 1, Telphone = "", PrincipalId = principalId, PermLevel = level, qq = "", email = "", addr = "" });
            // Asserting here stops the calling test at the step that failed.
            Assert.Equal(EnumError.None, error);
            Model_User user = new Model_User { UserLoginName = loginName, UserLoginPwd = "pw" };
            Assert.Equal(LoginReturnInfo.Success, BaseMgr.Login(user));
            // Login sets Id on the model it is given, which is how the new id is found.
            return user.Id;
        }

        public void Dispose()
        {
            // Kill throws InvalidOperationException if the process has already exited; the wait
            // gives it time to release the database file before the folder is deleted.
            try { process.Kill(); process.WaitForExit(5000); } catch (InvalidOperationException) { }
            // A folder that cannot be removed is left behind rather than failing the run.
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// xUnit creates one StandInFixture for every class marked with the db collection and does not
    /// run those classes' tests in parallel with each other.
    /// </summary>
    [CollectionDefinition("db")]
    public class DbCollection : ICollectionFixture<StandInFixture>
    {
    }
}
