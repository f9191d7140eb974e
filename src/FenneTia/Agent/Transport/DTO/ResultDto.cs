/*
 * Carries the outcome of a command back to the server, tied to that command by its UUID and
 * holding a signature payload, an error, both or neither, since neither is checked. Instances come
 * either from the constructor or from the fluent Builder. Build simply forwards the Builder's
 * collected values to that constructor.
 */
using System;
using FenneTia.Agent.Transport.DTO.WS;
using Newtonsoft.Json;

namespace FenneTia.Agent.Transport.DTO;

/// <summary>
/// Represents the result of an executed command.
/// </summary>
public class ResultDto
{
    [JsonProperty("commandUuid")]
    public Guid CommandUuid { get; }
    
    [JsonProperty("payload")]
    public AgentSignResponseDTO? Payload { get; }
    [JsonProperty("error")]
    public AgentErrorDTO? Error { get; }

    public ResultDto(Guid commandUuid, AgentSignResponseDTO? payload, AgentErrorDTO? error)
    {
        // An empty Guid is refused with ArgumentNullException, so every instance carries a
        // non-empty command id.
        CommandUuid = commandUuid != Guid.Empty ? commandUuid : throw new ArgumentNullException(nameof(commandUuid));
        Payload = payload;
        Error = error;
    }

    public static Builder GetBuilder()
    {
        return new Builder();
    }

    /// <summary>
    /// Builder class for constructing instances of the ResultDTO class.
    /// </summary>
    public class Builder
    {
        public Guid CommandUuid { get; private set; }
        public AgentSignResponseDTO? Payload { get; private set; }
        public AgentErrorDTO? Error { get; private set; }

        public Builder SetCommandUuid(Guid commandUuid)
        {
            CommandUuid = commandUuid != Guid.Empty ? commandUuid : throw new ArgumentNullException(nameof(commandUuid));
            return this;
        }

        public Builder SetPayload(AgentSignResponseDTO? payload)
        {
            Payload = payload;
            return this;
        }

        public Builder SetError(AgentErrorDTO? error)
        {
            Error = error;
            return this;
        }

        /// <summary>
        /// If SetCommandUuid was never called, CommandUuid is still Guid.Empty and the constructor
        /// throws here.
        /// </summary>
        public ResultDto Build()
        {
            return new ResultDto(CommandUuid, Payload, Error);
        }
    }
}
