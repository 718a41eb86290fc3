/*
 * A base user control whose InitControls runs five overridable setup hooks in a fixed order:
 * bindings, grids, custom components, events, then splitters. It also keeps SplitContainer
 * positions in the app Settings, keyed by each container's Tag string.
 */
using DataModel;
using SwimMeetManager.Core;

namespace SwimMeetManager.Controls
{
    public class UserControlBase : UserControl
    {
        protected void InitControls()
        {
            // Each hook is empty here, so a derived class only overrides the steps it needs.
            InitBindings();
            InitDataGrids();
            InitCustomComponents();
            InitEvents();
            InitSplitters();
        }

        protected virtual void InitBindings()
        {
        }

        protected virtual void InitDataGrids()
        {
        }

        protected virtual void InitCustomComponents()
        {
        }

        protected virtual void InitEvents()
        {
        }

        protected virtual void InitSplitters()
        {
        }

        /// <summary>
        /// Sets the splitter distance from saved location. Saved using Tag
        /// </summary>
        protected void SetSplitterDistance(SplitContainer splitContainer, double fallbackValue)
        {
            Settings settings = Repository.Resolve<Settings>();
            double distance;
            // A container whose Tag is not a string, or whose tag has no saved entry in
            // LayoutDistances, uses fallbackValue.
            if (splitContainer.Tag is not string spitterTag ||
                !settings.App.LayoutDistances.TryGetValue(spitterTag, out distance))
            {
                distance = fallbackValue;
            }

            splitContainer.SetSplitterDistance(distance);
        }

        protected void UpdateSplitterSettings(Settings settings, SplitContainer splitContainer)
        {
            // A container without a string Tag is neither stored nor saved. Each call writes its
            // entry and saves the settings right away.
            if (splitContainer.Tag is string spitterTag)
            {
                settings.App.LayoutDistances[spitterTag] = splitContainer.GetSpliterDistance();
                settings.Save();
            }
        }
    }
}
