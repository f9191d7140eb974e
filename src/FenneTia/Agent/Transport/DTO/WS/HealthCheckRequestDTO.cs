/*
 * Health-check message the agent sends, identifying itself by UUID and system id. Newtonsoft
 * builds it through the marked constructor, so its checks run during deserialization as well as on
 * direct construction.
 */
using System;
using Newtonsoft.Json;

namespace FenneTia.Agent.Transport.DTO.WS;

/// <summary>
/// Represents a request DTO for health check.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class HealthCheckRequestDTO
{
    [JsonProperty("agentUuid", Required = Required.Always)]
    public Guid AgentUuid { get; }
    [JsonProperty("systemId", Required = Required.Always)]
    public string SystemId { get; }

    [JsonConstructor]
    public HealthCheckRequestDTO(Guid agentUuid, string systemId)
    {
        if (agentUuid == Guid.Empty)
        {
            throw new ArgumentNullException(nameof(agentUuid), "agentUuid cannot be empty.");
        }

        // Whitespace-only ids such as "  " are rejected too, not just null or empty ones.
        if (string.IsNullOrWhiteSpace(systemId))
        {
            throw new ArgumentNullException(nameof(systemId), "systemId cannot be null or whitespace.");
        }

        AgentUuid = agentUuid;
        SystemId = systemId;
    }
}
