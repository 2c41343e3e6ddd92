namespace GarreRia.Models
{
    /// <summary>
    /// Grouped market of [id, price] units in score order: win pairs, draws, then other scores.
    /// </summary>
    public class CorrectScoreOddsModel : GroupOddsModel
    {
        public override OddsBetType BetType
        {
            get
            {
                return OddsBetType.OddsBetCorrectScore;
            }
        }
    }
}
