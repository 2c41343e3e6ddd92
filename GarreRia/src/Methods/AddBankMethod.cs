/*
 * Request for the addbank.ashx handler, answered with a bare ResponseBase. Each of its six
 * properties is tagged as a required URL parameter under its lowercase key: an integer bank type,
 * then the account, province, city and area strings and a code.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;

    public class AddBankMethod : NetMethodBaseWithToken<ResponseBase>
    {
        public override string Module => "addbank.ashx";

        [URLParam("banktype", Required = true)]
        public int BankType { get; set; }

        [URLParam("bankaccount", Required = true)]
        public string BankAccount { get; set; }

        [URLParam("province", Required = true)]
        public string Province { get; set; }

        [URLParam("city", Required = true)]
        public string City { get; set; }

        [URLParam("area", Required = true)]
        public string Area { get; set; }

        [URLParam("code", Required = true)]
        public string Code { get; set; }
    }
}
