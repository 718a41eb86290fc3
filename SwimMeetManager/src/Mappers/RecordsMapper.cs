/*
 * Converts a record list between its data model and its view model in both directions. The model's
 * three per-gender record lists are flattened into one view-model list tagged with gender, and are
 * rebuilt from that list on the way back. RecordMapper handles each record, and the age limits are
 * normalised when saving.
 */
using SwimMeetManager.Core.Extensions;
using DataModel;
using SwimMeetManager.Views.Wpf.Enums;
using Gender = SwimMeetManager.Views.Wpf.Enums.Gender;
using SwimMeetManager.Views.Wpf.Mappers;
using SwimMeetManager.Views.Wpf.ViewModels;

namespace SwimMeetManager.Mappers;

public class RecordsMapper : MapperBase<Records, RecordsViewModel>
{
    public RecordMapper RecordMapper { get; } = new();

    /// <summary>
    /// A newly created record list is marked for printing.
    /// </summary>
    protected override Records CreateEmptyModel() => new Records { Print = true };

    protected override RecordsViewModel MapFromModel(Records model, RecordsViewModel viewModel)
    {
        viewModel.Gender = Gender.Men;
        viewModel.Name = model.Name;
        viewModel.ShortName = model.ShortName;
        viewModel.Print = model.Print;
        viewModel.AgeFrom = model.AgeFrom;
        viewModel.AgeTo = model.AgeTo;
        viewModel.CheckRecordBroken = model.CheckRecordBroken;
        viewModel.PoolLength = model.PoolLength;

        // The list is cleared before refilling so that mapping again does not duplicate records.
        // The resulting order is all men's records, then women's, then mixed.
        viewModel.Records.Clear();

        model.MenRecords.Select(r => MapFromRecord(r, Gender.Men)).ForEach(viewModel.Records.Add);
        model.WomenRecords.Select(r => MapFromRecord(r, Gender.Women)).ForEach(viewModel.Records.Add);
        model.MixRecords.Select(r => MapFromRecord(r, Gender.Mix)).ForEach(viewModel.Records.Add);

        return viewModel;
    }

    protected override Records MapFromViewModel(Records model, RecordsViewModel viewModel)
    {
        model.Name = viewModel.Name;
        model.ShortName = viewModel.ShortName;
        model.Print = viewModel.Print;
        model.AgeFrom = viewModel.AgeFrom;
        model.AgeTo = viewModel.AgeTo;
        model.CheckRecordBroken = viewModel.CheckRecordBroken;
        model.PoolLength = viewModel.PoolLength;

        // Each gender list is rebuilt from scratch. A view-model record whose Gender is none of
        // Men, Women or Mix is not stored in any list.
        model.MenRecords.Clear();
        model.WomenRecords.Clear();
        model.MixRecords.Clear();

        model.MenRecords.AddRange(viewModel.Records.Where(x => x.Gender == Gender.Men).Select(MapToRecord));
        model.WomenRecords.AddRange(viewModel.Records.Where(x => x.Gender == Gender.Women).Select(MapToRecord));
        model.MixRecords.AddRange(viewModel.Records.Where(x => x.Gender == Gender.Mix).Select(MapToRecord));

        // An age range of 0 to 0 is stored as no limits at all, with both ends set to null. A
        // range with only one end at zero, such as 0 to 30, stays as it is.
        if (model is { AgeFrom: 0, AgeTo: 0 })
        {
            (model.AgeFrom, model.AgeTo) = (null, null);
        }

        // A reversed range is swapped: AgeFrom 40 with AgeTo 25 is saved as 25 to 40. The zero
        // check runs first, so a range of 0 to 0 never reaches this step.
        if (model is { AgeFrom: not null, AgeTo: not null } && model.AgeFrom > model.AgeTo)
        {
            (model.AgeFrom, model.AgeTo) = (model.AgeTo, model.AgeFrom);
        }

        return model;
    }

    private RecordViewModel MapFromRecord(Record record, Gender gender)
    {
        // Each record is mapped onto a fresh view model, and the gender is taken from the list the
        // record came from, not from the record itself.
        var model = RecordMapper.MapToViewModel(record, new RecordViewModel());
        model.Gender = gender;
        return model;
    }

    /// <summary>
    /// Each record is written onto a new Record, so the previous record objects are not reused.
    /// </summary>
    private Record MapToRecord(RecordViewModel model) => RecordMapper.MapToModel(new Record(), model);
}
