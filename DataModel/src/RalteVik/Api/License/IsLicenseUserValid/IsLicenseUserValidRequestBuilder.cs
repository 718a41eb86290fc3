#pragma warning disable CS0618
namespace DataModel.RalteVik.Api.License.IsLicenseUserValid
{
    using global::DataModel.RalteVik.Models;
    using Microsoft.Kiota.Abstractions;
    using Microsoft.Kiota.Abstractions.Serialization;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    /// <summary>
    /// Builds and executes requests for operations under \License\IsLicenseUserValid
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
    public class IsLicenseUserValidRequestBuilder : BaseRequestBuilder
    {
        /// <summary>
        /// Instantiates a new <see cref="global::DataModel.RalteVik.Api.License.IsLicenseUserValid.IsLicenseUserValidRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">Path parameters for the request</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public IsLicenseUserValidRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/License/IsLicenseUserValid{?licenseId*,userGuid*}", pathParameters)
        {
        }
        /// <summary>
        /// Instantiates a new <see cref="global::DataModel.RalteVik.Api.License.IsLicenseUserValid.IsLicenseUserValidRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public IsLicenseUserValidRequestBuilder(string rawUrl, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/License/IsLicenseUserValid{?licenseId*,userGuid*}", rawUrl)
        {
        }
        /// <param name="cancellationToken">Cancellation token to use when cancelling requests</param>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <returns>A <see cref="global::System.Threading.Tasks.Task"/></returns>
        public async Task<global::DataModel.RalteVik.Models.IsLicenseUserValidResult?> GetAsync(Action<RequestConfiguration<global::DataModel.RalteVik.Api.License.IsLicenseUserValid.IsLicenseUserValidRequestBuilder.IsLicenseUserValidRequestBuilderGetQueryParameters>>? requestConfiguration = default, CancellationToken cancellationToken = default)
        {
#pragma warning disable CS0618
            // licenseId and userGuid must be set through the configuration's query parameters;
            // left null, they are left out of the URL.
            var requestInfo = ToGetRequestInformation(requestConfiguration);
            // The reply is parsed as IsLicenseUserValidResult; null comes back when the server
            // sends no body.
            return await RequestAdapter.SendAsync<global::DataModel.RalteVik.Models.IsLicenseUserValidResult>(requestInfo, global::DataModel.RalteVik.Models.IsLicenseUserValidResult.CreateFromDiscriminatorValue, default, cancellationToken).ConfigureAwait(false);
#pragma warning restore CS0618
        }
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <returns>A <see cref="global::Microsoft.Kiota.Abstractions.RequestInformation"/></returns>
        public RequestInformation ToGetRequestInformation(Action<RequestConfiguration<global::DataModel.RalteVik.Api.License.IsLicenseUserValid.IsLicenseUserValidRequestBuilder.IsLicenseUserValidRequestBuilderGetQueryParameters>>? requestConfiguration = default)
        {
#pragma warning disable CS0618
            // A GET with no body; the template's "{?licenseId*,userGuid*}" part expands only the
            // query values that are set.
            var requestInfo = new RequestInformation(Method.GET, UrlTemplate, PathParameters);
            requestInfo.Configure(requestConfiguration);
            // JSON is ranked above plain text so the reply can be parsed into the result model.
            requestInfo.Headers.TryAdd("Accept", "application/json, text/plain;q=0.9");
            return requestInfo;
#pragma warning restore CS0618
        }
        /// <returns>A <see cref="global::DataModel.RalteVik.Api.License.IsLicenseUserValid.IsLicenseUserValidRequestBuilder"/></returns>
        public global::DataModel.RalteVik.Api.License.IsLicenseUserValid.IsLicenseUserValidRequestBuilder WithUrl(string rawUrl)
        {
            // The given URL replaces template expansion, so the query values must already be part
            // of it.
            return new global::DataModel.RalteVik.Api.License.IsLicenseUserValid.IsLicenseUserValidRequestBuilder(rawUrl, RequestAdapter);
        }
        /// <summary>
        /// Configuration for the request such as headers, query parameters, and middleware options.
        /// </summary>
        [Obsolete("This class is deprecated. Please use the generic RequestConfiguration class generated by the generator.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
        public class IsLicenseUserValidRequestBuilderGetRequestConfiguration : RequestConfiguration<global::DataModel.RalteVik.Api.License.IsLicenseUserValid.IsLicenseUserValidRequestBuilder.IsLicenseUserValidRequestBuilderGetQueryParameters>
        {
        }
        /// <summary>
        /// Get /License/IsLicenseUserValid
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
        public class IsLicenseUserValidRequestBuilderGetQueryParameters 
        {
            /// <summary>The licenseId property</summary>
            [QueryParameter("licenseId")]
            public string? LicenseId { get; set; }
            /// <summary>The userGuid property</summary>
            [QueryParameter("userGuid")]
            public string? UserGuid { get; set; }
        }
    }
}
#pragma warning restore CS0618
