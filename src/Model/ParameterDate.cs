using System;
using System.Xml.Serialization;
using HERMES.Interface;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// Sets the unit's date. The parameter holds date and time as ReadOnlyParameterDatumUhrzeit
    /// reads them: sub-ids 0..4 are year, month, day, hour and minute.
    /// </summary>
    [Serializable]
    public class ParameterDate : EditableParameterBase
    {
        public override string Name { get; set; }

        /// <summary>
        /// The unit's date as day.month.year; RawValue holds year|month|day as read.
        /// </summary>
        public override string Value
        {
            get
            {
                string[] teile = RawValue.Split('|');
                return teile.Length >= 3 ? teile[2].PadLeft(2, '0') + "." + teile[1].PadLeft(2, '0') + "." + teile[0] : RawValue;
            }
        }

        private DateTime? _selectedDate;

        /// <summary>
        /// Date chosen in the edit view; today until one is chosen.
        /// </summary>
        [XmlIgnore]
        public DateTime SelectedDate
        {
            get { return _selectedDate ?? DateTime.Today; }
            set { _selectedDate = value; }
        }

        /// <summary>
        /// Writes year (sub-id 0, the full year, which the read prints unpadded), month (1) and
        /// day (2); the time sub-ids stay as they are.
        /// </summary>
        public override void WriteToDevice(Device dev)
        {
            DateTime date = SelectedDate;
            dev.Parameters[ParaId].WriteToDevice<UInt16>((UInt16)date.Year, 0);
            dev.Parameters[ParaId].WriteToDevice<UInt16>((UInt16)date.Month, 1);
            dev.Parameters[ParaId].WriteToDevice<UInt16>((UInt16)date.Day, 2);
        }
    }
}
