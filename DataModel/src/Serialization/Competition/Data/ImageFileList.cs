/*
 * Collection contract: an ImageFiles element holding ImageFile items.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data
{
	[CollectionDataContract(Name = "ImageFiles", Namespace = "", ItemName = "ImageFile")]
	public class ImageFileList : List<ImageFileData>
	{
	}
}
