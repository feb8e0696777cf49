
namespace KwlInbetriebnahme.Generic
{
    /// <summary>
    /// A unit's serial number and its rule: exactly SerialLength ASCII letters and digits, the
    /// first PartNumberLength of them being the part number (e.g. 40010120260001, part number 400101).
    /// </summary>
    public class KwlSerial
    {
        public const int SerialLength = 14;
        public const int PartNumberLength = 6;

        private readonly string _serial;

        public KwlSerial(string serial)
        {
            _serial = serial;
        }

        /// <summary>
        /// True when the serial has the fixed length and holds only ASCII letters and digits.
        /// </summary>
        public bool IsSerialValid
        {
            get
            {
                if (_serial == null || _serial.Length != SerialLength)
                    return false;

                foreach (char c in _serial)
                {
                    if (!((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9')))
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// The leading part of a valid serial that names the unit type; "" for an invalid serial.
        /// </summary>
        public string PartNumberFromSerial
        {
            get { return IsSerialValid ? _serial.Substring(0, PartNumberLength) : ""; }
        }
    }
}
