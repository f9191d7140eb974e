using Sentry;
using Squirrel;
using System;
using System.Linq;
using System.Threading.Tasks;
using FenneTia.Agent.Tools;
using FenneTia.Properties;

namespace FenneTia.Agent.Infrastructure
{
    public static class UpdateManagerHelper
    {
        public static async Task CheckForUpdates()
        {
            using (var updateManager = new UpdateManager(Settings.Default.updateUrl))
            {
                try
                {
                    SentrySdk.AddBreadcrumb("Checking for updates", "UpdateManager", null, null, BreadcrumbLevel.Debug);

                    var updateInfo = await updateManager.CheckForUpdate();
                    if (updateInfo.ReleasesToApply.Count > 0)
                    {
                        SentrySdk.AddBreadcrumb($"New update found: {updateInfo.ReleasesToApply[0].Version}", "UpdateManager");
                        await updateManager.UpdateApp();
                        SentrySdk.AddBreadcrumb("Update successfully applied", "UpdateManager");

                        // Runs only after UpdateApp has finished, so the relaunch starts the new
                        // version.
                        RestartWithUpdate();
                    }
                }
                catch (Exception ex)
                {
                    // Errors from the check and the update are reported here and never reach the
                    // caller.
                    SentrySdk.CaptureException(ex);
                }
            }
        }

        public static void RestartWithUpdate()
        {
            SentrySdk.AddBreadcrumb("Restarting application as update installed", "UpdateManager");
            // Schedules a relaunch with --minimized once this process exits; the Exit call below
            // ends it.
            UpdateManager.RestartAppWhenExited(null, "--minimized");
            System.Windows.Forms.Application.Exit();
        }

        /*
         * Squirrel events handling
         */
        public static bool HandleSquirrelUpdates(string[] args)
        {
            try
            {
                using (var mgr = new UpdateManager(Settings.Default.updateUrl))
                {
                    // For install, update and uninstall events Squirrel runs the matching handler
                    // and then ends the process.
                    SquirrelAwareApp.HandleEvents(
                        v =>
                        {
                            SentrySdk.AddBreadcrumb("onInitialInstall sequence called", "UpdateManager");
                            mgr.CreateShortcutForThisExe();
                            SystemTools.AddToStartup();
                        },
                        v =>
                        {
                            SentrySdk.AddBreadcrumb("onAppUpdate sequence called", "UpdateManager");
                            mgr.CreateShortcutForThisExe();
                            SystemTools.AddToStartup();
                        },
                        onAppUninstall: v =>
                        {
                            SentrySdk.AddBreadcrumb("onAppUninstall sequence called", "UpdateManager");
                            mgr.RemoveShortcutForThisExe();
                            SystemTools.RemoveFromStartup();
                        });
                }
            }
            catch(Exception e)
            {
                SentrySdk.CaptureException(e);
                // A failure here also returns true, the same result as a handled Squirrel event.
                return true;
            }

            // See discussion https://github.com/Squirrel/Squirrel.Windows/issues/874
            return args.Any(arg => arg.StartsWith("--squirrel") && !arg.StartsWith("--squirrel-firstrun"));
        }
    }
}
