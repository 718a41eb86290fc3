namespace SwimMeetManager.Controls;

/// <summary>
/// Provides mouse-wheel behavior helpers for numeric up/down controls.
/// </summary>
internal static class NumericUpDownBehavior
{
    /// <summary>
    /// Disables mouse-wheel changes for the supplied numeric input.
    /// </summary>
    public static void DisableMouseWheel(NumericUpDown control)
    {
        // Subscribing twice adds the handler twice, so one matching Enable call leaves the wheel
        // still blocked.
        control.MouseWheel += OnMouseWheel;
    }

    /// <summary>
    /// Re-enables default mouse-wheel changes for the supplied numeric input.
    /// </summary>
    public static void EnableMouseWheel(NumericUpDown control)
    {
        control.MouseWheel -= OnMouseWheel;
    }

    /// <summary>
    /// Marks the wheel event as handled so the numeric value does not change.
    /// </summary>
    private static void OnMouseWheel(object? sender, MouseEventArgs e)
    {
        // Setting Handled stops the control applying its own wheel step; plain MouseEventArgs
        // carry no such flag, so those pass through unchanged.
        if (e is HandledMouseEventArgs handledEvent)
        {
            handledEvent.Handled = true;
        }
    }
}
