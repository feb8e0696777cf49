using HERMES.Interface;
using KwlInbetriebnahme.Generic;
using System;

namespace KwlInbetriebnahme.Model
{
    [Serializable]
    public class ParameterBinary : EditableParameterBase
    {
        #region IParameter
        public override string Name { get; set; }
        #endregion

        #region IParameterBinary Members
        /// <summary>
        /// Text welcher angezeigt wird wenn der Schalter AN ist
        /// </summary>
        public string OnState { get; set; }

        /// <summary>
        /// Text welcher angezeigt wird wenn der Schalter AUS ist
        /// </summary>
        public string OffState { get; set; }

        public override string Value
        {
            get
            {
                float number = 0;
                float.TryParse(RawValue, out number);
                // Any positive number is on. Zero, negative or unparsable raw values are off. Raw
                // "2" still shows OnState.
                if (number > 0)
                    return OnState;
                else
                    return OffState;
            }
        }
        #endregion

        /// <summary>
        /// Fixes the editable range to 0..1 in steps of 1.
        /// </summary>
        public ParameterBinary()
        {
            MinValue = 0;
            MaxValue = 1;
            Increment = 1;
        }
    }
}
