#pragma warning disable CS0618
namespace DataModel.RalteVik.Models
{
    using Microsoft.Kiota.Abstractions.Extensions;
    using Microsoft.Kiota.Abstractions.Serialization;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
    public partial class ReleaseNote : IAdditionalDataHolder, IParsable
    {
        /// <summary>Stores additional data not described in the OpenAPI description found when deserializing. Can be used for serialization as well.</summary>
        public IDictionary<string, object> AdditionalData { get; set; }
        /// <summary>The creationDate property</summary>
        public DateTimeOffset? CreationDate { get; set; }
        /// <summary>The modificationDate property</summary>
        public DateTimeOffset? ModificationDate { get; set; }
        /// <summary>The id property</summary>
        public int? Id { get; set; }
        /// <summary>The type property</summary>
        public string? Type { get; set; }
        /// <summary>The text property</summary>
        public string? Text { get; set; }
        /// <summary>The version property</summary>
        public string? Version { get; set; }
        /// <summary>The hotfix property</summary>
        public int? Hotfix { get; set; }
        /// <summary>
        /// Instantiates a new <see cref="global::DataModel.RalteVik.Models.ReleaseNote"/> and sets the default values.
        /// </summary>
        public ReleaseNote()
        {
            AdditionalData = new Dictionary<string, object>();
        }
        /// <summary>
        /// Creates a new instance of the appropriate class based on discriminator value
        /// </summary>
        /// <returns>A <see cref="global::DataModel.RalteVik.Models.ReleaseNote"/></returns>
        /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
        public static global::DataModel.RalteVik.Models.ReleaseNote CreateFromDiscriminatorValue(IParseNode parseNode)
        {
            _ = parseNode ?? throw new ArgumentNullException(nameof(parseNode));
            return new global::DataModel.RalteVik.Models.ReleaseNote();
        }
        /// <summary>
        /// The deserialization information for the current model
        /// </summary>
        /// <returns>A IDictionary&lt;string, Action&lt;IParseNode&gt;&gt;</returns>
        public virtual IDictionary<string, Action<IParseNode>> GetFieldDeserializers()
        {
            return new Dictionary<string, Action<IParseNode>>
            {
                { "creationDate", n => { CreationDate = n.GetDateTimeOffsetValue(); } },
                { "modificationDate", n => { ModificationDate = n.GetDateTimeOffsetValue(); } },
                { "id", n => { Id = n.GetIntValue(); } },
                { "type", n => { Type = n.GetStringValue(); } },
                { "text", n => { Text = n.GetStringValue(); } },
                { "version", n => { Version = n.GetStringValue(); } },
                { "hotfix", n => { Hotfix = n.GetIntValue(); } },
            };
        }
        /// <summary>
        /// Serializes information the current object
        /// </summary>
        /// <param name="writer">Serialization writer to use to serialize this model</param>
        public virtual void Serialize(ISerializationWriter writer)
        {
            _ = writer ?? throw new ArgumentNullException(nameof(writer));
            writer.WriteDateTimeOffsetValue("creationDate", CreationDate);
            writer.WriteDateTimeOffsetValue("modificationDate", ModificationDate);
            writer.WriteIntValue("id", Id);
            writer.WriteStringValue("type", Type);
            writer.WriteStringValue("text", Text);
            writer.WriteStringValue("version", Version);
            writer.WriteIntValue("hotfix", Hotfix);
            writer.WriteAdditionalData(AdditionalData);
        }
    }
}
#pragma warning restore CS0618
