namespace GarreRia.Methods
{
    using Newtonsoft.Json;

    public class FIFACheckStatusResponse : ResponseBase
    {
        /// <summary>
        /// Same values as FIFAActivityInfoModel.Actionstatus, "1" to "5".
        /// </summary>
        [JsonProperty("actionstatus")]
        public string Actionstatus { get; set; }
    }
}
