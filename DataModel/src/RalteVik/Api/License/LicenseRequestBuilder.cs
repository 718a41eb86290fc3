#pragma warning disable CS0618
namespace DataModel.RalteVik.Api.License
{
    using DataModel.RalteVik.Api.License.Dummy;
    using DataModel.RalteVik.Api.License.IsLicenseUserValid;
    using DataModel.RalteVik.Api.License.RegisterLicense;
    using Microsoft.Kiota.Abstractions;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    /// <summary>
    /// Builds and executes requests for operations under \License
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
    public class LicenseRequestBuilder : BaseRequestBuilder
    {
        /// <summary>The Dummy property</summary>
        public global::DataModel.RalteVik.Api.License.Dummy.DummyRequestBuilder Dummy
        {
            // Each access builds a new child bound to "{+baseurl}/api/License/Dummy", reusing this
            // builder's path parameters and adapter.
            get => new global::DataModel.RalteVik.Api.License.Dummy.DummyRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>The IsLicenseUserValid property</summary>
        public global::DataModel.RalteVik.Api.License.IsLicenseUserValid.IsLicenseUserValidRequestBuilder IsLicenseUserValid
        {
            // The child adds a query part to its template; the shared path parameters still supply
            // only baseurl, and query values come from the request configuration.
            get => new global::DataModel.RalteVik.Api.License.IsLicenseUserValid.IsLicenseUserValidRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>The RegisterLicense property</summary>
        public global::DataModel.RalteVik.Api.License.RegisterLicense.RegisterLicenseRequestBuilder RegisterLicense
        {
            // Returns a fresh builder each time; no state is kept between calls to this property.
            get => new global::DataModel.RalteVik.Api.License.RegisterLicense.RegisterLicenseRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>
        /// Instantiates a new <see cref="global::DataModel.RalteVik.Api.License.LicenseRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">Path parameters for the request</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public LicenseRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/License", pathParameters)
        {
        }
        /// <summary>
        /// Instantiates a new <see cref="global::DataModel.RalteVik.Api.License.LicenseRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public LicenseRequestBuilder(string rawUrl, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/License", rawUrl)
        {
        }
    }
}
#pragma warning restore CS0618
