using System;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// One known error of the unit: its number and sub-number as the unit reports them, and the
    /// text shown for it.
    /// </summary>
    [Serializable]
    public class ErrorDefinition
    {
        public UInt16 ErrorId { get; set; }
        public UInt16 ErrorSubId { get; set; }
        public string ErrorText { get; set; }
    }
}
