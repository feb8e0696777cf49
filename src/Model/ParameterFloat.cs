using System;
using HERMES.Interface;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// Number the user types or steps with − / +. The edit view hands the typed text to EditText;
    /// it counts only while it parses and lies within MinValue..MaxValue.
    /// </summary>
    [Serializable]
    public class ParameterFloat : EditableParameterBase
    {
        public override string Name { get; set; }
        public override string Value { get { return RawValue; } }

        /// <summary>
        /// "IsLocalOkButtonVisible" answers whether the typed value is valid, so OK shows only then.
        /// </summary>
        public override object GetProperty(string Property)
        {
            if (Property == "IsLocalOkButtonVisible")
            {
                float typedValue;
                return TryGetTypedValue(out typedValue);
            }
            return base.GetProperty(Property);
        }

        /// <summary>
        /// Writes the typed value when it is valid, else RawValue (group actions build a
        /// ParameterFloat with RawValue only).
        /// </summary>
        public override void WriteToDevice(Device dev)
        {
            float typedValue;
            if (TryGetTypedValue(out typedValue))
                dev.Parameters[ParaId].WriteToDevice<float>(typedValue, SubId);
            else
                base.WriteToDevice(dev);
        }

        /// <summary>
        /// EditText parsed with the current culture, as the − / + steps format RawValue. False for
        /// no text, text that is no number, or a number outside MinValue..MaxValue.
        /// </summary>
        private bool TryGetTypedValue(out float typedValue)
        {
            return float.TryParse(EditText, out typedValue)
                   && typedValue >= MinValue
                   && typedValue <= MaxValue;
        }
    }
}
