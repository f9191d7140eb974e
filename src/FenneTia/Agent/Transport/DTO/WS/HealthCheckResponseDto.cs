/*
 * Carries the server's health-check status, and the JSON-bound constructor stores any string, null
 * included.
 */
using Newtonsoft.Json;

namespace FenneTia.Agent.Transport.DTO.WS;

/// <summary>
/// Представляет собой класс HealthCheckResponseDTO.
/// </summary>
public class HealthCheckResponseDto
{
    [JsonProperty("status")]
    public string Status { get; private set; }

    public HealthCheckResponseDto() : this(DefaultStatus)
    {
    }

    [JsonConstructor]
    public HealthCheckResponseDto(string status)
    {
        Status = status;
    }

    /// <summary>
    /// This field is initialized before any instance exists, so the parameterless constructor
    /// always gets "OK".
    /// </summary>
    private static readonly string DefaultStatus = "OK";
}
