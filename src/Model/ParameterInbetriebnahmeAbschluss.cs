using System;
using System.Collections.Generic;
using HERMES.Interface;
using KwlInbetriebnahme.Generic;

namespace KwlInbetriebnahme.Model
{
    public enum InbetriebnahmeViewState
    {
        InbetriebnahmeViewState_Auswahl
    }

    [Serializable]
    public class ParameterInbetriebnahmeAbschluss : EditableParameterBase
    {
        public override string Name { get; set; }
        public override string Value { get { return RawValue; } }
        public InbetriebnahmeViewState ViewState { get; set; }
        public InbetriebnameProjekt Projekt { get; set; }
        public InbetriebnamePlanerInfo Planer { get; set; }
        public InbetriebnameInstallateurInfo Installateur { get; set; }
        public InbetriebnameKundeInfo Kunde { get; set; }
        public string Notizen { get; set; }
    }
}
