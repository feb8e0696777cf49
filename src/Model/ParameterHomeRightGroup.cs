using HERMES.Interface;
using KwlInbetriebnahme.Generic;
using System;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// Home screen group that declares only a name and an icon path.
    /// </summary>
    [Serializable]
    public class ParameterHomeRightGroup : ParameterBase
    {
        #region IParameter
        public override string Name { get; set; }

        /// <summary>
        /// Groups have no value of their own and show their name.
        /// </summary>
        public override string Value { get { return Name; } }

        public string IconPath { get; set; }
        #endregion
    }
}
