#pragma warning disable CS0618
namespace DataModel.RalteVik.Api.News
{
    using DataModel.RalteVik.Api.News.GetNews;
    using Microsoft.Kiota.Abstractions;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    /// <summary>
    /// Builds and executes requests for operations under \News
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
    public class NewsRequestBuilder : BaseRequestBuilder
    {
        /// <summary>The GetNews property</summary>
        public global::DataModel.RalteVik.Api.News.GetNews.GetNewsRequestBuilder GetNews
        {
            get => new global::DataModel.RalteVik.Api.News.GetNews.GetNewsRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>
        /// Instantiates a new <see cref="global::DataModel.RalteVik.Api.News.NewsRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">Path parameters for the request</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public NewsRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/News", pathParameters)
        {
        }
        /// <summary>
        /// Instantiates a new <see cref="global::DataModel.RalteVik.Api.News.NewsRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public NewsRequestBuilder(string rawUrl, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/News", rawUrl)
        {
        }
    }
}
#pragma warning restore CS0618
