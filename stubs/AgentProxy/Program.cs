// Stand-in for the LanroVel Agent Proxy: serves wss://127.0.0.1:PORT/agent-proxy/connect with a
// self-signed certificate, registers the one agent whose UUID and key it was started with,
// answers health checks, prints the agent's responses, and sends each JSON line typed on its
// standard input to the registered agent as an Execute command.
using System.Net;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using WebSocketSharp;
using WebSocketSharp.Server;

if (args.Length != 3 || !int.TryParse(args[0], out var port) || !Guid.TryParse(args[1], out var agentUuid))
{
    Console.Error.WriteLine("usage: AgentProxy PORT AGENT_UUID AGENT_KEY");
    return 2;
}
AgentSession.AgentUuid = agentUuid;
AgentSession.AgentKey = args[2];

using var rsa = RSA.Create(2048);
var request = new CertificateRequest("CN=127.0.0.1", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
using var certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));

var server = new WebSocketServer(IPAddress.Loopback, port, true);
server.SslConfiguration.ServerCertificate = certificate;
server.SslConfiguration.EnabledSslProtocols = SslProtocols.Tls12;
server.AddWebSocketService<AgentSession>(AgentSession.Path);
server.Start();
Console.WriteLine($"Agent proxy stand-in listening at wss://127.0.0.1:{port}{AgentSession.Path}");

string line;
while ((line = Console.ReadLine()) != null)
{
    if (string.IsNullOrWhiteSpace(line)) continue;
    try
    {
        JsonNode.Parse(line);
    }
    catch (JsonException e)
    {
        Console.WriteLine($"not sent, not JSON: {e.Message}");
        continue;
    }
    var sessionId = AgentSession.RegisteredSessionId;
    if (sessionId == null)
    {
        Console.WriteLine("not sent: no agent is registered");
        continue;
    }
    server.WebSocketServices[AgentSession.Path].Sessions.SendTo(AgentSession.Message(1, line), sessionId);
    Console.WriteLine($"sent Execute: {line}");
}
Thread.Sleep(Timeout.Infinite);
return 0;

class AgentSession : WebSocketBehavior
{
    public const string Path = "/agent-proxy/connect";
    public static Guid AgentUuid;
    public static string AgentKey;
    public static volatile string RegisteredSessionId;

    public static byte[] Message(byte type, string json) => new[] { type }.Concat(Encoding.UTF8.GetBytes(json)).ToArray();

    protected override void OnOpen() => Console.WriteLine($"agent connected, session {ID}");

    protected override void OnClose(CloseEventArgs e)
    {
        Console.WriteLine($"agent disconnected, session {ID}, code {e.Code}");
        if (RegisteredSessionId == ID) RegisteredSessionId = null;
    }

    protected override void OnMessage(MessageEventArgs e)
    {
        var json = Encoding.UTF8.GetString(e.RawData, 1, e.RawData.Length - 1);
        Console.WriteLine($"received type {e.RawData[0]}: {json}");
        var body = JsonNode.Parse(json);
        switch (e.RawData[0])
        {
            case 1:
                Register(body);
                break;
            case 2:
                var error = body["error"];
                Console.WriteLine(error == null
                    ? $"command {body["commandUuid"]}: signature {body["payload"]?["signatureValue"]}"
                    : $"command {body["commandUuid"]}: error code {error["code"]}, message \"{error["message"]}\", trace id {error["traceId"]}");
                break;
            case 3:
                Reply(3, "{\"status\":\"OK\"}");
                break;
        }
    }

    private void Register(JsonNode body)
    {
        var valid = Guid.TryParse((string)body["agentUuid"], out var uuid) && uuid == AgentUuid && (string)body["agentKey"] == AgentKey;
        string status;
        if (!valid) status = "RegisterTokenNotValid";
        else if (RegisteredSessionId != null && RegisteredSessionId != ID) status = "RegisterAlreadyConnected";
        else
        {
            RegisteredSessionId = ID;
            status = "RegisterComplete";
        }
        Reply(2, $"{{\"status\":\"{status}\"}}");
    }

    private void Reply(byte type, string json)
    {
        Send(Message(type, json));
        Console.WriteLine($"sent type {type}: {json}");
    }
}
