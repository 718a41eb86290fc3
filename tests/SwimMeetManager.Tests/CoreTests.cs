/*
 * Checks three pieces of the core library. A zip file is written with a data-contract object, raw
 * bytes and a list, then read back by entry name, including the null or exception answers for
 * missing or mismatched entries. The static Repository is pointed at a small container and must
 * hand out its singleton, directly and through Lazy. RunSync is run on a thread whose
 * synchronization context drops every post, and that thread's join is bounded.
 */
using System.Runtime.Serialization;
using Microsoft.Extensions.DependencyInjection;
using SwimMeetManager.Core;
using Xunit;

namespace SwimMeetManager.Tests;

/// <summary>
/// The zip writer/reader pair that competition files are stored with, the service locator that
/// the program initializes from its container, and the blocking wait the program logs its start
/// errors with.
/// </summary>
public class CoreTests
{
    /// <summary>
    /// Written into the zip as a data contract; both members must round-trip through
    /// competition.xml.
    /// </summary>
    [DataContract]
    public class Item
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public int Lanes { get; set; }
    }

    [Fact]
    public void ZipWriterEntriesAreReadBackByZipReader()
    {
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");
        try
        {
            using (var writer = new ZipWriter(path))
            {
                writer.CreateEntry(new Item { Name = "Přebor", Lanes = 8 }, "competition.xml");
                writer.CreateEntry(new byte[] { 1, 2, 3 }, "logo.png");
                writer.CreateEntry(new List<int> { 1 }, "other.xml");
            }

            using var reader = new ZipReader(path);
            Assert.Equal(3, reader.EntriesCount);
            var item = reader.DeserializeEntry<Item>("competition.xml");
            Assert.Equal("Přebor", item.Name);
            Assert.Equal(8, item.Lanes);
            Assert.Equal(new byte[] { 1, 2, 3 }, reader.GetEntryData("logo.png"));
            Assert.Null(reader.GetEntryData("missing.png"));
            Assert.False(reader.HasEntry("missing.png"));
            Assert.Throws<ApplicationException>(() => reader.DeserializeEntry<Item>("missing.xml"));
            // An entry that holds another contract is reported, not returned half-read.
            Assert.Throws<ApplicationException>(() => reader.DeserializeEntry<Item>("other.xml"));
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void RepositoryResolvesFromTheProgramsServiceProvider()
    {
        var provider = new ServiceCollection().AddSingleton(new Item { Name = "x" }).BuildServiceProvider();
        // This replaces the process-wide container; the data model tests call Start, which
        // initializes it again with their own provider.
        Repository.Initialize(provider);

        Assert.Same(provider.GetRequiredService<Item>(), Repository.Resolve<Item>());
        Assert.Same(Repository.Resolve<Item>(), new SwimMeetManager.Core.Data.Lazy<Item>().Value);
        // CoreTests is not registered, so resolving it throws instead of returning null.
        Assert.Throws<InvalidOperationException>(() => Repository.Resolve<CoreTests>());
    }

    [Fact]
    public void RunSyncFinishesAnAsyncMethodThatAwaitsOnTheCallersContext()
    {
        async Task<int> Lanes()
        {
            await Task.Delay(10);
            return 8;
        }

        var lanes = 0;
        var thread = new Thread(() =>
        {
            // Like a UI thread that blocks in RunSync: nothing posted to its context runs.
            SynchronizationContext.SetSynchronizationContext(new BlockedContext());
            lanes = SwimMeetManager.Core.Extensions.TaskExtensions.RunSync(Lanes);
        }) { IsBackground = true };
        thread.Start();

        // Ten seconds at most: a deadlock fails this assertion instead of hanging the test.
        Assert.True(thread.Join(10000));
        Assert.Equal(8, lanes);
    }

    private class BlockedContext : SynchronizationContext
    {
        /// <summary>
        /// A continuation queued here would never run, so the await in Lanes can only finish if
        /// RunSync resumes it elsewhere.
        /// </summary>
        public override void Post(SendOrPostCallback callback, object state) { }
    }
}
