// Stand-in for Squirrel.Windows' SquirrelAwareApp: calls the callback that matches the
// program's arguments --squirrel-install V, --squirrel-updated V or --squirrel-uninstall V.
using System;

namespace Squirrel
{
    public static class SquirrelAwareApp
    {
        public static void HandleEvents(Action<Version> onInitialInstall = null, Action<Version> onAppUpdate = null, Action<Version> onAppUninstall = null)
        {
            var args = Environment.GetCommandLineArgs();
            var index = Array.FindIndex(args, arg => arg.StartsWith("--squirrel-"));
            if (index < 0 || index + 1 >= args.Length || !Version.TryParse(args[index + 1], out var version))
            {
                return;
            }

            var callback = args[index] switch
            {
                "--squirrel-install" => onInitialInstall,
                "--squirrel-updated" => onAppUpdate,
                "--squirrel-uninstall" => onAppUninstall,
                _ => null
            };
            // Returns after the callback, whereas Squirrel.Windows exits the process once such a
            // hook has run.
            callback?.Invoke(version);
        }
    }
}
