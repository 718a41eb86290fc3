/*
 * Row for a heat in the results view. It computes the heat's status on every read, shows that
 * status as an image, and holds the entry count the caller passes in.
 */
using DataModel;
using DataModel.Extensions;

using SwimMeetManager.Converters;

namespace SwimMeetManager.ViewModels.Results;

public class HeatViewModel
{

    #region Constructors

    public HeatViewModel(Heat heat, int entriesCount)
    {
        Heat = heat;
        Entries = entriesCount;
    }

    #endregion


    #region Properties

    public Heat Heat { get; }

    /// <summary>
    /// Goes through HeatState, so the image always matches the status computed at that moment.
    /// </summary>
    public byte[] HeatStateImage => EnumToBitmapConverter.ToByteArray(HeatState.GetEventStatusImage());

    public EventStatus HeatState => Heat.GetStatus();

    public string Name => Heat.Name;

    public string NumberText => Heat.HeatNumberText;

    public int Entries { get; }

    #endregion
}
