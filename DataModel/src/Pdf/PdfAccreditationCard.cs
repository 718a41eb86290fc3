using System.Collections.Generic;

namespace DataModel.Pdf;

/// <summary>
/// Fills the accreditation card template for each competitor, one card a page; the card offers the
/// same placeholders as the participant letter.
/// </summary>
public class PdfAccreditationCard : PdfParticipantLetter
{
    public PdfAccreditationCard(PageSetting pageSetting, List<Competitor> competitors) : base(pageSetting, competitors) { }
}
