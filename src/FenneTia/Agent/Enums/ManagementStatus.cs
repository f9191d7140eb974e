/*
 * Possible registration results, from a rejected token to a server error.
 */
namespace FenneTia.Agent.Transport.DTO.Enums
{
    public enum ManagementStatus
    {
        RegisterTokenNotValid,
        RegisterAlreadyConnected,
        RegisterComplete,
        RegisterServerError
    }
}
