/*
 * Reply body of the results service: "msg" maps to Message and "date" to UpdatedDate.
 */
using System;
using System.Text.Json.Serialization;

namespace RalteVik.RestApi
{
    public class ExportResponse
    {
        [JsonPropertyName("msg")]
        public string Message { get; set; }

        [JsonPropertyName("date")]
        public DateTime? UpdatedDate { get; set; }
    }
}
