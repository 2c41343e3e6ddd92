/*
 * Pairs a programme identifier with its display name.
 */
namespace GarreRia.Models
{
    public class ProgrammeModel : BaseModel
    {
        public ProgrammeId Id { get; set; }
        public string Name { get; set; }
    }
}
