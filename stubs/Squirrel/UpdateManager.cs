// Stand-in for Squirrel.Windows' UpdateManager (no version of Squirrel is served here).
// Only what FenneTia calls: reads a RELEASES file from a folder or an http(s) address,
// downloads and unpacks newer releases into the program's folder under the user's local
// application data, runs the new version's --squirrel-updated hook, restarts into the newest
// one and writes a launcher on the desktop.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Squirrel
{
    public class UpdateManager : IDisposable
    {
        private static readonly Regex ReleaseLine = new Regex(@"^([0-9a-fA-F]{40})\s+(\S+-(\d+(?:\.\d+)*)-full\.nupkg)\s+\d+$");

        private readonly Uri _updateUri;
        private UpdateInfo _updateInfo;

        public UpdateManager(string updateUrl)
        {
            _updateUri = new Uri(updateUrl.TrimEnd('/', '\\') + "/");
        }

        private static string AppName => Assembly.GetEntryAssembly().GetName().Name;

        private static string ExeName => Path.GetFileName(Assembly.GetEntryAssembly().Location);

        private static string RootAppDirectory => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), AppName);

        private static string ShortcutPath => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
            AppName + (Path.DirectorySeparatorChar == '\\' ? ".url" : ".desktop"));

        public async Task<UpdateInfo> CheckForUpdate()
        {
            string releases;
            using (var client = new WebClient())
            {
                releases = await client.DownloadStringTaskAsync(new Uri(_updateUri, "RELEASES"));
            }

            var current = Assembly.GetEntryAssembly().GetName().Version;
            var entries = releases.Split('\n')
                .Select(line => ReleaseLine.Match(line.Trim()))
                .Where(match => match.Success)
                .Select(match => new ReleaseEntry(match.Groups[1].Value, match.Groups[2].Value, new Version(match.Groups[3].Value)))
                .Where(entry => entry.Version > current)
                .OrderBy(entry => entry.Version)
                .ToList();

            _updateInfo = new UpdateInfo(entries);
            return _updateInfo;
        }

        public async Task<ReleaseEntry> UpdateApp()
        {
            var updateInfo = _updateInfo ?? await CheckForUpdate();
            // Fetches only the newest full package, because ReleaseLine matches only -full.nupkg
            // lines; Squirrel.Windows can also download and apply delta packages between versions.
            var newest = updateInfo.ReleasesToApply.LastOrDefault();
            if (newest == null)
            {
                return null;
            }

            Directory.CreateDirectory(RootAppDirectory);
            var package = Path.Combine(RootAppDirectory, newest.Filename);
            using (var client = new WebClient())
            {
                await client.DownloadFileTaskAsync(new Uri(_updateUri, newest.Filename), package);
            }

            using (var sha1 = SHA1.Create())
            using (var stream = File.OpenRead(package))
            {
                var hash = BitConverter.ToString(sha1.ComputeHash(stream)).Replace("-", "");
                if (!hash.Equals(newest.SHA1, StringComparison.OrdinalIgnoreCase))
                {
                    stream.Close();
                    File.Delete(package);
                    throw new InvalidDataException($"SHA1 of {newest.Filename} is {hash}, RELEASES says {newest.SHA1}");
                }
            }

            var appDirectory = Path.Combine(RootAppDirectory, "app-" + newest.Version);
            using (var archive = ZipFile.OpenRead(package))
            {
                foreach (var entry in archive.Entries.Where(e => e.FullName.StartsWith("lib/") && e.Name.Length > 0))
                {
                    var relative = string.Join("/", entry.FullName.Split('/').Skip(2));
                    var target = Path.Combine(appDirectory, relative);
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    entry.ExtractToFile(target, true);
                }
            }

            using (var hook = Start(Path.Combine(appDirectory, ExeName), "--squirrel-updated " + newest.Version))
            {
                hook.WaitForExit();
            }

            return newest;
        }

        public static void RestartAppWhenExited(string exeToStart = null, string arguments = null)
        {
            var exeName = exeToStart ?? ExeName;
            var newest = Directory.Exists(RootAppDirectory)
                ? Directory.GetDirectories(RootAppDirectory, "app-*")
                    .Select(dir => new { dir, version = Version.TryParse(Path.GetFileName(dir).Substring(4), out var v) ? v : null })
                    .Where(app => app.version != null && File.Exists(Path.Combine(app.dir, exeName)))
                    .OrderBy(app => app.version)
                    .LastOrDefault()
                : null;
            var exe = newest != null ? Path.Combine(newest.dir, exeName) : Assembly.GetEntryAssembly().Location;

            AppDomain.CurrentDomain.ProcessExit += (sender, e) => Start(exe, arguments ?? "");
        }

        private static Process Start(string exe, string arguments) =>
            Process.Start(new ProcessStartInfo(exe, arguments) { UseShellExecute = false, WorkingDirectory = Path.GetDirectoryName(exe) });

        /// <summary>
        /// Writes a single .url file on Windows, or a .desktop file elsewhere, to the desktop;
        /// Squirrel.Windows creates .lnk shortcuts both on the desktop and in the Start menu.
        /// </summary>
        public void CreateShortcutForThisExe()
        {
            var exe = Assembly.GetEntryAssembly().Location;
            Directory.CreateDirectory(Path.GetDirectoryName(ShortcutPath));
            File.WriteAllText(ShortcutPath, Path.DirectorySeparatorChar == '\\'
                ? $"[InternetShortcut]\r\nURL=file:///{exe.Replace('\\', '/')}\r\n"
                : $"[Desktop Entry]\nType=Application\nName={AppName}\nExec=mono \"{exe}\"\n");
        }

        /// <summary>
        /// Deletes only that desktop file; Squirrel.Windows also removes the Start menu shortcut.
        /// </summary>
        public void RemoveShortcutForThisExe()
        {
            File.Delete(ShortcutPath);
        }

        public void Dispose()
        {
        }
    }

    public class UpdateInfo
    {
        public UpdateInfo(List<ReleaseEntry> releasesToApply)
        {
            ReleasesToApply = releasesToApply;
        }

        public List<ReleaseEntry> ReleasesToApply { get; }
    }

    public class ReleaseEntry
    {
        public ReleaseEntry(string sha1, string filename, Version version)
        {
            SHA1 = sha1;
            Filename = filename;
            Version = version;
        }

        public string SHA1 { get; }
        public string Filename { get; }
        public Version Version { get; }
    }
}
