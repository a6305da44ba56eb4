/*
 * Temperature units: Celcius is 0x00 and the default value, and Fahrenheit is coded 0x40.
 */
namespace Correctoras.src.core.enums
{
    public enum UnMedTemp { Celcius = 0x00, Fahrenheit = 0x40 };
}
