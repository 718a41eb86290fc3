/*
 * Holds a disqualification rule and reason as an immutable value with a random Id. Null fields
 * read back as empty text, and the value counts as empty when either part is missing.
 */
using System;

namespace DataModel
{
    public struct Disqualification : IIdentity
    {
        private readonly string rule;
        private readonly string reason;

        public long Id { get; set; }

        public string Rule => this.rule ?? string.Empty;

        public string Reason => this.reason ?? string.Empty;

        public bool IsEmpty => string.IsNullOrEmpty(Rule) || string.IsNullOrEmpty(Reason);

        public Disqualification(string rule, string reason)
        {
            Id           = Guid.NewGuid().GetHashCode();
            this.rule = rule;
            this.reason = reason;
        }
    }
}
