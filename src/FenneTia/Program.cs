using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using FenneTia.Agent.Infrastructure;
using FenneTia.Agent.Tools;
using FenneTia.Properties;
using Sentry;

namespace FenneTia;

static class Program
{
    static readonly string appId = "FenneTia";

    /// <summary>
    ///  The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
        try
        {
            // Sentry starts first so failures in the steps below are reported.
            if (Settings.Default.sentryEnabled)
            {
                ConfigureSentry();
            }

            // On true this process exits before the single-instance check and UI start.
            if (UpdateManagerHelper.HandleSquirrelUpdates(args))
            {
                return;
            }

            // The Global prefix makes the mutex machine-wide, so one instance runs across all user
            // sessions. The using keeps it held until Main returns.
            using var mutex = new Mutex(false, @"Global\" + appId);
            if (!mutex.WaitOne(0, false))
            {
                MessageBox.Show("Это приложение уже запущено. Чтобы выйти из него, нажмите правой кнопкой мыши по иконке в области уведомлений Windows.", "LanroVel.Agent уже запущен", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            var minimized = false;
            // AddToStartup registers the executable with this flag.
            if (args.Contains("--minimized"))
            {
                minimized = true;
            }
            
            // Must run before MainForm is created. UI-thread exceptions then reach the catch
            // below.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm(minimized));
        }
        catch (Exception ex)
        {
            SentrySdk.CaptureException(ex);
            MessageBox.Show($"Error loading application: {ex}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Configures the Sentry instance with the specified options.
    /// </summary>
    static void ConfigureSentry()
    {
        SentrySdk.Init(o =>
        {
            o.Dsn = Settings.Default.sentryDsn;
            o.Debug = SystemTools.IsDebugMode();
            o.AutoSessionTracking = true;
            o.IsGlobalModeEnabled = true;
            o.TracesSampleRate = SystemTools.IsDebugMode() ? 1.0 : 0.1;
            o.Environment = SystemTools.IsDebugMode() ? "debug" : "production";
            o.Release = "lanrovel-win-agent@" + Application.ProductVersion;
            o.SendDefaultPii = true;

            // AgentException is not sent to Sentry.
            o.AddExceptionFilterForType<Agent.Exceptions.AgentException>();
        });
    }
}
