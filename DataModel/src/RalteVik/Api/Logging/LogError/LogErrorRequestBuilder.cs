#pragma warning disable CS0618
namespace DataModel.RalteVik.Api.Logging.LogError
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
    /// Builds and executes requests for operations under \Logging\LogError
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
    public class LogErrorRequestBuilder : BaseRequestBuilder
    {
        /// <summary>
        /// Instantiates a new <see cref="global::DataModel.RalteVik.Api.Logging.LogError.LogErrorRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">Path parameters for the request</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public LogErrorRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/Logging/LogError", pathParameters)
        {
        }
        /// <summary>
        /// Instantiates a new <see cref="global::DataModel.RalteVik.Api.Logging.LogError.LogErrorRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public LogErrorRequestBuilder(string rawUrl, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/Logging/LogError", rawUrl)
        {
        }
        /// <param name="body">The request body</param>
        /// <param name="cancellationToken">Cancellation token to use when cancelling requests</param>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <returns>A <see cref="global::System.Threading.Tasks.Task"/></returns>
        public async Task<Stream?> PostAsync(global::DataModel.RalteVik.Models.LogEntry body, Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default, CancellationToken cancellationToken = default)
        {
            // A null entry throws ArgumentNullException here, before any request is created or
            // sent.
            if(body == null) throw new ArgumentNullException(nameof(body));
#pragma warning disable CS0618
            // Delegates construction so sending and inspecting a request always yield the same
            // method, headers and body.
            var requestInfo = ToPostRequestInformation(body, requestConfiguration);
            // The reply is returned as a raw stream rather than a model; it can be null, and
            // disposing it is the caller's job.
            return await RequestAdapter.SendPrimitiveAsync<Stream?>(requestInfo, default, cancellationToken).ConfigureAwait(false);
#pragma warning restore CS0618
        }
        /// <param name="body">The request body</param>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <returns>A <see cref="global::Microsoft.Kiota.Abstractions.RequestInformation"/></returns>
        public RequestInformation ToPostRequestInformation(global::DataModel.RalteVik.Models.LogEntry body, Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default)
        {
            // This public method can be used alone, so it checks the body itself rather than
            // relying on PostAsync.
            if(body == null) throw new ArgumentNullException(nameof(body));
#pragma warning disable CS0618
            var requestInfo = new RequestInformation(Method.POST, UrlTemplate, PathParameters);
            // Applied before the default Accept so that a header set in configuration is not
            // overwritten by TryAdd.
            requestInfo.Configure(requestConfiguration);
            requestInfo.Headers.TryAdd("Accept", "application/octet-stream");
            // The body is written last as JSON through the adapter, after all headers are in
            // place.
            requestInfo.SetContentFromParsable(RequestAdapter, "application/json", body);
            return requestInfo;
#pragma warning restore CS0618
        }
        /// <returns>A <see cref="global::DataModel.RalteVik.Api.Logging.LogError.LogErrorRequestBuilder"/></returns>
        public global::DataModel.RalteVik.Api.Logging.LogError.LogErrorRequestBuilder WithUrl(string rawUrl)
        {
            // Bypasses the "{+baseurl}/api/Logging/LogError" template; the raw URL must already be
            // complete and absolute.
            return new global::DataModel.RalteVik.Api.Logging.LogError.LogErrorRequestBuilder(rawUrl, RequestAdapter);
        }
        /// <summary>
        /// Configuration for the request such as headers, query parameters, and middleware options.
        /// </summary>
        [Obsolete("This class is deprecated. Please use the generic RequestConfiguration class generated by the generator.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
        public class LogErrorRequestBuilderPostRequestConfiguration : RequestConfiguration<DefaultQueryParameters>
        {
        }
    }
}
#pragma warning restore CS0618
