using Newtonsoft.Json.Linq;

namespace GarreRia.Models
{
    /// <summary>
    /// Base of the JSON models; each subclass overrides the overload for the shape it reads.
    /// </summary>
    public class BaseModel
    {
        public virtual void Initialize(JObject data)
        {
        }

        public virtual void Initialize(JArray data)
        {
        }
    }
}
