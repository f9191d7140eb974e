/*
 * Maps bytes received from the server to ServerMessageType values, and each value to the DTO class
 * used for its body. The static constructor fills both tables once, before first use. Unlike the
 * agent-side lookup, GetByByteCode reports an unknown code by returning null, so callers must
 * check for null before calling GetDtoType. GetDtoType still throws ArgumentException for a value
 * with no entry.
 */
using System;
using System.Collections.Generic;
using FenneTia.Agent.Transport.DTO.WS;

namespace FenneTia.Agent.Transport.DTO.Enums
{
    public static class ServerMessageTypeMap
    {
        private static readonly Dictionary<byte, ServerMessageType> messageTypeMap;
        private static readonly Dictionary<ServerMessageType, Type> messageTypeToDtoMap;

        static ServerMessageTypeMap()
        {
            messageTypeMap = new Dictionary<byte, ServerMessageType>();
            messageTypeToDtoMap = new Dictionary<ServerMessageType, Type>();

            messageTypeMap.Add(1, ServerMessageType.Execute);
            messageTypeMap.Add(2, ServerMessageType.Management);
            messageTypeMap.Add(3, ServerMessageType.HealthCheckResponse);

            messageTypeToDtoMap.Add(ServerMessageType.Execute, typeof(CommandDto));
            messageTypeToDtoMap.Add(ServerMessageType.Management, typeof(ManagementDto));
            messageTypeToDtoMap.Add(ServerMessageType.HealthCheckResponse, typeof(HealthCheckResponseDto));
        }

        /// <summary>
        /// Code 3 yields HealthCheckResponse, and codes outside 1 to 3 yield null.
        /// </summary>
        public static ServerMessageType? GetByByteCode(byte code)
        {
            if (messageTypeMap.TryGetValue(code, out var messageType))
            {
                return messageType;
            }

            return null;
        }

        /// <summary>
        /// A value cast from an unmapped byte, such as (ServerMessageType)7, reaches the throw.
        /// </summary>
        public static Type GetDtoType(ServerMessageType messageType)
        {
            if (messageTypeToDtoMap.TryGetValue(messageType, out var dtoType))
            {
                return dtoType;
            }

            throw new ArgumentException("Invalid message type", nameof(messageType));
        }
    }
}

namespace FenneTia.Agent.Transport.DTO.Enums
{
    public enum ServerMessageType : byte
    {
        Execute = 1,
        Management = 2,
        HealthCheckResponse = 3
    }
}
