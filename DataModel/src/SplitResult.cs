namespace DataModel
{
    /// <summary>
    /// A split inside a result, with the rank of its time among the splits at the same distance
    /// of the result group.
    /// </summary>
    public class SplitResult
    {
        public SplitResult(Split split)
        {
            this.Split = split;
        }

        public Split Split { get; }

        public int? Position { get; set; }

        public string PositionText => this.Position.HasValue ? $"{this.Position}." : string.Empty;
    }
}
