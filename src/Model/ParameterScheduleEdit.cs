using System;
using System.Collections.Generic;
using HERMES.Interface;
using KwlInbetriebnahme.Generic;

namespace KwlInbetriebnahme.Model
{
    [Serializable]
    public class ParameterScheduleEdit : EditableParameterBase
    {
        public override string Name { get; set; }
        public override string Value { get { return RawValue; } }
        public ZpViewState_e ViewState { get; set; }
        public ZeitprogrammTag ZeitprogrammAktuellerTag { get; set; }
        public bool[] AuswahlTageBoolean { get; set; }
        public bool IsZonenbetrieb { get; set; }
        public ZeitprogrammEdit StoreZp { get; set; }
        public void ClearSelection()
        {
        }
        public void CreateGraphDataFromSchedule(ZeitprogrammTag tag)
        {
        }
    }
}
