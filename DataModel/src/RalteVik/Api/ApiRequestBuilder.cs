#pragma warning disable CS0618
namespace DataModel.RalteVik.Api
{
    using DataModel.RalteVik.Api.License;
    using DataModel.RalteVik.Api.Logging;
    using DataModel.RalteVik.Api.News;
    using DataModel.RalteVik.Api.ReleaseNotes;
    using DataModel.RalteVik.Api.Update;
    using Microsoft.Kiota.Abstractions;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    /// <summary>
    /// Builds and executes requests for operations under \Api
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
    public class ApiRequestBuilder : BaseRequestBuilder
    {
        /// <summary>The License property</summary>
        public global::DataModel.RalteVik.Api.License.LicenseRequestBuilder License
        {
            get => new global::DataModel.RalteVik.Api.License.LicenseRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>The Logging property</summary>
        public global::DataModel.RalteVik.Api.Logging.LoggingRequestBuilder Logging
        {
            get => new global::DataModel.RalteVik.Api.Logging.LoggingRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>The News property</summary>
        public global::DataModel.RalteVik.Api.News.NewsRequestBuilder News
        {
            get => new global::DataModel.RalteVik.Api.News.NewsRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>The ReleaseNotes property</summary>
        public global::DataModel.RalteVik.Api.ReleaseNotes.ReleaseNotesRequestBuilder ReleaseNotes
        {
            get => new global::DataModel.RalteVik.Api.ReleaseNotes.ReleaseNotesRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>The Update property</summary>
        public global::DataModel.RalteVik.Api.Update.UpdateRequestBuilder Update
        {
            get => new global::DataModel.RalteVik.Api.Update.UpdateRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>
        /// Instantiates a new <see cref="global::DataModel.RalteVik.Api.ApiRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">Path parameters for the request</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public ApiRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api", pathParameters)
        {
        }
        /// <summary>
        /// Instantiates a new <see cref="global::DataModel.RalteVik.Api.ApiRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public ApiRequestBuilder(string rawUrl, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api", rawUrl)
        {
        }
    }
}
#pragma warning restore CS0618
