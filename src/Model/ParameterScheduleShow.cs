using System;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// Shows the chosen day of the weekly schedule (see ParameterScheduleEdit) as a plot; writes
    /// nothing.
    /// </summary>
    [Serializable]
    public class ParameterScheduleShow : ParameterScheduleEdit
    {
    }
}
