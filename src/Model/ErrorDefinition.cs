using System;
using System.Collections.Generic;
using HERMES.Interface;
using KwlInbetriebnahme.Generic;

namespace KwlInbetriebnahme.Model
{
    [Serializable]
    public class ErrorDefinition
    {
        public UInt16 ErrorId { get; set; }
        public UInt16 ErrorSubId { get; set; }
        public string ErrorText { get; set; }
    }
}
