/*
 * Keeps a competition section's title in step with its model. After the base set or update has
 * run, it rebuilds the title from the competition name and TotalEventCount.
 */
using GarreRia.Models;
using GarreRia.Services;

namespace GarreRia.ViewModels
{
    public class OtherCompetionViewModel : GenericCompetitionViewModel
    {
        public override void SetCompetitionModel(CompetitionModel model)
        {
            base.SetCompetitionModel(model);

            // The base call runs first so that the name and count are current.
            SectionTitle = string.Format("{0}•{1}场", _CompetitionModel.Name, TotalEventCount);
        }

        public override void UpdateCompetitionModel(CompetitionModel model)
        {
            base.UpdateCompetitionModel(model);

            SectionTitle = string.Format("{0}•{1}场", _CompetitionModel.Name, TotalEventCount);
        }
    }
}
