/*
 * Free-text parameter that shows its raw device value and writes a separately chosen text back.
 */
using System;
using HERMES.Interface;
using KwlInbetriebnahme.Generic;

namespace KwlInbetriebnahme.Model
{
    [Serializable]
    public class ParameterString : EditableParameterBase
    {
        public override string Name { get; set; }

        public override string Value { get { return RawValue; } }

        public string SelectedValue { get; set; }

        /// <summary>
        /// Writes SelectedValue, not RawValue, to ParaId and SubId. With a null device nothing is
        /// written.
        /// </summary>
        public override void WriteToDevice(Device dev)
        {            
            if (dev != null)
            {                
                dev.Parameters[ParaId].WriteToDevice<string>(SelectedValue, SubId);                                           
            }
        }

    }
}
