/*
 * Deposit list response. IsEnable carries the status flag from "isenable", and DepositList holds
 * the "depositlist" array as DepositModel entries.
 */
namespace GarreRia.Methods
{
    using System.Collections.Generic;
    using GarreRia.Models;
    using Newtonsoft.Json;

    public class DepositListResponse : ResponseBase
    {
        /// <summary>
        /// 0 存款开放, 其他为维护
        /// </summary>
        [JsonProperty("isenable")]
        public int IsEnable { get; set; }

        [JsonProperty("depositlist")]
        public List<DepositModel> DepositList { get; set; }
    }
}
