using System.Collections.Generic;
using HERMES.Interface;

namespace KwlInbetriebnahme.Generic
{
    /// <summary>
    /// Reads device values for one crawl round. Each device parameter is read from the unit at most
    /// once a round, unless a caller asks for a fresh read.
    /// </summary>
    public class ParameterCrawler
    {
        private readonly Device _device;
        private readonly HashSet<ushort> _readThisRound = new HashSet<ushort>();

        public ParameterCrawler(Device device)
        {
            _device = device;
        }

        /// <summary>
        /// Value of the parameter at the sub-id as text; a value already read this round serves.
        /// </summary>
        public string RawValue(ushort paraId, ushort subId)
        {
            return RawValue(paraId, subId, true);
        }

        /// <summary>
        /// Value of the parameter at the sub-id as text. With useReadValue false the parameter is read
        /// from the unit again even when it was read this round.
        /// </summary>
        public string RawValue(ushort paraId, ushort subId, bool useReadValue)
        {
            DeviceParameter parameter = Read(paraId, useReadValue);
            return parameter.RawValue(subId);
        }

        /// <summary>
        /// Value of the parameter at the sub-id converted to T.
        /// </summary>
        public T ReadFromDevice<T>(ushort paraId, ushort subId)
        {
            return Read(paraId, true).ReadFromDevice<T>(subId);
        }

        /// <summary>
        /// Values of every sub-id of the parameter, converted to T.
        /// </summary>
        public T[] ReadFromDevice<T>(ushort paraId)
        {
            DeviceParameter parameter = Read(paraId, true);
            T[] values = new T[parameter.SubIdCount];
            for (ushort subId = 0; subId < values.Length; subId++)
                values[subId] = parameter.ReadFromDevice<T>(subId);
            return values;
        }

        private DeviceParameter Read(ushort paraId, bool useReadValue)
        {
            DeviceParameter parameter = _device.Parameters[paraId];
            if (!useReadValue || !_readThisRound.Contains(paraId))
            {
                parameter.ReadFromDevice();
                _readThisRound.Add(paraId);
            }
            return parameter;
        }
    }
}
