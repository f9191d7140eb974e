using System;
using System.Collections.Concurrent;
using System.Security.Cryptography.Pkcs;
using System.Text;
using System.Threading.Tasks;
using FenneTia.Agent.Config;
using FenneTia.Agent.Infrastructure;
using FenneTia.Agent.Sign;
using FenneTia.Agent.Transport.DTO.WS;
using FenneTia.Properties;
using Newtonsoft.Json.Linq;
using Xunit;

namespace FenneTia.Tests
{
    /// <summary>
    /// xUnit builds a new instance per test, so every test has its own peer, state queue and
    /// handler.
    /// </summary>
    public class WebSocketHandlerTests : IDisposable
    {
        /// <summary>
        /// A missing state or response fails after this wait instead of hanging the run.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(20);

        private readonly AgentProxyPeer _peer = new AgentProxyPeer();
        /// <summary>
        /// States are queued in the order the handler reports them; NextState takes them one by
        /// one.
        /// </summary>
        private readonly BlockingCollection<WebSocketStatus> _states = new BlockingCollection<WebSocketStatus>();
        private string _errorMessage;
        private WebSocketHandler _handler;

        public WebSocketHandlerTests()
        {
            TestEnvironment.Prepare();
            // Set before StartAgent creates the handler, so the agent connects to this test's
            // peer.
            Settings.Default["baseUrl"] = _peer.Url;
        }

        [Fact]
        public async Task RegistrationWithTheRightKeyIsAuthenticated()
        {
            await StartAgent(AgentProxyPeer.AgentKey);

            Assert.Equal(WebSocketStatus.Authenticated, NextStateAfterConnected());
        }

        [Fact]
        public void RegistrationAsTextHidesTheAgentKey()
        {
            var register = RegisterDto.GetBuilder().SetAgentKey(AgentProxyPeer.AgentKey).Build();

            Assert.DoesNotContain(AgentProxyPeer.AgentKey, register.ToString());
        }

        [Fact]
        public async Task RegistrationWithAWrongKeyIsNotAuthenticated()
        {
            // The peer answers RegisterTokenNotValid, which must end in NotAuthenticated, then
            // Disconnected, with the message shown to the user.
            await StartAgent("wrong-key");

            Assert.Equal(WebSocketStatus.NotAuthenticated, NextStateAfterConnected());
            Assert.Equal(WebSocketStatus.Disconnected, NextState());
            Assert.Equal("Ошибка авторизации. Проверьте правильность Agent UUID и Agent Key в настройках.", _errorMessage);
        }

        [Fact]
        public async Task SignCommandComesBackWithAVerifiedSignature()
        {
            await StartAgent(AgentProxyPeer.AgentKey);
            NextStateAfterConnected();
            var data = Encoding.UTF8.GetBytes("Данные для подписи");
            var uuid = Guid.NewGuid();

            // Only the serial number is given as signer; the certificate's title starts with it.
            _peer.Execute(Command(uuid, "sign", TestEnvironment.Certificate.GetSerialNumberString(), data));

            var response = NextResponse();
            Assert.Equal(uuid, (Guid)response["commandUuid"]);
            var signedCms = new SignedCms(new ContentInfo(data), true);
            // The command asks for DETACHED, so the signature verifies only against the original
            // data.
            signedCms.Decode(Convert.FromBase64String((string)response["payload"]["signatureValue"]));
            signedCms.CheckSignature(true);
        }

        [Theory]
        [InlineData("sign", "Нет Такого", "CertificateNotFound")]
        [InlineData("encrypt", "Тестов Тест", "BadRequest")]
        public async Task FailedSignCommandComesBackWithItsErrorCode(string agentModule, string signer, string code)
        {
            await StartAgent(AgentProxyPeer.AgentKey);
            NextStateAfterConnected();

            _peer.Execute(Command(Guid.NewGuid(), agentModule, signer, new byte[] { 1 }));

            var error = NextResponse()["error"];
            // The code arrives as a number and is cast to the enum to compare by name.
            Assert.Equal(code, ((Agent.Transport.DTO.Enums.AgentSignErrorCode)(int)error["code"]).ToString());
            Assert.StartsWith("winagent-", (string)error["traceId"]);
        }

        [Fact]
        public async Task TryReconnectFromDisconnectedConnectsAgain()
        {
            await StartAgent("wrong-key");
            // A wrong key leaves the handler Disconnected, the state TryReconnect must restart
            // from.
            NextStateAfterConnected();
            Assert.Equal(WebSocketStatus.Disconnected, NextState());

            await _handler.TryReconnect();

            Assert.Equal(WebSocketStatus.Connecting, NextState());
            Assert.Equal(WebSocketStatus.NotAuthenticated, NextStateAfterConnected());
        }

        public void Dispose()
        {
            // _handler stays null in tests that never start the agent.
            _handler?.Disconnect().Wait();
            _peer.Dispose();
        }

        // Joined as MainForm joins them.
        private async Task StartAgent(string agentKey)
        {
            var configManager = new ConfigManager();
            var config = configManager.GetConfig(false);
            // A new UUID each time is enough, since the peer checks only the key.
            config.AgentUuid = Guid.NewGuid();
            config.AgentKey = agentKey;
            configManager.SaveConfiguration(config);

            _handler = new WebSocketHandler(configManager);
            _handler.ChangeState += (sender, state) => _states.Add(state);
            _handler.ErrorMessageChanged += (sender, message) => _errorMessage = message;
            await _handler.Connect();
            new SignCommandHandler(_handler, new KeyStoreLoader(), new SignService());
        }

        /// <summary>
        /// Json.NET writes the byte array as a base64 string.
        /// </summary>
        private static object Command(Guid uuid, string agentModule, string signer, byte[] data) => new
        {
            uuid,
            agentModule,
            requestType = "SIGN_DATA",
            payload = new { dataToSign = data, signer, agentSignType = "DETACHED" }
        };

        private WebSocketStatus NextState()
        {
            Assert.True(_states.TryTake(out var state, Timeout), "no state change");
            return state;
        }

        /// <summary>
        /// Every connection first reports Connected; this returns the state that follows it.
        /// </summary>
        private WebSocketStatus NextStateAfterConnected()
        {
            Assert.Equal(WebSocketStatus.Connected, NextState());
            return NextState();
        }

        private JObject NextResponse()
        {
            Assert.True(_peer.Responses.TryTake(out var response, Timeout), "no response");
            return response;
        }
    }
}
