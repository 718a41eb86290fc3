using System.Collections.Generic;

namespace DataModel
{
    /// <summary>
    /// Třída která reprezentuje nastavení šablon pro tisk.
    /// </summary>
    public class PrintSettings
    {
        /// <summary>
        /// Šablony pro tisk výsledkové listiny
        /// </summary>
        public List<PageSetting> Templates { get; } = new List<PageSetting>();
    }
}
