/*
 * Signature kinds: attached to the signed data, or detached from it.
 */
namespace FenneTia.Agent.Transport.DTO.WS
{
    public enum AgentSignType
    {
        ATTACHED,
        DETACHED
    }
}
