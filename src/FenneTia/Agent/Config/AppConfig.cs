using System;
using Newtonsoft.Json;

namespace FenneTia.Agent.Config
{
    /// <summary>
    /// Настройки агента, которые пользователь задает в окне программы.
    /// </summary>
    public class AppConfig
    {
        [JsonProperty("agentUuid")]
        public Guid AgentUuid { get; set; }

        [JsonProperty("agentKey")]
        public string AgentKey { get; set; } = "";
    }
}
