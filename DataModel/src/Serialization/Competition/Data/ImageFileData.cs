/*
 * Data contract for an image file entry. MapMemoryImage reads only its Id; the image bytes are
 * passed in separately.
 */
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data
{
	[DataContract(Name = "ImageFile", Namespace = "")]
	public class ImageFileData
	{
		[DataMember(Name = "Id", IsRequired = true, Order = 1)]
		public long Id { get; set; }

		[DataMember(Name = "Name", IsRequired = true, Order = 2)]
		public string Name { get; set; }
	}
}
