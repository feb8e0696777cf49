
namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// EnOcean device type codes 0..6, two per byte of parameter 995; 0 and 6 name no known type.
    /// </summary>
    public enum EnOceanDeviceType_e
    {
        ENOCEAN_DEVICE_UNKNOWN0,
        ENOCEAN_DEVICE_CO2,
        ENOCEAN_DEVICE_RF,
        ENOCEAN_DEVICE_VOC,
        ENOCEAN_DEVICE_TASTER,
        ENOCEAN_DEVICE_TEMPERATUR,
        ENOCEAN_DEVICE_UNKNOWN6
    }
}
