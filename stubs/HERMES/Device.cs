// Stand-in for the HERMES interface library (HERMES.Interface): one simulated unit that keeps its
// parameter values in memory.
using System.Collections.Generic;

namespace HERMES.Interface
{
    public class Device
    {
        private readonly Dictionary<ushort, DeviceParameter> _parameters = new Dictionary<ushort, DeviceParameter>();

        public Device(int vendorId, int productId, string name)
        {
            VendorId = vendorId;
            ProductId = productId;
            Name = name;
            Parameters = new DeviceParameterCollection(this);
            IsConnected = true;
        }

        public string Name { get; private set; }
        public int VendorId { get; private set; }
        public int ProductId { get; private set; }

        /// <summary>
        /// False once the unit is unplugged; every access to its parameters then throws.
        /// </summary>
        public bool IsConnected { get; private set; }

        /// <summary>
        /// How often the unit was asked to keep its values in flash and in NVRAM.
        /// </summary>
        public int FlashStoreCount { get; private set; }
        public int NvRamStoreCount { get; private set; }

        public DeviceParameterCollection Parameters { get; private set; }

        public void DeviceInitialize(bool readParameterList, bool readValues)
        {
            CheckConnected();
        }

        public bool ParameterExists(ushort paraId)
        {
            CheckConnected();
            lock (_parameters)
                return _parameters.ContainsKey(paraId);
        }

        public void StoreToFlash()
        {
            CheckConnected();
            FlashStoreCount++;
        }

        public void StoreToNvRam()
        {
            CheckConnected();
            NvRamStoreCount++;
        }

        /// <summary>
        /// Pulls the simulated USB plug.
        /// </summary>
        public void Unplug()
        {
            IsConnected = false;
        }

        internal void AddParameter(ushort paraId, string[] values)
        {
            lock (_parameters)
                _parameters[paraId] = new DeviceParameter(this, paraId, values);
        }

        internal DeviceParameter GetParameter(ushort paraId)
        {
            CheckConnected();
            lock (_parameters)
            {
                DeviceParameter parameter;
                if (!_parameters.TryGetValue(paraId, out parameter))
                    throw new KeyNotFoundException("Parameter " + paraId + " does not exist on " + Name);
                return parameter;
            }
        }

        internal void CheckConnected()
        {
            if (!IsConnected)
                throw new System.IO.IOException(Name + " is not connected");
        }
    }

    /// <summary>
    /// The unit's parameters by id.
    /// </summary>
    public class DeviceParameterCollection
    {
        private readonly Device _device;

        internal DeviceParameterCollection(Device device)
        {
            _device = device;
        }

        public DeviceParameter this[ushort paraId]
        {
            get { return _device.GetParameter(paraId); }
        }
    }
}
