using System;
using HERMES.Interface;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// Switch test of an output: choosing the entry switches it over at once, without an edit view.
    /// </summary>
    [Serializable]
    public class ParameterSchalttest : EditableParameterBase
    {
        public override string Name { get; set; }
        public override string Value { get { return RawValue; } }

        /// <summary>
        /// A switch test runs only while the entry is enabled, as the crawl sets it from
        /// EnabledDependency.
        /// </summary>
        public bool CanSwitchState()
        {
            return IsElementEnabled;
        }

        /// <summary>
        /// Writes the other state: "0" when the output is on (RawValue above 0), else "1".
        /// </summary>
        public override void WriteToDevice(Device dev)
        {
            float state = 0;
            float.TryParse(RawValue, out state);
            dev.Parameters[ParaId].WriteToDevice(state > 0 ? "0" : "1", SubId);
        }
    }
}
