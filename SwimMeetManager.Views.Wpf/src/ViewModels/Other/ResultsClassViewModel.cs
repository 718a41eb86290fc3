/*
 * Holds the names and point limits of three result classes as separate properties, one name and
 * one limit per class, for the caller to fill and read back. No order between the limits is
 * checked here, and each accepts any int, including zero and negatives.
 */
namespace SwimMeetManager.Views.Wpf.ViewModels.Other
{
    /// <summary>
    /// Names and point limits of the three result classes.
    /// </summary>
    public class ResultsClassViewModel : ViewModelBase
    {
        public string FirstClassName
        {
            get => GetValue(() => FirstClassName);
            set => SetValue(() => FirstClassName, value);
        }

        public string SecondClassName
        {
            get => GetValue(() => SecondClassName);
            set => SetValue(() => SecondClassName, value);
        }

        public string ThirdClassName
        {
            get => GetValue(() => ThirdClassName);
            set => SetValue(() => ThirdClassName, value);
        }

        /// <summary>
        /// Paired with FirstClassName; SecondClassPoints and ThirdClassPoints pair with their names
        /// in the same way.
        /// </summary>
        public int FirstClassPoints
        {
            get => GetValue(() => FirstClassPoints);
            set => SetValue(() => FirstClassPoints, value);
        }

        public int SecondClassPoints
        {
            get => GetValue(() => SecondClassPoints);
            set => SetValue(() => SecondClassPoints, value);
        }

        public int ThirdClassPoints
        {
            get => GetValue(() => ThirdClassPoints);
            set => SetValue(() => ThirdClassPoints, value);
        }
    }
}
