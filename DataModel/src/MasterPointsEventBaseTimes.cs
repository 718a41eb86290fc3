/*
 * Identifies one masters points event by pool course, distance, gender and stroke, and carries its
 * base times as a data contract. The DataMember Order values put Distance second and Gender third,
 * unlike declaration order. Both constructors create an empty BaseTimes object.
 */
using System.Runtime.Serialization;

namespace DataModel;

[DataContract]
public class MasterPointsEventBaseTimes
{
    [DataMember(Order = 1)]
    public int Course { get; private set; }

    [DataMember(Order = 3)]
    public Gender Gender { get; private set; }

    [DataMember(Order = 4)]
    public string Stroke { get; private set; }

    [DataMember(Order = 2)]
    public int Distance { get; private set; }

    [DataMember(Order = 5)]
    public MastersPointsBaseTimes BaseTimes { get; private set; }

    public MasterPointsEventBaseTimes()
    {
        BaseTimes = new MastersPointsBaseTimes();
    }
    
    public MasterPointsEventBaseTimes(int course, Gender gender, string stroke, int distance)
    {
        BaseTimes      = new MastersPointsBaseTimes();
        Course         = course;
        this.Gender    = gender;
        this.Stroke    = stroke;
        this.Distance  = distance;
    }

    public override string ToString()
    {
        return $"Pool: {Course}m, Gender: {Gender}, Event: {Distance}m {Stroke}";
    }
}
