using System;
using DataModel;
using System.Windows.Forms;

namespace SwimMeetManager;

/// <summary>
/// Extensions methods
/// </summary>
public static class Extensions
{
	#region Private field

	private const int NotifyDuration = 500; // In Millisecondes

	#endregion

	#region Public Methods

	/// <summary>
	/// Set the <see cref="SplitContainer.SplitterDistance"/> according a <paramref name="percentage"/>
	/// </summary>
	/// <param name="container"></param>
	/// <param name="percentage"></param>
	public static void SetSplitterDistance(this SplitContainer container, double percentage)
	{
		// Values outside (0, 1] are ignored and leave the splitter where it is, so 1 is accepted
		// but 0 is not. For example, a width of 801 and 0.5 gives 400.5, which the cast truncates
		// to 400.
		if (percentage <= 0 || percentage > 1)
			return;
		var dimension = container.Orientation == Orientation.Vertical ?
			container.ClientSize.Width : // change SplitterDistance over Width
			container.ClientSize.Height; // change SplitterDistance over Height
		container.SplitterDistance = (int)(dimension * percentage);
	}

	/// <summary>
	/// Get the percentage value of the SplitContainer slipter
	/// </summary>
	/// <param name="container"></param>
	/// <returns></returns>
	public static double GetSpliterDistance(this SplitContainer container)
	{
		var dimension = container.Orientation == Orientation.Vertical ? container.ClientSize.Width : container.ClientSize.Height;
		// The division is done in double, so a zero-sized client area gives Infinity, or NaN when
		// the distance is also 0, instead of throwing. A round trip through SetSplitterDistance
		// can come back slightly lower because that method truncates.
		return container.SplitterDistance / (double)dimension;
	}
	/// <summary>
	/// Fired update after Changing Item
	/// </summary>
	/// <param name="comboBox"></param>
	/// <returns></returns>
	public static ComboBox BindOnItemChanged(this ComboBox comboBox)
	{
		// Every index change writes the value to the source straight away instead of waiting for
		// validation. The control is returned so calls can be chained.
		comboBox.SelectedIndexChanged += (s, e) =>
		{
			if (s is ComboBox comboBox)
				OnComboBoxChangedAction(comboBox);
		};
		return comboBox;
	}
	/// <summary>
	/// Fired update after Changing Item
	/// </summary>
	/// <param name="checkBox"></param>
	public static CheckBox BindOnCheckedChanged(this CheckBox checkBox)
	{
		checkBox.CheckedChanged += (s, e) =>
		{
			if (s is CheckBox checkBox)
				OnCheckBoxChangedAction(checkBox);
		};
		return checkBox;
	}
	/// <summary>
	/// Fired update after Changing Item
	/// </summary>
	/// <param name="radio"></param>
	public static RadioButton BindOnCheckedChanged(this RadioButton radio)
	{
		radio.CheckedChanged += (s, e) =>
		{
			if (s is RadioButton radio)
				OnRadioChangedAction(radio);
		};
		return radio;
	}
	/// <summary>
	/// Add a Binding
	/// </summary>
	/// <param name="control"></param>
	/// <param name="propertyName"></param>
	/// <param name="dataSource"></param>
	/// <param name="dataMember"></param>
	public static Binding AddBinding(this Control control, string propertyName, object dataSource, string dataMember)
		=> control.DataBindings.Add(propertyName, dataSource, dataMember, true, DataSourceUpdateMode.OnPropertyChanged);

	public static Binding AddVisibilityBinding(this Control control, object dataSource, string dataMember, Action setVisivility)
	{
		var binding = control.AddBinding(nameof(Control.Visible), dataSource, dataMember);
		// BindingComplete is raised after each transfer in either direction, so setVisivility runs
		// on reads as well as writes.
		binding.BindingComplete += (s, e) =>
		{
			setVisivility();
		};
		return binding;
	}

	/// <summary>
	/// Notify the end user
	/// </summary>
	/// <param name="notifyIcon"></param>
	/// <param name="message"></param>
	/// <param name="parameters"></param>
	public static void Notify(this NotifyIcon notifyIcon, string message, params object[] parameters)
	{
		// When notifications are off, nothing is shown and the message is not formatted. When they
		// are on, the message is a format string, so literal braces must be doubled.
		var settings = Core.Repository.Resolve<Settings>();
		if (settings.AllowNotifications)
			notifyIcon.ShowBalloonTip(NotifyDuration, settings.ApplicationName, string.Format(message, parameters), ToolTipIcon.Info);
	}
	/// <summary>
	/// Notify the end user
	/// </summary>
	/// <param name="notifyIcon"></param>
	/// <param name="message"></param>
	/// <param name="parameters"></param>
	public static void NotifyWarning(this NotifyIcon notifyIcon, string message, params object[] parameters)
	{
		var settings = Core.Repository.Resolve<Settings>();
		if (settings.AllowNotifications)
			notifyIcon.ShowBalloonTip(NotifyDuration, settings.ApplicationName, string.Format(message, parameters), ToolTipIcon.Warning);
	}
	/// <summary>
	/// Notify the end user
	/// </summary>
	/// <param name="notifyIcon"></param>
	/// <param name="message"></param>
	/// <param name="parameters"></param>
	public static void NotifyError(this NotifyIcon notifyIcon, string message, params object[] parameters)
	{
		var settings = Core.Repository.Resolve<Settings>();
		if (settings.AllowNotifications)
			notifyIcon.ShowBalloonTip(NotifyDuration, settings.ApplicationName, string.Format(message, parameters), ToolTipIcon.Error);
	}
	/// <summary>
	/// Init PrintPage Layout settings, in order to manager
	/// its usage request and licence
	/// </summary>
	/// <param name="settings"></param>
	public static void InitPrintPageLayoutSettings(this Settings settings, LicenseManager licenseManager)
	{
		// These are static settings, so they apply to the whole process and must be set before the
		// print layout module is used.
		RalteVik.PrintPageLayout.Settings.Application = settings.ApplicationName;
		RalteVik.PrintPageLayout.Settings.LicenseName = licenseManager.LicenseName;
		RalteVik.PrintPageLayout.Settings.Version = settings.AssemblyVersion;
		RalteVik.PrintPageLayout.Settings.WebUrl = settings.Web;
	}
	#endregion

	#region Private Methods

	/// <summary>
	/// This pushes every binding on the control to its source, not only the selected value.
	/// </summary>
	private static void OnComboBoxChangedAction(ComboBox comboBox)
	{
		// Data update
		foreach (Binding binding in comboBox.DataBindings)
		{
			// Update the BindingPerporty
			binding.WriteValue();
		}
	}
	private static void OnCheckBoxChangedAction(CheckBox checkBox)
	{
		// Data update
		foreach (Binding binding in checkBox.DataBindings)
		{
			// Update the BindingPerporty
			binding.WriteValue();
		}
	}
	private static void OnRadioChangedAction(RadioButton radio)
	{
		// Data update
		foreach (Binding binding in radio.DataBindings)
		{
			// Update the BindingPerporty
			binding.WriteValue();
		}
	}

	#endregion
}
