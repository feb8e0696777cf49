using System;
using System.Collections.Generic;
using HERMES.Interface;
using KwlInbetriebnahme.Generic;

namespace KwlInbetriebnahme.Model
{
    [Serializable]
    public class ZeitprogrammSegment
    {
        public byte StartZeit { get; set; }
        public byte EndZeit { get; set; }
        public byte Luftstufe { get; set; }
        public string StartZeitString { get { return ""; } }
        public string EndZeitString { get { return ""; } }
    }

    [Serializable]
    public class ZeitprogrammTag
    {
        public ZeitprogrammSegment[] Segment { get; set; }

        public ZeitprogrammTag()
        {
            Segment = new ZeitprogrammSegment[] { new ZeitprogrammSegment(), new ZeitprogrammSegment(), new ZeitprogrammSegment(), new ZeitprogrammSegment() };
        }
    }
}
