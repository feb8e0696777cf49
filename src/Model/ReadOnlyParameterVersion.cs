using System;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// A version the unit keeps as numbers, one part per sub-id (e.g. SubIdCount 3 for major, minor
    /// and build).
    /// </summary>
    [Serializable]
    public class ReadOnlyParameterVersion : ReadOnlyParameterBase
    {
        public override string Name { get; set; }

        /// <summary>
        /// ReadFromDevice joins the parts with "|"; they are shown with dots, so "2|10|3" shows
        /// "2.10.3". A version held in one sub-id shows as read.
        /// </summary>
        public override string Value
        {
            get { return RawValue.Replace('|', '.'); }
        }
    }
}
