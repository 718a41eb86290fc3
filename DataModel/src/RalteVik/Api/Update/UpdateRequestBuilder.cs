#pragma warning disable CS0618
namespace DataModel.RalteVik.Api.Update
{
    using DataModel.RalteVik.Api.Update.GetUpdator;
    using Microsoft.Kiota.Abstractions;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    /// <summary>
    /// Builds and executes requests for operations under \Update
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
    public class UpdateRequestBuilder : BaseRequestBuilder
    {
        /// <summary>The GetUpdator property</summary>
        public global::DataModel.RalteVik.Api.Update.GetUpdator.GetUpdatorRequestBuilder GetUpdator
        {
            get => new global::DataModel.RalteVik.Api.Update.GetUpdator.GetUpdatorRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>
        /// Instantiates a new <see cref="global::DataModel.RalteVik.Api.Update.UpdateRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">Path parameters for the request</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public UpdateRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/Update", pathParameters)
        {
        }
        /// <summary>
        /// Instantiates a new <see cref="global::DataModel.RalteVik.Api.Update.UpdateRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public UpdateRequestBuilder(string rawUrl, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/Update", rawUrl)
        {
        }
    }
}
#pragma warning restore CS0618
