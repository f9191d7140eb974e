using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace FenneTia.Tests
{
    /// <summary>
    /// Gives the tests a user folder of their own (Mono keeps the certificate store and the agent's
    /// config under XDG_CONFIG_HOME), with the test certificates imported by certmgr.
    /// </summary>
    internal static class TestEnvironment
    {
        private const string Password = "test";
        /// <summary>
        /// Lazy makes the folder and the import happen once per process, whichever test class calls
        /// Prepare first.
        /// </summary>
        private static readonly Lazy<X509Certificate2> Prepared = new Lazy<X509Certificate2>(ImportCertificates);

        public static X509Certificate2 Certificate => Prepared.Value;

        public static void Prepare() => _ = Prepared.Value;

        /// <summary>
        /// Loaded straight from the pfx, so it does not need Prepare to have run.
        /// </summary>
        public static X509Certificate2 Expired { get; } = new X509Certificate2(PfxPath("ExpiredCertificate.pfx"), Password);

        private static X509Certificate2 ImportCertificates()
        {
            var home = Path.Combine(Path.GetTempPath(), "fennetia-tests-" + Guid.NewGuid());
            // Must be set before ConfigManager, the certificate store or certmgr first read it.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(home, true);
            Import("TestCertificate.pfx");
            Import("ExpiredCertificate.pfx");
            return new X509Certificate2(PfxPath("TestCertificate.pfx"), Password);
        }

        private static void Import(string pfx)
        {
            // certmgr inherits this process's environment, so it imports into the My store under
            // the new folder.
            var certmgr = Process.Start(new ProcessStartInfo("certmgr", $"-add -c -p {Password} My \"{PfxPath(pfx)}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // Output is read before WaitForExit so a full pipe cannot stall certmgr.
            certmgr.StandardOutput.ReadToEnd();
            certmgr.WaitForExit();
            if (certmgr.ExitCode != 0) throw new InvalidOperationException($"certmgr could not import {pfx}");
        }

        private static string PfxPath(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
    }
}
