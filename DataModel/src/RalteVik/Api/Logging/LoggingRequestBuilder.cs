#pragma warning disable CS0618
namespace DataModel.RalteVik.Api.Logging
{
    using DataModel.RalteVik.Api.Logging.LogError;
    using DataModel.RalteVik.Api.Logging.LogInfo;
    using DataModel.RalteVik.Api.Logging.LogWarning;
    using Microsoft.Kiota.Abstractions;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    /// <summary>
    /// Builds and executes requests for operations under \Logging
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
    public class LoggingRequestBuilder : BaseRequestBuilder
    {
        /// <summary>The LogError property</summary>
        public global::DataModel.RalteVik.Api.Logging.LogError.LogErrorRequestBuilder LogError
        {
            // A new builder is made on every get, sharing this builder's path parameters and
            // adapter; no instance is cached, so holding the returned builder is the caller's
            // choice.
            get => new global::DataModel.RalteVik.Api.Logging.LogError.LogErrorRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>The LogInfo property</summary>
        public global::DataModel.RalteVik.Api.Logging.LogInfo.LogInfoRequestBuilder LogInfo
        {
            // Passing PathParameters on keeps the baseurl value set on the root client, so the
            // child template "{+baseurl}/api/Logging/LogInfo" expands to the same server.
            get => new global::DataModel.RalteVik.Api.Logging.LogInfo.LogInfoRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>The LogWarning property</summary>
        public global::DataModel.RalteVik.Api.Logging.LogWarning.LogWarningRequestBuilder LogWarning
        {
            // Same pattern as LogError and LogInfo: each access yields a fresh builder bound to
            // "{+baseurl}/api/Logging/LogWarning".
            get => new global::DataModel.RalteVik.Api.Logging.LogWarning.LogWarningRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>
        /// Instantiates a new <see cref="global::DataModel.RalteVik.Api.Logging.LoggingRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">Path parameters for the request</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public LoggingRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/Logging", pathParameters)
        {
        }
        /// <summary>
        /// Instantiates a new <see cref="global::DataModel.RalteVik.Api.Logging.LoggingRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public LoggingRequestBuilder(string rawUrl, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/Logging", rawUrl)
        {
        }
    }
}
#pragma warning restore CS0618
