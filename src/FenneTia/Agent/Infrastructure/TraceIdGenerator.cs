/*
 * Builds short trace ids of the form "winagent-" followed by five random decimal digits, for
 * example winagent-04719. One Random instance is shared by all calls.
 */
using System;
using System.Text;

namespace FenneTia.Agent.Infrastructure
{
    public static class TraceIdGenerator
    {
        private static readonly string _prefix = "winagent-";
        private static readonly int _maxLength = 5;
        private static readonly Random _random = new Random();

        public static string Gen()
        {
            return _prefix + GenerateRandomString(_maxLength);
        }

        private static string GenerateRandomString(int length)
        {
            var sb = new StringBuilder(length);
            for (int i = 0; i < length; i++)
            {
                // Next(0, 10) yields 0 to 9, and adding it to '0' gives the digit character.
                char c = (char)('0' + _random.Next(0, 10));
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
