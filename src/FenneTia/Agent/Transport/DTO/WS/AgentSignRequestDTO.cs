/*
 * Holds a signing request received from the server: the bytes to sign, the signer, the sign type
 * and an optional key password. JsonRequired makes deserialization fail if any of the first three
 * properties is absent.
 */
using Newtonsoft.Json;

namespace FenneTia.Agent.Transport.DTO.WS
{
    [JsonObject(MemberSerialization.OptIn)]
    public class AgentSignRequestDTO
    {
        [JsonProperty("dataToSign")]
        [JsonRequired]
        public byte[]? DataToSign { get; private set; }

        [JsonProperty("signer")]
        [JsonRequired]
        public string? Signer { get; private set; }

        [JsonProperty("agentSignType")]
        [JsonRequired]
        public AgentSignType AgentSignType { get; private set; }
        
        [JsonProperty("keyPassword")]
        public string? KeyPassword { get; private set; }
    }
}
