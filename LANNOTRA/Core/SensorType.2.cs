/*
 * Sensor kinds numbered 1 to 20 in declaration order: only Humidity has an explicit value, each
 * later member adds one, and default(SensorType), which is 0, matches no member.
 */
namespace LANNOTRA
{
    public enum SensorType
    {
        Humidity = 1,
        Temperature,		//2
        CO,					//3
        CO2,				//4
        O2,					//5
        NH3,				//6
        H2S,				//7
        HCHO,				//8
        TVOC,				//9
        PM25,				//10
        PM1,				//11
        PM10,				//12
        Lux,				//13
        WinSpeed,			//14
        WinDirect,			//15
        ATM,				//16
        Altitude,			//17
        RainInsensity,		//18
        RainAmount,			//19
        ParticleCnt			//20
    }
}
