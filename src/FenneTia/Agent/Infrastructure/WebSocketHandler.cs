/*
 * Maintains the agent's WebSocket link to the server. Connect builds a fresh socket and session
 * id, and when the socket opens the agent registers. The server's Management reply then either
 * starts the periodic health check or ends the session with an error message. Messages in both
 * directions are one type byte followed by UTF-8 JSON, and Execute messages are passed to
 * subscribers through OnCommandReceived. Abnormal closes and errors schedule a one-shot reconnect
 * timer. State changes are published through ChangeState, and user-facing error text goes through
 * ErrorMessageChanged.
 */
using FenneTia.Agent.Config;
using FenneTia.Agent.Tools;
using FenneTia.Agent.Transport.DTO;
using FenneTia.Agent.Transport.DTO.Enums;
using FenneTia.Agent.Transport.DTO.WS;
using FenneTia.Properties;
using Newtonsoft.Json;
using Sentry;
using System;
using System.IO;
using System.Linq;
using System.Security.Authentication;
using System.Threading.Tasks;
using System.Windows.Forms;
using WebSocketSharp;

namespace FenneTia.Agent.Infrastructure
{
    public class WebSocketHandler
    {
        public event EventHandler<WebSocketStatus> ChangeState;
        public event EventHandler<string> ErrorMessageChanged;
        public event EventHandler<CommandDto> OnCommandReceived;

        private readonly ConfigManager _configManager;
        /// <summary>
        /// Gates TryReconnect and Disconnect. Because it starts as Disconnected, Disconnect does
        /// nothing before the first Connect.
        /// </summary>
        private WebSocketStatus _state = WebSocketStatus.Disconnected;
        /// <summary>
        /// A new value is created on each Connect and sent as the inner client id in Register.
        /// </summary>
        private Guid _sessionId;
        private readonly SystemTools _systemTools = new SystemTools();

        private System.Threading.Timer _healthCheckTimer;
        private System.Threading.Timer _reconnectTimer;
        private WebSocket webSocket;

        public WebSocketHandler(ConfigManager configManager)
        {
            _configManager = configManager;
        }

        /// <summary>
        /// The call is ignored while a connection attempt is already marked Connecting. Setting
        /// Connecting before Disconnect means Disconnect always calls Close on the current socket
        /// with code 1000, so that socket's OnClose does not schedule a second reconnect.
        /// </summary>
        public async Task TryReconnect()
        {
            if (_state == WebSocketStatus.Connecting) return;
            ErrorMessageChanged?.Invoke(this, "");

            SentrySdk.AddBreadcrumb("Trying to reconnect...", "WS");

            SetState(WebSocketStatus.Connecting);
            await Disconnect();
            await Connect();
        }

        internal async Task Connect()
        {
            await Task.Run(() =>
            {
                // Cancels a pending reconnect so that a scheduled attempt does not build another
                // socket on top of this one.
                DisposeReconnectTimer();

                _sessionId = Guid.NewGuid();
                // A new socket is created on each call, and the handlers below are attached to
                // this instance only.
                webSocket = new WebSocket(Settings.Default.baseUrl);
                webSocket.SslConfiguration.EnabledSslProtocols = SslProtocols.Tls12;

                webSocket.OnMessage += async (wsSender, wsEvent) => await HandleResponse(wsEvent.RawData);
                webSocket.OnOpen += async (wsSender, wsEvent) =>
                {
                    SentrySdk.AddBreadcrumb("WS connection established", "WS");

                    SetState(WebSocketStatus.Connected);
                    DisposeReconnectTimer();
                    // Register runs after the state is Connected, and it returns early if the
                    // socket is no longer alive.
                    await Register();
                };
                webSocket.OnClose += (wsSender, wsEvent) =>
                {
                    SentrySdk.AddBreadcrumb($"WS connection due to code {wsEvent.Code}, reason: [{wsEvent.Reason}]", "WS", null, null, BreadcrumbLevel.Error);

                    // 1000 is the normal-closure code this class itself uses in Disconnect and
                    // NotAuthenticated, so those closes skip the reconnect. Any other code
                    // schedules one after reconnectPeriod ms.
                    if (wsEvent.Code != 1000) // means not closed by user
                    {
                        SetUpReconnectTimer();
                        ErrorMessageChanged?.Invoke(this, $"Соединение закрыто. Код: {wsEvent.Code}. Причина: \"{wsEvent.Reason}\". " +
                            $"Следующая попытка подключиться через {Settings.Default.reconnectPeriod} мс.");
                    }
                    // The health check is stopped on every close, whatever the close code.
                    DisposeHealthCheckTimer();
                    SetState(WebSocketStatus.Disconnected);
                };
                webSocket.OnError += (wsSender, wsEvent) =>
                {
                    Exception exception = wsEvent.Exception;
                    SentrySdk.AddBreadcrumb("Error on WS channel: " + exception.Message, "WS", null, null, BreadcrumbLevel.Error);
                    SentrySdk.CaptureException(exception);

                    ErrorMessageChanged?.Invoke(this, $"Ошибка соединения: {wsEvent.Exception}. " +
                        $"Следующая попытка подключиться через {Settings.Default.reconnectPeriod} мс.");
                    // Errors schedule a reconnect whatever the close code. Each call assigns a new
                    // timer to _reconnectTimer.
                    SetUpReconnectTimer();
                    SetState(WebSocketStatus.Disconnected);
                };

                // WebSocketSharp's Connect is synchronous and returns after the handshake succeeds
                // or fails, which is why it runs inside Task.Run.
                webSocket.Connect();
            });
        }

        internal async Task Disconnect()
        {
            await Task.Run(() =>
            {
                // Close(1000) marks this as a normal closure, so OnClose does not schedule a
                // reconnect.
                if (_state != WebSocketStatus.Disconnected)
                {
                    webSocket.Close(1000);
                }
            });
        }

        internal async Task Register()
        {
            await Task.Run(() =>
            {
                // When the socket is not alive, nothing is sent and no error is raised.
                if (!webSocket.IsAlive)
                    return;

                var systemId = _systemTools.GetId();
                // The timestamp is in Unix milliseconds and the version is the application's
                // product version. The config is read once for the UUID and again for the key.
                var dto = new RegisterDto.Builder()
                    .SetInnerClientId(_sessionId)
                    .SetAgentUuid(_configManager.GetConfig(false).AgentUuid)
                    .SetAgentKey(_configManager.GetConfig(false).AgentKey)
                    .SetTimeStamp(DateTimeOffset.Now.ToUnixTimeMilliseconds())
                    .SetSystemId(systemId)
                    .SetVersion(Application.ProductVersion)
                    .Build();

                SentrySdk.AddBreadcrumb("Sending register request", "WS");

                webSocket.Send(BuildBinaryMessage(AgentMessageType.Register, dto));
            });
        }

        public async Task SendResult(ResultDto result)
        {
            await Task.Run(() =>
            {
                // A result produced while the socket is down is neither sent nor queued here.
                if (webSocket.IsAlive)
                {
                    SentrySdk.AddBreadcrumb($"Sending response to command uuid {result.CommandUuid}", "WS");
                    webSocket.Send(BuildBinaryMessage(AgentMessageType.Response, result));
                }
            });
        }

        /// <summary>
        /// Frame layout: byte 0 is the message type, followed by the raw UTF-8 JSON of the payload
        /// with no length prefix. For example, a type byte t with a payload serialized as {} gives
        /// three bytes: t, '{', '}'.
        /// </summary>
        private byte[] BuildBinaryMessage(AgentMessageType messageType, object payload)
        {
            var data = JsonConvert.SerializeObject(payload);
            var type = (byte)messageType;

            var messageBytes = new MemoryStream();
            using (var bw = new BinaryWriter(messageBytes))
            {
                bw.Write(type);
                bw.Write(System.Text.Encoding.UTF8.GetBytes(data));
            }

            // MemoryStream.ToArray still returns the data after the writer has disposed the
            // stream.
            return messageBytes.ToArray();
        }

        private async Task HandleResponse(byte[] response)
        {
            // Mirrors BuildBinaryMessage: byte 0 selects the handler, and the remaining bytes are
            // the JSON body.
            var messageTypeByte = response[0];
            var messageBytes = response.Skip(1).ToArray();
            var type = ServerMessageTypeMap.GetByByteCode(messageTypeByte);

            switch (type)
            {
                case ServerMessageType.Execute:
                    {
                        var dto = Map<CommandDto>(messageBytes);
                        // A null result from deserialization is ignored, and no event is raised.
                        if (dto != null)
                        {
                            SentrySdk.AddBreadcrumb($"Received execute command {dto.Uuid}", "WS", null, null, BreadcrumbLevel.Debug);
                            OnCommandReceived?.Invoke(this, dto);
                        }
                        break;
                    }

                case ServerMessageType.HealthCheckResponse:
                    {
                        var dto = Map<HealthCheckResponseDto>(messageBytes);
                        if (dto != null)
                        {
                            SentrySdk.AddBreadcrumb("Health check response received. Status " + dto.Status, "WS", null, null, BreadcrumbLevel.Debug);
                        }
                        break;
                    }

                case ServerMessageType.Management:
                    {
                        var dto = Map<ManagementDto>(messageBytes);
                        if (dto != null)
                        {
                            SentrySdk.AddBreadcrumb($"Management response received: {dto.Status}", "WS", null, null, BreadcrumbLevel.Debug);
                            await HandleManagement(dto);
                        }
                        break;
                    }

                default:
                    {
                        SentrySdk.AddBreadcrumb($"Unknown message type: {type}", "WS", null, null, BreadcrumbLevel.Error);
                        break;
                    }
            }
        }

        private T Map<T>(byte[] messageByte)
        {
            var responseString = System.Text.Encoding.UTF8.GetString(messageByte);
            return JsonConvert.DeserializeObject<T>(responseString);
        }

        /// <summary>
        /// Maps registration outcomes. An invalid token or a duplicate connection leads to
        /// NotAuthenticated with a message for the user. Completion starts authentication and
        /// health checks. A server error disconnects. Any other status is ignored.
        /// </summary>
        private async Task HandleManagement(ManagementDto managementDto)
        {
            switch (managementDto.Status)
            {
                case ManagementStatus.RegisterTokenNotValid:
                    await NotAuthenticated("Ошибка авторизации. " +
                        "Проверьте правильность Agent UUID и Agent Key в настройках.");
                    break;
                case ManagementStatus.RegisterAlreadyConnected:
                    await NotAuthenticated("Ошибка авторизации. " +
                        "Агент с такими Agent UUID и Agent Key уже подключен.");
                    break;
                case ManagementStatus.RegisterComplete:
                    await Authenticated();
                    break;
                case ManagementStatus.RegisterServerError:
                    // Disconnect closes with code 1000, so OnClose schedules no reconnect after a
                    // server error.
                    await Disconnect();
                    break;
            }
        }

        internal async Task NotAuthenticated(string errorMsg)
        {
            await Task.Run(() =>
            {
                // The state is set before the socket closes, so subscribers see NotAuthenticated
                // first. The later OnClose then sets Disconnected.
                SetState(WebSocketStatus.NotAuthenticated);
                SentrySdk.AddBreadcrumb("WS connection is not registered!", "WS");

                ErrorMessageChanged?.Invoke(this, errorMsg);

                // Closing with code 1000 means wrong credentials are not retried automatically by
                // the reconnect timer.
                if (webSocket.IsAlive)
                    webSocket.Close(1000);
            });
        }

        internal async Task Authenticated()
        {
            await Task.Run(() =>
            {
                SetState(WebSocketStatus.Authenticated);
                SentrySdk.AddBreadcrumb("WS connection is registered!", "WS");

                // The first health check is sent after 10 s, then one every healthcheckPeriodMs
                // ms, until OnClose disposes the timer.
                _healthCheckTimer = new System.Threading.Timer(SendHealthCheck, null, 10000, Settings.Default.healthcheckPeriodMs);
            });
        }

        /// <summary>
        /// async void matches the TimerCallback signature, so the timer does not wait for the send
        /// to finish.
        /// </summary>
        internal async void SendHealthCheck(object state)
        {
            await Task.Run(() =>
            {
                var systemId = _systemTools.GetId();
                var dto = new HealthCheckRequestDTO(_configManager.GetConfig(false).AgentUuid, systemId);

                webSocket.Send(BuildBinaryMessage(AgentMessageType.HealthCheck, dto));
            });
        }

        internal void SetUpReconnectTimer()
        {
            SentrySdk.AddBreadcrumb($"Scheduling reconnect attempt in {Settings.Default.reconnectPeriod}", "WS");

            // A period of -1 (Timeout.Infinite) makes the timer fire once, after reconnectPeriod
            // ms.
            _reconnectTimer = new System.Threading.Timer(async state => await TryReconnect(), null, Settings.Default.reconnectPeriod, -1);
        }

        internal void DisposeReconnectTimer()
        {
            if (_reconnectTimer != null)
            {
                _reconnectTimer.Dispose();
                _reconnectTimer = null;
            }
        }

        internal void SetUpHealthCheckTimer()
        {
            _healthCheckTimer = new System.Threading.Timer(SendHealthCheck, null, 10000, Settings.Default.healthcheckPeriodMs);
        }

        internal void DisposeHealthCheckTimer()
        {
            if (_healthCheckTimer != null)
            {
                _healthCheckTimer.Dispose();
                _healthCheckTimer = null;
            }
        }

        /// <summary>
        /// The event fires on every call, even when the value is unchanged. It runs on the calling
        /// thread, which can be a socket or timer thread.
        /// </summary>
        internal void SetState(WebSocketStatus state)
        {
            _state = state;
            ChangeState?.Invoke(this, _state);
        }
    }
}
