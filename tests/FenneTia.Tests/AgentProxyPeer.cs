using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace FenneTia.Tests
{
    /// <summary>
    /// A wss peer on this machine that speaks the agent protocol: one type byte, then UTF-8 JSON.
    /// It registers the agent whose key is <see cref="AgentKey"/> and keeps the agent's responses.
    /// </summary>
    internal sealed class AgentProxyPeer : IDisposable
    {
        public const string AgentKey = "right-key";
        private const string Path = "/agent-proxy/connect";

        private readonly WebSocketServer _server;
        /// <summary>
        /// Written from OnMessage on a server thread and read by Execute on the test thread.
        /// </summary>
        private volatile string _agentSession;

        public AgentProxyPeer()
        {
            // Binding port 0 lets the system pick a free loopback port; the listener is stopped
            // again so the WebSocket server can bind that same port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            _server = new WebSocketServer(IPAddress.Loopback, port, true);
            _server.SslConfiguration.ServerCertificate = TestEnvironment.Certificate;
            _server.SslConfiguration.EnabledSslProtocols = SslProtocols.Tls12;
            // Each session gets this peer so it can record the registration and queue responses
            // here.
            _server.AddWebSocketService(Path, () => new Session(this));
            _server.Start();
            Url = $"wss://127.0.0.1:{port}{Path}";
        }

        public string Url { get; }

        public BlockingCollection<JObject> Responses { get; } = new BlockingCollection<JObject>();

        public void Execute(object command)
        {
            _server.WebSocketServices[Path].Sessions.SendTo(Message(1, JsonConvert.SerializeObject(command)), _agentSession);
        }

        /// <summary>
        /// One type byte, then UTF-8 JSON: type 2 with "{}" gives the bytes 2, 123, 125.
        /// </summary>
        private static byte[] Message(byte type, string json) => new[] { type }.Concat(Encoding.UTF8.GetBytes(json)).ToArray();

        public void Dispose() => _server.Stop();

        private sealed class Session : WebSocketBehavior
        {
            private readonly AgentProxyPeer _peer;

            public Session(AgentProxyPeer peer) => _peer = peer;

            protected override void OnMessage(MessageEventArgs e)
            {
                // Only type 1 (register) and type 2 (command response) are handled; any other type
                // gets no reply.
                var body = JObject.Parse(Encoding.UTF8.GetString(e.RawData, 1, e.RawData.Length - 1));
                if (e.RawData[0] == 1)
                {
                    // Only the key is checked, so any AgentUuid registers, including the random
                    // ones the tests save.
                    var valid = (string)body["agentKey"] == AgentKey;
                    if (valid) _peer._agentSession = ID;
                    Send(Message(2, valid ? "{\"status\":\"RegisterComplete\"}" : "{\"status\":\"RegisterTokenNotValid\"}"));
                }
                else if (e.RawData[0] == 2)
                {
                    _peer.Responses.Add(body);
                }
            }
        }
    }
}
