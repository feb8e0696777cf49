/*
 * Editable parameter whose shown name and value are derived per Identifier from one or more device
 * parameters, and whose edits turn into identifier-specific writes. ReadFromDevice computes a raw
 * value with CreateValueString and a name with CreateNameString, then stores them on the UI
 * thread. Value maps RawValue to a ParameterStates text, and VirtualValue overrides that text for
 * some identifiers. WriteToDevice reverses the mapping, often writing several fixed parameter ids
 * in a set order, so the read and write cases for one identifier must be kept in step.
 */
using HERMES.Interface;
using KwlInbetriebnahme.Generic;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// Virtueller Wert
    /// Bildet einen Namen und einen Wert auf den dargestellten Zustand der GUI ab
    /// Wird verwendet, wenn bei einem Parameter absichtlich ein anderer Text als laut Parameterstate dargestellt 
    /// werden soll 
    /// </summary>
    [Serializable]
    public class ParameterVirtualMultiState : EditableParameterBase
    {
        #region IParameter
        public override string Name { get; set; }
        /// <summary>
        /// Icon welcher in der Headline angezeigt werden kann
        /// </summary>
        public string IconPath { get; set; }
        #endregion

        #region IParameterMultiState Members

        /// <summary>
        /// Header text, replaced on every read with the result of CreateNameString.
        /// </summary>
        public string VirtualName { get; set; }
        /// <summary>
        /// Identifier-specific display text. Identifiers not listed, and cases that break out of
        /// the switch, fall back to Value. The setter ignores assignments.
        /// </summary>
        public string VirtualValue
        {
            get
            {
                switch (Identifier)
                {
                    case "Schaltkontakt":
                        // A disabled switching contact shows the bypass text instead of its state.
                        if (!IsElementEnabled)
                            return App.Instance.TryFindResource("Bypass") as String;
                        break;

                    // Action entries show no value text.
                    case "WebserverReset":
                        return "";
                    case "Werkseinstellung":
                    case "FilterRaum":
                    case "FilterGeraet":
                    case "FilterAussen":
                    case "EnOceanDeleteAll":
                    case "Anleitung":
                        return "";
                    case "Geraetefilter":
                    case "Aussenfilter":
                    case "Raumfilter":
                        // Filter entries read "1" as dirty; any other raw value, including an
                        // empty one, shows the in-order text.
                        if(RawValue == "1")
                            return App.Instance.TryFindResource("Verschmutzt") as String;
                        else 
                            return App.Instance.TryFindResource("InOrdnung") as String;

                    case "HomeLuftstufe":
                        // When disabled, the constant-pressure text replaces the fan level; when
                        // enabled, the level text from Value is shown.
                        if (!IsElementEnabled)
                            return App.Instance.TryFindResource("DruckkonstantBetrieb") as String;
                        break;
                    case "DuoCfgSensor1JaNein":
                        // "0" shows no, "1" and "2" show yes, and anything else falls back to
                        // Value.
                        switch(RawValue)
                        {
                            case "0":
                                return App.Instance.TryFindResource("nein") as String;
                            case "1":
                                return App.Instance.TryFindResource("ja") as String;
                            case "2":
                                return App.Instance.TryFindResource("ja") as String;

                        }
                        break;

                    case "DuoCfgSensor2JaNein":
                        // The read maps device "2" to "1", and a write leaves "2", so both
                        // mean yes.
                        switch (RawValue)
                        {
                            case "0":
                                return App.Instance.TryFindResource("nein") as String;
                            case "1":
                                return App.Instance.TryFindResource("ja") as String;
                            case "2":
                                return App.Instance.TryFindResource("ja") as String;

                        }
                        break;

                }
                return Value;
            }
            set { }
        }


        /// <summary>
        /// Liste aller ValueStates diese werden in der Comboxliste angezeigt
        /// </summary>
        public List<ParameterValueState> ParameterStates { get; set; }

        /// <summary>
        /// Exact string match of Key against RawValue; null when nothing matches.
        /// </summary>
        public ParameterValueState ActualState()
        {
            return ParameterStates.FirstOrDefault(x => x.Key == RawValue);
        }

        /// <summary>
        /// Gibt den Text des zum Rohwert passenden Zustands zurück
        /// </summary>
        public override string Value
        {
            get
            {
                Int32 number = 0;
                Int32.TryParse(RawValue, out number);
                // Keys and RawValue are compared as parsed integers, with unparsable text counting
                // as 0, so the first Key equal in number wins.
                foreach (ParameterValueState item in ParameterStates)
                {
                    int count = 0;
                    int.TryParse(item.Key, out count);
                    if (number == count)
                        return item.Value;
                }
                // Only a disabled HomeLuftstufe with no matching state gets the constant-pressure
                // text; anything else left unmatched shows "-".
                if (Identifier == "HomeLuftstufe" && !IsElementEnabled)
                    return App.Instance.TryFindResource("DruckkonstantBetrieb") as String;
                else
                    return "-";
            }
        }
        #endregion

        /// <summary>
        /// Überschreibt Write to Device, weil einige virtuelle Parameter in Startup-Registrieren.xml sondern erst
        /// durch zusätzliche Aktionen registriert werden
        /// </summary>
        public override void WriteToDevice(Device dev)
        {
            // Identifiers not listed here, such as WebserverReset, write nothing.
            switch(Identifier)
            {
                case "EnOceanDeleteAll":
                    dev.Parameters[ParaId].WriteToDevice(RawValue, SubId);
                    break;
                
                // Parameter 229 is cleared first, then the mode from RawValue goes to 522, the
                // parameter CreateValueString reads it back from.
                case "HomeBetriebsart":                    
                    dev.Parameters[229].WriteToDevice((byte)0, 0);
                    dev.Parameters[522].WriteToDevice(RawValue, 0);
                    break;
                case "DuoHomeBetriebsart":
                    // Both 505 and 510 are cleared before the mode is written to ParaId. On the
                    // read side, DuoHomeLuftstufe reports 505 or 510 set as levels 5 and 6.
                    dev.Parameters[505].WriteToDevice((byte)0,0);
                    dev.Parameters[510].WriteToDevice((byte)0,0);
                    dev.Parameters[ParaId].WriteToDevice(RawValue, SubId);                    
                    break;
                case "DuoCfgSensor1JaNein":
                    dev.Parameters[ParaId].WriteToDevice(RawValue, SubId);                    
                    break;
                case "DuoCfgSensor2JaNein":
                    // A selection of "1" is sent to the device as "2"; "0" is sent unchanged.
                    if (RawValue == "1") RawValue = "2";                    
                    dev.Parameters[ParaId].WriteToDevice(RawValue, SubId);                    
                    break;


                case "HomeLuftstufe":
                    // Levels "0" to "4" clear 229 and write the level to 225, while reads take the
                    // level from 226. "5" sets 229 to 1, matching the read that turns 229 = "1"
                    // into "5". "6" and any other value write nothing.
                    switch (RawValue)
                    {
                        case "0":
                        case "1":
                        case "2":
                        case "3":
                        case "4":
                            dev.Parameters[229].WriteToDevice((byte)0, 0);
                            dev.Parameters[225].WriteToDevice(RawValue, 0);
                            break;
                        case "5":
                            dev.Parameters[229].WriteToDevice((byte)1, 0);
                            break;
                        case "6":
                            break;
                    }                                                
                    break;
                case "DuoHomeLuftstufe":
                    // Levels "0" to "4" clear both flags and write the level to ParaId. "5" and
                    // "6" clear the other flag before setting their own, so 505 and 510 are not
                    // both 1 after the write. Reads check 505 first, then 510, then parameter 502.
                    switch (RawValue)
                    {
                        case "0":
                        case "1":
                        case "2":
                        case "3":
                        case "4":
                            dev.Parameters[505].WriteToDevice((byte)0, 0);
                            dev.Parameters[510].WriteToDevice((byte)0, 0);
                            dev.Parameters[ParaId].WriteToDevice(RawValue, SubId);
                            break;
                        case "5":
                            dev.Parameters[510].WriteToDevice((byte)0, 0);
                            dev.Parameters[505].WriteToDevice((byte)1, 0);
                            break;
                        case "6":
                            dev.Parameters[505].WriteToDevice((byte)0, 0);
                            dev.Parameters[510].WriteToDevice((byte)1, 0);
                            break;
                    }
                    break;

                case "HomeJahreszeit":
                    // The season is written to 523, the same parameter it is read from.
                    dev.Parameters[523].WriteToDevice(RawValue, 0);
                    break;

                case "Werkseinstellung":
                    // Written with sub id 0 regardless of SubId.
                    dev.Parameters[ParaId].WriteToDevice(RawValue, 0);
                    break;
                case "FilterGeraet":
                case "Geraetefilter":
                case "FilterAussen":
                case "Aussenfilter":
                case "FilterRaum":
                case "Raumfilter":
                case "Schaltkontakt":
                case "DuoCfgSensor1":
                    dev.Parameters[ParaId].WriteToDevice(RawValue, SubId);
                    break;
                case "Anleitung":
                    // RawValue holds a document path, which is opened as a process start. An empty
                    // path does nothing, and a failed start shows a message box. Disposing the
                    // Process object only releases its handle and does not end the started
                    // program.
                    if(RawValue != "")
                    {
                        try
                        {
                            Process process = new Process();
                            ProcessStartInfo startInfo = new ProcessStartInfo(RawValue);                            
                            process.StartInfo = startInfo;
                            process.Start();
                            process.Dispose();
                        }
                        catch
                        {
                            System.Windows.Forms.MessageBox.Show("Datei konnte nicht geöffnet werden");
                        }
                    }
                    break;

            }
        }

        /// <summary>
        /// Both strings are computed before anything is stored. CreateNameString assigns RawValue
        /// directly for several identifiers, so when it returns RawValue may already equal
        /// valueString, and then the dispatch and VirtualValue event below are skipped.
        /// </summary>
        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
            string valueString = CreateValueString(Identifier, crawler);
            string nameString = CreateNameString(Identifier, crawler);

            // Without a running WPF application nothing is stored here; exceptions from the
            // dispatch are swallowed.
            if (System.Windows.Application.Current != null)
            {
                try
                {
                    if (RawValue != valueString)
                    {
                        System.Windows.Application.Current.Dispatcher.Invoke(() => RawValue = valueString);
                        OnPropertyChanged("VirtualValue");
                    }
                    // VirtualName is set on every read, even when the value did not change.
                    System.Windows.Application.Current.Dispatcher.Invoke(() => VirtualName = nameString);
                }
                catch { }
            }
        }

        /// <summary>
        /// Überschreibt den Namen anhand der ParameterValueState        
        /// </summary>
        private string CreateNameString(string Ident, ParameterCrawler crawler)
        {
            // For the mode and fan-level identifiers, RawValue is set from the device so that
            // Value can resolve it, and the name is the text of the current state. Action
            // identifiers use Name, and unknown ones use FallbackValue.
            switch (Ident)
            {
                case "HomeBetriebsart":
                    RawValue = crawler.RawValue(522, 0);
                    return Value;

                case "DuoHomeBetriebsart":
                    RawValue = crawler.RawValue(ParaId, SubId);
                    return Value;

                case "HomeLuftstufe":
                    // When 485 is "1", the plain Name is returned and VirtualValue is re-notified.
                    // Otherwise 229 = "1" maps to level 5, else the level comes from 226. E.g. 485
                    // "0" and 229 "1" set RawValue to "5" and return that state's text.
                    if (crawler.RawValue(485, 0) == "1")
                    {                        
                        OnPropertyChanged("VirtualValue");     
                        return Name;
                    }
                    if (crawler.RawValue(229, 0) == "1")
                    {
                        RawValue = "5";
                    }
                    else {
                        RawValue = crawler.RawValue(226, 0);
                    }
                    return Value;
                case "DuoHomeLuftstufe":
                    if (crawler.RawValue(505, 0) == "1")
                    {
                        RawValue = "5";
                    }
                    else if (crawler.RawValue(510, 0) == "1")
                    {
                        RawValue = "6";
                    }else{
                        RawValue = crawler.RawValue(502, SubId);
                    }
                    return Value;

                case "Schaltkontakt":
                    return Name;
                case "WebserverReset":
                    return Name;
                case "EnOceanDeleteAll":
                    return Name;
                case "DuoCfgSensor1JaNein":
                    return Name;
                case "DuoCfgSensor2JaNein":
                    return Name;
                default:
                    return FallbackValue;
            }
        }

        /// <summary>
        /// Überschreibt den Wert anhand der ParameterValueState        
        /// </summary>
        private string CreateValueString(string Ident, ParameterCrawler crawler)
        {
            // Returns the raw value to store for each identifier; unknown identifiers yield an
            // empty string.
            switch (Ident)
            {
                case "HomeBetriebsart":                                           
                    return crawler.RawValue(522, 0);

                case "DuoHomeBetriebsart":
                    return crawler.RawValue(ParaId, SubId);                    

                case "HomeLuftstufe":
                    // Precedence is 485, then 229, then 226: with 485 = "1" the value is "6" even
                    // if 229 is also "1".
                    if (crawler.RawValue(485, 0) == "1")
                    {                        
                        return "6";
                    }
                    if (crawler.RawValue(229, 0) == "1")
                        return "5";
                    return crawler.RawValue(226, 0);

                case "DuoHomeLuftstufe":
                    if (crawler.RawValue(505, 0) == "1")
                    {
                        return "5";
                    }
                    else if (crawler.RawValue(510, 0) == "1")
                    {
                        return "6";
                    }
                    return crawler.RawValue(502, SubId);

                case "HomeJahreszeit":
                    return crawler.RawValue(523, 0);

                case "Schaltkontakt":
                    return crawler.RawValue(ParaId, SubId);
                case "WebserverReset":
                    return crawler.RawValue(ParaId, SubId);
                case "FilterGeraet":
                case "FilterAussen":
                case "FilterRaum":
                    return crawler.RawValue(ParaId, SubId);
                case "DuoCfgSensor1":
                    // Only "0" stays "0"; any other raw value, including an empty one, becomes
                    // "1".
                    if(crawler.RawValue(ParaId,SubId)=="0")return "0";
                    return "1";
               // The three filter identifiers read fixed parameter ids instead of ParaId.
               case "Geraetefilter":
                    return crawler.RawValue((ushort)2801,0);
                case "Aussenfilter":
                    return crawler.RawValue((ushort)2804,0);
                case "Raumfilter":
                    return crawler.RawValue((ushort)2807,0);
                case "EnOceanDeleteAll":
                case "Werkseinstellung":
                    // Always "0", so the delete-all and the factory-reset selections start at 0
                    // on every read.
                    return "0";
                case "Anleitung":
                    // The document's path, set when the entry was added, stays its value.
                    return RawValue;
                case "DuoCfgSensor1JaNein":
                    if (crawler.RawValue(ParaId, SubId) == "0") return "0";
                    return "1";
                    
                case "DuoCfgSensor2JaNein":
                    // Device value "2" reads as "1"; every other value, "1" included, reads as
                    // "0".
                    if (crawler.RawValue(ParaId, SubId) == "2") return "1";
                    return "0";
                    

                default:
                    return "";
            }
        }

        /// <summary>
        /// Name, der verwendet wird, wenn der Identifier keinen eigenen Namen liefert
        /// </summary>
        public string FallbackValue;

        /// <summary>
        /// Namen oder Id welcher bei Identifier abgelegt is
        /// Mögliche Identifier:
        /// HomeBetriebsart
        /// HomeLuftstufe
        /// HomeJahreszeit
        /// </summary>
        public string Identifier;
    }
}
