// Stand-in for the outside RalteVik.Lenex library: how its Lenex reader and writer spell the model's
// enumeration values in XML, written from the values its callers use.
using System.ComponentModel;
using System.Reflection;

namespace RalteVik.Lenex;

/// <summary>
/// Each enumeration name carries its Lenex spelling as its Description.
/// </summary>
internal static class Tokens
{
    /// <summary>
    /// The Lenex spelling of a value, or null for a value that Lenex writes as no attribute.
    /// </summary>
    internal static string? Of(Enum value) =>
        value.GetType().GetField(value.ToString())?.GetCustomAttribute<DescriptionAttribute>()?.Description;

    /// <summary>
    /// The value that Lenex spells so, or null for a missing attribute or a spelling the model
    /// does not know.
    /// </summary>
    internal static T? Parse<T>(string? token) where T : struct, Enum =>
        token is null ? null : typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Where(f => f.GetCustomAttribute<DescriptionAttribute>()?.Description == token)
            .Select(f => (T?)f.GetValue(null))
            .FirstOrDefault();
}
