/*
 * Describes a failure reported by the agent through an AgentSignErrorCode, a source, an optional
 * message, HTTP status and stack trace, and a trace id. The constructor requires source and
 * traceId to be non-null and accepts the rest as given. The nested Builder collects the same six
 * values through chained setters and hands them to that constructor in Build. The same null checks
 * therefore apply twice, once in SetSource and SetTraceId and again at construction.
 */
using System;
using FenneTia.Agent.Transport.DTO.Enums;
using Newtonsoft.Json;

namespace FenneTia.Agent.Transport.DTO.WS;

/// <summary>
/// Class representing an error DTO.
/// </summary>
public class AgentErrorDTO
{
    [JsonProperty("code")]
    public AgentSignErrorCode Code { get; }
    [JsonProperty("source")]
    public string Source { get; }
    [JsonProperty("message")]
    public string? Message { get; }
    [JsonProperty("httpCode")]
    public int? HttpCode { get; }
    [JsonProperty("traceId")]
    public string TraceId { get; }
    
    [JsonProperty("stackTrace")]
    public string? StackTrace { get; }
    
    public AgentErrorDTO(AgentSignErrorCode code, string source, string? message, int? httpCode, string traceId, string? stackTrace)
    {
        Code = code;
        // Only null is rejected, so an empty source string passes.
        Source = source ?? throw new ArgumentNullException(nameof(source));
        Message = message;
        HttpCode = httpCode;
        TraceId = traceId ?? throw new ArgumentNullException(nameof(traceId));
        StackTrace = stackTrace;
    }

    public static Builder GetBuilder()
    {
        return new Builder();
    }

    public class Builder
    {
        /// <summary>
        /// Code keeps the enum's default value if SetCode is never called.
        /// </summary>
        public AgentSignErrorCode Code { get; private set; }
        public string Source { get; private set; }
        public string? Message { get; private set; }
        public int? HttpCode { get; private set; }
        public string TraceId { get; private set; }
        public string? StackTrace { get; private set; }

        public Builder SetCode(AgentSignErrorCode code)
        {
            Code = code;
            return this;
        }

        public Builder SetSource(string source)
        {
            Source = source ?? throw new ArgumentNullException(nameof(source));
            return this;
        }

        public Builder SetMessage(string? message)
        {
            Message = message;
            return this;
        }

        public Builder SetHttpCode(int? httpCode)
        {
            HttpCode = httpCode;
            return this;
        }

        public Builder SetTraceId(string traceId)
        {
            TraceId = traceId ?? throw new ArgumentNullException(nameof(traceId));
            return this;
        }

        public Builder SetStackTrace(string? stackTrace)
        {
            StackTrace = stackTrace;
            return this;
        }

        /// <summary>
        /// Build fails with ArgumentNullException when SetSource or SetTraceId was skipped, because
        /// Source and TraceId are then still null, while Message, HttpCode and StackTrace may stay
        /// null.
        /// </summary>
        public AgentErrorDTO Build()
        {
            return new AgentErrorDTO(Code, Source, Message, HttpCode, TraceId, StackTrace);
        }
    }
}
