/*
 * Collects request parameters from a NetMethodBase subclass by reflection: each property marked
 * with a given attribute type lets that attribute produce key/value pairs through
 * ParamAttribute.GetParams(method, property). GetParams<T> merges the pairs into a dictionary,
 * GetFormParams<T> keeps them as a list of strings, and the Post, Form and URL shortcuts pick the
 * attribute type. GetStringContent and both BuildUrl overloads take the URL-attributed pairs and
 * encode them, either as a form-style body or into a URL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;

namespace GarreRia.Helpers
{
    public static class ParameterHelper
    {
        public static Dictionary<string,object> GetPostParams(this Methods.NetMethodBase method)
        {
            return GetParams<Attributes.PostParamAttribute>(method);
        }

        public static List<KeyValuePair<string,string>> GetFormParams(this Methods.NetMethodBase method)
        {
            return GetFormParams<Attributes.FormParamAttribute>(method);
        }

        public static Dictionary<string, object> GetUrlParams(this Methods.NetMethodBase method)
        {
            return method.GetParams<Attributes.URLParamAttribute>();
        }

        public static List<KeyValuePair<string, string>> GetFormParams<T>(this Methods.NetMethodBase method)
        {
            var paramDic = new List<KeyValuePair<string, string>>();
            var properties = method.GetType().GetRuntimeProperties().Where(p => p.GetCustomAttributes(typeof(T), true).Count() > 0);
            foreach (var property in properties)
            {
                // Only the first attribute of type T on a property is used, and inherited
                // attributes count; T must derive from Attributes.ParamAttribute, or this cast
                // throws InvalidCastException.
                var attr = (Attributes.ParamAttribute)property.GetCustomAttributes(typeof(T), true).First();
                var parameters = attr.GetParams(method, property);
                if (parameters != null)
                {
                    foreach (var param in parameters)
                    {
                        // Duplicate keys stay as separate entries, and a null value throws
                        // NullReferenceException here.
                        paramDic.Add(new KeyValuePair<string, string>(param.Key, param.Value.ToString()));
                    }
                }
            }
            return paramDic;
        }

        public static Dictionary<string, object> GetParams<T>(this Methods.NetMethodBase method)
        {
            var paramDic = new Dictionary<string, object>();
            var properties = method.GetType().GetRuntimeProperties().Where(p => p.GetCustomAttributes(typeof(T), true).Count() > 0);
            foreach (var property in properties)
            {
                var attr = (Attributes.ParamAttribute)property.GetCustomAttributes(typeof(T), true).First();
                var parameters = attr.GetParams(method, property);
                if (parameters != null)
                {
                    foreach (var param in parameters)
                    {
                        // A key produced twice keeps the last value seen, so two properties that
                        // both yield "page" leave only the later one.
                        if (paramDic.ContainsKey(param.Key))
                        {
                            paramDic[param.Key] = param.Value;
                        }
                        else
                        {
                            paramDic.Add(param.Key, param.Value);
                        }
                    }
                }
            }
            return paramDic;
        }

        public static StringContent GetStringContent(this Methods.NetMethodBase method)
        {
            var paramDic = method.GetUrlParams();
            // Keys go in unchanged while values are converted and URL-encoded, and
            // Convert.ToString turns null into an empty string, so {q: "a b", n: 2} becomes
            // "q=a+b&n=2".
            return new StringContent(string.Join("&", paramDic.Select(s => string.Format("{0}={1}", s.Key, WebUtility.UrlEncode(Convert.ToString(s.Value))))));
        }

        public static string BuildUrl(this Methods.NetMethodBase method, string url)
        {
            var paramDic = method.GetUrlParams();
            foreach (var item in paramDic)
            {
                // Each encoded value is applied to the url returned by the previous call, one pair
                // after another; a null value throws NullReferenceException.
                url = StringHelper.SetUrlKeyValue(url, item.Key, WebUtility.UrlEncode(item.Value.ToString()));
            }
            return url;
        }

        public static Uri BuildUrl(this Methods.NetMethodBase method, Uri uri)
        {
            // AbsoluteUri needs an absolute Uri; a relative one throws InvalidOperationException.
            return new Uri(method.BuildUrl(uri.AbsoluteUri));
        }
    }
}
