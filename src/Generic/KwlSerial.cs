using System;
using System.Collections.Generic;
using HERMES.Interface;
using KwlInbetriebnahme.Generic;

namespace KwlInbetriebnahme.Generic
{
    public class KwlSerial
    {
        public KwlSerial(string serial)
        {
        }

        public bool IsSerialValid { get { return false; } }

        public string PartNumberFromSerial { get { return ""; } }
    }
}
