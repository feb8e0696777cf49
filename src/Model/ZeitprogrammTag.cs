using System;
using HERMES.Interface;
using KwlInbetriebnahme.Generic;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// One of the four segments of a day: from StartZeit to EndZeit the unit runs at Luftstufe.
    /// Times are counts of 15-minute steps, 0 to 96 (96 = 24:00).
    /// </summary>
    [Serializable]
    public class ZeitprogrammSegment
    {
        public byte StartZeit { get; set; }
        public byte EndZeit { get; set; }
        public byte Luftstufe { get; set; }

        /// <summary>
        /// StartZeit as "HH:mm".
        /// </summary>
        public string StartZeitString { get { return ZeitString(StartZeit); } }

        /// <summary>
        /// EndZeit as "HH:mm".
        /// </summary>
        public string EndZeitString { get { return ZeitString(EndZeit); } }

        /// <summary>
        /// Shows a step as ZeitprogrammEdit.SelectedTime does: step 96 (24:00) as "23:59".
        /// </summary>
        private static string ZeitString(byte zeit)
        {
            int minuten = zeit * 15;
            if (minuten == 1440) minuten = 1439;
            return string.Format("{0:00}:{1:00}", minuten / 60, minuten % 60);
        }
    }

    /// <summary>
    /// The schedule of one day: four segments. On the unit each weekday is one parameter with
    /// twelve sub-ids, three per segment: segment n (0 to 3) has its start step at sub-id 3n,
    /// its end step at 3n + 1 and its fan level at 3n + 2.
    /// </summary>
    [Serializable]
    public class ZeitprogrammTag
    {
        public ZeitprogrammSegment[] Segment { get; set; }

        public ZeitprogrammTag()
        {
            Segment = new ZeitprogrammSegment[] { new ZeitprogrammSegment(), new ZeitprogrammSegment(), new ZeitprogrammSegment(), new ZeitprogrammSegment() };
        }

        /// <summary>
        /// Reads the day held by the unit parameter paraId.
        /// </summary>
        public static ZeitprogrammTag ReadFromDevice(ParameterCrawler crawler, ushort paraId)
        {
            ZeitprogrammTag tag = new ZeitprogrammTag();
            for (int seg = 0; seg < 4; seg++)
            {
                tag.Segment[seg].StartZeit = crawler.ReadFromDevice<byte>(paraId, (ushort)(seg * 3));
                tag.Segment[seg].EndZeit = crawler.ReadFromDevice<byte>(paraId, (ushort)(seg * 3 + 1));
                tag.Segment[seg].Luftstufe = crawler.ReadFromDevice<byte>(paraId, (ushort)(seg * 3 + 2));
            }
            return tag;
        }

        /// <summary>
        /// Writes the day to the unit parameter paraId.
        /// </summary>
        public void WriteToDevice(Device dev, ushort paraId)
        {
            for (int seg = 0; seg < 4; seg++)
            {
                dev.Parameters[paraId].WriteToDevice(Segment[seg].StartZeit, (ushort)(seg * 3));
                dev.Parameters[paraId].WriteToDevice(Segment[seg].EndZeit, (ushort)(seg * 3 + 1));
                dev.Parameters[paraId].WriteToDevice(Segment[seg].Luftstufe, (ushort)(seg * 3 + 2));
            }
        }
    }
}
