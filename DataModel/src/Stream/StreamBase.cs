/*
 * Base for stream readers, keeping the Settings passed in and a semicolon column separator for
 * derived readers.
 */
namespace DataModel.Stream;

public abstract class StreamBase
{
    protected Settings Settings { get; }

    protected StreamBase(Settings settings)
    {
        Settings = settings;
    }
    
    protected static readonly char ColumnSeparator = ';';
}
