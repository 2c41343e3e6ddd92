/*
 * Transaction history request. Each call covers one transaction type and a date range given as
 * strings, and paging works by record offset.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;

    public class GetTransListMethod : NetMethodBaseWithToken<TransRecordResponse>
    {
        public override string Module => "translist.ashx";

        /// <summary>
        /// 1 存款, 2 提款, 3 转账, 4 红利
        /// </summary>
        [URLParam("trantype", Required = true)]
        public int TranType { get; set; }

        /// <summary>
        /// yyyy-MM-dd
        /// </summary>
        [URLParam("starttime", Required = true)]
        public string StartTime { get; set; }

        /// <summary>
        /// Endtime is a plain string like StartTime and is not converted here, so give it in the
        /// same form.
        /// </summary>
        [URLParam("endtime", Required = true)]
        public string Endtime { get; set; }

        /// <summary>
        /// 记录偏移, 不是页码
        /// </summary>
        [URLParam("pageindex", Required = true)]
        public int PageIndex { get; set; }

        /// <summary>
        /// PageSize defaults to 20. Because PageIndex is a record offset, successive pages use
        /// PageIndex 0, 20, 40 and so on.
        /// </summary>
        [URLParam("pagesize", Required = true)]
        public int PageSize { get; set; } = 20;
    }
}
