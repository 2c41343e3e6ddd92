/*
 * Holds an odds model together with the event model it belongs to.
 */
using GarreRia.Models;

namespace GarreRia.ViewModels
{
    public class OddsNode
    {
        public OddsModel OddsModel { get; set; }

        public GenericEventModel EventModel { get; set; }

        public OddsNode()
        {

        }
    }
}
