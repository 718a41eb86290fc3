/*
 * Describes a stroke with its names and a competition type held as text. CompetitionTypeValue
 * converts that text to StrokeType on demand and is not serialized.
 */
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Old;

[DataContract(Name = "Stroke", Namespace = "")]
public class StrokeData
{
    [DataMember(Name = "Name", Order = 1, IsRequired = true)]
    public string Name { get; set; }

    [DataMember(Name = "ShortName", Order = 2, IsRequired = true)]
    public string ShortName { get; set; }

    [DataMember(Name = "CstvShortName", Order = 3)]
    public string CstvShortName { get; set; } = string.Empty;

    [DataMember(Name = "CompetitionType", Order = 4)]
    public string CompetitionType { get; set; } = string.Empty;

    [IgnoreDataMember]
    public StrokeType CompetitionTypeValue
    {
        get
        {
            // When parsing fails, for example on empty or unrecognized text, the out value is the
            // enum's default, and the getter returns it.
            System.Enum.TryParse(CompetitionType, out StrokeType value);
            return value;
        }
        set => CompetitionType = value.ToString();
    }
}
