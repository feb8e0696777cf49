using System;
using System.Collections.Generic;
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
        /// The sensor's slot, read as the status entry of the slot reads it.
        /// </summary>
        private readonly ReadOnlyParameterEnOceanDeviceStatus _slot = new ReadOnlyParameterEnOceanDeviceStatus();

        /// <summary>
        /// Parameter holding the room of each paired sensor, one sub-id per slot.
        /// </summary>
        public ushort EnOceanRoomParaId
        {
            get { return _slot.EnOceanRoomParaId; }
            set { _slot.EnOceanRoomParaId = value; }
        }

        /// <summary>
        /// The rooms a sensor can be named after; the key is the value written to the unit.
        /// </summary>
        public List<ParameterValueState> SensorTypesListed
        {
            get { return _slot.SensorTypesListed; }
            set { _slot.SensorTypesListed = value; }
        }

        [XmlIgnore]
        public ParameterValueState SelectedSensorValue { get; set; }

        public string DeviceIdString { get { return _slot.DeviceIdString; } }

        public string SensorNameString { get { return _slot.SensorNameString; } }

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
        /// Reads the sensor's slot. The value shows the room, or "-" for an empty slot.
        /// </summary>
        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
            _slot.SubId = SubId;
            string val = _slot.ReadStatus(crawler) ? SensorNameString : "-";
            ReadOnlyParameterEnOceanDeviceStatus.ShowOnUiThread(() =>
            {
                RawValue = val;
                OnPropertyChanged("DeviceIdString");
                OnPropertyChanged("SensorNameString");
            });
        }
    }
}
