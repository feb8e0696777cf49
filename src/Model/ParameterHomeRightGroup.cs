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

        public string IconPath { get; set; }
        #endregion
    }
}
