/*
 * Generic holder for one mutable identifier value of any type.
 */
namespace SwimMeetManager.Core.Data {
    public class ItemId<TId> {
        public TId Id { get; set; }
    }
}
