/*
 * Collects the outcome of loading a deregistration file: header values (online id, name, city,
 * date), per-line messages and the parsed deregistration items.
 */
using System;
using System.Collections.Generic;

namespace DataModel.Stream;

public class LoadDeregistrationResult
{
    public string OnlineId { get; set; }
    public string Name { get; set; }
    public string City { get; set; }
    public DateTime Date { get; set; }
    public List<LoadEntryLineResult> Messages { get; } = new List<LoadEntryLineResult>();
    public List<DeregistrationItem> Deregistrations { get; } = new List<DeregistrationItem>();
}
