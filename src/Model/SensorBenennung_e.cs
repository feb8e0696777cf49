
namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// Room names the unit keeps per sensor slot; the codes run 0..11 in this order.
    /// </summary>
    public enum SensorBenennung_e
    {
        SENSOR_1,
        SENSOR_2,
        SENSOR_3,
        SENSOR_4,
        SENSOR_BAD,
        SENSOR_WC,
        SENSOR_KINDERZIMMER,
        SENSOR_KUECHE,
        SENSOR_SCHLAFZIMMER,
        SENSOR_WOHNZIMMER,
        SENSOR_ZONE1,
        SENSOR_ZONE2
    }
}
