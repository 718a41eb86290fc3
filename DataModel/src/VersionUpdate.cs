/*
 * Compares an installed version string with the latest available one and records whether a newer
 * version exists.
 */
using System;

namespace DataModel;

public class VersionUpdate
{
    public System.Version? CurrentVersion { get; }
    public System.Version? LastVersion { get; }
    public bool NewVersionAwailable { get; }

    /// <summary>
    /// The System.Version constructor throws on a null or malformed string. Versions compare
    /// numerically by component, so "1.4.2" against "1.10.0" reports a new version.
    /// </summary>
    public VersionUpdate(string currentVersion, string lastVersion)
    {
        CurrentVersion = new System.Version(currentVersion);
        LastVersion = new System.Version(lastVersion);

        NewVersionAwailable = LastVersion != null && CurrentVersion < LastVersion;
    }
}
