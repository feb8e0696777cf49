// Stand-in for the HERMES interface library (HERMES.Interface): one parameter of a simulated unit,
// its values kept as text per sub-id. A unit that holds 226 (the KWL unit) reports there the fan
// level last written to 225.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace HERMES.Interface
{
    public class DeviceParameter
    {
        private readonly Device _device;
        private readonly List<string> _values;

        internal DeviceParameter(Device device, ushort paraId, string[] values)
        {
            _device = device;
            ParaId = paraId;
            _values = new List<string>(values);
        }

        public ushort ParaId { get; private set; }

        /// <summary>
        /// Number of sub-ids the parameter holds.
        /// </summary>
        public ushort SubIdCount
        {
            get { lock (_values) return (ushort)_values.Count; }
        }

        /// <summary>
        /// Reads the parameter's values from the unit. The simulated unit holds them in memory, so
        /// this only checks the connection.
        /// </summary>
        public void ReadFromDevice()
        {
            _device.CheckConnected();
        }

        /// <summary>
        /// The value at the sub-id converted to T in the PC's culture, as the unit hands values over;
        /// an empty value gives default(T).
        /// </summary>
        public T ReadFromDevice<T>(ushort subId)
        {
            string text = RawValue(subId);
            if (string.IsNullOrEmpty(text))
                return default(T);
            return (T)Convert.ChangeType(text, typeof(T), CultureInfo.CurrentCulture);
        }

        public string RawValue()
        {
            return RawValue(0);
        }

        /// <summary>
        /// The value at the sub-id as text; a sub-id the parameter does not hold gives "".
        /// </summary>
        public string RawValue(ushort subId)
        {
            _device.CheckConnected();
            lock (_values)
                return subId < _values.Count ? _values[subId] : "";
        }

        public void WriteToDevice(string value, ushort subId)
        {
            _device.CheckConnected();
            lock (_values)
            {
                while (_values.Count <= subId)
                    _values.Add("");
                _values[subId] = value ?? "";
            }
            if (ParaId == 225 && _device.ParameterExists(226))
                _device.Parameters[226].WriteToDevice(value, subId);
        }

        /// <summary>
        /// Writes the value as text in the PC's culture, as the unit hands values over.
        /// </summary>
        public void WriteToDevice<T>(T value, ushort subId)
        {
            WriteToDevice(Convert.ToString(value, CultureInfo.CurrentCulture), subId);
        }
    }
}
