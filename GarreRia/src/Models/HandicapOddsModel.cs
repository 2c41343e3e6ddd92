namespace GarreRia.Models
{
    /// <summary>
    /// Grouped market with a handicap line per side, one eight-element unit per line.
    /// </summary>
    public class HandicapOddsModel : GroupParameterVersusOddsModel
    {
        public override OddsBetType BetType
        {
            get
            {
                return OddsBetType.OddsBetHandicap;
            }
        }
    }
}
