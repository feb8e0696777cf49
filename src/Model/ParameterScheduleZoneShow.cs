using System;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// Shows the chosen day of the weekly schedule with zone levels (see ParameterScheduleEdit);
    /// writes nothing.
    /// </summary>
    [Serializable]
    public class ParameterScheduleZoneShow : ParameterScheduleEdit
    {
    }
}
