/*
 * Carries a ManagementStatus sent by the server. Deserialization goes through the marked
 * constructor and fails when the status property is missing.
 */
using FenneTia.Agent.Transport.DTO.Enums;
using Newtonsoft.Json;

namespace FenneTia.Agent.Transport.DTO.WS;

[JsonObject(MemberSerialization.OptIn)] 
public class ManagementDto
{
    [JsonProperty("status")]
    [JsonRequired] 
    public ManagementStatus Status { get; private set; }
    
    [JsonConstructor]
    public ManagementDto(ManagementStatus status)
    {
        Status = status;
    } 
}
