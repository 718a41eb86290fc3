namespace DataModel.Serialization;

/// <summary>
/// The diploma templates' serializer, which the program hands to the page-layout designer window;
/// the program itself calls none of its members.
/// </summary>
public class DiplomaSerializer
{
}
