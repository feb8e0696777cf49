/*
 * Holds the edit state for one schedule day of four segments: SelectedElementType picks a
 * segment's start time, end time or level, the view edits SelectedTime or SelectedParameterState,
 * and SetzeZeitImZeitprogramm or SetzeLuftstufeImZeitprogramm writes the pending value into Tag.
 * Segment times are stored as counts of 15-minute steps and converted to and from TimeSpan here.
 * ParameterStates is null until one of the two Fill methods builds the level choices, so one must
 * run before a level element is selected. Only replacing Tag raises PropertyChanged; writes into
 * its segments do not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using KwlInbetriebnahme.Generic;

namespace KwlInbetriebnahme.Model
{
    [Serializable]
    public class ZeitprogrammEdit : INotifyPropertyChanged
    {
        /// <summary>
        /// Each Key is a level number as a string, matched against a segment's Luftstufe by the
        /// SelectedParameterState getter.
        /// </summary>
        public List<ParameterValueState> ParameterStates { get; set; }
        public ParameterValueState SelectedParameterState
        {
            get
            {
                // Time selections match no case and get this empty state, not null.
                ParameterValueState state = new ParameterValueState();
                switch (SelectedElementType)
                {
                    case ZpSelectedElementType.LuftstufeSeg1:
                        // Finds the entry for the segment's current level, e.g. Luftstufe 3 finds
                        // key "3"; a level missing from the list gives null, as 5 does after
                        // FillVentStepSelectionWithoutZone.
                        state = ParameterStates.FirstOrDefault(x => x.Key == Tag.Segment[0].Luftstufe.ToString());
                        break;
                    case ZpSelectedElementType.LuftstufeSeg2:
                        state = ParameterStates.FirstOrDefault(x => x.Key == Tag.Segment[1].Luftstufe.ToString());
                        break;
                    case ZpSelectedElementType.LuftstufeSeg3:
                        state = ParameterStates.FirstOrDefault(x => x.Key == Tag.Segment[2].Luftstufe.ToString());
                        break;
                    case ZpSelectedElementType.LuftstufeSeg4:
                        state = ParameterStates.FirstOrDefault(x => x.Key == Tag.Segment[3].Luftstufe.ToString());
                        break;
                }
                return state;
            }
            set
            {
                // Only stores the pending choice; the getter keeps returning the segment's current
                // level until SetzeLuftstufeImZeitprogramm writes this one.
                _selectedParameterState = value;
            }
        }

        /// <summary>
        /// Writes the key of the last state set through SelectedParameterState as the fan level of
        /// the selected segment; setting SelectedElementType starts it at the segment's level. A
        /// key that is not numeric leaves the segment unchanged, and a time selection changes
        /// nothing.
        /// </summary>
        public void SetzeLuftstufeImZeitprogramm()
        {
            int i = 0;
            if (int.TryParse(_selectedParameterState.Key, out i))
            {
                switch (SelectedElementType)
                {
                    case ZpSelectedElementType.LuftstufeSeg1:
                        // Keys in the filled lists run from 0 to 7, so the byte cast keeps their
                        // value.
                        Tag.Segment[0].Luftstufe = (byte)i;
                        break;
                    case ZpSelectedElementType.LuftstufeSeg2:
                        Tag.Segment[1].Luftstufe = (byte)i;
                        break;
                    case ZpSelectedElementType.LuftstufeSeg3:
                        Tag.Segment[2].Luftstufe = (byte)i;
                        break;
                    case ZpSelectedElementType.LuftstufeSeg4:
                        Tag.Segment[3].Luftstufe = (byte)i;
                        break;
                }
            }
        }

        /// <summary>
        /// Pending level choice, written by SelectedParameterState's setter and by
        /// SelectedElementType, and read only by SetzeLuftstufeImZeitprogramm.
        /// </summary>
        private ParameterValueState _selectedParameterState;

        /// <summary>
        /// Assigning Tag raises PropertyChanged, but values the Setze methods write into its
        /// segments are not announced by this class.
        /// </summary>
        protected ZeitprogrammTag _tag;
        public ZeitprogrammTag Tag
        {
            get
            {
                return _tag;
            }
            set
            {
                _tag = value;
                InvokePropertyChanged("Tag");
            }
        }
        /// <summary>
        /// Seven flags, all false after construction; AuswahlTargetTage is not initialized here and
        /// stays null until assigned.
        /// </summary>
        public bool[] AuswahlTage { get; set; }
        public bool[] AuswahlTargetTage { get; set; }
        private ZpSelectedElementType _selectedElementType;
        /// <summary>
        /// Setting it also starts the time and the level choice at the element's current value, so
        /// OK without a change keeps the segment as it is.
        /// </summary>
        public ZpSelectedElementType SelectedElementType
        {
            get { return _selectedElementType; }
            set
            {
                // Stored first because SegmentZeit and SelectedParameterState both switch on the
                // new type.
                _selectedElementType = value;
                _selectedTime = SegmentZeit;
                // For a level type this reads ParameterStates; nothing is announced, so bound
                // views are not told that SelectedTime changed.
                _selectedParameterState = SelectedParameterState;
            }
        }

        /// <summary>
        /// Reads the segment's stored time string, not SelectedTime, so it shows the saved time
        /// rather than a pending edit; level selections give an empty string.
        /// </summary>
        public string SelectedTimeString
        {
            get
            {
                switch (SelectedElementType)
                {
                    case ZpSelectedElementType.StartZeitSeg1:
                        return Tag.Segment[0].StartZeitString;
                    case ZpSelectedElementType.StartZeitSeg2:
                        return Tag.Segment[1].StartZeitString;
                    case ZpSelectedElementType.StartZeitSeg3:
                        return Tag.Segment[2].StartZeitString;
                    case ZpSelectedElementType.StartZeitSeg4:
                        return Tag.Segment[3].StartZeitString;
                    case ZpSelectedElementType.EndZeitSeg1:
                        return Tag.Segment[0].EndZeitString;
                    case ZpSelectedElementType.EndZeitSeg2:
                        return Tag.Segment[1].EndZeitString;
                    case ZpSelectedElementType.EndZeitSeg3:
                        return Tag.Segment[2].EndZeitString;
                    case ZpSelectedElementType.EndZeitSeg4:
                        return Tag.Segment[3].EndZeitString;
                    default:
                        return "";
                }
            }
            set
            {
                // The assigned value is discarded, so the string can't be changed through this
                // property.
                var t = value;
            }
        }

        protected TimeSpan _selectedTime;
        /// <summary>
        /// The time the editor shows and OK writes. Setting SelectedElementType starts it at the
        /// segment's time, and a typed time is answered back until OK writes it.
        /// </summary>
        public TimeSpan SelectedTime
        {
            get { return _selectedTime; }
            set
            {
                _selectedTime = value;
            }
        }

        /// <summary>
        /// Converts the selected segment's stored step count to a TimeSpan; level selections leave
        /// step 0, which gives 00:00.
        /// </summary>
        private TimeSpan SegmentZeit
        {
            get
            {
                int time = 0;
                switch (SelectedElementType)
                {
                    case ZpSelectedElementType.StartZeitSeg1:
                        time = Tag.Segment[0].StartZeit;
                        break;
                    case ZpSelectedElementType.StartZeitSeg2:
                        time = Tag.Segment[1].StartZeit;
                        break;
                    case ZpSelectedElementType.StartZeitSeg3:
                        time = Tag.Segment[2].StartZeit;
                        break;
                    case ZpSelectedElementType.StartZeitSeg4:
                        time = Tag.Segment[3].StartZeit;
                        break;
                    case ZpSelectedElementType.EndZeitSeg1:
                        time = Tag.Segment[0].EndZeit;
                        break;
                    case ZpSelectedElementType.EndZeitSeg2:
                        time = Tag.Segment[1].EndZeit;
                        break;
                    case ZpSelectedElementType.EndZeitSeg3:
                        time = Tag.Segment[2].EndZeit;
                        break;
                    case ZpSelectedElementType.EndZeitSeg4:
                        time = Tag.Segment[3].EndZeit;
                        break;
                }

                // Each step is 15 minutes, e.g. step 34 is 510 minutes, 08:30; step 96 is 1440
                // minutes, shown as 23:59 instead of 24:00.
                time *= 15;
                if (time == 1440) time = 1439;
                // Integer division and remainder split the minutes, e.g. 1439 gives 23 hours and
                // 59 minutes.
                int h = time / 60;
                int m = time % 60;

                return new TimeSpan(h, m, 0);
            }
        }

       

        /// <summary>
        /// Inverse of SegmentZeit. Only Hours and Minutes are read, so Days is ignored. 23:59 maps
        /// back to step 96, and other minutes round down to a quarter hour, e.g. 08:44 is 524
        /// minutes, which gives 34 (08:30).
        /// </summary>
        public void SetzeZeitImZeitprogramm()
        {
            int h = _selectedTime.Hours;
            int m = _selectedTime.Minutes;

            // Hours are folded into minutes, e.g. 08:30 gives 510 minutes and 510 / 15 = 34.
            m += h * 60;
            if (m == 1439) m = 1440;
            m /= 15;

            // For a non-negative time, Hours is 0 to 23 and Minutes 0 to 59, so m is at most 96
            // and fits the byte.
            byte b = (byte)m;

            // Level selections match no case, so a time is never written into a level.
            switch (SelectedElementType)
            {
                case ZpSelectedElementType.StartZeitSeg1:
                    Tag.Segment[0].StartZeit = b;
                    break;
                case ZpSelectedElementType.StartZeitSeg2:
                    Tag.Segment[1].StartZeit = b;
                    break;
                case ZpSelectedElementType.StartZeitSeg3:
                    Tag.Segment[2].StartZeit = b;
                    break;
                case ZpSelectedElementType.StartZeitSeg4:
                    Tag.Segment[3].StartZeit = b;
                    break;
                case ZpSelectedElementType.EndZeitSeg1:
                    Tag.Segment[0].EndZeit = b;
                    break;
                case ZpSelectedElementType.EndZeitSeg2:
                    Tag.Segment[1].EndZeit = b;
                    break;
                case ZpSelectedElementType.EndZeitSeg3:
                    Tag.Segment[2].EndZeit = b;
                    break;
                case ZpSelectedElementType.EndZeitSeg4:
                    Tag.Segment[3].EndZeit = b;
                    break;
            }
        }

        public ZeitprogrammEdit()
        {
            // Tag must be set before SelectedElementType, whose setter reads the first segment's
            // start time through SegmentZeit.
            Tag = new ZeitprogrammTag();
            AuswahlTage = new bool[] { false, false, false, false, false, false, false };
            // A start-time type keeps the setter away from ParameterStates, which is still null
            // here.
            SelectedElementType = ZpSelectedElementType.StartZeitSeg1;
        }

        public void FillVentStepSelectionWithoutZone()
        {
            // Replacing the list raises no PropertyChanged; a view bound to ParameterStates must
            // re-read it.
            ParameterStates = new List<ParameterValueState>();
            ParameterValueState state = new ParameterValueState();
            // TryFindResource returns null for a missing resource key, and the as cast turns a
            // non-string resource into null, so an entry's Value may be null.
            state.Value = App.Instance.TryFindResource("Aus") as string;
            state.Key = "0";
            ParameterStates.Add(state);
            state = new ParameterValueState();
            state.Value = App.Instance.TryFindResource("Feuchteschutz") as string;
            state.Key = "1";
            ParameterStates.Add(state);
            state = new ParameterValueState();
            state.Value = App.Instance.TryFindResource("Reduziert") as string;
            state.Key = "2";
            ParameterStates.Add(state);
            state = new ParameterValueState();
            state.Value = App.Instance.TryFindResource("Nenn") as string;
            state.Key = "3";
            ParameterStates.Add(state);
            state = new ParameterValueState();
            state.Value = App.Instance.TryFindResource("Intensiv") as string;
            state.Key = "4";
            ParameterStates.Add(state);
        }

        public void FillVentStepSelectionWithZone()
        {
            // The same five entries as without zones, followed by keys 5, 6 and 7 with the Zone1,
            // Zone2 and ZoneSensor texts.
            ParameterStates = new List<ParameterValueState>();
            ParameterValueState state = new ParameterValueState();
            state.Value = App.Instance.TryFindResource("Aus") as string;
            state.Key = "0";
            ParameterStates.Add(state);
            state = new ParameterValueState();
            state.Value = App.Instance.TryFindResource("Feuchteschutz") as string;
            state.Key = "1";
            ParameterStates.Add(state);
            state = new ParameterValueState();
            state.Value = App.Instance.TryFindResource("Reduziert") as string;
            state.Key = "2";
            ParameterStates.Add(state);
            state = new ParameterValueState();
            state.Value = App.Instance.TryFindResource("Nenn") as string;
            state.Key = "3";
            ParameterStates.Add(state);
            state = new ParameterValueState();
            state.Value = App.Instance.TryFindResource("Intensiv") as string;
            state.Key = "4";
            ParameterStates.Add(state);
            state = new ParameterValueState();
            state.Value = App.Instance.TryFindResource("Zone1") as string;
            state.Key = "5";
            ParameterStates.Add(state);
            state = new ParameterValueState();
            state.Value = App.Instance.TryFindResource("Zone2") as string;
            state.Key = "6";
            ParameterStates.Add(state);
            state = new ParameterValueState();
            state.Value = App.Instance.TryFindResource("ZoneSensor") as string;
            state.Key = "7";
            ParameterStates.Add(state);
        }

        /// <summary>
        /// Called only from Tag's setter; the other properties of this class change silently.
        /// </summary>
        private void InvokePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

    }
}
