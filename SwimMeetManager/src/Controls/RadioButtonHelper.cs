namespace SwimMeetManager.Controls;

/// <summary>
/// Provides helper methods for synchronizing radio button controls with view model properties.
/// </summary>
public static class RadioButtonHelper
{
    /// <summary>
    /// Adds checked-changed handlers that invoke a setter with the selected radio button's tag.
    /// </summary>
    /// <typeparam name="T">Type associated with the radio buttons.</typeparam>
    /// <param name="setFunction">Function to invoke with the selected value.</param>
    /// <param name="radioButtonGroup">Radio buttons to attach handlers to.</param>
    public static void AddRadiButtonGroupCheckedChanged<T>(
        Action<T> setFunction,
        params RadioButton[] radioButtonGroup
    )
    {
        // The null callback means only the setter runs when a button becomes checked.
        AddRadiButtonGroupCheckedChanged<T>(null, setFunction, radioButtonGroup);
    }

    /// <summary>
    /// Adds checked-changed handlers that invoke a setter with the selected radio button's tag and
    /// an optional callback.
    /// </summary>
    /// <typeparam name="T">Type associated with the radio buttons.</typeparam>
    /// <param name="onCheckedChanged">Optional callback executed when a radio button is checked.</param>
    /// <param name="setFunction">Function to invoke with the selected value.</param>
    /// <param name="radioButtonGroup">Radio buttons to attach handlers to.</param>
    public static void AddRadiButtonGroupCheckedChanged<T>(
        Action? onCheckedChanged,
        Action<T> setFunction,
        params RadioButton[] radioButtonGroup
    )
    {
        foreach (var radioButton in radioButtonGroup)
        {
            // Handlers are never removed, so calling this again on the same buttons fires the
            // setter once per registration.
            radioButton.CheckedChanged += (s, e) =>
            {
                if (s is not RadioButton rb)
                {
                    return;
                }

                // CheckedChanged also fires on the button being unchecked; only the newly checked
                // one reports a value, so each switch calls the setter once.
                if (rb.Checked)
                {
                    // A button whose tag is null or of another type skips the setter but still
                    // runs the callback.
                    if (rb.Tag is T tagValue)
                    {
                        setFunction(tagValue);
                    }

                    onCheckedChanged?.Invoke();
                }
            };
        }
    }

    /// <summary>
    /// Checks the radio button whose tag equals the supplied value, or the first button when no
    /// match is found.
    /// </summary>
    /// <typeparam name="T">Type associated with the radio buttons.</typeparam>
    /// <param name="value">Value to match against button tags.</param>
    /// <param name="radioButtons">Radio buttons to evaluate.</param>
    public static void SetRadioButtonValue<T>(T value, params RadioButton[] radioButtons)
    {
        foreach (var radioButton in radioButtons)
        {
            // Static Equals compares by value for boxed tags, so an int tag of 3 matches a value
            // of 3.
            if (Equals(radioButton.Tag, value))
            {
                // Checking the button raises CheckedChanged, so any attached setter and callback
                // run here too.
                radioButton.Checked = true;

                return;
            }
        }

        // first button is the default
        radioButtons[0].Checked = true;
    }
}
