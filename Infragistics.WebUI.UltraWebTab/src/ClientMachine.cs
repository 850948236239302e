#region using directives

using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;

#endregion

namespace Infragistics.WebUI.UltraWebTab
{
	#region ClientMachine Class

	/// <summary>
	/// Utility class that encapsulates the detection of the client's browser, it's
	/// version and the client's platform.
	/// </summary>
	internal class ClientMachine
	{
		/// <summary>
		/// Gathers information about the user agent that a page was requested with.
		/// </summary>
		/// <returns>Boolean indicating whether iteration up a page object's control tree by a browser detection routine should
		/// be continued. Specifically, exhaustion of investigatable controls and HttpExceptions thrown while detecting
		/// environmental information should cause false to be returned.</returns>
		public bool FillValues( Control control, bool design )
		{
			// Flags start as uplevel IE so that design time, missing pages or missing capabilities
			// leave an uplevel result.
			IsMac = IsXP = IsSafari = IsIE4 = false;
			IsNetscape = IsNetscape6 = false;
			IsUpLevel = IsIE = true;

			Page page = control.Page;
			if ( page == null || design )
				return true;

			// Any ancestor sited in design mode stops detection the same way as the design
			// argument.
			while ( null != control )
			{
				if ( null != control.Site && control.Site.DesignMode )
					return true;

				control = control.Parent;
			}

			bool foundBrowser;

			try
			{
				// A request with no browser capabilities keeps the uplevel IE defaults and lets
				// the caller keep walking up the tree.
				HttpBrowserCapabilities browserCaps = null == page.Request ? null : page.Request.Browser;

				if ( null == browserCaps )
					return true;

				foundBrowser = false;
				// From here IsIE is set only when the browser name contains "IE".
				IsIE = false;

				major = browserCaps.MajorVersion;
				minor = (int)browserCaps.MinorVersion;

				String browserValue = browserCaps.Browser;

				if ( browserValue.IndexOf( "IE" ) >= 0 )
					IsIE = true;
				else if ( browserValue.IndexOf( "Netscape" ) >= 0 )
					IsNetscape = true;
				else
					foundBrowser = true;

				// A major version of 5 or more counts as uplevel.
				IsUpLevel = major > 4;

				String platformValue = browserCaps.Platform;

				if ( null != platformValue )
				{
					platformValue = platformValue.ToLower( System.Globalization.CultureInfo.InvariantCulture );

					if ( platformValue.IndexOf( "mac" ) >= 0 )
						foundBrowser = IsMac = true;
					else if ( platformValue.IndexOf( "winxp" ) >= 0 )
						IsXP = true;
					else if ( platformValue.IndexOf( "winnt" ) >= 0 )
						platformValue = null; // no informtion about windows version in browserCaps
				}

				if ( null == platformValue || foundBrowser ) // when searching for WinXP version in userAgent
				{
					//Platform: WinXP
					//UserAgent: Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1; NET CLR 1.0.3512)
					//Browser: IE
					//MajorVersion: 4

					//Platform: WinXP
					//UserAgent: Mozilla/5.0 (Windows; U; Windows NT 5.1; en-US; rv:0.9.5) Gecko/20011010
					//Browser: Netscape
					//MajorVersion: 5

					//Platform: WinXP
					//UserAgent: Mozilla/5.0 (Windows; U; Win98; en-US; m18) Gecko/20010122
					//Browser: Netscape
					//MajorVersion: 5

					//Platform: WinXP (Unleashed)
					//UserAgent: Mozilla/5.0 (Windows; U; Win98; en-US; m18) Gecko/20010131 Netscape6/6.01
					//Browser: Netscape
					//MajorVersion: 5

					//Safari 1.2
					//UserAgent: Mozilla/5.0 (Macintosh; U; PPC Mac OS X; de-de) AppleWebKit/125.2 (KHTML, like Gecko) Safari/125.8

					if ( ( platformValue = page.Request.UserAgent ) != null )
					{
						this.IsSafari = platformValue.IndexOf( "Safari" ) >= 0;

						// When the platform was Mac or the browser unrecognised, index stays 0 and
						// the 0 < index test skips the Windows NT scan; only the Safari flag is
						// taken from the user agent.
						int index = foundBrowser ? 0 : platformValue.IndexOf( "Windows NT" );

						// Needs index + 13 in range, since up to three characters after "Windows
						// NT " are read, e.g. "Windows NT 5.1" gives '5', '.', '1'.
						if ( 0 < index && platformValue.Length > index + 13 )
						{
							// Windows NT
							char winVer = platformValue[index + 11];

							// Versions 6 to 9 count as XP or later outright; version 5 only with a
							// minor digit from 1 to 9, so 5.0 does not.
							if ( '5' <= winVer && '9' >= winVer)
							{
								if ( '5' < winVer )
								{
									IsXP = true;
								}
								else if ( '.' == platformValue[index + 12] )
								{
									winVer = platformValue[index + 13];

									if ( '1' <= winVer && '9' >= winVer)
										IsXP = true;
								}
							}
						}
					}
				}

				// Netscape on XP keeps IsXP only for versions 7.1 to 7.9 or 8 and 9; platformValue
				// here may be the platform string or the user agent.
				if ( IsXP && IsNetscape && null != platformValue )
				{
					int index = platformValue.IndexOf( "Netscape/" );

					// index + 11 must be in range because the minor digit after "Netscape/7." is
					// read.
					if ( 0 > index || index + 11 >= platformValue.Length )
						IsXP = false;
					else
					{
						char netscapeMajorVer = platformValue[index + 9];

						if ( '7' == netscapeMajorVer ) // != '6'
						{
							netscapeMajorVer = platformValue[index + 11];

							if ( '1' > netscapeMajorVer || '9' < netscapeMajorVer)
								IsXP = false;
						}
						else if ( '9' < netscapeMajorVer || '7' > netscapeMajorVer)
							IsXP = false;
					}
				}
			}
			catch ( System.Web.HttpException )
			{
				
				// HttpException keeps whatever flags were set so far and asks the caller to
				// continue.
				return true;
			}

			// False tells the caller detection finished and no further walking is needed.
			return false;
		}

		/// <summary>
		/// Indicates whether the browser's major version is higher than 4.
		/// </summary>
		public bool IsUpLevel = true;

		/// <summary>
		/// Indicates whether the algorithm has determined that the browser that
		/// a view-state enabled page was requested by is IE.
		/// </summary>
		public bool IsIE = true;

		/// <summary>
		/// Indicates whether the algorithm has determined that the browser that
		/// a view-state enabled page was requested by is Netscape.
		/// </summary>
		public bool IsNetscape = false;

		/// <summary>
		/// Indicates whether the algorithm has determined that the platform that
		/// a view-state enabled page was requested with is a Macintosh.
		/// </summary>
		public bool IsMac = false;

		/// <summary>
		/// Indicates whether the algorithm has determined that the platform that
		/// a view-state enabled page was requested with is Windows XP.
		/// </summary>
		public bool IsXP = false;

		/// <summary>
		/// Indicates whether the algorithm has determined that the browser that
		/// a view-state enabled page was requested by is Apple Safari.
		/// </summary>
		public bool IsSafari = false;

		/// <summary>
		/// Indicates whether the algorithm has determined that the browser that
		/// a view-state enabled page was requested by is Internet Explorer 4.
		/// </summary>
		public bool IsIE4 = false;

		/// <summary>
		/// Indicates whether the algorithm has determined that the browser that
		/// a view-state enabled page was requested by is Netscape 6.
		/// </summary>
		public bool IsNetscape6 = false;

		/// <summary>
		/// The major version of the requesting client's browser, as deduced by the algorithm implemented by the class.
		/// </summary>
		public int major = 6;

		/// <summary>
		/// The minor version of the requesting client's browser, as deduced by the algorithm implemented by the class.
		/// </summary>
		public int minor = 0;
	}

	#endregion
}
