/*
 * Device platform contract. It reports the platform and app version, reads and clears cookies for
 * a host, and opens URLs or installed apps. It also stores typed values under string keys.
 */
using System;
using System.Collections.Generic;
using System.Net;
using GarreRia.Methods;

namespace GarreRia.Services
{
	public interface IDeviceService
	{
		DeviceType DeviceType { get; }
		string PackageName { get; }
		string VersionName { get; }
		int VersionCode { get; }
        bool IsEvaluateAuthenticate { get; }
        bool IsEvaluateFaceIdAuthenticate { get; }

		List<Cookie> GetCookieList(string host);
		void ClearCookie(string host);

		bool OpenUrl(string url);
        /// <summary>
        /// The result is passed to the completion callback, not returned.
        /// </summary>
        void GoInstalledAPPByURL(string urlSchemel, System.Action<bool> completion);

		/// <summary>
		/// Each stored type has a matching get and set pair that use the same string key.
		/// </summary>
		bool GetDefaultsBool(string key);
		void SetDefaultsBool(string key, bool value);

		int GetDefaultsInteger(string key);
		void SetDefaultsInteger(string key, int value);

		float GetDefaultsFloat(string key);
		void SetDefaultsFloat(string key, float value);

		double GetDefaultsDouble(string key);
		void SetDefaultsDouble(string key, double value);

		string GetDefaultsString(string key);
		void SetDefaultsString(string key, string value);
	}
}
