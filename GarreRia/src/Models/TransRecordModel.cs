/*
 * Maps one transfer record from JSON and derives a display label from it. ExtendData must be
 * called after deserialization to set TransStatus from Status, choosing between two status tables
 * depending on whether MemberBank is filled.
 */
using Newtonsoft.Json;

namespace GarreRia.Models
{
    public class TransRecordModel
    {
        [JsonProperty("realname")]
        public string RealName { get; set; }

        [JsonProperty("transferno")]
        public string TransferNumber { get; set; }

        [JsonProperty("trantype")]
        public string TransferType { get; set; }

        [JsonProperty("source")]
        public string Source { get; set; }

        [JsonProperty("dest")]
        public string Dest { get; set; }

        [JsonProperty("depositmode")]
        public int Depositmode { get; set; }

        [JsonProperty("bankaccid")]
        public int BankAccId { get; set; }

        [JsonProperty("bankaccount")]
        public string BankAccount { get; set; }

        [JsonProperty("comment")]
        public string Comment { get; set; }

        [JsonProperty("memberbank")]
        public string MemberBank { get; set; }

        [JsonProperty("memberbankaccount")]
        public string MemberBankAccount { get; set; }

        [JsonProperty("amount")]
        public double Amount { get; set; }

        [JsonProperty("status")]
        public int Status { get; set; }

        public string TransStatus { get; set; }

        [JsonProperty("addtime")]
        public string AddTime { get; set; }

        [JsonProperty("adjustreason")]
        public string AdjustReason { get; set; }

        [JsonProperty("adjustdetail")]
        public string AdjustDetail { get; set; }

        [JsonProperty("remark")]
        public string Remark { get; set; }

        /// <summary>
        /// Each call overwrites TransStatus from the current Status, MemberBank and Remark.
        /// </summary>
        public void ExtendData()
        {
            // A non-empty MemberBank selects the five-code table, where 4 is the failure code;
            // otherwise the shorter table below applies, where 3 is failure.
            if (!string.IsNullOrEmpty(MemberBank))
            {
                switch (Status)
                {
                    case 1:
                        TransStatus = "待处理";
                        break;
                    case 2:
                        TransStatus = "审核";
                        break;
                    case 3:
                        TransStatus = "出款";
                        break;
                    case 4:
                        // Remark is put in parentheses after the failure label, so Remark
                        // "timeout" gives "失败(timeout)", and a null Remark gives empty
                        // parentheses.
                        TransStatus = string.Format("失败({0})", Remark);
                        break;
                    case 5:
                        TransStatus = "成功";
                        break;
                    // Any unlisted status, including 0 or a negative value, shows the same label
                    // as 5.
                    default:
                        TransStatus = "成功";
                        break;
                }
                return;
            }

            switch (Status)
            {
                case 1:
                    TransStatus = "待处理";
                    break;
                case 2:
                    TransStatus = "处理中";
                    break;
                case 3:
                    // Here 3, not 4, is the failure code, so status 4 without a MemberBank falls
                    // through to the default label.
                    TransStatus = string.Format("失败({0})", Remark);
                    break;
                default:
                    TransStatus = "成功";
                    break;
            }
        }
    }

}
