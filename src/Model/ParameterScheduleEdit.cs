using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using HERMES.Interface;
using KwlInbetriebnahme.Generic;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// The weekly ventilation schedule: choose days, edit the four segments of the first chosen
    /// day, see it as a plot, and OK writes it to every chosen day. On the unit the week is seven
    /// parameters, Monday at ParaId up to Sunday at ParaId + 6, each holding one day as
    /// ZeitprogrammTag describes (SubId is not used). Day index 0 to 6 is Monday to Sunday
    /// everywhere here.
    /// </summary>
    [Serializable]
    public class ParameterScheduleEdit : EditableParameterBase
    {
        /// <summary>
        /// The week as last read. A shallow copy shares this array with its original.
        /// </summary>
        private ZeitprogrammTag[] _woche;

        public ParameterScheduleEdit()
        {
            _woche = new ZeitprogrammTag[7];
            for (int tag = 0; tag < 7; tag++)
                _woche[tag] = new ZeitprogrammTag();
            AuswahlTageBoolean = new bool[7];
        }

        public override string Name { get; set; }
        public override string Value { get { return RawValue; } }

        [XmlIgnore]
        public ZpViewState_e ViewState { get; set; }

        /// <summary>
        /// The schedule of the first chosen day, Monday's when no day is chosen.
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
        /// The chosen days, Monday to Sunday.
        /// </summary>
        [XmlIgnore]
        public bool[] AuswahlTageBoolean { get; set; }

        /// <summary>
        /// True when the fan level choice offers the zone levels.
        /// </summary>
        [XmlIgnore]
        public bool IsZonenbetrieb { get; set; }

        /// <summary>
        /// The edited day (Tag) and the days it goes to (AuswahlTage), used by WriteToDevice.
        /// </summary>
        [XmlIgnore]
        public ZeitprogrammEdit StoreZp { get; set; }

        /// <summary>
        /// The day's fan level over time, two points per segment (start and end), which the plot
        /// view lists. IndependentValue is the time as "HH:mm", DependentValue the fan level.
        /// </summary>
        [XmlIgnore]
        public List<MultiDataValue> GraphData { get; set; }

        /// <summary>
        /// No day chosen, back to day selection.
        /// </summary>
        public void ClearSelection()
        {
            AuswahlTageBoolean = new bool[7];
            ViewState = ZpViewState_e.ZP_VIEW_STATE_DAY_SELECTION;
        }

        public void CreateGraphDataFromSchedule(ZeitprogrammTag tag)
        {
            List<MultiDataValue> punkte = new List<MultiDataValue>();
            foreach (ZeitprogrammSegment segment in tag.Segment)
            {
                punkte.Add(new MultiDataValue { IndependentValue = segment.StartZeitString, DependentValue = segment.Luftstufe });
                punkte.Add(new MultiDataValue { IndependentValue = segment.EndZeitString, DependentValue = segment.Luftstufe });
            }
            GraphData = punkte;
            OnPropertyChanged("GraphData");
        }

        /// <summary>
        /// Fills the week from the unit. The days are replaced in the shared array, so a shallow
        /// copy sees them too.
        /// </summary>
        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
            for (int tag = 0; tag < 7; tag++)
                _woche[tag] = ZeitprogrammTag.ReadFromDevice(crawler, (ushort)(ParaId + tag));
        }

        /// <summary>
        /// Writes StoreZp.Tag to every day StoreZp.AuswahlTage chose.
        /// </summary>
        public override void WriteToDevice(Device dev)
        {
            for (int tag = 0; tag < 7; tag++)
            {
                if (StoreZp.AuswahlTage[tag])
                    StoreZp.Tag.WriteToDevice(dev, (ushort)(ParaId + tag));
            }
        }
    }
}
