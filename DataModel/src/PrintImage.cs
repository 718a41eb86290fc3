namespace DataModel
{
    public class PrintImage : IIdentity
    {
        internal PrintImage(int id)
        {
            this.Id = id;
        }

        /// <summary>
        /// Id comes from the array's reference hash, not its bytes, so equal images get different
        /// ids.
        /// </summary>
        public PrintImage(byte[] image) : this(image, image.GetHashCode())
        {
        }

        public PrintImage(byte[] image, long id)
        {
            // A null image leaves Image unset.
            if (image != null) this.Image = image;
            this.Id = id;
        }

        public PrintImage()
        {
        }

        public byte[] Image { get; set; }

        public long Id { get; set; }

        /// <summary>
        /// Šířka obrázku v mm.
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// Výška obrázku v mm.
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// Vzdálenost od levého okraje v mm.
        /// </summary>
        public double Left { get; set; }

        /// <summary>
        /// Vzdálenost od horního okraje v mm.
        /// </summary>
        public double Top { get; set; }

        /// <summary>
        /// Opacita obrázku.
        /// </summary>
        public double Opacity { get; set; }

        /// <summary>
        /// Equality rests on Id only.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Id.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Any object whose hash matches Id counts as equal, including other types.
            return obj?.GetHashCode() == this.GetHashCode();
        }

        /// <summary>
        /// Image bytes are shared with the copy, not cloned.
        /// </summary>
        public PrintImage Copy()
        {
            return new PrintImage(this.Image, this.Id)
            {
                Width = this.Width,
                Height = this.Height,
                Left = this.Left,
                Top = this.Top,
                Opacity = this.Opacity,
            };
        }
    }
}
