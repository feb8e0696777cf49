using System;
using System.Xml.Serialization;
using HERMES.Interface;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// Service or OEM code entry. The code view checks the code and sets the two flags on the edit
    /// copy; writing the copy through the model sets the model's service and OEM mode.
    /// </summary>
    [Serializable]
    public class ParameterCodeInput : EditableParameterBase
    {
        public override string Name { get; set; }
        public override string Value { get { return RawValue; } }

        [XmlIgnore]
        public bool IsServiceModeEnabled { get; set; }

        [XmlIgnore]
        public bool IsOemModeEnabled { get; set; }

        /// <summary>
        /// The code stays in the program: nothing goes to the unit.
        /// </summary>
        public override void WriteToDevice(Device dev)
        {
        }
    }
}
