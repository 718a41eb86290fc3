/*
 * A recorded split pairs a distance with its time, which is kept as text. TimeValue parses that
 * text on each read and is not serialized.
 */
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Old;

[DataContract(Name = "Split", Namespace = "")]
public class SplitData
{
    [DataMember(Name = "Distance", Order = 1, IsRequired = true)]
    public int Distance { get; set; }

    [DataMember(Name = "Time", Order = 2, IsRequired = true)]
    public string Time { get; set; }

    [IgnoreDataMember]
    public TimePeriod TimeValue
    {
        get => TimePeriod.ParseExact(Time);
        set => Time = value.ToString();
    }

}
