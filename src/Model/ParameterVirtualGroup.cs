/*
 * Read-only group entry whose display text is composed from device parameters instead of read from
 * a single one. ReadFromDevice passes Identifier to CreateValueString, which picks a formatting
 * rule per identifier and reads the raw values it needs through the crawler. The returned text is
 * stored in RawValue on the UI thread and shown as Value. Sensor identifiers consult EnabledParaId
 * and ParaId, Wi-Fi identifiers read ParaId and the id after it, and unknown identifiers fall back
 * to FallbackValue.
 */
using KwlInbetriebnahme.Generic;
using System;
using System.Windows;

namespace KwlInbetriebnahme.Model
{
    [Serializable]
    public class ParameterVirtualGroup : ParameterBase
    {
        #region IParameter
        public override string Name { get; set; }

        public string IconPath { get; set; }

        public override string Value { get { return RawValue; } }

        /// <summary>
        /// Text shown when Identifier matches none of the known cases.
        /// </summary>
        public string FallbackValue;

        public string VirtualName { get; set; }
        /// <summary>
        /// Selects the rule in CreateValueString that builds the displayed text.
        /// </summary>
        public string Identifier;
        public override void ReadFromDevice(HERMES.Interface.Device dev, ParameterCrawler crawler)
        {
            string valueString = CreateValueString(Identifier, crawler);

            // Without a running WPF application the value is never stored. Exceptions from the
            // dispatch are swallowed, leaving the previous RawValue.
            if (Application.Current != null)
            {
                try
                {
                    Application.Current.Dispatcher.Invoke(() => RawValue = valueString);
                }
                catch { }
            }
        }
        private string CreateValueString(string Ident, ParameterCrawler crawler)
        {
            switch (Ident)
            {
                // The Duo variants also label combined sensor types; the plain variants only label
                // pure CO2, rF and VOC sensors.
                case "DuoCfgSensor1":
                    return CreateTypeValueStringDuoSensor(crawler, 0);                   

                case "DuoCfgSensor2":
                    return CreateTypeValueStringDuoSensor(crawler, 1);
                    

                case "CfgSensor1":
                    return CreateTypeValueStringSensor(crawler, 0);
                   

                case "CfgSensor2":
                    return CreateTypeValueStringSensor(crawler, 1);
                    

                case "CfgSensor3":
                    return CreateTypeValueStringSensor(crawler, 2);                   

                case "CfgSensor4":
                    return CreateTypeValueStringSensor(crawler, 3);
                    

                case "EnOceanAnlern":
                    // Exactly "0" means off; any other raw value, including an empty one, shows
                    // the on text.
                    if (crawler.RawValue(ParaId, SubId) == "0")                    
                        return App.Instance.TryFindResource("AusKlein") as String;                    
                    else
                        return App.Instance.TryFindResource("EinKlein") as String;                  

                case "EnOceanGeraet":
                    return "";
                                       
                // The SSID comes from ParaId and the signal strength from the next parameter id
                // with the same SubId. An unparsable strength prints as 0; e.g. "Net" and "-67"
                // give "Net,Signalstärke: -67 dB".
                case "WlanSsid1":
                    string ssid1 = crawler.RawValue(ParaId, SubId);
                    string SignalStrength1 = crawler.RawValue((ushort)(ParaId + 1), SubId);
                    float SignalStrengthFloat1;
                    float.TryParse(SignalStrength1, out SignalStrengthFloat1);
                    return ssid1 + ",Signalstärke: " + SignalStrengthFloat1.ToString() + " dB";
                    

                case "WlanSsid2":
                    string ssid2 = crawler.RawValue(ParaId, SubId);
                    string SignalStrength2 = crawler.RawValue((ushort)(ParaId + 1), SubId);
                    float SignalStrengthFloat2;
                    float.TryParse(SignalStrength2, out SignalStrengthFloat2);
                    return ssid2 + ",Signalstärke: " + SignalStrengthFloat2.ToString() + " dB";
                    

                case "WlanSsid3":
                    string ssid3 = crawler.RawValue(ParaId, SubId);
                    string SignalStrength3 = crawler.RawValue((ushort)(ParaId + 1), SubId);
                    float SignalStrengthFloat3;
                    float.TryParse(SignalStrength3, out SignalStrengthFloat3);
                    return ssid3 + ",Signalstärke: " + SignalStrengthFloat3.ToString() + " dB";
                    

                case "WlanSsid4":
                    string ssid4 = crawler.RawValue(ParaId, SubId);
                    string SignalStrength4 = crawler.RawValue((ushort)(ParaId + 1), SubId);
                    float SignalStrengthFloat4;
                    float.TryParse(SignalStrength4, out SignalStrengthFloat4);
                    return ssid4 + ",Signalstärke: " + SignalStrengthFloat4.ToString() + " dB";
                    

                case "WlanSsid5":
                    string ssid5 = crawler.RawValue(ParaId, SubId);
                    string SignalStrength5 = crawler.RawValue((ushort)(ParaId + 1), SubId);
                    float SignalStrengthFloat5;
                    float.TryParse(SignalStrength5, out SignalStrengthFloat5);
                    return ssid5 + ",Signalstärke: " + SignalStrengthFloat5.ToString() + " dB";
                    
                // Unknown identifiers, null included, yield FallbackValue, which may itself be
                // null.
                default:
                    return FallbackValue;
            }
        }

        /// <summary>        
        /// ParaId des Parameters welches Vorhanden/nicht Vorhanden wiederspiegelt
        /// </summary>        
        public ushort EnabledParaId { get; set; }

        /// <summary>
        /// A sensor counts as present when the value at EnabledParaId parses to a number above 0.
        /// Otherwise, or for a type without a label, "-" is returned. CO2_RF shows the CO2 label
        /// and VOC_RF the VOC label.
        /// </summary>
        private string CreateTypeValueStringDuoSensor(ParameterCrawler crawler, ushort SubId)
        {
            string EnabledString = crawler.RawValue(EnabledParaId, this.SubId);
            string TypeString = crawler.RawValue(ParaId, this.SubId);
            ushort Enabled = 0;
            ushort.TryParse(EnabledString, out Enabled);

            if (Enabled > 0)
            {
                ushort Type = 0;
                ushort.TryParse(TypeString, out Type);
                // The parsed number is cast to SensorTyp_e, so an unparsable type becomes the enum
                // value 0.
                switch ((SensorTyp_e)Type)
                {
                    case SensorTyp_e.SENSOR_TYP_CO2:
                    case SensorTyp_e.SENSOR_TYP_CO2_RF:
                        return App.Instance.TryFindResource("CO2") as String;

                    case SensorTyp_e.SENSOR_TYP_RF:
                        return App.Instance.TryFindResource("rF") as String;

                    case SensorTyp_e.SENSOR_TYP_VOC:
                    case SensorTyp_e.SENSOR_TYP_VOC_RF:
                        return App.Instance.TryFindResource("VOC") as String;

                    case SensorTyp_e.SENSOR_TYP_NONE:
                    case SensorTyp_e.SENSOR_TYP_DIGITAL:
                        return "-";

                }
            }
            return "-";
        }

        /// <summary>
        /// Uses the same presence test as the Duo variant, but only the pure CO2, rF and VOC types
        /// get a label. Combined, none and digital types fall through to "-".
        /// </summary>
        private string CreateTypeValueStringSensor(ParameterCrawler crawler, ushort SubId)
        {
            string EnabledString = crawler.RawValue(EnabledParaId, this.SubId);
            string TypeString = crawler.RawValue(ParaId, this.SubId);
            ushort Enabled = 0;
            ushort.TryParse(EnabledString, out Enabled);

            if (Enabled > 0)
            {
                ushort Type = 0;
                ushort.TryParse(TypeString, out Type);
                switch ((SensorTyp_e)Type)
                {
                    case SensorTyp_e.SENSOR_TYP_CO2:
                        return App.Instance.TryFindResource("CO2") as String;

                    case SensorTyp_e.SENSOR_TYP_RF:
                        return App.Instance.TryFindResource("rF") as String;

                    case SensorTyp_e.SENSOR_TYP_VOC:
                        return App.Instance.TryFindResource("VOC") as String;
                }
            }
            return "-";
        }

        #endregion
    }
}
