/*
 * Plain bag of club name, contact, country and region fields; unlike Club it has no Id, Order or
 * behaviour.
 */
namespace DataModel;

public class ClubCounter
{
    public string ShortName { get; set; }
    public string Name { get; set; }
    public string Address { get; set; }
    public string Phone { get; set; }
    public string Email { get; set; }
    public string Web { get; set; }
    public int WebId { get; set; }
    public string Person { get; set; }
    public string Country { get; set; }
    public string Region { get; set; }
}
