/*
 * Shows the open competition's own settings and keeps them in step with it. The constructor stores
 * the data context and builds the controls, then calls the base setup, which these overrides hook
 * into. Text, date, number and check box fields are data-bound one to one through Bind, and every
 * binding is kept in a list. The three radio button groups are not bound; handlers write the
 * chosen value into the competition. RefreshAll re-reads the bindings and sets each radio group
 * from the competition.
 */
using DataModel;

namespace SwimMeetManager.Controls
{
    /// <summary>
    /// The competition's own fields on the Závod tab: name, organiser and contact, dates, pool and
    /// lanes, timing and fees, bound to the CompetitionInfo of the open competition. Each change is
    /// written to the competition at once.
    /// </summary>
    public partial class BasicSettings : UserControlBase
    {
        /// <summary>
        /// Source of the competition; Competition reads it on every access.
        /// </summary>
        private readonly DataContext context;
        /// <summary>
        /// Every binding made by Bind, kept so RefreshAll can re-read them all; a binding added any
        /// other way is not refreshed.
        /// </summary>
        private readonly List<Binding> bindings = new();

        public BasicSettings(DataContext context)
        {
            // Must be set before InitControls, because binding and the event handlers reach the
            // competition through it.
            this.context = context;
            // Creates the controls that InitControls then binds, so it has to come first.
            this.InitializeComponent();
            this.InitControls();
        }

        private CompetitionInfo Competition => this.context.Competition;

        protected override void InitBindings()
        {
            // Each call passes the Competition object current at this moment, so the bindings stay
            // tied to that instance; RefreshAll re-reads from it rather than rebinding.
            this.Bind(this.textBoxTitle, nameof(TextBox.Text), nameof(CompetitionInfo.Title));
            this.Bind(this.textBoxClub, nameof(TextBox.Text), nameof(CompetitionInfo.Club));
            this.Bind(this.textBoxAddress, nameof(TextBox.Text), nameof(CompetitionInfo.Address));
            this.Bind(this.textBoxCity, nameof(TextBox.Text), nameof(CompetitionInfo.City));
            this.Bind(this.textBoxContactPerson, nameof(TextBox.Text), nameof(CompetitionInfo.ContactPerson));
            this.Bind(this.textBoxPhone, nameof(TextBox.Text), nameof(CompetitionInfo.Phone));
            this.Bind(this.textBoxEmail, nameof(TextBox.Text), nameof(CompetitionInfo.Email));
            this.Bind(this.textBoxOnlineId, nameof(TextBox.Text), nameof(CompetitionInfo.OnlineId));
            this.Bind(this.dateTimePickerSince, nameof(DateTimePicker.Value), nameof(CompetitionInfo.DateSince));
            this.Bind(this.dateTimePickerTo, nameof(DateTimePicker.Value), nameof(CompetitionInfo.DateTo));
            this.Bind(this.dateTimePickerDeadline, nameof(DateTimePicker.Value), nameof(CompetitionInfo.DateDeadline));
            this.Bind(this.numericPoolLength, nameof(NumericUpDown.Value), nameof(CompetitionInfo.PoolLength));
            this.Bind(this.numericLines, nameof(NumericUpDown.Value), nameof(CompetitionInfo.Lines));
            this.Bind(this.numericFirstLine, nameof(NumericUpDown.Value), nameof(CompetitionInfo.FirstLine));
            this.Bind(this.numericLineOffset, nameof(NumericUpDown.Value), nameof(CompetitionInfo.LineOffset));
            this.Bind(this.numericSplitLength, nameof(NumericUpDown.Value), nameof(CompetitionInfo.SplitLength));
            this.Bind(this.numericFeeClub, nameof(NumericUpDown.Value), nameof(CompetitionInfo.FeeClub));
            this.Bind(this.numericFeeIndividual, nameof(NumericUpDown.Value), nameof(CompetitionInfo.FeeIndividual));
            this.Bind(this.numericFeeCompetitor, nameof(NumericUpDown.Value), nameof(CompetitionInfo.FeeCompetitor));
            this.Bind(this.numericFeeRelay, nameof(NumericUpDown.Value), nameof(CompetitionInfo.FeeRelay));
            // Unlike the other controls, the check boxes first go through BindOnCheckedChanged and
            // are then bound through the returned control.
            this.Bind(this.checkBoxFeeFinals.BindOnCheckedChanged(), nameof(CheckBox.Checked), nameof(CompetitionInfo.FeeFinals));
            this.Bind(this.checkBoxFeeOnlyAccepted.BindOnCheckedChanged(), nameof(CheckBox.Checked), nameof(CompetitionInfo.FeeOnlyAccepted));
        }

        protected override void InitCustomComponents()
        {
            // A wheel turned over the panel while scrolling must not change a number.
            foreach (var numeric in new[] { this.numericPoolLength, this.numericLines, this.numericFirstLine, this.numericLineOffset,
                this.numericSplitLength, this.numericFeeClub, this.numericFeeIndividual, this.numericFeeCompetitor, this.numericFeeRelay })
            {
                NumericUpDownBehavior.DisableMouseWheel(numeric);
            }
        }

        protected override void InitEvents()
        {
            // The setter resolves Competition each time a button is checked, so it writes to
            // whatever competition the context holds then.
            RadioButtonHelper.AddRadiButtonGroupCheckedChanged<CompetitionType>(x => this.Competition.CompetitionType = x,
                this.radioButtonFina, this.radioButtonMasters, this.radioButtonFinswimming);
            RadioButtonHelper.AddRadiButtonGroupCheckedChanged<Timing>(x => this.Competition.Timing = x,
                this.radioButtonManual, this.radioButtonAutomatic, this.radioButtonSemiautomatic);
            // Accuracy is kept as an int rather than an enum, so the group is typed by int.
            RadioButtonHelper.AddRadiButtonGroupCheckedChanged<int>(x => this.Competition.TimeAccuracy = x,
                this.radioButtonHundredths, this.radioButtonTenths);
        }

        /// <summary>
        /// Reads every field from the competition again: a competition is loaded, and a closed one
        /// reset, with its change notifications off.
        /// </summary>
        public void RefreshAll()
        {
            // ReadValue copies each data source value back into its control. Radio groups have no
            // binding, so the three calls below set them directly.
            this.bindings.ForEach(x => x.ReadValue());
            RadioButtonHelper.SetRadioButtonValue(this.Competition.CompetitionType, this.radioButtonFina, this.radioButtonMasters, this.radioButtonFinswimming);
            RadioButtonHelper.SetRadioButtonValue(this.Competition.Timing, this.radioButtonManual, this.radioButtonAutomatic, this.radioButtonSemiautomatic);
            RadioButtonHelper.SetRadioButtonValue(this.Competition.TimeAccuracy, this.radioButtonHundredths, this.radioButtonTenths);
        }

        /// <summary>
        /// The only place bindings are made; it binds the control property to the named member of
        /// the current competition and records the binding.
        /// </summary>
        private void Bind(Control control, string propertyName, string dataMember)
            => this.bindings.Add(control.AddBinding(propertyName, this.Competition, dataMember));
    }
}
