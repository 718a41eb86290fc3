/*
 * Fills view-model collections for clubs, regions, sessions and events from the resolved
 * DataContext, and finds a session item by id. Each Init method only appends to the collection it
 * is given, and the optional blank entry goes in first so it heads the list.
 */
using System.Collections.ObjectModel;
using DataModel;
using DataModel.Services;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Base;

namespace SwimMeetManager.Mappers.Other
{
    public class BaseMapper
    {
        protected readonly DataContext context;

        public BaseMapper()
        {
            // Resolved once here and shared by every Init method of this instance.
            this.context = Repository.Resolve<DataContext>();
        }

        public void InitClubs(Collection<ClubItemViewModel> target)
        {
            this.context.Clubs.ForEach(x =>
            {
                target.Add(new ClubItemViewModel(x.Id, x.ShortName, x.Name, x.Country, x.Region));
            });
        }

        public void InitRegions(Collection<string> target, bool addEmpty)
        {
            if (addEmpty)
            {
                target.Add("");
            }

            RegionHelper.GetRegions(this.context).ForEach(target.Add);
        }

        public void InitSessions(Collection<SessionsItemViewModel> target, bool addEmpty)
        {
            if (addEmpty)
            {
                // Placeholder with id 0, so a later GetSelectedSession call with id 0 returns this
                // blank row.
                target.Add(new SessionsItemViewModel(0, 0, "", 0, DateTime.Today));
            }

            this.context.Sessions.ForEach(x =>
            {
                target.Add(new SessionsItemViewModel(x.Id, x.SessionNumber, x.Name, x.Order, x.Date));
            });
        }

        public void InitEvents(Collection<EventItemViewModel> target, params EventStatus[] statuses)
        {
            // Events numbered 0 or below are always skipped, and a null or empty status list turns
            // off the status filter.
            this.context.Events
                .Where(x => x.EventNumber > 0 && (statuses == null || statuses.Length == 0 || statuses.Contains(x.EventStatus)))
                .ForEach(x =>
                {
                    // Sort key puts the session order in the thousands: session order 2 and event
                    // order 5 give 2005, grouping events by session while event Order stays below
                    // 1000. The gender cast maps by numeric value.
                    target.Add(new EventItemViewModel(x.Id, (Views.Wpf.Enums.Gender)x.Gender, x.EventNumber, x.Session.Id, x.Session.Name, x.Name, x.Order + (x.Session.Order * 1000)));
                });
        }

        public SessionsItemViewModel? GetSelectedSession(Collection<SessionsItemViewModel> source, long? id)
        {
            if (id == null)
            {
                return null;
            }

            return source.FirstOrDefault(x => x.Id == id);
        }
    }
}
