/*
 * Bundles a version update with its release notes as one value.
 */
using System;
using System.Collections.Generic;
using DataModel;
using DataModel.RalteVik.Models;

namespace SwimMeetManager.Data;

public class UpdateData
{
    public VersionUpdate Version { get; }

    public IList<ReleaseNote> ReleaseNotes { get; } = new List<ReleaseNote>();

    public UpdateData( IList<ReleaseNote> releaseNotes, VersionUpdate version )
    {
        // Replaces the initializer list; a null list throws, while version is stored unchecked.
        ReleaseNotes = releaseNotes ?? throw new ArgumentNullException( nameof(releaseNotes) );
        Version = version;
    }
}
