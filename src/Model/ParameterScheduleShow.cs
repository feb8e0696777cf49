using System;
using System.Collections.Generic;
using HERMES.Interface;
using KwlInbetriebnahme.Generic;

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
