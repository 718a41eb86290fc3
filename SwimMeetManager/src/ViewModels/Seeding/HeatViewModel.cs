/*
 * Row for a heat in the seeding view, with a status and image computed on each read and an entry
 * count the caller can set.
 */
using DataModel;
using DataModel.Extensions;

using SwimMeetManager.Converters;

namespace SwimMeetManager.ViewModels.Seeding;

public class HeatViewModel
{

    #region Constructors

    public HeatViewModel(Heat heat)
    {
        Heat = heat;
    }

    #endregion


    #region Properties

    public Heat Heat { get; }

    public byte[] HeatStateImage => EnumToBitmapConverter.ToByteArray(HeatState.GetEventStatusImage());

    public EventStatus HeatState => Heat.GetStatus();

    public string Name => Heat.Name;

    public string NumberText => Heat.HeatNumberText;

    public int Entries { get; set; }

    #endregion
}
