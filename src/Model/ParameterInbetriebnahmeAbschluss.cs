using System;
using System.Xml.Serialization;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// The pages of the commissioning document, in the order OK steps through them.
    /// </summary>
    public enum InbetriebnahmeViewState
    {
        InbetriebnahmeViewState_Auswahl,
        InbetriebnahmeViewState_Projekt,
        InbetriebnahmeViewState_Planer,
        InbetriebnahmeViewState_Installateur,
        InbetriebnahmeViewState_Kunde,
        InbetriebnahmeViewState_Notizen
    }

    /// <summary>
    /// The commissioning document: project, planner, installer and customer data and notes, which
    /// start from the entries stored for the last document. The last OK writes the protocol.
    /// </summary>
    [Serializable]
    public class ParameterInbetriebnahmeAbschluss : EditableParameterBase
    {
        public ParameterInbetriebnahmeAbschluss()
        {
            Projekt = new InbetriebnameProjekt();
            Planer = new InbetriebnamePlanerInfo();
            Installateur = new InbetriebnameInstallateurInfo();
            Kunde = new InbetriebnameKundeInfo();
            Notizen = Properties.Settings.Default.NotizenIBS;
        }

        public override string Name { get; set; }
        public override string Value { get { return RawValue; } }

        private InbetriebnahmeViewState _viewState;
        /// <summary>
        /// The page shown; raises its change so the view turns the page.
        /// </summary>
        [XmlIgnore]
        public InbetriebnahmeViewState ViewState
        {
            get { return _viewState; }
            set
            {
                _viewState = value;
                OnPropertyChanged("ViewState");
            }
        }

        [XmlIgnore]
        public InbetriebnameProjekt Projekt { get; set; }
        [XmlIgnore]
        public InbetriebnamePlanerInfo Planer { get; set; }
        [XmlIgnore]
        public InbetriebnameInstallateurInfo Installateur { get; set; }
        [XmlIgnore]
        public InbetriebnameKundeInfo Kunde { get; set; }
        [XmlIgnore]
        public string Notizen { get; set; }
    }
}
