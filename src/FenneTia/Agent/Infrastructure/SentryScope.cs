/*
 * Attaches the agent's identity to the Sentry scope so that later events carry it. Nothing is done
 * when Sentry is disabled in settings or the UUID is empty. Otherwise it sets the scope level, an
 * agent_uuid tag, the user id and a windows context. Any exception raised while doing this is
 * itself reported to Sentry.
 */
using FenneTia.Agent.Tools;
using FenneTia.Properties;
using Sentry;
using System;
using System.Windows.Forms;

namespace FenneTia.Agent.Infrastructure
{
    public static class SentryScope
    {
        public static void InitScope(Guid agentUuid)
        {
            if (Settings.Default.sentryEnabled == false)
            {
                return;
            }
            try
            {
                if (agentUuid == Guid.Empty || agentUuid.ToString().Equals("00000000-0000-0000-0000-000000000000"))
                {
                    return;
                }

                SentrySdk.ConfigureScope(scope =>
                {
                    // Debug level is used when SystemTools reports debug mode, and Info otherwise.
                    scope.Level = SystemTools.IsDebugMode() ? SentryLevel.Debug : SentryLevel.Info;
                    scope.SetTag("agent_uuid", agentUuid.ToString());

                    // An existing user object is reused and only its id is replaced, so its other
                    // fields stay as they were.
                    if (scope.User != null)
                    {
                        scope.User.Id = agentUuid.ToString();
                    }
                    else
                    {
                        scope.User = new SentryUser { Id = agentUuid.ToString() };
                    }

                    scope.Contexts["windows"] = new
                    {
                        UserName = Environment.UserName,
                        MachineName = Environment.MachineName,
                        ExecutablePath = Application.ExecutablePath
                    };
                });
            }
            catch (Exception ex)
            {
                SentrySdk.CaptureException(ex);
            }
        }
    }
}
