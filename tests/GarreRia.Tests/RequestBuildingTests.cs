/*
 * These tests check how request classes are serialized: as URL queries, as dictionaries of POST
 * fields, and as raw HTTP requests. The last two tests call Capture, which starts a local
 * HttpListener and points the host setting at it. Capture then sends one request through
 * NetworkResetService and records the method, path, query, content type and body that arrived. The
 * host environment variable is shared process state, so Capture restores its earlier value
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using GarreRia.Helpers;
using GarreRia.Methods;
using GarreRia.Services;
using Newtonsoft.Json.Linq;
using Xunit;

// Later tests share MvvmCross' static IoC, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GarreRia.Tests
{
    /// <summary>
    /// How the project's request classes go on the wire.
    /// </summary>
    public class RequestBuildingTests
    {
        // A MAIN request carries its own URL params and those of its base classes (the token
        // base adds access_token, membername and clienttype), each value URL-encoded.
        [Fact]
        public void GetQuery_CarriesOwnAndInheritedParams_UrlEncoded()
        {
            // The token holds '+' and '/', and dest holds a space, so the URL-encoding shows in
            // the expected pairs.
            var method = new TransferMethod { Amount = 100.5f, Source = "main", Dest = "sports book", Token = "t+k/1", UserName = "user01" };

            // Only amount, source, dest, token and user name are set; clienttype=6 must come from
            // the class hierarchy.
            var url = method.BuildUrl("http://127.0.0.1/api/transfer.ashx");

            Assert.StartsWith("http://127.0.0.1/api/transfer.ashx?", url);
            // Pairs are sorted ordinally, so the test does not depend on the order in which
            // parameters are written.
            Assert.Equal(
                new[] { "access_token=t%2Bk%2F1", "amount=100.5", "clienttype=6", "dest=sports+book", "membername=user01", "source=main" },
                url.Substring(url.IndexOf('?') + 1).Split('&').OrderBy(p => p, StringComparer.Ordinal));
        }

        /// <summary>
        /// A null required key ("sid") stays in the POST dictionary as an empty string. Null
        /// optional keys ("sb", "cid", "v") are removed entirely.
        /// </summary>
        [Fact]
        public void NullParams_RequiredSentEmpty_OptionalLeftOut()
        {
            var method = new GetSportOddsMethod { OddsUiBetType = "am", SportIds = null, SortBy = null, CompetitionIds = null, Versions = null };

            var body = method.GetPostParams();

            Assert.Equal("", body["sid"]);
            Assert.DoesNotContain("sb", body.Keys);
            Assert.DoesNotContain("cid", body.Keys);
            Assert.DoesNotContain("v", body.Keys);
        }

        // The pages send DateIndex "null" when no date applies; the server must get JSON null.
        [Fact]
        public async Task JsonPost_SendsTheNullStringAsJsonNull()
        {
            var method = new GetSportOddsMethod { DateIndex = "null", IsFirstLoad = true, PageType = 1, SortBy = 1, OddsUiBetType = "am", SportIds = new List<int> { 1 } };

            // Execute on the captured service sends the request to the local listener instead of
            // the sport host.
            var request = await Capture(service => service.Execute(method));

            Assert.Equal(("POST", "/zh-cn/serv/getodds"), (request.Method, request.Path));
            Assert.StartsWith("application/json", request.ContentType);
            var body = JObject.Parse(request.Body);
            // The literal string "null" must arrive as a JSON null token, not as the string
            // "null".
            Assert.Equal(JTokenType.Null, body["dc"].Type);
            Assert.Equal(new[] { 1 }, body["sid"].ToObject<int[]>());
            Assert.Equal("am", (string)body["ubt"]);
        }

        // Statements post their form fields in the body and keep their URL params in the query.
        [Fact]
        public async Task FormPost_SendsFormParamsInBody_UrlParamsInQuery()
        {
            // The token "ABC+DEF=" holds characters that must be escaped in the query.
            var method = new GetStatementsMethod { Token = "ABC+DEF=", FromDate = "13/01/2025", ToDate = "15/01/2025", Todaydate = "15/01/2025" };

            var request = await Capture(service => service.Execute(method));

            Assert.Equal(("POST", "/zh-cn/my-account/statement/betting-history/sports/settled-bets"), (request.Method, request.Path));
            // Only "q" comes from the method's token, encoded as ABC%2BDEF%3D; opcode, theme and
            // tzoff are fixed by the class.
            Assert.Equal(
                new[] { "opcode=IXDAZA", "q=ABC%2BDEF%3D", "theme=ixdaza", "tzoff=480" },
                request.Query.Split('&').OrderBy(p => p, StringComparer.Ordinal));
            Assert.StartsWith("application/x-www-form-urlencoded", request.ContentType);
            // Splitting on '=' works because each value is URL-encoded; form field names such as
            // "ctl00$Content$..." are decoded back for lookup.
            var form = request.Body.Split('&').Select(p => p.Split('=')).ToDictionary(p => WebUtility.UrlDecode(p[0]), p => WebUtility.UrlDecode(p[1]));
            // The exact count ensures no extra or missing form fields, such as hidden postback
            // fields.
            Assert.Equal(11, form.Count);
            Assert.Equal("ctl00$Content$ctl00", form["__EVENTTARGET"]);
            // __EVENTARGUMENT must be present even though its value is empty.
            Assert.Equal("", form["__EVENTARGUMENT"]);
            Assert.Equal("13/01/2025", form["ctl00$Content$inputFromDatePicker"]);
            Assert.Equal("0", form["ctl00$Content$InputButn"]);
        }

        sealed class Request
        {
            public string Method, Path, Query, ContentType, Body;
        }

        /// <summary>
        /// Sends one request through NetworkResetService, with the host setting pointing the
        /// code's own sport hosts at a listener on this machine, and returns what arrived.
        /// </summary>
        static async Task<Request> Capture(Func<NetworkResetService, Task> send)
        {
            var port = TestApp.FreePort();
            // The earlier value is saved so the finally block can put it back for later tests.
            var previous = Environment.GetEnvironmentVariable(HostSetting.Variable);
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add($"http://127.0.0.1:{port}/");
                listener.Start();
                // The host setting redirects the sport URLs set below to this listener.
                Environment.SetEnvironmentVariable(HostSetting.Variable, $"http://127.0.0.1:{port}");
                try
                {
                    var service = new NetworkResetService(null, null, null) { SportUrl = "http://sport.example", SportHistoryUrl = "http://sport-history.example" };
                    service.InitHttpClient();
                    // Only one context is awaited, so just the first request sent is recorded.
                    var contextTask = listener.GetContextAsync();
                    var sent = send(service);
                    // If no request arrives within 10 seconds, the test fails instead of hanging.
                    Assert.Same(contextTask, await Task.WhenAny(contextTask, Task.Delay(10000)));
                    var context = contextTask.Result;
                    // RawUrl is split at '?'; with no query, the query is empty.
                    var raw = context.Request.RawUrl.Split('?');
                    var request = new Request
                    {
                        Method = context.Request.HttpMethod,
                        Path = raw[0],
                        Query = raw.Length > 1 ? raw[1] : "",
                        ContentType = context.Request.ContentType,
                        Body = new StreamReader(context.Request.InputStream).ReadToEnd()
                    };
                    // Replying with "{}" gives the pending Execute call a JSON body to finish on.
                    using (var writer = new StreamWriter(context.Response.OutputStream))
                    {
                        writer.Write("{}");
                    }
                    context.Response.Close();
                    // Awaiting the send lets its exceptions fail the test once the response is
                    // closed.
                    await sent;
                    return request;
                }
                finally
                {
                    // The variable is restored even when an assertion throws.
                    Environment.SetEnvironmentVariable(HostSetting.Variable, previous);
                }
            }
        }
    }
}
