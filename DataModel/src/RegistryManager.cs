using Microsoft.Win32;

namespace DataModel;

/// <summary>
/// Reads the program's values from the current user's registry key.
/// </summary>
public static class RegistryManager
{
    private const string KeyPath = @"Software\Swim Meet Manager";

    /// <summary>
    /// Null when the key or the value is missing.
    /// </summary>
    public static string GetRegistryValue(string name)
    {
        using RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath);
        return key?.GetValue(name) as string;
    }
}
