/*
 * Builds per-club entry statistics: one EntriesSummary across all categories, then one for each
 * category. Each summary walks every club in short-name order. It keeps the context's competitors
 * and individual entries for that club, and when a category is given, only those whose competitor
 * can enter it. It then counts them by gender and acceptance and adds a total row summed over the
 * clubs.
 */
using DataModel.Data;
using DataModel.Extensions;

namespace DataModel.Services;

public class SummaryCalculator(DataContext context)
{
	/// <summary>
	/// A null argument falls back to every category in the context, while an empty collection
	/// yields only the overall summary at index 0.
	/// </summary>
	public List<EntriesSummary> Calculate(ICollection<Category>? categories)
	{
		List<EntriesSummary> summaries = new();

		// Summary for all categories
		EntriesSummary all = CalculateCategory(null);
		summaries.Add(all);

		// For each category
		foreach (Category category in categories ?? context.Categories)
		{
			EntriesSummary entriesSummary = CalculateCategory(category);
			summaries.Add(entriesSummary);
		}

		return summaries;
	}

	private EntriesSummary CalculateCategory(Category? category)
	{
		// Clubs
		List<ClubSummary> clubs = [];
		foreach (Club club in context.Clubs.OrderByShortName().ToList())
		{
			ClubSummary clubSummary = new();

			// With a null category no eligibility filter applies, so the counts cover all of the
			// club's competitors and entries.
			List<Competitor> competitors = context.Competitors
				.Where(c => c.Club.Id == club.Id && (category == null || c.CanEntry(category))).ToList();
			List<EntryIndividual> entries = context.IndividualEntries
				.Where(e => e.Competitor.Club.Id == club.Id && (category == null || e.Competitor.CanEntry(category)))
				.ToList();

			clubSummary.Club = club;
			clubSummary.TotalCompetitors = competitors.Count;
			clubSummary.MaleCompetitors = competitors.Count(c => c.Gender == Gender.Male);
			clubSummary.FemaleCompetitors = competitors.Count(c => c.Gender == Gender.Female);
			clubSummary.TotalEntries = entries.Count;
			clubSummary.MaleEntries = entries.Count(c => c.Gender == Gender.Male);
			clubSummary.FemaleEntries = entries.Count(c => c.Gender == Gender.Female);
			clubSummary.AcceptedTotalCompetitors = competitors.Count(c => c.IsAccepted());
			clubSummary.AcceptedMaleCompetitors = competitors.Count(c => c.Gender == Gender.Male && c.IsAccepted());
			clubSummary.AcceptedFemaleCompetitors = competitors.Count(c => c.Gender == Gender.Female && c.IsAccepted());
			clubSummary.AcceptedTotalEntries = entries.Count(en => en.IsAccepted);
			clubSummary.AcceptedMaleEntries =
				entries.Count(en => en.Competitor.Gender == Gender.Male && en.IsAccepted);
			clubSummary.AcceptedFemaleEntries =
				entries.Count(en => en.Competitor.Gender == Gender.Female && en.IsAccepted);
			// The fee is the club's EntryFee whatever the category, so each category summary
			// carries the same per-club fees.
			clubSummary.TotalFee = club.EntryFee;

			clubs.Add(clubSummary);
		}

		// Total
		ClubSummary total = new()
		{
			TotalCompetitors = clubs.Sum(s => s.TotalCompetitors),
			MaleCompetitors = clubs.Sum(s => s.MaleCompetitors),
			FemaleCompetitors = clubs.Sum(s => s.FemaleCompetitors),
			TotalEntries = clubs.Sum(s => s.TotalEntries),
			MaleEntries = clubs.Sum(s => s.MaleEntries),
			FemaleEntries = clubs.Sum(s => s.FemaleEntries),
			AcceptedTotalCompetitors = clubs.Sum(s => s.AcceptedTotalCompetitors),
			AcceptedMaleCompetitors = clubs.Sum(s => s.AcceptedMaleCompetitors),
			AcceptedFemaleCompetitors = clubs.Sum(s => s.AcceptedFemaleCompetitors),
			AcceptedTotalEntries = clubs.Sum(s => s.AcceptedTotalEntries),
			AcceptedMaleEntries = clubs.Sum(s => s.AcceptedMaleEntries),
			AcceptedFemaleEntries = clubs.Sum(s => s.AcceptedFemaleEntries),
			TotalFee = clubs.Sum(s => s.TotalFee),
		};

		// The total row has no Club set, and each of its fields is the sum over club rows; for
		// example, clubs with 3 and 5 competitors give 8.
		return new EntriesSummary(clubs, total, category);
	}
}
