namespace DataModel.Data;

/// <summary>
/// Competitor and entry counts of one club, entered and accepted, by gender; the total row has no
/// club.
/// </summary>
public class ClubSummary
{
    public Club Club { get; set; }
    public int MaleCompetitors { get; set; }
    public int FemaleCompetitors { get; set; }
    public int TotalCompetitors { get; set; }
    public int MaleEntries { get; set; }
    public int FemaleEntries { get; set; }
    public int TotalEntries { get; set; }
    public int AcceptedMaleCompetitors { get; set; }
    public int AcceptedFemaleCompetitors { get; set; }
    public int AcceptedTotalCompetitors { get; set; }
    public int AcceptedMaleEntries { get; set; }
    public int AcceptedFemaleEntries { get; set; }
    public int AcceptedTotalEntries { get; set; }
    public int TotalFee { get; set; }
}
