/*
 * Identified holder for raw image bytes; only the two-argument constructor sets Image.
 */
namespace DataModel
{
    public class MemoryImage : IdentityBase
    {
        public MemoryImage()
        {
        }

        public MemoryImage(long id, byte[] image)
        {
            this.Id = id;
            this.Image = image;
        }

        public byte[] Image { get; }
    }
}
