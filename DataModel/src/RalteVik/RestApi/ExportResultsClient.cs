/*
 * HTTP client for a results service that uploads a results text for a competition and asks when
 * results were last uploaded. Url is a format string whose {0} receives the competition Id, and
 * each call sends the token in a "token" header. Replies pass through ReadResponse and then
 * CheckResponse, which turns known service codes into ExportResultsException before any generic
 * status-code failure is raised.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace RalteVik.RestApi
{
    public class ExportResultsClient : IExportResultsClient
    {
        private const string TokenHeaderName = "token";
        public ExportResultsClient(string url)
        {
            this.Url = url ?? throw new System.ArgumentNullException(nameof(url));
        }

        public string Url { get; }

        public async Task ExportResults(string results, string competitionId, string token, Encoding encoding)
        {
            var resultsFileName = $"Results_{competitionId}";

            using var client = new HttpClient();
            // Uploads get a 300-second timeout; GetLastUpdate keeps the HttpClient default of 100
            // seconds.
            client.Timeout = System.TimeSpan.FromSeconds(300);
            client.DefaultRequestHeaders.Add(TokenHeaderName, token);
            var url = string.Format(CultureInfo.InvariantCulture, this.Url, competitionId);
            
            using var content = new MultipartFormDataContent();
            // The upload is a single multipart field named "content" holding the results encoded
            // with the caller's encoding, as a file such as Results_123.txt for competition 123.
            content.Add(new StreamContent(new MemoryStream(encoding.GetBytes(results))), $"content", $@"{resultsFileName}.txt");
            var httpResponse = await client.PostAsync(url, content);
            var response = await ReadResponse(httpResponse);
            // Service codes are checked before the status, so a rejected upload reports its
            // specific reason rather than only the status code.
            this.CheckResponse(response);
            if (httpResponse.StatusCode != HttpStatusCode.OK)
            {
                throw new ExportResultsException($"Nepodařilo se nahrát výsledky k závodu. Status kod: {(int)httpResponse.StatusCode}");
            }
        }

        public async Task<DateTime?> GetLastUpdate(string competitionId, string token)
        {
            using var client = new HttpClient();
            client.DefaultRequestHeaders.Add(TokenHeaderName, token);
            var url = string.Format(CultureInfo.InvariantCulture, this.Url, competitionId);
            var httpResponse = await client.GetAsync(url);
            var response = await ReadResponse(httpResponse);
            this.CheckResponse(response);
            if (httpResponse.StatusCode != HttpStatusCode.OK)
            {
                throw new ExportResultsException($"Nepodařilo se získat datum nahrání výsledků. Status kod: {(int)httpResponse.StatusCode}");
            }
            // Null when the reply carries no date.
            return response?.UpdatedDate;
        }

        /// <summary>
        /// An error reply whose body is not JSON gives an empty response, so the caller's status
        /// check reports the error.
        /// </summary>
        private static async Task<ExportResponse> ReadResponse(HttpResponseMessage httpResponse)
        {
            try
            {
                // A JSON error on an OK status is not caught and reaches the caller; only failed
                // statuses fall back to an empty reply.
                return JsonSerializer.Deserialize<ExportResponse>(await httpResponse.Content.ReadAsStringAsync());
            }
            catch (JsonException) when (httpResponse.StatusCode != HttpStatusCode.OK)
            {
                return new ExportResponse();
            }
        }

        private void CheckResponse(ExportResponse response)
        {
            // A null or unrecognised message throws nothing and leaves the decision to the status
            // check in the caller.
            var msg = response.Message;
            switch (msg)
            {
                case "INVALID_COMPETITION_DATE":
                    throw new ExportResultsException("Datum závodu je odlišné!");
                case "RESULTS_ALREADY_SUBMITTED":
                    throw new ExportResultsException("Výsledky již byly k závodu nahrány!");
                case "INVALID_COMPETITION_ID":
                    throw new ExportResultsException("Neplatné ID závodu!");
                case "INVALID_POOL_LENGTH":
                    throw new ExportResultsException("Délka bazénu je oblišná!");
                case "INVALID_COMPETITION_HEAD":
                    throw new ExportResultsException("Hlavička soutěže má chybný formát nebo jiný počet řádků!");
                case "Unauthorized":
                    throw new ExportResultsException("Chybný token!");
          
            }
        }
    }
}
