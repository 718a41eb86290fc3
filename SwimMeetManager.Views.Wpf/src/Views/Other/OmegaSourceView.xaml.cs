/*
 * Window for OmegaSourceViewModel that closes when the view model raises RequestClose and
 * registers key shortcuts for it.
 */
using System.Windows;
using SwimMeetManager.Views.Wpf.ViewModels.Other;
using SwimMeetManager.Views.Wpf.Extensions;

namespace SwimMeetManager.Views.Wpf.Views.Other
{
	public partial class OmegaSourceView : Window
	{
		public OmegaSourceViewModel ViewModel => this.GetViewModel<OmegaSourceViewModel>();

		public OmegaSourceView()
		{
			InitializeComponent();
			ViewModel.RequestClose += Close;
			this.RegisterKeyShortcuts(ViewModel);
		}
	}
}
