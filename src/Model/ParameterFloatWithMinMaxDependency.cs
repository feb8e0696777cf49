using System;
using System.Collections.Generic;
using HERMES.Interface;
using KwlInbetriebnahme.Generic;

namespace KwlInbetriebnahme.Model
{
    [Serializable]
    public class ParameterFloatWithMinMaxDependency : ParameterFloat
    {
    }
}
