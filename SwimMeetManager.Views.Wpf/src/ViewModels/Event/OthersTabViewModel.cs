/*
 * Holds miscellaneous event settings: split length and duration with their edit flags, a cursor
 * position, and a jackpot switch with its time gap.
 */
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using SwimMeetManager.Views.Wpf.Models;
namespace SwimMeetManager.Views.Wpf.ViewModels.Event
{
    public class OthersTabViewModel : PropertyChangedNotification
    {
        /// <summary>
        /// Accepts 1 up to int.MaxValue, so zero and negative lengths fail with the attached Czech
        /// message.
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "Hodnota musí být větší než 0.")]
        public int SplitLength
        {
            get => GetValue<int>(() => SplitLength);
            set => SetValue(() => SplitLength, value);
        }
        public bool EditSplitLength
        {
            get => GetValue<bool>(() => EditSplitLength);
            set => SetValue(() => EditSplitLength, value);
        }
        /// <summary>
        /// Accepts 0 to 5 inclusive; anything outside fails with its own message.
        /// </summary>
        [Range(0, 5, ErrorMessage = "Hodnota musí být v rozmezí 0 - 5.")]
        public int CursorPosition
        {
            get => GetValue<int>(() => CursorPosition);
            set => SetValue(() => CursorPosition, value);
        }
        /// <summary>
        /// Same rule as SplitLength: only positive values pass.
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "Hodnota musí být větší než 0.")]
        public int Duration
        {
            get => GetValue<int>(() => Duration);
            set => SetValue(() => Duration, value);
        }
        public bool EditDuration
        {
            get => GetValue<bool>(() => EditDuration);
            set => SetValue(() => EditDuration, value);
        }
        public bool JackpotEnabled
        {
            get => GetValue<bool>(() => JackpotEnabled);
            set => SetValue(() => JackpotEnabled, value);
        }
        /// <summary>
        /// The gap is held as a SwimTime model rather than a plain number and goes with
        /// JackpotEnabled.
        /// </summary>
        public SwimTime JackpotGap
        {
            get => GetValue<SwimTime>(() => JackpotGap);
            set => SetValue(() => JackpotGap, value);
        }
        /// <summary>
        /// Fixed at true; the Range attributes above are not consulted by this property.
        /// </summary>
        public override bool IsValid => true;
        public OthersTabViewModel()
        {
        }
    }
}
