// Stand-in for the HERMES interface library (HERMES.Interface), the maker's USB library that is not
// available here. It simulates the units described in SimulatedDevices.txt next to the program.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace HERMES.Interface
{
    /// <summary>
    /// Entry point of the interface: looks for units on USB and keeps the ones found.
    /// </summary>
    public class HERMESParaInterface
    {
        /// <summary>
        /// File with the simulated units, looked up in the program's folder.
        /// </summary>
        public const string DeviceFileName = "SimulatedDevices.txt";

        public List<Device> Devices { get; private set; }

        public HERMESParaInterface()
        {
            Devices = new List<Device>();
        }

        /// <summary>
        /// Adds every simulated unit whose USB vendor id matches. A product id of -1 matches any
        /// product.
        /// </summary>
        public void UsbLookForDevices(int vendorId, int productId)
        {
            foreach (Device device in ReadDeviceFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DeviceFileName)))
            {
                if (device.VendorId == vendorId && (productId == -1 || device.ProductId == productId))
                    Devices.Add(device);
            }
        }

        /// <summary>
        /// Reads the unit file. "device vendorId productId name" starts a unit; each following line
        /// "paraId=value0|value1|..." holds a parameter's values by sub-id. Lines starting with # and
        /// empty lines are skipped. The file keeps decimal numbers invariant ("8.5"), so that it
        /// reads alike on every PC; the unit hands them over in the PC's culture.
        /// </summary>
        private static List<Device> ReadDeviceFile(string fileName)
        {
            List<Device> devices = new List<Device>();
            if (!File.Exists(fileName))
                return devices;

            Device current = null;
            foreach (string rawLine in File.ReadAllLines(fileName))
            {
                string line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;

                if (line.StartsWith("device "))
                {
                    string[] parts = line.Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
                    current = new Device(ParseNumber(parts[1]), ParseNumber(parts[2]), parts.Length > 3 ? parts[3] : "");
                    devices.Add(current);
                }
                else if (current != null)
                {
                    int separator = line.IndexOf('=');
                    ushort paraId = ushort.Parse(line.Substring(0, separator).Trim(), CultureInfo.InvariantCulture);
                    current.AddParameter(paraId, Array.ConvertAll(line.Substring(separator + 1).Split('|'), ToCurrentCulture));
                }
            }
            return devices;
        }

        private static string ToCurrentCulture(string value)
        {
            double number;
            if (value.Contains(".") && double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return number.ToString(CultureInfo.CurrentCulture);
            return value;
        }

        private static int ParseNumber(string text)
        {
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                return int.Parse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return int.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
