namespace GarreRia.Models
{
    /// <summary>
    /// Grouped market of [id, price] units reported as first player to score.
    /// </summary>
    public class FirstScorePlayerOddsModel : GroupOddsModel
    {
        public override OddsBetType BetType
        {
            get
            {
                return OddsBetType.OddsBetFirstScorePlayer;
            }
        }
    }
}
