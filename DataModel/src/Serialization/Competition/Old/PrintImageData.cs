/*
 * Places one image by Id, with double position, size and opacity. After reading, a zero width or
 * height is turned into NaN.
 */
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Old
{
    [DataContract(Name = "PrintImage", Namespace = "")]
    public class PrintImageData
    {
        [DataMember(Name = "Id", Order = 1, IsRequired = true)]
        public int Id { get; set; }

        /// <summary>
        /// Left and Top are written as X and Y. Those element names must stay for stored files to
        /// load.
        /// </summary>
        [DataMember(Name = "X", Order = 2)]
        public double Left { get; set; }

        [DataMember(Name = "Y", Order = 3)]
        public double Top { get; set; }

        [DataMember(Name = "Width", Order = 4)]
        public double Width { get; set; }

        [DataMember(Name = "Height", Order = 5)]
        public double Height { get; set; }

        /// <summary>
        /// 1f converts to 1.0. An object read from a file without an Opacity element gets 0
        /// instead.
        /// </summary>
        [DataMember(Name = "Opacity", Order = 6)]
        public double Opacity { get; set; } = 1f;

        [OnDeserialized()]
        public void OnDeserialized(StreamingContext context)
        {
            // Only an exact 0 is changed. A 0 in the file becomes NaN, and NaN is written back on
            // the next save. Code that computes with Width or Height must allow for NaN.
            this.Width = (this.Width == 0) ? double.NaN : this.Width;
            this.Height = (this.Height == 0) ? double.NaN : this.Height;
        }
    }
}
