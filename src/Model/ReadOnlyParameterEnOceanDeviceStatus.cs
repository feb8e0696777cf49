using System;
using System.Collections.Generic;
using System.Windows;
using HERMES.Interface;
using KwlInbetriebnahme.Generic;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// Status of one paired EnOcean sensor: its id, type and room. SubId is the sensor's slot in
    /// the unit's device table. Id and type are read as ReadOnlyParameterVirtual reads them.
    /// </summary>
    [Serializable]
    public class ReadOnlyParameterEnOceanDeviceStatus : ReadOnlyParameterBase
    {
        /// <summary>
        /// Parameter 980 at sub 0 must be above zero before any device id is looked up; 987 holds
        /// the id and 995 the type byte of each slot.
        /// </summary>
        internal const ushort EnOceanEnabledParaId = 980;
        internal const ushort DeviceIdParaId = 987;
        internal const ushort DeviceTypeParaId = 995;

        public override string Name { get; set; }
        public override string Value { get { return RawValue; } }

        /// <summary>
        /// Parameter holding the room of each paired sensor, one sub-id per slot.
        /// </summary>
        public ushort EnOceanRoomParaId { get; set; }

        /// <summary>
        /// Room names by the key the unit stores.
        /// </summary>
        public List<ParameterValueState> SensorTypesListed { get; set; }

        private uint _deviceId;
        private byte _deviceType;
        private byte _sensorName;

        public string DeviceIdString { get { return _deviceId.ToString("X8"); } }

        /// <summary>
        /// The room from SensorTypesListed whose key matches the room read (unparsable keys count
        /// as 0), or "-".
        /// </summary>
        public string SensorNameString
        {
            get
            {
                foreach (ParameterValueState item in SensorTypesListed)
                {
                    int key = 0;
                    int.TryParse(item.Key, out key);
                    if (_sensorName == key)
                        return item.Value;
                }
                return "-";
            }
        }

        /// <summary>
        /// The low nibble of the type byte names the first type, the high nibble the second, four
        /// spaces apart. A code above 6 in either nibble gives "".
        /// </summary>
        public string TypeString
        {
            get
            {
                uint ty = (uint)(_deviceType & 0x0F);
                uint ty2 = (uint)((_deviceType >> 4) & 0x0F);
                if (ty > 6 || ty2 > 6)
                    return "";
                return (TypeText(ty) + "    " + TypeText(ty2)).Trim();
            }
        }

        private static string TypeText(uint type)
        {
            switch ((EnOceanDeviceType_e)type)
            {
                case EnOceanDeviceType_e.ENOCEAN_DEVICE_CO2:
                    return App.Instance.TryFindResource("CO2") as string;
                case EnOceanDeviceType_e.ENOCEAN_DEVICE_RF:
                    return App.Instance.TryFindResource("rF") as string;
                case EnOceanDeviceType_e.ENOCEAN_DEVICE_VOC:
                    return App.Instance.TryFindResource("VOC") as string;
                case EnOceanDeviceType_e.ENOCEAN_DEVICE_TASTER:
                    return App.Instance.TryFindResource("EnOceanTaster") as string;
                case EnOceanDeviceType_e.ENOCEAN_DEVICE_TEMPERATUR:
                    return "T";
                default:
                    return "";
            }
        }

        /// <summary>
        /// The value shows the id, or "-" for an empty slot.
        /// </summary>
        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
            string val = ReadStatus(crawler) ? DeviceIdString : "-";
            ShowOnUiThread(() =>
            {
                RawValue = val;
                OnPropertyChanged("DeviceIdString");
                OnPropertyChanged("TypeString");
                OnPropertyChanged("SensorNameString");
            });
        }

        /// <summary>
        /// Reads id, type and room of the slot. False when nothing is paired in it or EnOcean is off
        /// (980 not above 0); the id then reads as 0.
        /// </summary>
        internal bool ReadStatus(ParameterCrawler crawler)
        {
            ushort enabled = 0;
            ushort.TryParse(crawler.RawValue(EnOceanEnabledParaId, 0), out enabled);
            _deviceId = enabled == 0 ? 0 : crawler.ReadFromDevice<uint>(DeviceIdParaId, SubId);
            _deviceType = crawler.ReadFromDevice<byte>(DeviceTypeParaId, SubId);
            _sensorName = crawler.ReadFromDevice<byte>(EnOceanRoomParaId, SubId);
            return _deviceId != 0;
        }

        /// <summary>
        /// Hands what was read to the view on the UI thread. Without a WPF application nothing is
        /// assigned, and dispatcher exceptions are swallowed.
        /// </summary>
        internal static void ShowOnUiThread(Action update)
        {
            if (Application.Current != null)
            {
                try
                {
                    Application.Current.Dispatcher.Invoke(update);
                }
                catch { }
            }
        }
    }
}
