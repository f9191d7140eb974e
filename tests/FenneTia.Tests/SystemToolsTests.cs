using System.Linq;
using System.Windows.Forms;
using FenneTia.Agent.Tools;
using Microsoft.Win32;
using Xunit;

namespace FenneTia.Tests
{
    public class SystemToolsTests
    {
        private const string RunKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";

        [Fact]
        public void AutostartEntryIsWrittenAndRemoved()
        {
            // Windows always has the Run key; a fresh Mono registry does not.
            Registry.CurrentUser.CreateSubKey(RunKey).Dispose();
            // Values are compared, not names, so the test does not depend on the value name
            // SystemTools uses.
            var entry = Application.ExecutablePath + " --minimized";

            SystemTools.AddToStartup();
            Assert.Contains(entry, RunValues());

            SystemTools.RemoveFromStartup();
            Assert.DoesNotContain(entry, RunValues());
        }

        private static object[] RunValues()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(RunKey))
            {
                return key.GetValueNames().Select(name => key.GetValue(name)).ToArray();
            }
        }
    }
}
