/*
 * Links agent message kinds to one-byte wire codes and to the DTO classes that carry their bodies.
 * A reader turns a received code into an AgentMessageType with GetByByteCode, then asks GetDtoType
 * which class to deserialize the body into. Both lookups throw ArgumentException for anything not
 * in their tables.
 */
using System;
using System.Collections.Generic;
using FenneTia.Agent.Transport.DTO;
using FenneTia.Agent.Transport.DTO.WS;

namespace FenneTia.Agent.Transport.DTO.Enums
{
    public static class AgentMessageTypeExtensions
    {
        private static readonly Dictionary<AgentMessageType, Type> MessageTypeToDtoMap = new Dictionary<AgentMessageType, Type>
        {
            { AgentMessageType.Register, typeof(RegisterDto) },
            { AgentMessageType.Response, typeof(ResultDto) },
            { AgentMessageType.HealthCheck, typeof(HealthCheckRequestDTO) }
        };

        /// <summary>
        /// Keys match the enum's underlying byte values, so code 2 resolves to Response, while a
        /// code such as 0 or 4 has no entry and throws.
        /// </summary>
        private static readonly Dictionary<byte, AgentMessageType> ByteToMessageTypeMap = new Dictionary<byte, AgentMessageType>
        {
            { 1, AgentMessageType.Register },
            { 2, AgentMessageType.Response },
            { 3, AgentMessageType.HealthCheck },
        };

        public static Type GetDtoType(this AgentMessageType messageType)
        {
            if (MessageTypeToDtoMap.TryGetValue(messageType, out var dtoType))
            {
                return dtoType;
            }

            throw new ArgumentException("Invalid message type", nameof(messageType));
        }

        public static AgentMessageType GetByByteCode(byte code)
        {
            if (ByteToMessageTypeMap.TryGetValue(code, out var messageType))
            {
                return messageType;
            }

            throw new ArgumentException("Invalid message code", nameof(code));
        }
    }

}

namespace FenneTia.Agent.Transport.DTO.Enums
{
    public enum AgentMessageType : byte
    {
        Register = 1,
        Response = 2,
        HealthCheck = 3
    }
}
