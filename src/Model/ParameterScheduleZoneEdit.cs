using System;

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
