/*
 * Exception that carries a sign error code, a source label and a message. The source defaults to a
 * fixed module label, and a null or empty source throws before any property is set.
 */
using FenneTia.Agent.Transport.DTO.Enums;
using System;

namespace FenneTia.Agent.Exceptions
{
    public class AgentException : Exception
    {
        private const string AgentSource = "agent-module-sign";

        public AgentSignErrorCode Code { get; }
        public string Source { get; }
        public string Message { get; }

        public AgentException(AgentSignErrorCode code, string message = null, string source = AgentSource)
        : base(message)
        {
            if (string.IsNullOrEmpty(source))
            {
                throw new ArgumentNullException(nameof(source), "Source cannot be null or empty.");
            }

            Code = code;
            Source = source;
            Message = message;
        }
    }
}
