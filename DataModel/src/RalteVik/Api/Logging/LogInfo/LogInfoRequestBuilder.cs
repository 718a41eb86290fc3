#pragma warning disable CS0618
namespace DataModel.RalteVik.Api.Logging.LogInfo
{
    using global::DataModel.RalteVik.Models;
    using Microsoft.Kiota.Abstractions;
    using Microsoft.Kiota.Abstractions.Serialization;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using System.Threading.Tasks;
    /// <summary>
    /// Builds and executes requests for operations under \Logging\LogInfo
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
    public class LogInfoRequestBuilder : BaseRequestBuilder
    {
        /// <summary>
        /// Instantiates a new <see cref="global::DataModel.RalteVik.Api.Logging.LogInfo.LogInfoRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">Path parameters for the request</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public LogInfoRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/Logging/LogInfo", pathParameters)
        {
        }
        /// <summary>
        /// Instantiates a new <see cref="global::DataModel.RalteVik.Api.Logging.LogInfo.LogInfoRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public LogInfoRequestBuilder(string rawUrl, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/Logging/LogInfo", rawUrl)
        {
        }
        /// <param name="body">The request body</param>
        /// <param name="cancellationToken">Cancellation token to use when cancelling requests</param>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <returns>A <see cref="global::System.Threading.Tasks.Task"/></returns>
        public async Task<Stream?> PostAsync(global::DataModel.RalteVik.Models.LogEntry body, Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default, CancellationToken cancellationToken = default)
        {
            // Rejects a null entry before any request work, so no empty log call reaches the
            // server.
            if(body == null) throw new ArgumentNullException(nameof(body));
#pragma warning disable CS0618
            // Shares request construction with ToPostRequestInformation so both paths produce the
            // same headers and body.
            var requestInfo = ToPostRequestInformation(body, requestConfiguration);
            // The response comes back as a nullable raw stream; a body-less reply yields null, and
            // the caller must dispose any returned stream.
            return await RequestAdapter.SendPrimitiveAsync<Stream?>(requestInfo, default, cancellationToken).ConfigureAwait(false);
#pragma warning restore CS0618
        }
        /// <param name="body">The request body</param>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <returns>A <see cref="global::Microsoft.Kiota.Abstractions.RequestInformation"/></returns>
        public RequestInformation ToPostRequestInformation(global::DataModel.RalteVik.Models.LogEntry body, Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default)
        {
            // Repeated because callers may build the request without sending it, and the body is
            // required to serialize.
            if(body == null) throw new ArgumentNullException(nameof(body));
#pragma warning disable CS0618
            var requestInfo = new RequestInformation(Method.POST, UrlTemplate, PathParameters);
            // Configuration runs first so a caller-supplied Accept header is kept; TryAdd below
            // adds only when absent.
            requestInfo.Configure(requestConfiguration);
            requestInfo.Headers.TryAdd("Accept", "application/octet-stream");
            // Serializes the entry as "application/json" using the adapter's serializer; changing
            // the content type here changes how the server must read it.
            requestInfo.SetContentFromParsable(RequestAdapter, "application/json", body);
            return requestInfo;
#pragma warning restore CS0618
        }
        /// <returns>A <see cref="global::DataModel.RalteVik.Api.Logging.LogInfo.LogInfoRequestBuilder"/></returns>
        public global::DataModel.RalteVik.Api.Logging.LogInfo.LogInfoRequestBuilder WithUrl(string rawUrl)
        {
            // The new builder uses the given URL as is and ignores the template and this builder's
            // path parameters.
            return new global::DataModel.RalteVik.Api.Logging.LogInfo.LogInfoRequestBuilder(rawUrl, RequestAdapter);
        }
        /// <summary>
        /// Configuration for the request such as headers, query parameters, and middleware options.
        /// </summary>
        [Obsolete("This class is deprecated. Please use the generic RequestConfiguration class generated by the generator.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
        public class LogInfoRequestBuilderPostRequestConfiguration : RequestConfiguration<DefaultQueryParameters>
        {
        }
    }
}
#pragma warning restore CS0618
