/*
 * Device kinds with explicit values 0 to 18. Newtonsoft writes enums as numbers by default, so
 * existing values must not change.
 */
namespace TALLEVIO.Database.Models.DeviceNs
{
    public enum DeviceType
    {
        NODEMCU=0,
        ESP8266_ESP12F=1,
        ESP8266_ESP12E = 2,
        WEMOSD1 = 3,
        JALTANEX_LIGHT_5V = 4,
        JALTANEX_LIGHT_HI = 5,
        JALTANEX_SENSOR = 6,
        JALTANEX_CAMERA = 7,
        JALTANEX_SWITCH = 8,
        JALTANEX_POWER_LO = 9,
        JALTANEX_POWER_HI = 10,
        Power = 11,
        Sensor = 12,
        IR = 13,
        RFControl = 14,
        Meteo = 15,
        Relay = 16,
        Message = 17,
        Unknown = 18
    }
}
