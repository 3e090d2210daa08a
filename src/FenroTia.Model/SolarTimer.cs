/*
 * Declares an empty class with no members.
 */
namespace FenroTia.Model
{
    public class SolarTimer
    {
    }
}
