/*
 * Enum of event kinds: normal events and corner-kick events.
 */
namespace GarreRia.Models
{
    public enum EventEnum
    {
        Normal,
        CornerKick
    }
}
