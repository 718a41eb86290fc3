#pragma warning disable CS0618
namespace DataModel.RalteVik.Api.Logging.LogWarning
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
    /// Builds and executes requests for operations under \Logging\LogWarning
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
    public class LogWarningRequestBuilder : BaseRequestBuilder
    {
        /// <summary>
        /// Instantiates a new <see cref="global::DataModel.RalteVik.Api.Logging.LogWarning.LogWarningRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">Path parameters for the request</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public LogWarningRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/Logging/LogWarning", pathParameters)
        {
        }
        /// <summary>
        /// Instantiates a new <see cref="global::DataModel.RalteVik.Api.Logging.LogWarning.LogWarningRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public LogWarningRequestBuilder(string rawUrl, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/Logging/LogWarning", rawUrl)
        {
        }
        /// <param name="body">The request body</param>
        /// <param name="cancellationToken">Cancellation token to use when cancelling requests</param>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <returns>A <see cref="global::System.Threading.Tasks.Task"/></returns>
        public async Task<Stream?> PostAsync(global::DataModel.RalteVik.Models.LogEntry body, Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default, CancellationToken cancellationToken = default)
        {
            // The null check runs before any request is built, so a null entry fails at once and
            // nothing is sent to the server.
            if(body == null) throw new ArgumentNullException(nameof(body));
#pragma warning disable CS0618
            // Building the request in ToPostRequestInformation keeps the headers and body
            // identical whether the caller sends directly or inspects the request first.
            var requestInfo = ToPostRequestInformation(body, requestConfiguration);
            // The reply is read as a raw stream, not a parsed model; the result may be null when
            // the server returns no content, and the caller owns disposing a returned stream.
            return await RequestAdapter.SendPrimitiveAsync<Stream?>(requestInfo, default, cancellationToken).ConfigureAwait(false);
#pragma warning restore CS0618
        }
        /// <param name="body">The request body</param>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <returns>A <see cref="global::Microsoft.Kiota.Abstractions.RequestInformation"/></returns>
        public RequestInformation ToPostRequestInformation(global::DataModel.RalteVik.Models.LogEntry body, Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default)
        {
            // Checked again here because this method is public and can be called on its own
            // without going through PostAsync.
            if(body == null) throw new ArgumentNullException(nameof(body));
#pragma warning disable CS0618
            var requestInfo = new RequestInformation(Method.POST, UrlTemplate, PathParameters);
            // Caller configuration is applied before the Accept header is added, so a caller-set
            // Accept wins and TryAdd leaves it untouched.
            requestInfo.Configure(requestConfiguration);
            requestInfo.Headers.TryAdd("Accept", "application/octet-stream");
            // The entry is serialized as JSON through the adapter's serialization factory; the
            // body is set last so header choices cannot alter it.
            requestInfo.SetContentFromParsable(RequestAdapter, "application/json", body);
            return requestInfo;
#pragma warning restore CS0618
        }
        /// <returns>A <see cref="global::DataModel.RalteVik.Api.Logging.LogWarning.LogWarningRequestBuilder"/></returns>
        public global::DataModel.RalteVik.Api.Logging.LogWarning.LogWarningRequestBuilder WithUrl(string rawUrl)
        {
            // The raw URL replaces template expansion entirely, so baseurl and any path parameters
            // of this builder are not used by the new one.
            return new global::DataModel.RalteVik.Api.Logging.LogWarning.LogWarningRequestBuilder(rawUrl, RequestAdapter);
        }
        /// <summary>
        /// Configuration for the request such as headers, query parameters, and middleware options.
        /// </summary>
        [Obsolete("This class is deprecated. Please use the generic RequestConfiguration class generated by the generator.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
        public class LogWarningRequestBuilderPostRequestConfiguration : RequestConfiguration<DefaultQueryParameters>
        {
        }
    }
}
#pragma warning restore CS0618
