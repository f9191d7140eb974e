/*
 * Turns the outcome of a command into a ResultDto keyed by the command's Guid. A success carries
 * the signature bytes in an AgentSignResponseDTO payload, and a failure carries an AgentErrorDTO.
 * Both error paths go through BuildError, which copies the code, source, message, stack trace and
 * trace id into that error.
 */
using System;
using FenneTia.Agent.Exceptions;
using FenneTia.Agent.Transport.DTO;
using FenneTia.Agent.Transport.DTO.Enums;
using FenneTia.Agent.Transport.DTO.WS;

namespace FenneTia.Agent.Converter
{
    /// <summary>
    /// Собирает ответ агента на команду: подпись или ошибку.
    /// </summary>
    public static class ResultDtoConverter
    {
        public static ResultDto ConvertSuccess(Guid commandUuid, byte[] signature)
        {
            return ResultDto.GetBuilder()
                .SetCommandUuid(commandUuid)
                .SetPayload(new AgentSignResponseDTO(signature))
                .Build();
        }

        public static ResultDto ConvertError(Guid commandUuid, AgentException exception, string traceId)
        {
            // Keeps the code that the AgentException carries, so the receiver can tell which known
            // failure occurred.
            return BuildError(commandUuid, exception.Code, exception.Source, exception.Message, exception.StackTrace, traceId);
        }

        public static ResultDto ConvertUnknownError(Guid commandUuid, Exception exception, string traceId)
        {
            // Any exception other than an AgentException is reported as UnknownError, and a null
            // Source falls back to the literal "agent".
            return BuildError(commandUuid, AgentSignErrorCode.UnknownError, exception.Source ?? "agent", exception.Message, exception.StackTrace, traceId);
        }

        private static ResultDto BuildError(Guid commandUuid, AgentSignErrorCode code, string source, string message, string stackTrace, string traceId)
        {
            var error = AgentErrorDTO.GetBuilder()
                .SetCode(code)
                .SetSource(source)
                .SetMessage(message)
                .SetStackTrace(stackTrace)
                .SetTraceId(traceId)
                .Build();

            return ResultDto.GetBuilder()
                .SetCommandUuid(commandUuid)
                .SetError(error)
                .Build();
        }
    }
}
