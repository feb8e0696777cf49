using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml.Serialization;
using HERMES.Interface;
using KwlInbetriebnahme.Generic;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// Edits one paired EnOcean sensor: its room can be changed and the sensor can be removed from
    /// the unit. SubId is the sensor's slot in the unit's device table.
    /// </summary>
    [Serializable]
    public class ParameterEnOceanDeviceEdit : EditableParameterBase
    {
        public override string Name { get; set; }
        public override string Value { get { return RawValue; } }

        /// <summary>
        /// Set by MainViewModel before the write: "SubmitSensorName" or "DeleteDevice".
        /// </summary>
        [XmlIgnore]
        public string ParameterCommand { get; set; }

        /// <summary>
        /// Parameter holding the room of each paired sensor, one sub-id per slot.
        /// </summary>
        public ushort EnOceanRoomParaId { get; set; }

        /// <summary>
        /// The rooms a sensor can be named after; the key is the value written to the unit.
        /// </summary>
        public List<ParameterValueState> SensorTypesListed { get; set; }

        [XmlIgnore]
        public ParameterValueState SelectedSensorValue { get; set; }

        private uint _deviceId;
        private byte _sensorName;

        /// <summary>
        /// Eight upper-case hex digits, as the teach-in shows the received id.
        /// </summary>
        public string DeviceIdString { get { return _deviceId.ToString("X8"); } }

        /// <summary>
        /// The room from SensorTypesListed whose key matches the room read, or "-".
        /// </summary>
        public string SensorNameString
        {
            get { return ReadOnlyParameterEnOceanDeviceStatus.RoomText(SensorTypesListed, _sensorName); }
        }

        /// <summary>
        /// Writes the command set in ParameterCommand. Nothing is written without a device, and
        /// "SubmitSensorName" writes nothing while no room is chosen.
        /// </summary>
        public override void WriteToDevice(Device dev)
        {
            if (dev == null)
                return;

            switch (ParameterCommand)
            {
                case "SubmitSensorName":
                    if (SelectedSensorValue != null)
                        dev.Parameters[EnOceanRoomParaId].WriteToDevice(SelectedSensorValue.Key, SubId);
                    break;

                case "DeleteDevice":
                    // An id of 0 marks the slot as empty; type and room are cleared with it.
                    dev.Parameters[ReadOnlyParameterEnOceanDeviceStatus.DeviceIdParaId].WriteToDevice((uint)0, SubId);
                    dev.Parameters[ReadOnlyParameterEnOceanDeviceStatus.DeviceTypeParaId].WriteToDevice((byte)0, SubId);
                    dev.Parameters[EnOceanRoomParaId].WriteToDevice((byte)0, SubId);
                    break;
            }
        }

        /// <summary>
        /// Reads the sensor's id and room. The value shows the room, or "-" for an empty slot.
        /// </summary>
        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
            string val = ReadDevice(crawler);

            if (Application.Current != null)
            {
                try
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        RawValue = val;
                        OnPropertyChanged("DeviceIdString");
                        OnPropertyChanged("SensorNameString");
                    });
                }
                catch { }
            }
        }

        private string ReadDevice(ParameterCrawler crawler)
        {
            _deviceId = ReadOnlyParameterEnOceanDeviceStatus.ReadDeviceId(crawler, SubId);
            _sensorName = crawler.ReadFromDevice<byte>(EnOceanRoomParaId, SubId);
            return _deviceId != 0 ? SensorNameString : "-";
        }
    }
}
