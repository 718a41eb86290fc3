#pragma warning disable CS0618
namespace DataModel.RalteVik.Models
{
    using Microsoft.Kiota.Abstractions.Extensions;
    using Microsoft.Kiota.Abstractions.Serialization;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
    public partial class VersionUpdateData : IAdditionalDataHolder, IParsable
    {
        /// <summary>Stores additional data not described in the OpenAPI description found when deserializing. Can be used for serialization as well.</summary>
        public IDictionary<string, object> AdditionalData { get; set; }
        /// <summary>The fileName property</summary>
        public string? FileName { get; set; }
        /// <summary>The updateFileUrl property</summary>
        public string? UpdateFileUrl { get; set; }
        /// <summary>The mimeType property</summary>
        public string? MimeType { get; set; }
        /// <summary>The version property</summary>
        public string? Version { get; set; }
        /// <summary>The type property</summary>
        public string? Type { get; set; }
        /// <summary>The creationTime property</summary>
        public DateTimeOffset? CreationTime { get; set; }
        /// <summary>
        /// Instantiates a new <see cref="global::DataModel.RalteVik.Models.VersionUpdateData"/> and sets the default values.
        /// </summary>
        public VersionUpdateData()
        {
            AdditionalData = new Dictionary<string, object>();
        }
        /// <summary>
        /// Creates a new instance of the appropriate class based on discriminator value
        /// </summary>
        /// <returns>A <see cref="global::DataModel.RalteVik.Models.VersionUpdateData"/></returns>
        /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
        public static global::DataModel.RalteVik.Models.VersionUpdateData CreateFromDiscriminatorValue(IParseNode parseNode)
        {
            _ = parseNode ?? throw new ArgumentNullException(nameof(parseNode));
            return new global::DataModel.RalteVik.Models.VersionUpdateData();
        }
        /// <summary>
        /// The deserialization information for the current model
        /// </summary>
        /// <returns>A IDictionary&lt;string, Action&lt;IParseNode&gt;&gt;</returns>
        public virtual IDictionary<string, Action<IParseNode>> GetFieldDeserializers()
        {
            return new Dictionary<string, Action<IParseNode>>
            {
                { "fileName", n => { FileName = n.GetStringValue(); } },
                { "updateFileUrl", n => { UpdateFileUrl = n.GetStringValue(); } },
                { "mimeType", n => { MimeType = n.GetStringValue(); } },
                { "version", n => { Version = n.GetStringValue(); } },
                { "type", n => { Type = n.GetStringValue(); } },
                { "creationTime", n => { CreationTime = n.GetDateTimeOffsetValue(); } },
            };
        }
        /// <summary>
        /// Serializes information the current object
        /// </summary>
        /// <param name="writer">Serialization writer to use to serialize this model</param>
        public virtual void Serialize(ISerializationWriter writer)
        {
            _ = writer ?? throw new ArgumentNullException(nameof(writer));
            writer.WriteStringValue("fileName", FileName);
            writer.WriteStringValue("updateFileUrl", UpdateFileUrl);
            writer.WriteStringValue("mimeType", MimeType);
            writer.WriteStringValue("version", Version);
            writer.WriteStringValue("type", Type);
            writer.WriteDateTimeOffsetValue("creationTime", CreationTime);
            writer.WriteAdditionalData(AdditionalData);
        }
    }
}
#pragma warning restore CS0618
