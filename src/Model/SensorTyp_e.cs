using System;
using System.Collections.Generic;
using HERMES.Interface;
using KwlInbetriebnahme.Generic;

namespace KwlInbetriebnahme.Model
{
    public enum SensorTyp_e
    {
        SENSOR_TYP_NONE,
        SENSOR_TYP_CO2,
        SENSOR_TYP_RF,
        SENSOR_TYP_VOC,
        SENSOR_TYP_DIGITAL,
        SENSOR_TYP_CO2_RF,
        SENSOR_TYP_VOC_RF
    }
}
