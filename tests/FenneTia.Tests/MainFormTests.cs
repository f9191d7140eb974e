using System.Reflection;
using System.Windows.Forms;
using FenneTia.Properties;
using Xunit;

namespace FenneTia.Tests
{
    public class MainFormTests
    {
        public MainFormTests() => TestEnvironment.Prepare();

        [Fact]
        public void ClosingTheWindowHidesItAndKeepsCheckingForUpdates()
        {
            using var peer = new AgentProxyPeer();
            // Points the form's connection at a local peer before the form is built.
            Settings.Default["baseUrl"] = peer.Url;
            using var form = new MainForm(false);
            form.Show();

            form.Close();

            Assert.False(form.Visible);
            // The field is private and read by name, so renaming it breaks this test.
            var updateCheckTimer = (Timer)typeof(MainForm).GetField("updateCheckTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            Assert.True(updateCheckTimer.Enabled);
        }
    }
}
