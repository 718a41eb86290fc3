/*
 * Builds the record dialog's distance and stroke lists from the settings and selects the entries
 * whose name or short name equals the record's stored text. Saving writes the chosen entries'
 * texts back, not their ids. The swim time leaves the record as a decimal and returns from the
 * dialog through its text form.
 */
using DataModel;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Views.Wpf.Mappers;
using SwimMeetManager.Views.Wpf.Models;
using SwimMeetManager.Views.Wpf.ViewModels;

namespace SwimMeetManager.Mappers;

/// <summary>
/// Maps one record to the record dialog and back. A stored record names its distance by the
/// distance's name and its stroke by the stroke's short name, as the events' records are matched.
/// </summary>
public class RecordMapper : MapperBase<Record, RecordViewModel>
{
    private readonly Settings settings = Repository.Resolve<Settings>();

    protected override Record CreateEmptyModel() => new Record();

    protected override RecordViewModel MapFromModel(Record model, RecordViewModel viewModel)
    {
        // The last flag is true for a distance with more than one section; a distance of 4
        // sections gives true, one of 1 gives false.
        settings.Distances.ForEach(x => viewModel.Distances.Add(new RecordViewModel.DistanceItem(x.Id, x.Name, x.Length, x.SectionCount > 1)));
        settings.Strokes.ForEach(x => viewModel.Strokes.Add(new RecordViewModel.StrokeItem(x.Id, x.Name, x.ShortName)));
        // A stored name matching no distance (or short name matching no stroke) leaves that
        // selection null, and saving then writes null back.
        viewModel.Distance = viewModel.Distances.FirstOrDefault(x => x.Name == model.Distance);
        viewModel.Stroke = viewModel.Strokes.FirstOrDefault(x => x.ShortName == model.Stroke);
        viewModel.FirstName = model.FirstName;
        viewModel.LastName = model.LastName;
        viewModel.Club = model.Club;
        viewModel.BirthYear = model.BirthYear;
        viewModel.RecordYear = model.Year;
        // The record's time value is turned into the dialog's SwimTime; the reverse step is parsed
        // from SwimTime's text.
        viewModel.SwimTime = SwimTime.FromDecimal(model.Time.Time);
        viewModel.Place = model.Place;

        return viewModel;
    }

    protected override Record MapFromViewModel(Record model, RecordViewModel viewModel)
    {
        // Null-conditional access stores null when nothing is selected, instead of throwing.
        model.Distance = viewModel.Distance?.Name;
        model.Stroke = viewModel.Stroke?.ShortName;
        model.FirstName = viewModel.FirstName;
        model.LastName = viewModel.LastName;
        model.Club = viewModel.Club;
        model.BirthYear = viewModel.BirthYear;
        model.Year = viewModel.RecordYear;
        // The time is rebuilt by TimePeriod.ParseExact from the text the dialog's SwimTime
        // produces.
        model.Time = TimePeriod.ParseExact(viewModel.SwimTime?.ToString());
        model.Place = viewModel.Place;

        return model;
    }
}
