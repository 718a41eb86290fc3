/*
 * Places one image, identified by ImageId, on a printed page with a position, size and opacity,
 * all required and all doubles except the id.
 */
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data
{
    
    [DataContract(Name = "PrintImage", Namespace = "")]
    public class PrintImageData
    {
        [DataMember(Name = "ImageId", IsRequired = true, Order = 1)]
        public long ImageId { get; set; }

        [DataMember(Name = "Left", IsRequired = true, Order = 2)]
        public double Left { get; set; }

        [DataMember(Name = "Top", IsRequired = true, Order = 3)]
        public double Top { get; set; }

        [DataMember(Name = "Width", IsRequired = true, Order = 4)]
        public double Width { get; set; }

        [DataMember(Name = "Height", IsRequired = true, Order = 5)]
        public double Height { get; set; }

        /// <summary>
        /// Opacity is carried as written; no range is enforced here.
        /// </summary>
        [DataMember(Name = "Opacity", IsRequired = true, Order = 6)]  
        public double Opacity { get; set; }
    }

}
