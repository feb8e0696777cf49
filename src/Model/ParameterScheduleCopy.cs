using System;
using System.Xml.Serialization;
using HERMES.Interface;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// Copies one day of the weekly schedule to other days: first the source day
    /// (AuswahlTageBoolean), then the target days, and OK writes. The week is read and sits on the
    /// unit as for ParameterScheduleEdit.
    /// </summary>
    [Serializable]
    public class ParameterScheduleCopy : ParameterScheduleEdit
    {
        public ParameterScheduleCopy()
        {
            AuswahlZielTageBoolean = new bool[7];
        }

        /// <summary>
        /// The target days, Monday to Sunday.
        /// </summary>
        [XmlIgnore]
        public bool[] AuswahlZielTageBoolean { get; set; }

        /// <summary>
        /// Writes StoreZp.Tag (the source day) to every day StoreZp.AuswahlTargetTage chose.
        /// </summary>
        public override void WriteToDevice(Device dev)
        {
            for (int tag = 0; tag < 7; tag++)
            {
                if (StoreZp.AuswahlTargetTage[tag])
                    StoreZp.Tag.WriteToDevice(dev, (ushort)(ParaId + tag));
            }
        }
    }
}
