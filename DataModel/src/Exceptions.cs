/*
 * Exception types for the data model, all derived from SweetException, which builds its message
 * with string.Format and the given parameters. The subclasses differ only in type, so callers can
 * catch each kind separately.
 */
using System;

namespace DataModel;

public class BadFormatException : SweetException
{
    public BadFormatException(string message) : base(message)
    {
    }

    public BadFormatException(string message, params object[] parameters) : base(message, parameters)
    { }
}

public class ItemExistException : SweetException
{
    public ItemExistException(string message, params object[] parameters) : base(message, parameters) { }
    public ItemExistException(string message) : base(message) { }
}
public class MultipleItemException : SweetException
{
    public MultipleItemException(string message, params object[] parameters) : base(message, parameters) { }
}

/// <summary>
/// The message always goes through string.Format, even without parameters, so any literal braces in
/// it must be doubled or construction throws a FormatException.
/// </summary>
public class SweetException(string message, params object[] parameters) : Exception(string.Format(message, parameters))
{
}
