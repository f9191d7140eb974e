/*
 * Connection states of the agent's WebSocket, including whether it authenticated.
 */
namespace FenneTia.Agent.Infrastructure
{
    public enum WebSocketStatus
    {
        Connecting,
        Connected,
        Authenticated,
        NotAuthenticated,
        Disconnected
    }
}
