using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using HERMES.Interface;
using KwlInbetriebnahme.Generic;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// Chooses the unit's WLAN network among the networks the unit found. The chosen SSID is
    /// written to ParaId at SubId, which also gives the value shown.
    /// </summary>
    [Serializable]
    public class ParameterWlanSsidSelect : EditableParameterBase
    {
        public override string Name { get; set; }
        public override string Value { get { return RawValue; } }

        /// <summary>
        /// Set by MainViewModel before the write: "UseSelectedSSid".
        /// </summary>
        [XmlIgnore]
        public string ParameterCommand { get; set; }

        /// <summary>
        /// Parameter holding the SSIDs the unit found, one per sub-id. As for the WlanSsid
        /// identifiers of ParameterVirtualGroup, the signal strength is in the parameter directly
        /// after it, under the same sub-id.
        /// </summary>
        public ushort SsidListParaId { get; set; }

        /// <summary>
        /// The networks found: key the SSID, value the SSID with its signal strength.
        /// </summary>
        [XmlIgnore]
        public List<ParameterValueState> FoundNetworks { get; set; }

        [XmlIgnore]
        public ParameterValueState SelectedNetwork { get; set; }

        /// <summary>
        /// Writes the chosen SSID for "UseSelectedSSid". Nothing is written without a device or a
        /// chosen network.
        /// </summary>
        public override void WriteToDevice(Device dev)
        {
            if (dev != null && ParameterCommand == "UseSelectedSSid" && SelectedNetwork != null)
                dev.Parameters[ParaId].WriteToDevice(SelectedNetwork.Key, SubId);
        }

        /// <summary>
        /// The list is replaced only when its texts change, so a choice in the view is kept.
        /// </summary>
        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
            List<ParameterValueState> found = ReadFoundNetworks(crawler);
            string val = crawler.RawValue(ParaId, SubId);

            if (Application.Current != null)
            {
                try
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        RawValue = val;
                        if (FoundNetworks == null || !found.Select(x => x.Value).SequenceEqual(FoundNetworks.Select(x => x.Value)))
                        {
                            FoundNetworks = found;
                            OnPropertyChanged("FoundNetworks");
                        }
                    });
                }
                catch { }
            }
        }

        /// <summary>
        /// Sub-ids with an empty SSID hold no network and are left out. Raw "-67" gives
        /// "&lt;ssid&gt;,Signalstärke: -67 dB"; an unparsable strength shows as 0.
        /// </summary>
        internal List<ParameterValueState> ReadFoundNetworks(ParameterCrawler crawler)
        {
            List<ParameterValueState> found = new List<ParameterValueState>();
            string[] ssids = crawler.ReadFromDevice<string>(SsidListParaId);
            for (ushort i = 0; i < ssids.Length; i++)
            {
                if (string.IsNullOrEmpty(ssids[i]))
                    continue;
                float signal;
                float.TryParse(crawler.RawValue((ushort)(SsidListParaId + 1), i), out signal);
                found.Add(new ParameterValueState { Key = ssids[i], Value = ssids[i] + ",Signalstärke: " + signal.ToString() + " dB" });
            }
            return found;
        }
    }
}
