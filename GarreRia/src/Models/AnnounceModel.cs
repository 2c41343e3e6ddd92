/*
 * Holds one announcement's time and content as text, plus a float Height.
 */
namespace GarreRia.Models
{
    public class AnnounceModel
    {
        public string Time { get; set; }
        public string Content { get; set; }
        public float Height { get; set; }
    }
}
