using System;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// A subnet mask the unit keeps as four bytes, one per sub-id (SubIdCount 4).
    /// </summary>
    [Serializable]
    public class ReadOnlyParameterIpSubnet : ReadOnlyParameterBase
    {
        public override string Name { get; set; }

        /// <summary>
        /// ReadFromDevice joins the bytes with "|"; they are shown dotted, so "255|255|255|0" shows
        /// "255.255.255.0".
        /// </summary>
        public override string Value
        {
            get { return RawValue.Replace('|', '.'); }
        }
    }
}
