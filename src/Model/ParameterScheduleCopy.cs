using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using HERMES.Interface;
using KwlInbetriebnahme.Generic;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// Copies one day of the weekly schedule to other days: first the source day, then the
    /// target days, and OK writes. The week sits on the unit as for ParameterScheduleEdit:
    /// Monday at ParaId up to Sunday at ParaId + 6.
    /// </summary>
    [Serializable]
    public class ParameterScheduleCopy : EditableParameterBase
    {
        /// <summary>
        /// The week as last read. A shallow copy shares this array with its original.
        /// </summary>
        private ZeitprogrammTag[] _woche;

        public ParameterScheduleCopy()
        {
            _woche = new ZeitprogrammTag[7];
            for (int tag = 0; tag < 7; tag++)
                _woche[tag] = new ZeitprogrammTag();
            AuswahlTageBoolean = new bool[7];
            AuswahlZielTageBoolean = new bool[7];
        }

        public override string Name { get; set; }
        public override string Value { get { return RawValue; } }

        [XmlIgnore]
        public ZpViewState_e ViewState { get; set; }

        /// <summary>
        /// The schedule of the source day (the first chosen one), Monday's when none is chosen.
        /// </summary>
        [XmlIgnore]
        public ZeitprogrammTag ZeitprogrammAktuellerTag
        {
            get
            {
                int tag = Array.IndexOf(AuswahlTageBoolean, true);
                if (tag < 0) tag = 0;
                return _woche[tag];
            }
        }

        /// <summary>
        /// The source day, Monday to Sunday.
        /// </summary>
        [XmlIgnore]
        public bool[] AuswahlTageBoolean { get; set; }

        /// <summary>
        /// The target days, Monday to Sunday.
        /// </summary>
        [XmlIgnore]
        public bool[] AuswahlZielTageBoolean { get; set; }

        /// <summary>
        /// The source day (Tag) and the target days (AuswahlTargetTage), used by WriteToDevice.
        /// </summary>
        [XmlIgnore]
        public ZeitprogrammEdit StoreZp { get; set; }

        /// <summary>
        /// Fills the week from the unit.
        /// </summary>
        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
            for (int tag = 0; tag < 7; tag++)
                _woche[tag] = ZeitprogrammTag.ReadFromDevice(crawler, (ushort)(ParaId + tag));
        }

        /// <summary>
        /// Writes StoreZp.Tag to every day StoreZp.AuswahlTargetTage chose.
        /// </summary>
        public override void WriteToDevice(Device dev)
        {
            for (int tag = 0; tag < 7; tag++)
            {
                if (StoreZp.AuswahlTargetTage[tag])
                    StoreZp.Tag.WriteToDevice(dev, (ushort)(ParaId + tag));
            }
        }
    }
}
