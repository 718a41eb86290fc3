namespace SwimMeetManager.Controls
{
    /// <summary>
    /// Text box for a swim time, typed digit by digit into the fixed "mm:ss,hh" layout that
    /// TimePeriod.ParseExact reads; places not typed keep their prompt and count as 0.
    /// </summary>
    public class TextBoxTime : MaskedTextBox
    {
        public TextBoxTime()
        {
            Mask = @"00\:00\,00";
            TextMaskFormat = MaskFormat.IncludePromptAndLiterals;
        }
    }
}
