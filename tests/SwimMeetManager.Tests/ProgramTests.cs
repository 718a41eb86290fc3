using System.Reflection;
using DataModel;
using DataModel.Data;
using Microsoft.Extensions.DependencyInjection;
using SwimMeetManager.Controls;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Data;
using SwimMeetManager.Core.Services;
using SwimMeetManager.Forms;
using SwimMeetManager.Installers;
using SwimMeetManager.Services;
using Xunit;
using static SwimMeetManager.Tests.DataModelTestContext;

namespace SwimMeetManager.Tests;

/// <summary>
/// The main form from the program's container under Xvfb, and the competition file jobs as its
/// menus call them. Under Mono the form's load handler stops at its first step (the supported
/// system check names a WPF window, and Mono can't compile a method that does), so the menus are
/// never wired: the tests call what the menus call. In the demo version the Open menu refuses; the
/// tests then open the file through CompetitionLoaderService as the menu does past that check.
/// </summary>
public class ProgramTests
{
    [Fact]
    public void MainFormFromTheProgramsContainerShowsItsFourTabsAndMenu()
    {
        using var services = new ProgramServices(new Dialogs());
        using var form = services.Show();

        var tabs = form.Controls.OfType<TabControl>().Single().TabPages.Cast<TabPage>().ToList();
        Assert.Equal(new[] { "Závod", "Přihlášky", "Rozlosování", "Výsledky" }, tabs.Select(t => t.Text));
        Assert.Equal(new[] { typeof(CompetitionUserControl), typeof(EntriesUserControl), typeof(SeedingUserControl), typeof(ResultsUserControl) }, tabs.Select(t => t.Controls.Cast<Control>().Single().GetType()));
        var menu = form.MainMenuStrip ?? form.Controls.OfType<MenuStrip>().Single();
        Assert.Equal(new[] { "Soubor", "Import", "Export", "Nastavení", "Tisk", "Online výsledky", "Nápověda" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
        // The manual that Nápověda → Manuál opens lies in the program folder.
        Assert.True(File.Exists(services.GetRequiredService<ApplicationDirectory>().GetFilePath("SwimMeetManager_dokumentace.pdf")));
    }

    [Fact]
    public void OpenIsRefusedInTheDemoVersion()
    {
        var dialogs = new Dialogs();
        using var services = new ProgramServices(dialogs);
        using var form = services.Show();

        ProgramServices.Run(() => (Task)Member(form, "OnOpenCompetitionClick"));

        // No file was asked for: the dialog service has none to give.
        Assert.Equal(new[] { "Tato funkce není v demo verzi k dispozici." }, dialogs.Messages);

        // A competition file given at the start is not opened either, and a save would not write
        // over it.
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".cxt");
        typeof(Program).GetMethod("InitCompetitionPath", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, [form, new[] { path }]);
        ProgramServices.Run(() => (Task)Member(form, "InitConfig"));
        Assert.Equal("", Member(form, "CurrentCompetitionPath"));
    }

    [Fact]
    public void ACompetitionIsSavedSavedAsClosedAndOpenedAgain()
    {
        var dialogs = new Dialogs();
        using var services = new ProgramServices(dialogs);
        var context = Resolve<DataContext>();
        (context.Competition.Title, context.Competition.City) = ("Velká cena Brna", "Brno");
        context.Competition.DateSince = context.Competition.DateTo = context.Competition.DateDeadline = DateTime.Today;
        var club = new Club("PKB", "Plavecký klub Brno", null, null, null, null);
        context.Clubs.Add(club);
        AddEvent(context, "100", club, LimitType.NoLimit, 0, 61m, 62m);
        context.Referees.Add(new Referee("Vrchní rozhodčí", "Věra Říhová", "I.", "PKB"));
        using var form = services.Show();
        var loader = services.GetRequiredService<CompetitionLoaderService>();
        var settings = Resolve<Settings>();
        var first = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".cxt");
        var second = Path.ChangeExtension(first, ".2.cxt");

        // Save: the competition has no file yet, so it asks for one.
        dialogs.Files.Enqueue(first);
        ProgramServices.Run(() => loader.SaveCompetitionAsync(Member(form, "CurrentCompetitionPath") as string, changePath: true));
        Assert.True(File.Exists(first));
        Assert.Equal((first, first), (Member(form, "CurrentCompetitionPath"), settings.App.LastCompetitionPath));

        dialogs.Files.Enqueue(second);
        ProgramServices.Run(() => loader.SaveCompetitionAsAsync(Member(form, "CurrentCompetitionPath") as string));
        Assert.True(File.Exists(second));
        Assert.Equal((second, second), (Member(form, "CurrentCompetitionPath"), settings.App.LastCompetitionPath));

        // The caption follows the title as the form's events, wired past the load handler's WPF
        // step on Windows, have it; the shared competition keeps no handler of this form after.
        Member(form, "InitEvents");
        Member(form, "OnCloseCompetitionClick");
        typeof(Bindable).GetField(nameof(Bindable.PropertyChanged), BindingFlags.NonPublic | BindingFlags.Instance).SetValue(context.Competition, null);
        Assert.Equal((0, 0, "", ""), (context.Competitors.Count, context.Events.Count, Member(form, "CurrentCompetitionPath"), settings.App.LastCompetitionPath));
        Assert.Empty(context.Referees);
        Assert.DoesNotContain(".cxt", form.Text);

        // Opened as the Open menu opens a file past its demo check, with the wait window.
        WaitForm waitForm = null;
        ProgramServices.Run(() => loader.LoadCompetition(second, true), () => waitForm = Application.OpenForms.OfType<WaitForm>().Single());
        Assert.True(waitForm.IsDisposed);
        Assert.Equal(("Velká cena Brna", 2, 1), (context.Competition.Title, context.Competitors.Count, context.Events.Count));
        Assert.Equal((second, second), (Member(form, "CurrentCompetitionPath"), settings.App.LastCompetitionPath));
        Assert.Contains("Velká cena Brna", form.Text);
        Assert.Empty(dialogs.Errors);
        File.Delete(first);
        File.Delete(second);
    }

    /// <summary>
    /// The value of the main form's property or method of that name; the menus' handlers and the
    /// current path are not public.
    /// </summary>
    private static object Member(MainForm form, string name)
    {
        const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
        return typeof(MainForm).GetProperty(name, flags)?.GetValue(form) ?? typeof(MainForm).GetMethod(name, flags)?.Invoke(form, null);
    }
}

/// <summary>
/// The program's container: ServicesInstaller.Load, then Repository.Initialize, as Program.Main
/// builds it, with the test's dialog service registered in it. Load hands back a built provider,
/// so the test's registrations stand here: the dialog service, and the data context and settings
/// that the data model's extensions keep for the whole test run (DataModelTestContext). A class
/// that takes one of these, itself or through the classes its constructor takes, is made here by
/// its constructor, once, as the container's singletons are; every other one comes from the
/// program's provider. The program's data folder (local application data, which Mono reads from
/// XDG_DATA_HOME) is a new temporary folder.
/// </summary>
internal sealed class ProgramServices : IServiceProvider, IDisposable
{
    private readonly ServiceProvider program;
    private readonly Dictionary<Type, object> test;
    private readonly Dictionary<Type, object> made = new();

    public ProgramServices(IDialogService dialogs)
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
        this.test = new() { [typeof(IDialogService)] = dialogs, [typeof(DataContext)] = Start(), [typeof(Settings)] = Resolve<Settings>() };
        this.program = new ServicesInstaller().Load();
        Repository.Initialize(this);
    }

    public object GetService(Type type)
    {
        if (this.test.TryGetValue(type, out var item) || this.made.TryGetValue(type, out item))
            return item;
        item = this.program.GetService(type);
        if (item != null && this.TakesTestServices(item.GetType()))
            item = ActivatorUtilities.CreateInstance(this, item.GetType());
        return this.made[type] = item;
    }

    /// <summary>
    /// The main form shown, its load handler run as far as it goes.
    /// </summary>
    public MainForm Show()
    {
        var form = this.GetRequiredService<MainForm>();
        form.Show();
        Application.DoEvents();
        return form;
    }

    /// <summary>
    /// The tab made by the program's container, on a form of its own, its data read and shown as
    /// the main form shows a tab when it is selected.
    /// </summary>
    public Form ShowTab<T>(out T tab) where T : Control, IUserControl
    {
        tab = this.GetRequiredService<T>();
        var form = new Form { Size = new Size(1400, 900) };
        tab.Dock = DockStyle.Fill;
        form.Controls.Add(tab);
        form.Show();
        tab.InitData();
        tab.RefreshAll();
        return form;
    }

    /// <summary>
    /// Runs a job as a menu click does, on this thread: the continuations are queued and run in the
    /// wait loop. Mono's WinForms context, which a window made on the way (the wait window) would
    /// install, posts to the thread that first used WinForms, which need not be this test's.
    /// Started runs once the job has reached its first wait.
    /// </summary>
    public static void Run(Func<Task> job, Action started = null)
    {
        var previous = SynchronizationContext.Current;
        var queue = new QueueContext();
        SynchronizationContext.SetSynchronizationContext(queue);
        WindowsFormsSynchronizationContext.AutoInstall = false;
        try
        {
            var task = job();
            started?.Invoke();
            var timeout = DateTime.Now.AddSeconds(30);
            while (!task.IsCompleted && DateTime.Now < timeout)
            {
                queue.RunPending();
                Application.DoEvents();
            }
            Assert.True(task.IsCompleted);
            task.GetAwaiter().GetResult();
        }
        finally
        {
            WindowsFormsSynchronizationContext.AutoInstall = true;
            SynchronizationContext.SetSynchronizationContext(previous);
        }
    }

    public void Dispose()
    {
        this.made.Values.OfType<IDisposable>().ToList().ForEach(x => x.Dispose());
        this.program.Dispose();
    }

    private bool TakesTestServices(Type type) => type.GetConstructors().SelectMany(c => c.GetParameters())
        .Any(p => this.test.ContainsKey(p.ParameterType) || (this.program.GetService(p.ParameterType) is { } x && this.TakesTestServices(x.GetType())));
}

/// <summary>
/// Keeps what is posted to it until the test runs it.
/// </summary>
internal sealed class QueueContext : SynchronizationContext
{
    private readonly System.Collections.Concurrent.ConcurrentQueue<(SendOrPostCallback Callback, object State)> queue = new();

    public override void Post(SendOrPostCallback d, object state) => this.queue.Enqueue((d, state));

    public void RunPending()
    {
        while (this.queue.TryDequeue(out var item))
            item.Callback(item.State);
    }
}

/// <summary>
/// Answers the file prompts with the queued paths and the questions with yes, and keeps what the
/// program told the user.
/// </summary>
internal class Dialogs : IDialogService
{
    public Queue<string> Files { get; } = new();
    public List<string> Messages { get; } = new();
    public List<Exception> Errors { get; } = new();
    public bool? Answer { get; set; } = true;

    public void ShowInfo(FormattableString message) => this.Messages.Add(message.ToString());
    public void ShowWarning(FormattableString message) => this.Messages.Add(message.ToString());
    public void ShowError(FormattableString message) => this.Messages.Add(message.ToString());
    public void ShowError(Exception ex, string message = null)
    {
        this.Errors.Add(ex);
        this.Messages.Add(message ?? ex.Message);
    }
    public bool? ShowQuestion(FormattableString message)
    {
        this.Messages.Add(message.ToString());
        return this.Answer;
    }
    public string ShowOpenFile(params FileFilter[] filters) => this.Files.Dequeue();
    public string[] ShowOpenFiles(params FileFilter[] filters) => [this.Files.Dequeue()];
    public string ShowSaveFile(params FileFilter[] filters) => this.Files.Dequeue();
    public string ShowSaveFile(string fileName, params FileFilter[] filters) => this.Files.Dequeue();
    public string ShowOpenDirectory(string selectedPath = null) => this.Files.Dequeue();
}
