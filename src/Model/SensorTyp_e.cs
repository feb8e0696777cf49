
namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// Sensor type codes the unit reports per sensor slot (ReadOnlyParameterVirtual,
    /// ParameterVirtualGroup); the combined types are those of the Duo sensors.
    /// </summary>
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
