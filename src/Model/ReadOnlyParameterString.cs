using System;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// A text the unit reports, shown as it is read.
    /// </summary>
    [Serializable]
    public class ReadOnlyParameterString : ReadOnlyParameterBase
    {
        public override string Name { get; set; }

        public override string Value { get { return RawValue; } }
    }
}
