#pragma warning disable CS0618
namespace DataModel.RalteVik.Api.License.RegisterLicense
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
    /// Builds and executes requests for operations under \License\RegisterLicense
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
    public class RegisterLicenseRequestBuilder : BaseRequestBuilder
    {
        /// <summary>
        /// Instantiates a new <see cref="global::DataModel.RalteVik.Api.License.RegisterLicense.RegisterLicenseRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">Path parameters for the request</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public RegisterLicenseRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/License/RegisterLicense{?licenseId*,userGuid*}", pathParameters)
        {
        }
        /// <summary>
        /// Instantiates a new <see cref="global::DataModel.RalteVik.Api.License.RegisterLicense.RegisterLicenseRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public RegisterLicenseRequestBuilder(string rawUrl, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/License/RegisterLicense{?licenseId*,userGuid*}", rawUrl)
        {
        }
        /// <param name="cancellationToken">Cancellation token to use when cancelling requests</param>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <returns>A <see cref="global::System.Threading.Tasks.Task"/></returns>
        public async Task<global::DataModel.RalteVik.Models.RegisterLicenseResult?> PostAsync(Action<RequestConfiguration<global::DataModel.RalteVik.Api.License.RegisterLicense.RegisterLicenseRequestBuilder.RegisterLicenseRequestBuilderPostQueryParameters>>? requestConfiguration = default, CancellationToken cancellationToken = default)
        {
#pragma warning disable CS0618
            // Query values for licenseId and userGuid arrive only through requestConfiguration;
            // with none given, the POST is sent with no query string.
            var requestInfo = ToPostRequestInformation(requestConfiguration);
            // The JSON reply is parsed into RegisterLicenseResult through its factory; a body-less
            // reply yields null.
            return await RequestAdapter.SendAsync<global::DataModel.RalteVik.Models.RegisterLicenseResult>(requestInfo, global::DataModel.RalteVik.Models.RegisterLicenseResult.CreateFromDiscriminatorValue, default, cancellationToken).ConfigureAwait(false);
#pragma warning restore CS0618
        }
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <returns>A <see cref="global::Microsoft.Kiota.Abstractions.RequestInformation"/></returns>
        public RequestInformation ToPostRequestInformation(Action<RequestConfiguration<global::DataModel.RalteVik.Api.License.RegisterLicense.RegisterLicenseRequestBuilder.RegisterLicenseRequestBuilderPostQueryParameters>>? requestConfiguration = default)
        {
#pragma warning disable CS0618
            // No request body is set: this POST carries all of its input in the query string.
            var requestInfo = new RequestInformation(Method.POST, UrlTemplate, PathParameters);
            requestInfo.Configure(requestConfiguration);
            // JSON is preferred over plain text (q=0.9), so a server able to send both should pick
            // JSON, which the parser here expects.
            requestInfo.Headers.TryAdd("Accept", "application/json, text/plain;q=0.9");
            return requestInfo;
#pragma warning restore CS0618
        }
        /// <returns>A <see cref="global::DataModel.RalteVik.Api.License.RegisterLicense.RegisterLicenseRequestBuilder"/></returns>
        public global::DataModel.RalteVik.Api.License.RegisterLicense.RegisterLicenseRequestBuilder WithUrl(string rawUrl)
        {
            // The raw URL is used verbatim, so any licenseId or userGuid must already be in it;
            // query parameters from configuration are not expanded into it.
            return new global::DataModel.RalteVik.Api.License.RegisterLicense.RegisterLicenseRequestBuilder(rawUrl, RequestAdapter);
        }
        /// <summary>
        /// Configuration for the request such as headers, query parameters, and middleware options.
        /// </summary>
        [Obsolete("This class is deprecated. Please use the generic RequestConfiguration class generated by the generator.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
        public class RegisterLicenseRequestBuilderPostRequestConfiguration : RequestConfiguration<global::DataModel.RalteVik.Api.License.RegisterLicense.RegisterLicenseRequestBuilder.RegisterLicenseRequestBuilderPostQueryParameters>
        {
        }
        /// <summary>
        /// Post /License/RegisterLicense
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
        public class RegisterLicenseRequestBuilderPostQueryParameters 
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
