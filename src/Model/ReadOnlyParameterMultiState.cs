using System;
using System.Collections.Generic;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// A state the unit reports, shown as the text of its key in ParameterStates.
    /// </summary>
    [Serializable]
    public class ReadOnlyParameterMultiState : ReadOnlyParameterBase
    {
        public override string Name { get; set; }

        /// <summary>
        /// The known states: the unit's value as Key, the text shown as Value.
        /// </summary>
        public List<ParameterValueState> ParameterStates { get; set; }

        /// <summary>
        /// Keys are compared as numbers, as ParameterMultiState does, so raw "01" shows key "1".
        /// With no matching state "-" is shown.
        /// </summary>
        public override string Value
        {
            get
            {
                Int32 number = 0;
                Int32.TryParse(RawValue, out number);
                foreach (ParameterValueState item in ParameterStates)
                {
                    int key = 0;
                    int.TryParse(item.Key, out key);
                    if (number == key)
                        return item.Value;
                }
                return "-";
            }
        }
    }
}
