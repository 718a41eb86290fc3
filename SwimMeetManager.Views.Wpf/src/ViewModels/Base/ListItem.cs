/*
 * Pairs an id with a display title, so list controls show Title through ToString while equality
 * and hashing depend only on the id.
 */
namespace SwimMeetManager.Views.Wpf.ViewModels.Base
{
    public class ListItem<TId>
    {
        public ListItem(TId id, string title)
        {
            Id = id;
            Title = title;
        }
        public TId Id { get; }
        public string Title { get; }
        public override bool Equals(object obj)
        {
            // Equality is decided by comparing hash codes, so any object whose hash equals Id's
            // hash counts as equal, even one of another type; null gives false.
            return GetHashCode() == obj?.GetHashCode();
        }
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
        public override string ToString()
        {
            return Title;
        }
    }
}
