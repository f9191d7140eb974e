using System;
using Newtonsoft.Json;

namespace FenneTia.Agent.Transport.DTO.WS
{
    /// <summary>
    /// Класс, представляющий команду для агента.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class CommandDto
    {
        /// <summary>
        /// Возвращает уникальный идентификатор команды.
        /// </summary>
        [JsonProperty("uuid")]
        [JsonRequired] 
        public Guid Uuid { get; private set; }

        /// <summary>
        /// Возвращает модуль команды.
        /// </summary>
        [JsonProperty("agentModule")]
        [JsonRequired] 
        public string AgentModule { get; private set; }

        /// <summary>
        /// Возвращает тип запроса.
        /// </summary>
        [JsonProperty("requestType")]
        [JsonRequired] 
        public string RequestType { get; private set; }
        
        /// <summary>
        /// Возвращает полезную нагрузку для подписи
        /// </summary>
        [JsonProperty("payload")] 
        public AgentSignRequestDTO? Payload { get; private set; }
        
        /// <summary>
        /// Создает экземпляр класса CommandDTO.
        /// </summary>
        /// <param name="uuid">Уникальный идентификатор команды.</param>
        /// <param name="agentModule">Модуль команды.</param>
        /// <param name="requestType">Тип запроса.</param>
        /// <param name="payload">Полезная нагрузка для подписи</param>
        public CommandDto(Guid uuid, string? agentModule, string? requestType, AgentSignRequestDTO? payload)
        {
            if (string.IsNullOrEmpty(agentModule))
            {
                throw new ArgumentNullException(nameof(agentModule), "AgentModule cannot be null or empty.");
            }

            if (string.IsNullOrEmpty(requestType))
            {
                throw new ArgumentNullException(nameof(requestType), "RequestType cannot be null or empty.");
            }

            Uuid = uuid;
            AgentModule = agentModule;
            RequestType = requestType;
            Payload = payload;
        }
    }
}
