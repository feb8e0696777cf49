using System;
using System.Xml.Serialization;
using HERMES.Interface;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// Sets the unit's clock time. The parameter holds date and time as ReadOnlyParameterDatumUhrzeit
    /// reads them: sub-ids 0..4 are year, month, day, hour and minute.
    /// </summary>
    [Serializable]
    public class ParameterTime : EditableParameterBase
    {
        public override string Name { get; set; }

        /// <summary>
        /// The unit's time as hour:minute; RawValue holds year|month|day|hour|minute as read.
        /// </summary>
        public override string Value
        {
            get
            {
                string[] teile = RawValue.Split('|');
                return teile.Length >= 5 ? teile[3].PadLeft(2, '0') + ":" + teile[4].PadLeft(2, '0') : RawValue;
            }
        }

        /// <summary>
        /// Time chosen in the edit view; ChangeView "Edit" preselects the PC's time.
        /// </summary>
        [XmlIgnore]
        public TimeSpan SelectedTime { get; set; }

        /// <summary>
        /// Writes hour (sub-id 3) and minute (sub-id 4); the date sub-ids stay as they are.
        /// </summary>
        public override void WriteToDevice(Device dev)
        {
            dev.Parameters[ParaId].WriteToDevice<UInt16>((UInt16)SelectedTime.Hours, 3);
            dev.Parameters[ParaId].WriteToDevice<UInt16>((UInt16)SelectedTime.Minutes, 4);
        }
    }
}
