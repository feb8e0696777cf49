using System;
using System.Collections.Generic;
using HERMES.Interface;
using KwlInbetriebnahme.Generic;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// The weekly schedule as ParameterScheduleEdit edits it, with the zone levels offered as fan
    /// levels.
    /// </summary>
    [Serializable]
    public class ParameterScheduleZoneEdit : ParameterScheduleEdit
    {
    }
}
