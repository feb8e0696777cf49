using System;
using System.Collections.Generic;
using HERMES.Interface;
using KwlInbetriebnahme.Generic;

namespace KwlInbetriebnahme.Generic
{
    public enum FactorySettingsUpdateState_e
    {
        UPDATE_STATE_IDLE
    }

    public class FactorySettingsUpdateProgress
    {
        public class ProgressValues
        {
            public int Minimum { get; set; }
            public int Maximum { get; set; }
            public double Value { get; set; }
        }

        public ProgressValues Progress { get; set; }
        public FactorySettingsUpdateState_e State { get; set; }
    }
}
