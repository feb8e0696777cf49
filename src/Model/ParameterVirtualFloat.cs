using System;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// Number edited only with − / + (steps of Increment within MinValue..MaxValue); OK writes
    /// RawValue.
    /// </summary>
    [Serializable]
    public class ParameterVirtualFloat : EditableParameterBase
    {
        public override string Name { get; set; }
        public override string Value { get { return RawValue; } }
    }
}
