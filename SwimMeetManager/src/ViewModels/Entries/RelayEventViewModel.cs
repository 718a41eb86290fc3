/*
 * Wraps a relay Event for the entries list, exposing its session, number, name and gender image,
 * plus a count of its relay entries taken from the data context.
 */
using DataModel;
using DataModel.Extensions;

using SwimMeetManager.Converters;
using SwimMeetManager.Core;

using System;

namespace SwimMeetManager.ViewModels.Entries;

public class RelayEventViewModel
{

    #region Fields

    private readonly DataContext context;

    #endregion


    #region Constructors

    public RelayEventViewModel(Event evt)
    {
        Evt = evt;
        context = Repository.Resolve<DataContext>();
    }

    #endregion


    #region Properties

    public Event Evt { get; }

    public string SessionName => Evt.Session.Name;

    public int EventNumber => Evt.EventNumber;

    public string Name => Evt.Name;

    public byte[] GenderImage => EnumToBitmapConverter.ToByteArray(Evt.Gender.GetGenderImage());

    /// <summary>
    /// Counts every relay entry whose event Id matches; unlike the competitor and club counts it
    /// has no withdrawn filter.
    /// </summary>
    public int EntriesCount => context.RelayEntries.Count(x => x.Event.Id == Evt.Id);

    #endregion


    #region Methods

    public override string ToString() => Name;

    #endregion
}
