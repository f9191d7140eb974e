/*
 * Error codes an agent reports when a signing command fails.
 */
namespace FenneTia.Agent.Transport.DTO.Enums
{
    public enum AgentSignErrorCode
    {
        BadRequest,
        CertificateNotFound,
        MoreThanOneCertificate,
        UnknownError
    }
}
