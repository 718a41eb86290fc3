#pragma warning disable 436 // because it's okay if shared source is overridden by referencing assemblies.
/// <summary>Provides information about this assembly from MSBuild.</summary>
[global::System.CodeDom.Compiler.GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.9.50.28654")]
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal static class ThisAssembly
{
    /// <summary>The version, commit hash, and such for this build.</summary>
    internal const string AssemblyInformationalVersion = "4.3.18+7ef737510c";

    /// <summary>The version specified in the number being built, as produced by Nerdbank.GitVersioning.</summary>
    internal const string AssemblyVersion = "4.3.0.0";

    /// <summary>The file version number specified in the number being built, as produced by Nerdbank.GitVersioning.</summary>
    internal const string AssemblyFileVersion = "4.3.18.32503";

    /// <summary>The date that HEAD commit was authored, according to git.</summary>
    internal static readonly global::System.DateTime GitCommitDate = new global::System.DateTime(639248060420000000L, global::System.DateTimeKind.Utc);

    /// <summary>The date that HEAD commit was authored, according to git.</summary>
    internal static readonly global::System.DateTime GitCommitAuthorDate = new global::System.DateTime(639248060420000000L, global::System.DateTimeKind.Utc);

    /// <summary>The git commit hash.</summary>
    internal const string GitCommitId = "7ef737510cbc98757ecf5f524b5cc35f8a058014";

    /// <summary>The name of the assembly.</summary>
    internal const string AssemblyName = @"SweetManager";

    /// <summary>The title of the assembly.</summary>
    internal const string AssemblyTitle = @"SweetManager";

    /// <summary>The build configuration ('Debug' vs 'Release').</summary>
    internal const string AssemblyConfiguration = @"Release";

    /// <summary>The root namespace of the project.</summary>
    internal const string RootNamespace = @"SwimMeetManager";

    /// <summary>The value of the IsPublicRelease MSBuild property.</summary>
    internal const bool IsPublicRelease = true;

    /// <summary>The value of the IsPrerelease MSBuild property.</summary>
    internal const bool IsPrerelease = false;
}
