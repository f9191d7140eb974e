using System;
using Newtonsoft.Json;

namespace FenneTia.Agent.Transport.DTO.WS;

/// <summary>
/// Represents a Data Transfer Object (DTO) for registering an agent.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class RegisterDto
{
    /// <summary>
    /// Opt-in serialization writes only members marked with JsonProperty. Required.Always makes
    /// Newtonsoft throw when a required string here is null. The Guid and long members cannot be
    /// null, so unset ones go out as an empty Guid or 0.
    /// </summary>
    [JsonProperty("innerClientId", Required = Required.Always)]
    public Guid InnerClientId { get; }

    [JsonProperty("agentUuid", Required = Required.Always)]
    public Guid AgentUuid { get; }

    [JsonProperty("agentKey", Required = Required.Always)]
    public string AgentKey { get; }

    [JsonProperty("systemId", Required = Required.Always)]
    public string SystemId { get; }

    [JsonProperty("timeStamp", Required = Required.Always)]
    public long TimeStamp { get; }
    
    /// <summary>
    /// Optional: the only member that may be null without failing serialization.
    /// </summary>
    [JsonProperty("version")]
    public string? Version { get; }

    private RegisterDto(Guid innerClientId, Guid agentUuid, string agentKey, string systemId, long timeStamp, string? version)
    {
        InnerClientId = innerClientId;
        AgentUuid = agentUuid;
        AgentKey = agentKey;
        SystemId = systemId;
        TimeStamp = timeStamp;
        Version = version;
    }

    public static Builder GetBuilder()
    {
        return new Builder();
    }

    public override string ToString()
    {
        // The agent key is masked so the DTO can be logged without exposing it.
        return $"RegisterDto{{" +
               $"innerClientId={InnerClientId}, " +
               $"agentUuid={AgentUuid}, " +
               $"agentKey=***, " +
               $"systemId={SystemId}, " +
               $"timeStamp={TimeStamp}, " +
               $"version={Version}" +
               $"}}";
    }

    /// <summary>
    /// Represents a builder for constructing a RegisterDTO object.
    /// </summary>
    public class Builder
    {
        private Guid innerClientId;
        private Guid agentUuid;
        private string agentKey;
        private string systemId;
        private long timeStamp;
        private string? version;

        public Builder SetInnerClientId(Guid value)
        {
            innerClientId = value;
            return this;
        }

        public Builder SetAgentUuid(Guid value)
        {
            agentUuid = value;
            return this;
        }

        public Builder SetAgentKey(string value)
        {
            agentKey = value;
            return this;
        }

        public Builder SetSystemId(string value)
        {
            systemId = value;
            return this;
        }

        public Builder SetTimeStamp(long value)
        {
            timeStamp = value;
            return this;
        }

        public Builder SetVersion(string value)
        {
            version = value;
            return this;
        }
        
        /// <summary>
        /// Build does no checks. Unset fields keep their defaults, and a missing key or system id
        /// surfaces only at serialization.
        /// </summary>
        public RegisterDto Build()
        {
            return new RegisterDto(innerClientId, agentUuid, agentKey, systemId, timeStamp, version);
        }
    }
}
