using System;
using System.Collections.Generic;
using HERMES.Interface;
using KwlInbetriebnahme.Generic;

namespace KwlInbetriebnahme.Model
{
    [Serializable]
    public class ReadOnlyParameterFloat : ReadOnlyParameterBase
    {
        public override string Name { get; set; }
        public override string Value { get { return RawValue; } }
    }
}
