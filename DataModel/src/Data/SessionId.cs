namespace DataModel.Data;

/// <summary>
/// Identifies one run of the program; registered once in the container.
/// </summary>
public class SessionId
{
}
