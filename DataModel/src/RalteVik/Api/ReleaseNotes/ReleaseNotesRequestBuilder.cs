#pragma warning disable CS0618
namespace DataModel.RalteVik.Api.ReleaseNotes
{
    using DataModel.RalteVik.Api.ReleaseNotes.Get;
    using Microsoft.Kiota.Abstractions;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    /// <summary>
    /// Builds and executes requests for operations under \ReleaseNotes
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
    public class ReleaseNotesRequestBuilder : BaseRequestBuilder
    {
        /// <summary>The GetPath property</summary>
        public global::DataModel.RalteVik.Api.ReleaseNotes.Get.GetRequestBuilder GetPath
        {
            get => new global::DataModel.RalteVik.Api.ReleaseNotes.Get.GetRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>
        /// Instantiates a new <see cref="global::DataModel.RalteVik.Api.ReleaseNotes.ReleaseNotesRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">Path parameters for the request</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public ReleaseNotesRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/ReleaseNotes", pathParameters)
        {
        }
        /// <summary>
        /// Instantiates a new <see cref="global::DataModel.RalteVik.Api.ReleaseNotes.ReleaseNotesRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public ReleaseNotesRequestBuilder(string rawUrl, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/ReleaseNotes", rawUrl)
        {
        }
    }
}
#pragma warning restore CS0618
