/*
 * Describes one session for a list, with its id, number, name, order and date. Only Number can
 * change after construction, and equality depends solely on Id.
 */
using System;
namespace SwimMeetManager.Views.Wpf.ViewModels.Base
{
    public class SessionsItemViewModel : ListItemBase<SessionsItemViewModel>
    {
        public SessionsItemViewModel(long id, int number, string name, int order, DateTime date)
        {
            Id = id;
            Number = number;
            Name = name;
            Order = order;
            Date = date;
        }
        public long Id { get; }
        public int Number { get; set; }
        public string Name { get; }
        public int Order { get; }
        public DateTime Date { get; }
        protected override bool Equals(SessionsItemViewModel obj)
        {
            // Number, Name, Order and Date play no part, so a renumbered session still equals its
            // earlier instance.
            return obj.Id == Id;
        }
    }
}
