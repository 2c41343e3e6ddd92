/*
 * Base request descriptions. Each request names its module and may override virtual flags for
 * target, referer, posting, form encoding and message display, while settable properties hold
 * result state: the error flag, raw data, message and error type. Generic layers add a typed
 * default result, a client-type URL parameter defaulting to 6, and access-token and member-name
 * URL parameters that derived requests inherit.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;
    using Newtonsoft.Json.Linq;

    public abstract class NetMethodBase
    {
        public bool HasError { get; set; }

        public string OriginalData { get; set; }

        public string ErrorMessage { get; set; }

        /// <summary>
        /// Starts as Success, so a request reports success until something assigns another error
        /// type.
        /// </summary>
        public ErrorEnum ErrorType { get; set; } = ErrorEnum.Success;
        public abstract string Module { get; }

        public virtual MethodEnum MethodType => MethodEnum.MAIN;
        public virtual string Referer => "http://xj-sb-asia.sportsbook.example/zh-cn/sports";
        public virtual bool PostEnable => false;
        public virtual bool FormEnable => false;
        public virtual bool UseMineURL => false;
        public virtual bool IsShowMessage => true;
    }

    public abstract class NetMethodBase<T> : NetMethodBase
    {
        public virtual T DefaultValue { get; }
    }

    public abstract class NetMethodBaseWithClientType<T> : NetMethodBase<T>
    {
        [URLParam("clienttype", Required = true)]
        public int ClientType { get; set; } = 6;
    }

    public abstract class NetMethodBaseWithToken<T> : NetMethodBaseWithClientType<T>
    {
        [URLParam("access_token", Required = true)]
        public string Token { get; set; }
        [URLParam("membername", Required = true)]
        public string UserName { get; set; }
    }
}
