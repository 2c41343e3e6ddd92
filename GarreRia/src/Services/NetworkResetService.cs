/*
 * Sends API requests over HTTP and turns the replies into strings or typed objects, recording
 * failures on the request object and showing toasts for them. Callers go through Execute or
 * ExecuteMain, which fill in the client type and credentials; InnerExecute then calls GetResult to
 * build the URL, pick a message handler and send a GET or POST, and the typed InnerExecute
 * deserializes and sorts the reply. Errors travel through the method object's ErrorType,
 * ErrorMessage and HasError rather than through exceptions, and Execute reads them afterwards to
 * decide whether OnErrorMessage runs. The sport handler is created once by InitHttpClient and
 * shared by later calls, so it must run before any SPORT or SPORTHISTORY request. PingUrl and
 * GetResultsWithUrl are separate GET helpers that build their own handlers.
 */
using System;
using System.Net.Http;
using System.Text;
using GarreRia.Helpers;
using GarreRia.Methods;
using MvvmCross.Platform;
using Newtonsoft.Json;
using ModernHttpClient;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Threading;

namespace GarreRia.Services
{
    public class NetworkResetService:INetworkResetService
    {
        private readonly IDataService _DataService;
        private readonly IDialogService _DialogService;
        private readonly IDeviceService _DeviceService;
        private string _MainUrl;
        private string _SportUrl;
        private string _BaseSportUrl;
        private string _SportHistoryUrl;
        /// <summary>
        /// Cookie store owned by _SportMessageHandler; it outlives single requests, so cookies set
        /// by one sport call are sent on the next.
        /// </summary>
        private NativeCookieHandler _CookieContainer;
        private string _CustomerServiceUrl;
        /// <summary>
        /// Shared by every SPORT and SPORTHISTORY request in GetResult and never disposed there,
        /// because HttpClient is built with disposeHandler false for those types.
        /// </summary>
        private NativeMessageHandler _SportMessageHandler;
        private NativeCookieHandler _HistoryCookieContainer;
        private NativeMessageHandler _SportHistoryMessageHandler;
        public NetworkResetService(IDataService dataService,
                                   IDialogService dialogService,
                                   IDeviceService deviceService)
        {
            _DataService = dataService;
            _DialogService = dialogService;
            _DeviceService = deviceService;
        }

        /// <summary>
        /// Base URLs are set from outside and only concatenated in GetUrl, so each one must already
        /// end in whatever separator the module names expect.
        /// </summary>
        public string MainUrl
        {
            get { return _MainUrl; }
            set { _MainUrl = value; }
        }

        public string SportUrl
        {
            get { return _SportUrl; }
            set { _SportUrl = value; }
        }

        public string BaseSportUrl
        {
            get { return _BaseSportUrl; }
            set { _BaseSportUrl = value; }
        }

        public string SportHistoryUrl
        {
            get { return _SportHistoryUrl; }
            set { _SportHistoryUrl = value; }
        }

        public string CustomerServiceUrl
        {
            get { return _CustomerServiceUrl; }
            set { _CustomerServiceUrl = value; }
        }

        /// <summary>
        /// Each handler is created only while its field is null, so repeated calls keep the
        /// existing handlers and their cookies. Each handler gets its own cookie container, so
        /// cookies are not shared between the two.
        /// </summary>
        public void InitHttpClient()
        {
            if (_SportMessageHandler == null)
            {
                _CookieContainer = new NativeCookieHandler();
                _SportMessageHandler = new NativeMessageHandler(false, false, _CookieContainer)
                {
                    UseProxy = false,
                    UseCookies = true,
                    DisableCaching = true
                };
            }

            if (_SportHistoryMessageHandler == null)
            {

                _HistoryCookieContainer = new NativeCookieHandler();
                _SportHistoryMessageHandler = new NativeMessageHandler(false, false, _HistoryCookieContainer)
                {
                    UseProxy = false,
                    UseCookies = true,
                    DisableCaching = true
                };
            }
        }

        /// <summary>
        /// Plain concatenation of base URL and module with no separator added; a MethodType outside
        /// the three cases gives an empty string.
        /// </summary>
        public string GetUrl(NetMethodBase method)
        {
            switch (method.MethodType)
            {
                case MethodEnum.MAIN:
                    return $"{_MainUrl}{method.Module}";
                case MethodEnum.SPORT:
                    return $"{_SportUrl}{method.Module}";
                case MethodEnum.SPORTHISTORY:
                    return $"{_SportHistoryUrl}{method.Module}";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Goes to the string overload of Execute and, unlike the typed version, does not fill in a
        /// missing MainUrl.
        /// </summary>
        public Task<string> ExecuteMain(NetMethodBase method)
        {
            return Execute(method);
        }

        public Task<T> ExecuteMain<T>(NetMethodBase<T> method)
        {
            // Falls back to a fixed default base URL when none has been set, so a typed main call
            // made before configuration still has a host.
            if (string.IsNullOrEmpty(MainUrl))
            {
                MainUrl = "http://www.sportsbook.example/api/";
            }
            return Execute(method);
        }

        public async Task<T> Execute<T>(NetMethodBase<T> method)
        {
            return await Execute(method, default(CancellationToken));
        }

        /// <summary>
        /// Mutates the request before sending: iOS devices get ClientType 5 and any other device
        /// type 6, and token requests get the user name and token current in _DataService at call
        /// time.
        /// </summary>
        public async Task<T> Execute<T>(NetMethodBase<T> method, CancellationToken cancellationToken)
        {
            if (method is NetMethodBaseWithClientType<T>)
            {
                ((NetMethodBaseWithClientType<T>)method).ClientType = _DeviceService.DeviceType == DeviceType.Ios ? 5 : 6;
            }

            if (method is NetMethodBaseWithToken<T>)
            {
                ((NetMethodBaseWithToken<T>)method).UserName = _DataService.UserName;
                ((NetMethodBaseWithToken<T>)method).Token = _DataService.Token;

            }
            try
            {
                // The continuation receives the method as state, reads the error fields
                // InnerExecute left on it, and passes the typed result through unchanged, so
                // callers get DefaultValue rather than an exception on most failures.
                return await InnerExecute(method, cancellationToken).ContinueWith<T>((t, m) =>
                    {
                        NetMethodBase mt = (NetMethodBase)m; // 错误状态讯息
                        // Unlike the string overload, a SESSION_TIMEOUT here only shows a toast
                        // and triggers logout when IsShowMessage is true.
                        if (mt.ErrorType != ErrorEnum.Success && mt.IsShowMessage == true) // 丢出错误讯息，让上层作弹窗处理，否则返回基本数值
                        {
                            // The toast is queued on a separate task after a short delay, so the
                            // continuation returns its result without waiting on the dialog.
                            Task.Delay(1).ContinueWith((arg) =>
                            {
                                OnErrorMessage(mt.ErrorType, mt.ErrorMessage);
                            });
                        }
                        return t.Result; // 返回基本数值
                    }, method);
            }
            catch (Exception e)
            {
                Mvx.Trace("Execute:" + e.StackTrace);
            }
            // Reached only when the await itself throws; the stack trace is logged and the caller
            // receives default(T), not the method's DefaultValue.
            return default(T);
        }

        private async Task<string> GetResult(NetMethodBase method, CancellationToken cancellationToken)
        {
            try
            {
                // With UseMineURL the module is treated as the full address; otherwise GetUrl
                // supplies the base first. ParameterHelper adds the method's parameters in both
                // cases.
                string apiUrl = HostSetting.Apply(method.UseMineURL ? ParameterHelper.BuildUrl(method, method.Module) : ParameterHelper.BuildUrl(method, GetUrl(method)));
                Mvx.Trace("url:" + apiUrl);
                bool isMain = false;
                NativeMessageHandler handlerToUse = null;
                switch (method.MethodType)
                {
                    // Main requests get a fresh handler with no cookie handling set, and isMain
                    // true makes the HttpClient dispose it along with itself at the end of the
                    // using block.
                    case MethodEnum.MAIN:
                        isMain = true;
                        handlerToUse = new NativeMessageHandler
                        {
                            UseProxy = false,
                            DisableCaching = true,
                        };
                        break;
                    case MethodEnum.SPORT:
                    // Both sport types use the shared sport handler, so its cookie container is
                    // what carries session cookies between these calls.
                    case MethodEnum.SPORTHISTORY:
                        handlerToUse = _SportMessageHandler;
                        break;
                }
                using (HttpClient hc = new HttpClient(handlerToUse, isMain))
                {
                    // A request taking longer than 30 seconds is cancelled; the resulting
                    // exception lands in the catch blocks below as a Network error.
                    hc.Timeout = TimeSpan.FromSeconds(30);

                    hc.DefaultRequestHeaders.TryAddWithoutValidation("User-Agent", "Mozilla/5.0 (Macintosh; Intel Mac OS X 10_12_6) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/62.0.3202.94 Safari/537.36");
                    hc.DefaultRequestHeaders.TryAddWithoutValidation("Accept", "application/json, text/javascript, */*; q=0.01");
                    hc.DefaultRequestHeaders.TryAddWithoutValidation("Accept-Language", "zh-CN,zh;q=0.9");

                    if (!string.IsNullOrEmpty(method.Referer))
                    {
                        string referer = method.Referer;
                        // For SPORT requests any non-empty Referer is replaced with a path under
                        // _SportUrl; other types send the method's own Referer. Origin is always
                        // _SportUrl whenever a Referer is present.
                        if (method.MethodType == MethodEnum.SPORT)
                        {
                            referer = $"{_SportUrl}/zh-cn/sports";
                        }
                        hc.DefaultRequestHeaders.TryAddWithoutValidation("Referer", referer);
                        hc.DefaultRequestHeaders.TryAddWithoutValidation("Origin", _SportUrl);

                    }

                    if (method.PostEnable)
                    {
                        HttpResponseMessage response = null;
                        if (method.FormEnable == true)
                        {
                            // Adds the request URL as a further Referer value;
                            // TryAddWithoutValidation appends rather than replaces any Referer
                            // added above.
                            hc.DefaultRequestHeaders.TryAddWithoutValidation("Referer", apiUrl);

                            var formParams = ParameterHelper.GetFormParams(method);
                            FormUrlEncodedContent formContent = new FormUrlEncodedContent(formParams);
                            foreach (var param in formParams)
                            {
                                Mvx.Trace("Form:{0}:{1}", param.Key, param.Value);
                            }
                            var request = new HttpRequestMessage(HttpMethod.Post, apiUrl) { Content = formContent };
                            // ResponseHeadersRead returns as soon as headers arrive; the body is
                            // read fully afterwards. The status code is not checked, so a
                            // non-success body is returned as the result.
                            response = await hc.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken);
                        }
                        else
                        {
                            // NullValueHandling.Ignore drops parameters whose value is null, and
                            // the Replace then turns string values of "null" into JSON null; for
                            // example {"a":"null"} becomes {"a":null}.
                            string bodyJson = ExecuteSerializeObject<Dictionary<string, object>>(ParameterHelper.GetPostParams(method));
                            bodyJson = bodyJson.Replace("\"null\"", "null");
                            var content = new StringContent(bodyJson, Encoding.UTF8, "application/json");

                            Mvx.Trace("POST:{0}", bodyJson);
                            var request = new HttpRequestMessage(HttpMethod.Post, apiUrl) { Content = content };
                            response = await hc.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken);
                        }
                        var result = await response.Content.ReadAsByteArrayAsync();
                        // The body is decoded as UTF-8 whatever charset the response declares.
                        return Encoding.UTF8.GetString(result, 0, result.Length);
                    }
                    // GET uses GetStringAsync, which throws on a non-success status, so GET errors
                    // become Network errors while POST errors do not.
                    return await hc.GetStringAsync(apiUrl);
                }
            }
            catch (AggregateException ae)
            {
                // Both catches record the innermost exception's message, set ErrorType to Network
                // and set HasError, so InnerExecute sees a failure and the caller gets an empty
                // string.
                var e = ae.GetBaseException();
                method.ErrorType = ErrorEnum.Network;
                method.ErrorMessage = e.Message;
                Mvx.Trace("NetError:" + e.Message);
                method.HasError = true;
            }
            catch (Exception ex)
            {
                var e = ex.GetBaseException();
                method.ErrorType = ErrorEnum.Network;
                method.ErrorMessage = e.Message;
                Mvx.Trace("NetError:" + e.Message);
                method.HasError = true;
            }

            return string.Empty;
        }

        public async Task<string> Execute(NetMethodBase method)
        {
            return await Execute(method, default(CancellationToken));
        }

        public async Task<string> Execute(NetMethodBase method, CancellationToken cancellationToken)
        {
            try
            {
                return await InnerExecute(method, cancellationToken).ContinueWith(
                    (t, m) =>
                    {
                        NetMethodBase mt = (NetMethodBase)m;
                        // Any error type triggers the toast when IsShowMessage is set, and
                        // SESSION_TIMEOUT triggers it even when it is not, so an expired session
                        // always leads to logout on this path.
                        if (mt.ErrorType != ErrorEnum.Success)
                        {
                            if (mt.IsShowMessage == true || mt.ErrorType == ErrorEnum.SESSION_TIMEOUT) // 丢出错误讯息，让上层作弹窗处理，否则返回基本数值
                            {
                                Task.Delay(1).ContinueWith((arg) =>
                                {
                                    OnErrorMessage(mt.ErrorType, mt.ErrorMessage);
                                });
                            }
                        }
                        return t.Result; // 返回基本数值
                    },
                    method);
            }
            catch (Exception e)
            {
                Mvx.Trace("Execute:" + e.StackTrace);
            }
            // Returned only if awaiting the continuation throws; ordinary request failures already
            // come back as an empty string from InnerExecute.
            return string.Empty;
        }

        private async Task<T> InnerExecute<T>(NetMethodBase<T> method)
        {
            return await InnerExecute(method, default(CancellationToken));
        }

        private async Task<string> InnerExecute(NetMethodBase method, CancellationToken cancellationToken)
        {
            string result = await GetResult(method, cancellationToken);
            // On failure the response text is neither logged nor returned; the error details stay
            // on the method object.
            if (method.HasError == false)
            {
                Mvx.Trace("Response:{0}", result);
                return result;
            }
            return string.Empty;
        }

        private async Task<T> InnerExecute<T>(NetMethodBase<T> method, CancellationToken cancellationToken)
        {
            string result = await GetResult(method, cancellationToken);
            if (method.HasError == false)
            {
                Mvx.Trace("Response:{0}", result);
                // Keeps the raw text on the method before any parsing, so callers can inspect it
                // even when deserialization fails.
                method.OriginalData = result;
                // An empty body counts as a conversion failure and sets HasError, while a literal
                // JSON null returns DefaultValue with ErrorType untouched.
                if (string.IsNullOrEmpty(result))
                {
                    method.ErrorType = ErrorEnum.JsonConvertError;
                    method.HasError = true;
                    return method.DefaultValue;
                }
                if (result == "null")
                {
                    return method.DefaultValue;
                }
                T r;
                try
                {
                    r = ExecuteDeserializeObject<T>(result);
                }
                catch (JsonException)
                {
                    method.ErrorType = ErrorEnum.JsonConvertError;
                    method.HasError = true;
                    return method.DefaultValue;
                }
                // A value equal to its type's default counts as a logic error without setting
                // HasError; for example, with T as int a body of 0 deserializes to 0, matches
                // default(int), and DefaultValue is returned.
                if (r == null || r.Equals(default(T)))
                {
                    method.ErrorType = ErrorEnum.LogicError;
                    return method.DefaultValue;
                }
                ResponseBase rb = r as ResponseBase;
                if (r is ResponseBase)
                {
                    // Server error code 40023 becomes SESSION_TIMEOUT, which Execute uses to
                    // trigger logout; any other non-zero code keeps the server's ErrorMsg, which
                    // OnErrorMessage shows directly for Unknow.
                    if (rb.ErrorCode == 40023)
                    {
                        method.ErrorType = ErrorEnum.SESSION_TIMEOUT;
                        return method.DefaultValue;
                    }
                    if (rb.ErrorCode != 0)
                    {
                        method.ErrorMessage = rb.ErrorMsg;
                        method.ErrorType = ErrorEnum.Unknow;
                        return method.DefaultValue;
                    }
                }
                return r;
            }
            return method.DefaultValue;
        }

        public T ExecuteDeserializeObject<T>(string result)
        {
            return JsonConvert.DeserializeObject<T>(result);
        }

        public string ExecuteSerializeObject<T>(T result)
        {
            // Indented formatting is off and null values are omitted, which the POST path depends
            // on before it rewrites string "null" values.
            return JsonConvert.SerializeObject(result, Newtonsoft.Json.Formatting.None, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
        }

        public void OnErrorMessage(ErrorEnum error, string message)
        {
            // Network, HttpNotFound, JsonConvertError and SESSION_TIMEOUT each show a fixed
            // network toast; every other type shows the message passed in, which may be null or
            // empty.
            switch (error)
            {
                case ErrorEnum.Network:
                    _DialogService.ToastInNetwork("网络通道不畅，换个网络试试。");
                    break;
                case ErrorEnum.HttpNotFound:
                    _DialogService.ToastInNetwork("服务器连接超时。");
                    break;
                case ErrorEnum.JsonConvertError:
                    _DialogService.ToastInNetwork("您的登录可能已经失效～, 请重新登录试试。");
                    break;
                case ErrorEnum.SESSION_TIMEOUT:
                    _DialogService.ToastInNetwork("您的登录已经失效～，请重新登录。");
                    // Besides the toast, a session timeout publishes a logout request through the
                    // messenger, resolved at call time from the container.
                    Mvx.Resolve<IMessengerService>().PublishRequestLoginOut();
                    break;
                default:
                    _DialogService.Toast(message);
                    break;
            }
        }

        /// <summary>
        /// Uses its own handler with a 120-second timeout and none of the shared cookies; any
        /// failure is logged and turned into an empty string.
        /// </summary>
        public async Task<string> GetResultsWithUrl(string url)
        {
            try
            {
                var handlerToUse = new NativeMessageHandler();
                handlerToUse.DisableCaching = true;
                using (HttpClient hc = new HttpClient(handlerToUse))
                {
                    hc.Timeout = TimeSpan.FromSeconds(120);
                    return await hc.GetStringAsync(HostSetting.Apply(url));
                }
            }
            catch (Exception e)
            {
                Mvx.Trace("GetResultsWithUrl:" + e.StackTrace);
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns at once; the callback runs later on a background task and may be invoked from a
        /// thread-pool thread. Only status 200 from the fixed path under strUrl counts as success.
        /// </summary>
        public void PingUrl(string strUrl, Action<bool, string> callback)
        {
            try
            {

                Task.Run(async () =>
                {
                    var handlerToUse = new NativeMessageHandler();
                    handlerToUse.DisableCaching = true;
                    using (HttpClient hc = new HttpClient(handlerToUse))
                    {
                        hc.Timeout = TimeSpan.FromSeconds(120);
                        HttpResponseMessage urlResponseMessage = await hc.GetAsync(HostSetting.Apply($"{strUrl}/api/vsesion.ashx"));
                        if ((int)urlResponseMessage.StatusCode == 200)
                        {
                            Mvx.Trace("Success Url:" + strUrl);
                            callback?.Invoke(true, strUrl);
                        }
                        else
                        {
                            callback?.Invoke(false, strUrl);
                        }
                    }
                }).ContinueWith(t => callback?.Invoke(false, strUrl), TaskContinuationOptions.NotOnRanToCompletion);
            }
            catch (Exception e)
            {
                Mvx.Trace("域名" + strUrl + "测速异常 {1}" + e.StackTrace);
                callback?.Invoke(false, strUrl);
            }

        }
    }
}
