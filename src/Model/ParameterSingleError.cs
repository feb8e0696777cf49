using System;
using System.Collections.Generic;
using HERMES.Interface;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// The error the unit has now, shown as its text. Choosing it opens the reset view, whose reset
    /// button writes it back to 0 on the unit.
    /// </summary>
    [Serializable]
    public class ParameterSingleError : EditableParameterBase
    {
        public override string Name { get; set; }

        /// <summary>
        /// The known errors, as ReadOnlyParameterError uses them.
        /// </summary>
        public List<ErrorDefinition> ErrorList { get; set; }

        /// <summary>
        /// Shown when no ErrorList entry matches the unit's error.
        /// </summary>
        public string UnknownErrorString { get; set; }

        /// <summary>
        /// RawValue is the error number read at ParaId, or "number|sub-number" when two sub-ids are
        /// read (SubIdCount 2); a missing sub-number counts as 0. Both must match an ErrorList entry,
        /// otherwise UnknownErrorString is shown.
        /// </summary>
        public override string Value
        {
            get
            {
                string[] strPar = RawValue.Split('|');
                UInt16 iId = 0;
                UInt16.TryParse(strPar[0], out iId);
                UInt16 iSubId = 0;
                if (strPar.Length > 1)
                    UInt16.TryParse(strPar[1], out iSubId);

                foreach (ErrorDefinition ele in ErrorList)
                {
                    if (ele.ErrorId == iId && ele.ErrorSubId == iSubId)
                        return ele.ErrorText;
                }
                return UnknownErrorString;
            }
        }

        /// <summary>
        /// Resets the error: writes 0 to every sub-id that is read (to SubId alone when SubIdCount
        /// is 0).
        /// </summary>
        public override void WriteToDevice(Device dev)
        {
            if (SubIdCount > 0)
            {
                for (ushort j = 0; j < SubIdCount; j++)
                    dev.Parameters[ParaId].WriteToDevice("0", j);
            }
            else
                dev.Parameters[ParaId].WriteToDevice("0", SubId);
        }
    }
}
