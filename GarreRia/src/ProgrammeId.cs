/*
 * Enum of programme ids; only the unknown default is defined.
 */
namespace GarreRia
{
  public enum ProgrammeId
  {
    ProgrammeUnknown
  };
}
