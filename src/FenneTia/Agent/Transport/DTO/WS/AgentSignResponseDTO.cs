/*
 * Wraps the signature bytes returned for a signing request, and the constructor stores the array
 * as given.
 */
using Newtonsoft.Json;

namespace FenneTia.Agent.Transport.DTO.WS;

[JsonObject(MemberSerialization.OptIn)]
public class AgentSignResponseDTO
{
    [JsonProperty("signatureValue")]
    [JsonRequired] 
    public byte[]? SignatureValue { get; private set; }

    public AgentSignResponseDTO(byte[] signatureValue)
    {
        SignatureValue = signatureValue;
    }
}
