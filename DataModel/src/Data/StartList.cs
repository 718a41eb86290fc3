using System.Collections.Generic;
using System.Linq;
using DataModel.Pdf.Data;

namespace DataModel.Data;

/// <summary>
/// Start lists of the given events; a null reserves limit takes each event's own print limit.
/// </summary>
public class StartList(List<Event> events, int? reservesLimit)
{
    public List<StartListEvent> Events { get; } = events.Select(e => new StartListEvent(e, reservesLimit ?? e.ReservesPrintLimit)).ToList();
}
