using System;
using System.Collections;
using System.Web;
using System.Web.UI;

namespace Infragistics.WebUI.Shared.Util
{
	/// <summary>
	/// Resolves the URLs of the client files (scripts, images) and registers script includes
	/// with the page once per key. The directories can be set for the application in the config
	/// section "infragistics.web" (keys javaScriptDirectory and imageDirectory); they replace the
	/// directory of a default URL.
	/// </summary>
	public sealed class ClientScript
	{
		/// <summary>
		/// The key under which the common script (ig_csom.js) is registered.
		/// </summary>
		private const string CommonScriptKey = "IGCommonScript";

		private ClientScript()
		{
		}

		private static string GetConfigDirectory(string key)
		{
			Hashtable config = null;
			try
			{
				config = System.Configuration.ConfigurationSettings.GetConfig("infragistics.web") as Hashtable;
			}
			catch (System.Configuration.ConfigurationException)
			{
			}
			if (config == null)
				return null;
			string dir = config[key] as string;
			if (dir == null || dir.Length == 0)
				return null;
			return (dir + "/").Replace("//", "/");
		}

		/// <summary>
		/// The URL as the browser can load it: "~/" is resolved against the application path, a
		/// relative path against the control's directory; rooted URLs and URLs with a scheme stay
		/// as they are. Never null.
		/// </summary>
		public static string ResolveUrl(string url, Control control)
		{
			if (url == null || url.Length == 0)
				return String.Empty;
			url = url.Replace('\\', '/');
			if (url.StartsWith("~"))
			{
				string app = HttpRuntime.AppDomainAppVirtualPath;
				if (app == null || app.Length == 0)
					app = "/";
				if (!app.EndsWith("/"))
					app += "/";
				return app + url.Substring(url.StartsWith("~/") ? 2 : 1);
			}
			if (url[0] == '/' || url.IndexOf(':') > 0 || control == null)
				return url;
			try
			{
				string resolved = control.ResolveUrl(url);
				if (resolved != null && resolved.Length > 0)
					return resolved;
			}
			catch (HttpException)
			{
			}
			catch (ArgumentException)
			{
			}
			return url;
		}

		/// <summary>
		/// The resolved image directory, ending in "/". The configured imageDirectory replaces
		/// the default "/ig_common/images/".
		/// </summary>
		public static string ResolveImageDirectory(string directory, Control control)
		{
			if (directory == null || directory.Length == 0 || directory == "/ig_common/images/")
			{
				string configured = GetConfigDirectory("imageDirectory");
				if (configured != null)
					directory = configured;
				else if (directory == null || directory.Length == 0)
					directory = "/ig_common/images/";
			}
			directory = ResolveUrl(directory, control);
			if (!directory.EndsWith("/"))
				directory += "/";
			return directory;
		}

		/// <summary>
		/// Registers a script include (&lt;script src&gt;) with the control's page once under key.
		/// When url is the defaultUrl, a directory (the given one, else the configured
		/// javaScriptDirectory) replaces its directory in front of fileName.
		/// </summary>
		public static void ResolveAndRegisterClientScriptInclude(string defaultUrl, string directory, string url, string fileName, Control control, string key)
		{
			if (control == null || control.Page == null)
				return;
			if (url == null || url.Length == 0)
				url = defaultUrl;
			if (url == defaultUrl && fileName != null && fileName.Length > 0)
			{
				string dir = directory != null && directory.Length > 0 ? (directory + "/").Replace("//", "/") : GetConfigDirectory("javaScriptDirectory");
				if (dir != null)
					url = dir + fileName;
			}
			Register(control.Page, key, ResolveUrl(url, control));
		}

		/// <summary>
		/// Registers the common script (ig_csom.js, at url) with the page once; the configured
		/// javaScriptDirectory replaces the directory of the default URL.
		/// </summary>
		public static void RegisterCommonScriptResource(Page page, string url)
		{
			if (page == null)
				return;
			const string defaultUrl = "/ig_common/20043/scripts/ig_csom.js";
			if (url == null || url.Length == 0)
				url = defaultUrl;
			if (url == defaultUrl)
			{
				string dir = GetConfigDirectory("javaScriptDirectory");
				if (dir != null)
					url = dir + "ig_csom.js";
			}
			Register(page, CommonScriptKey, ResolveUrl(url, page));
		}

		private static void Register(Page page, string key, string url)
		{
			if (url.Length == 0 || page.ClientScript.IsClientScriptIncludeRegistered(typeof(ClientScript), key))
				return;
			page.ClientScript.RegisterClientScriptInclude(typeof(ClientScript), key, url);
		}
	}
}
