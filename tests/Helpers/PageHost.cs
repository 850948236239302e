using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;

namespace Tests.Helpers
{
	/// <summary>
	/// Serves the pages of a test site folder in-process (ASP.NET's ApplicationHost) and posts back to them,
	/// keeping the session cookie between requests.
	/// </summary>
	public sealed class PageHost : IDisposable
	{
		/// <summary>A current Chromium, which Mono's browser capabilities report as a down-level browser.</summary>
		public const string Chromium = "Mozilla/5.0 (X11; Linux x86_64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/120.0.0.0 Safari/537.36";

		/// <summary>
		/// Taken around every creation of an application domain: Mono's creation of the domain proxy is
		/// not safe when test classes running in parallel create domains at the same time.
		/// </summary>
		public static readonly object DomainLock = new object();

		/// <summary>
		/// Proxy to the Host inside the ASP.NET application domain.
		/// </summary>
		readonly Host host;
		/// <summary>
		/// Only the name=value part of the last Set-Cookie, sent back on every later request.
		/// </summary>
		string cookie;

		/// <summary>Copies <paramref name="siteFolder"/> (relative to the test output folder) to a new folder with the test assemblies in its bin/.</summary>
		public PageHost(string siteFolder)
		{
			string output = AppDomain.CurrentDomain.BaseDirectory;
			// Each host gets a new folder, so tests never share site files.
			SiteDir = Path.Combine(Path.GetTempPath(), "site-" + Guid.NewGuid().ToString("N"));
			CopyFolder(Path.Combine(output, siteFolder), SiteDir);
			string bin = Directory.CreateDirectory(Path.Combine(SiteDir, "bin")).FullName;
			// The ASP.NET domain loads Host from the site's bin, so this assembly and its
			// references must be copied there.
			foreach (string file in Directory.GetFiles(output).Where(f => f.EndsWith(".dll") || f.EndsWith(".pdb")))
				File.Copy(file, Path.Combine(bin, Path.GetFileName(file)), true);
			lock (DomainLock)
				host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", SiteDir);
		}

		/// <summary>The folder served; tests may write more files into it before requesting them.</summary>
		public string SiteDir { get; private set; }

		public PageResponse Get(string path, string userAgent = null)
		{
			return Send("GET", path, null, userAgent);
		}

		public PageResponse Post(string path, IDictionary<string, string> fields, string userAgent = null)
		{
			// A null field value posts as empty. Names and values are URL-encoded.
			string body = string.Join("&", fields.Select(f => HttpUtility.UrlEncode(f.Key) + "=" + HttpUtility.UrlEncode(f.Value ?? "")));
			return Send("POST", path, Encoding.UTF8.GetBytes(body), userAgent);
		}

		/// <summary>Posts the hidden inputs of <paramref name="previous"/> with the event target, its argument and more fields.</summary>
		public PageResponse PostBack(PageResponse previous, string path, string eventTarget, string eventArgument, IDictionary<string, string> fields = null, string userAgent = null)
		{
			// Hidden inputs carry the page state. Event target, argument and extra fields then
			// overwrite entries of the same name.
			var all = previous.HiddenFields();
			all["__EVENTTARGET"] = eventTarget ?? "";
			all["__EVENTARGUMENT"] = eventArgument ?? "";
			if (fields != null)
				foreach (var f in fields)
					all[f.Key] = f.Value;
			return Post(path, all, userAgent);
		}

		PageResponse Send(string verb, string path, byte[] body, string userAgent)
		{
			string query = "";
			// The worker request takes page and query separately.
			int q = path.IndexOf('?');
			if (q >= 0)
			{
				query = path.Substring(q + 1);
				path = path.Substring(0, q);
			}
			// The page is relative to the application root "/". With no agent given, Chromium is
			// sent, which is down-level here.
			PageResponse response = host.Process(verb, path.TrimStart('/'), query, userAgent ?? Chromium, cookie, body);
			string setCookie;
			if (response.Headers.TryGetValue("Set-Cookie", out setCookie))
				cookie = setCookie.Split(';')[0];
			return response;
		}

		public void Dispose()
		{
			// A folder that cannot be deleted is left behind rather than failing the test.
			try { Directory.Delete(SiteDir, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
		}

		static void CopyFolder(string from, string to)
		{
			Directory.CreateDirectory(to);
			// A missing site folder gives an empty site with only bin/.
			if (!Directory.Exists(from))
				return;
			foreach (string file in Directory.GetFiles(from))
				File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
			foreach (string dir in Directory.GetDirectories(from))
				CopyFolder(dir, Path.Combine(to, Path.GetFileName(dir)));
		}

		/// <summary>Runs inside the ASP.NET application domain.</summary>
		public sealed class Host : MarshalByRefObject
		{
			public PageResponse Process(string verb, string page, string query, string userAgent, string cookie, byte[] body)
			{
				var request = new Request(page, query, verb, userAgent, cookie, body);
				HttpRuntime.ProcessRequest(request);
				// Waits at most 60 seconds for EndOfRequest. On timeout the response still holds
				// status 200 and a null body.
				request.Done.WaitOne(TimeSpan.FromSeconds(60));
				return request.Response;
			}

			public override object InitializeLifetimeService()
			{
				// A null lease keeps the proxy alive however long tests stay idle.
				return null;
			}
		}

		sealed class Request : SimpleWorkerRequest
		{
			readonly string verb, userAgent, cookie;
			readonly byte[] body;
			readonly MemoryStream output = new MemoryStream();
			public readonly PageResponse Response = new PageResponse();
			public readonly System.Threading.ManualResetEvent Done = new System.Threading.ManualResetEvent(false);

			public Request(string page, string query, string verb, string userAgent, string cookie, byte[] body)
				: base(page, query, TextWriter.Null)
			{
				this.verb = verb;
				this.userAgent = userAgent;
				this.cookie = cookie;
				// A missing body posts as zero bytes, so Content-Length is "0".
				this.body = body ?? new byte[0];
				// Stays 200 unless the runtime calls SendStatus.
				Response.Status = 200;
			}

			public override string GetHttpVerbName() { return verb; }

			public override string GetKnownRequestHeader(int index)
			{
				switch (index)
				{
					case HeaderUserAgent: return userAgent;
					case HeaderCookie: return cookie;
					// Form-encoded content type lets the runtime fill Request.Form from the body.
					case HeaderContentType: return verb == "POST" ? "application/x-www-form-urlencoded" : null;
					case HeaderContentLength: return verb == "POST" ? body.Length.ToString() : null;
				}
				return base.GetKnownRequestHeader(index);
			}

			public override byte[] GetPreloadedEntityBody() { return body; }
			/// <summary>
			/// The whole body is preloaded, so nothing is left for ReadEntityBody to read.
			/// </summary>
			public override bool IsEntireEntityBodyIsPreloaded() { return true; }
			public override int ReadEntityBody(byte[] buffer, int size) { return 0; }
			public override void SendStatus(int statusCode, string statusDescription) { Response.Status = statusCode; }

			public override void SendKnownResponseHeader(int index, string value)
			{
				Response.Headers[GetKnownResponseHeaderName(index)] = value;
			}

			public override void SendUnknownResponseHeader(string name, string value)
			{
				Response.Headers[name] = value;
			}

			public override void SendResponseFromMemory(byte[] data, int length) { output.Write(data, 0, length); }

			public override void SendResponseFromMemory(IntPtr data, int length)
			{
				var bytes = new byte[length];
				System.Runtime.InteropServices.Marshal.Copy(data, bytes, 0, length);
				output.Write(bytes, 0, length);
			}

			public override void SendResponseFromFile(string filename, long offset, long length)
			{
				using (var file = File.OpenRead(filename))
				{
					// A negative length means up to the end of the file.
					var bytes = new byte[length < 0 ? file.Length - offset : length];
					file.Seek(offset, SeekOrigin.Begin);
					file.Read(bytes, 0, bytes.Length);
					output.Write(bytes, 0, bytes.Length);
				}
			}

			public override void EndOfRequest()
			{
				Response.BodyBytes = output.ToArray();
				// Decoded as UTF-8 whatever charset the headers name.
				Response.Body = Encoding.UTF8.GetString(Response.BodyBytes);
				Done.Set();
			}
		}
	}

	/// <summary>What a request answered.</summary>
	[Serializable]
	public sealed class PageResponse
	{
		/// <summary>
		/// Serializable, so the response crosses back from the ASP.NET domain by value.
		/// </summary>
		public int Status;
		public string Body;
		public byte[] BodyBytes;
		public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		/// <summary>Name and value of every hidden input in the body.</summary>
		public Dictionary<string, string> HiddenFields()
		{
			var fields = new Dictionary<string, string>();
			// A null body yields no fields.
			foreach (Match input in Regex.Matches(Body ?? "", @"<input\b[^>]*>", RegexOptions.IgnoreCase))
			{
				if (!Regex.IsMatch(input.Value, @"type\s*=\s*[""']?hidden", RegexOptions.IgnoreCase))
					continue;
				// Only double-quoted name and value attributes are recognized. They are
				// HTML-decoded so the raw value is posted back.
				Match name = Regex.Match(input.Value, @"\bname\s*=\s*""([^""]*)""", RegexOptions.IgnoreCase);
				Match value = Regex.Match(input.Value, @"\bvalue\s*=\s*""([^""]*)""", RegexOptions.IgnoreCase);
				if (name.Success)
					fields[HttpUtility.HtmlDecode(name.Groups[1].Value)] = value.Success ? HttpUtility.HtmlDecode(value.Groups[1].Value) : "";
			}
			return fields;
		}
	}
}
