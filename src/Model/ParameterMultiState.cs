/*
 * Parameter with a fixed list of states, each pairing a Key raw value with display text. The
 * current state is found by matching RawValue against the Keys.
 */
using HERMES.Interface;
using KwlInbetriebnahme.Generic;
using System;
using System.Collections.Generic;
using System.Linq;

namespace KwlInbetriebnahme.Model
{
    [Serializable]
    public class ParameterMultiState : EditableParameterBase
    {
        #region IParameter
        public override string Name { get; set; }
        #endregion

        #region IParameterMultiState Members
        /// <summary>
        /// Liste aller ValueStates diese werden in der Comboxliste angezeigt
        /// </summary>
        public List<ParameterValueState> ParameterStates { get; set; }

        /// <summary>
        /// Matches Key and RawValue as exact strings and returns null when none match. Value, by
        /// contrast, compares parsed integers.
        /// </summary>
        public ParameterValueState ActualState()
        {
            return ParameterStates.FirstOrDefault(x => x.Key == RawValue);
        }


        /// <summary>
        /// Gibt den Text des zum Rohwert passenden Zustands zurück
        /// </summary>
        public override string Value
        {
            get
            {
                Int32 number = 0;
                Int32.TryParse(RawValue, out number);
                // Both sides are parsed as integers, with unparsable text counting as 0, so
                // RawValue "01" matches Key "1". The first match wins, and no match gives "-".
                foreach (ParameterValueState item in ParameterStates)
                {
                    int count = 0;
                    int.TryParse(item.Key, out count);
                    if (number == count)
                        return item.Value;
                }
                return "-";                
            }
        }
        #endregion
    }
}
