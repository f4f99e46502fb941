using IXVEVO.SCCM.HPSMInterface;
using IXVEVO.SCCM.PluginConnector;
using IXVEVO.SCCM.Stubs.HPSMServer;
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

namespace IXVEVO.SCCM.Tests
{
    /// <summary>
    /// The session check that every Run method but RunSettings starts with, against the server
    /// stand-in. HPSMInfo and HPSMManager are shared, so these tests stay in one class and run one
    /// at a time.
    /// </summary>
    public class SessionTests
    {
        [Fact]
        public async Task NoStoredAddressLeadsToTheLoginDialog()
        {
            // Null deletes the stored file, so a fresh instance finds no address.
            HPSMInfo.Instance.HPSM_URL = null;
            Assert.Null(NextConsoleStart().HPSM_URL);
            var vm = new InitializeVM();

            Assert.False(await vm.InitializeHPSMManager());
            Assert.False(vm.IsLoggedin);
        }

        [Fact]
        public async Task LoginOpensTheSessionThatTheNextRunFinds()
        {
            string url = FreeAddress();
            // Start is listening before it returns, so no wait is needed, and HttpListener
            // prefixes must end in a slash.
            Program.Start(url + "/", "admin", "secret");
            HPSMInfo.Instance.HPSM_URL = url;
            Assert.Equal(url, NextConsoleStart().HPSM_URL);

            // Before a correct login there is no session cookie, so these checks fail.
            Assert.False(await new InitializeVM().InitializeHPSMManager());
            Assert.False(await HPSMManager.Instance.Login(url, "admin", "wrong"));
            Assert.False(await HPSMManager.Instance.isAuthenticated(url));
            // The manager keeps this cookie, since Initialize with the same address keeps its
            // client.
            Assert.True(await HPSMManager.Instance.Login(url, "admin", "secret"));

            var vm = new InitializeVM();
            Assert.True(await vm.InitializeHPSMManager());
            Assert.True(vm.IsLoggedin);
        }

        [Fact]
        public async Task ServerThatDoesNotAnswerIsNotAuthenticated()
        {
            string url = FreeAddress();
            HPSMManager.Instance.Initialize(url);

            Assert.False(await HPSMManager.Instance.isAuthenticated(url));
            // Malformed or empty addresses must give false rather than an exception.
            Assert.False(await HPSMManager.Instance.isAuthenticated("no server"));
            Assert.False(await HPSMManager.Instance.isAuthenticated("server:8080"));
            Assert.False(await HPSMManager.Instance.isAuthenticated(""));
        }

        /// <summary>
        /// What a new console process reads from the stored file.
        /// </summary>
        private static HPSMInfo NextConsoleStart()
        {
            return (HPSMInfo)Activator.CreateInstance(typeof(HPSMInfo), true);
        }

        private static string FreeAddress()
        {
            // Port 0 makes the system pick an unused port, which nothing answers once the probe
            // stops.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return "http://127.0.0.1:" + port;
        }
    }
}
