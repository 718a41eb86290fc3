/*
 * Base for mappers that copy between a model and a view model in both directions. Subclasses
 * supply the copying for each direction and how to make an empty model. The public methods first
 * replace null inputs with empty instances, so the abstract methods never receive null.
 */
using SwimMeetManager.Views.Wpf.ViewModels;

namespace SwimMeetManager.Views.Wpf.Mappers
{
    public abstract class MapperBase<TModel, TViewModel>
        where TViewModel : PropertyChangedNotification, new()
    {        
        protected abstract TModel MapFromViewModel(TModel model, TViewModel viewModel);

        protected abstract TViewModel MapFromModel(TModel model, TViewModel viewModel);

        protected abstract TModel CreateEmptyModel();

        /// <summary>
        /// Returns whatever MapFromViewModel returns, which may be the passed model or another
        /// instance.
        /// </summary>
        public TModel MapToModel(TModel model, TViewModel viewModel)
        {
            if (model == null)
                model = CreateEmptyModel();

            if (viewModel == null)
                viewModel = CreateEmptyViewModel();

            return MapFromViewModel(model, viewModel);
        }

        public TViewModel MapToViewModel(TModel model, TViewModel viewModel)
        {
            if (model == null)
                model = CreateEmptyModel();

            if (viewModel == null)
                viewModel = CreateEmptyViewModel();

            return MapFromModel(model, viewModel);
        }

        /// <summary>
        /// Override this when a view model needs setup beyond a parameterless new().
        /// </summary>
        protected virtual TViewModel CreateEmptyViewModel()
        {
            return new TViewModel();
        }
    }
}
