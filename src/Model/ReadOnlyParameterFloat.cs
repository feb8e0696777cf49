using System;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// A number the unit reports, shown rounded to Decimals places and followed by Unit.
    /// </summary>
    [Serializable]
    public class ReadOnlyParameterFloat : ReadOnlyParameterBase
    {
        public override string Name { get; set; }

        /// <summary>
        /// Text shown after the number with one space between, e.g. "ppm" or "°C". May be empty.
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// Places after the decimal separator; 0 shows a whole number.
        /// </summary>
        public int Decimals { get; set; }

        /// <summary>
        /// The unit's text is read and shown in the current culture, as the other entries read it,
        /// so raw "812.6" (en-US) with 0 decimals and unit "ppm" shows "813 ppm". Text that is no
        /// number, such as an empty read, is shown as it is.
        /// </summary>
        public override string Value
        {
            get
            {
                float number;
                if (!float.TryParse(RawValue, out number))
                    return RawValue;

                string text = number.ToString("F" + Decimals);
                if (!string.IsNullOrEmpty(Unit))
                    text += " " + Unit;
                return text;
            }
        }
    }
}
