using System;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.IO;

namespace Infragistics.WebUI.UltraWebChart
{
	/// <summary>
	/// NOT FOR PUBLIC CONSUMPTION.  Used for design time serialization
	/// of the deployment scenarios.
	/// </summary>
	public class WebDeploymentScenario : Infragistics.UltraChart.Resources.Appearance.ChartAppearance
	{
		private Infragistics.UltraChart.Shared.Styles.ImageDeploymentScenario scenario 
			= Infragistics.UltraChart.Shared.Styles.ImageDeploymentScenario.ASPPage;

		private static String DeffilePath = "ChartImages";

		private static String DefimageURL= "ChartImages/Chart_#SEQNUM(100).jpg";

		private string filePath = WebDeploymentScenario.DeffilePath;

		private string imageURL = WebDeploymentScenario.DefimageURL;

		private string imageURLResolved1 = "";

		private string imageURLResolved2 = "";

		private string filePathResolved1 = "";

		private string filePathResolved2 = "";

		private System.Drawing.Imaging.ImageFormat imageFormat = System.Drawing.Imaging.ImageFormat.Png;
		#region Ultra Specific Code
			#region Properties
		/// <summary>
		/// BECAUSE THIS IS AN INTERNAL PROPERTY USED FOR DESIGN TIME SERIALIZATION,
		/// NO CUSTOM NAMESPACES ARE USED.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		LocalizedDescription("SR_53")
		]
		public String ImageURLResolved1 
		{
			get 
			{
				return this.imageURLResolved1;
			}
		}

		/// <summary>
		/// BECAUSE THIS IS AN INTERNAL PROPERTY USED FOR DESIGN TIME SERIALIZATION,
		/// NO CUSTOM NAMESPACES ARE USED.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		LocalizedDescription("SR_53")
		]
		public String ImageURLResolved2 
		{
			get 
			{
				return this.imageURLResolved2;
			}
		}

		[
		LocalizedDescription("SR_54"),
		NotifyParentProperty(true)
		]
		public string ImageURL 
		{
			get 
			{
				return this.imageURL;
			}
			set 
			{
				this.imageURL = value;
			}
		}

		/// <summary>
		/// Internal method used by the property browser to
		/// query if the value was set.
		/// </summary>
		[ EditorBrowsableAttribute(EditorBrowsableState.Never) ]
		protected bool ShouldSerializeImageURL()
		{
			// A null URL also counts as not set, so it is not serialized.
			return ( this.imageURL != null && this.imageURL.Equals(DefimageURL) == false );
		}

		/// <summary>
		/// Internal method for the property browser's reset context menu item.
		/// </summary>
		[ EditorBrowsableAttribute(EditorBrowsableState.Never) ]
		public void ResetImageURL()
		{
			this.ImageURL = DefimageURL;
		}

		[
		LocalizedDescription("SR_55"),
		NotifyParentProperty(true)
		]
		public String FilePath 
		{
			get 
			{
				return this.filePath;
			}
			set 
			{
				this.filePath = value;
			}
		}

		/// <summary>
		/// Internal method used by the property browser to
		/// query if the value was set.
		/// </summary>
		[ EditorBrowsableAttribute(EditorBrowsableState.Never) ]
		protected bool ShouldSerializeFilePath()
		{
			return ( this.filePath != null && this.filePath.Equals(DeffilePath) == false );
		}

		/// <summary>
		/// Internal method for the property browser's reset context menu item.
		/// </summary>
		[ EditorBrowsableAttribute(EditorBrowsableState.Never) ]
		public void ResetFilePath()
		{
			this.FilePath = DeffilePath;
		}

		/// <summary>
		/// BECAUSE THIS IS AN INTERNAL PROPERTY USED FOR DESIGN TIME SERIALIZATION,
		/// NO CUSTOM NAMESPACES ARE USED.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		]
		public String FilePathResolved1 
		{
			get 
			{
				return this.filePathResolved1;
			}
		}

		/// <summary>
		/// BECAUSE THIS IS AN INTERNAL PROPERTY USED FOR DESIGN TIME SERIALIZATION,
		/// NO CUSTOM NAMESPACES ARE USED.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		]
		public String FilePathResolved2 
		{
			get 
			{
				return this.filePathResolved2;
			}
		}

		[
		LocalizedDescription("SR_56"),
		NotifyParentProperty(true)
		]
		public Infragistics.UltraChart.Shared.Styles.ImageDeploymentScenario Scenario 
		{
			get
			{
				return this.scenario;
			}
			set
			{
				this.scenario = value;
			}
		}

		/// <summary>
		/// Internal method used by the property browser to
		/// query if the value was set.
		/// </summary>
		[ EditorBrowsableAttribute(EditorBrowsableState.Never) ]
		protected bool ShouldSerializeScenario()
		{
			// ASPPage is the default, matching the field initializer, so only other scenarios are
			// written.
			return ( this.Scenario != Infragistics.UltraChart.Shared.Styles.ImageDeploymentScenario.ASPPage );
		}

		/// <summary>
		/// Internal method for the property browser's reset context menu item.
		/// </summary>
		[ EditorBrowsableAttribute(EditorBrowsableState.Never) ]
		public void ResetScenario()
		{
			this.Scenario = Infragistics.UltraChart.Shared.Styles.ImageDeploymentScenario.ASPPage;
		}

		[
		LocalizedDescription("SR_57"),
		NotifyParentProperty(true)
		]
		public System.Drawing.Imaging.ImageFormat ImageType 
		{
			get
			{
				return this.imageFormat;
			}
			set
			{
				this.imageFormat = value;
			}
		}

		/// <summary>
		/// Internal method used by the property browser to
		/// query if the value was set.
		/// </summary>
		[ EditorBrowsableAttribute(EditorBrowsableState.Never) ]
		protected bool ShouldSerializeImageType()
		{
			// Png is the default, matching the field initializer and ResetImageType.
			return ( this.ImageType != System.Drawing.Imaging.ImageFormat.Png );
		}

		/// <summary>
		/// Internal method for the property browser's reset context menu item.
		/// </summary>
		[ EditorBrowsableAttribute(EditorBrowsableState.Never) ]
		public void ResetImageType()
		{
			this.ImageType = System.Drawing.Imaging.ImageFormat.Png;
		}
		#endregion Properties

		#region Methods
		/// <summary>
		/// Internal method used to determine whether the value has changed or not.
		/// </summary>
		[ EditorBrowsableAttribute(EditorBrowsableState.Never) ]
		public bool ShouldSerialize() 
		{
			// Serialized if any one of the four settings differs from its default.
			return this.ShouldSerializeFilePath()
				|| this.ShouldSerializeImageType()
				|| this.ShouldSerializeImageURL()
				|| this.ShouldSerializeScenario();
		}

		/// <summary>
		/// Internal method used by the IDE.  Use custom resetters instead.
		/// </summary>
		[ EditorBrowsableAttribute(EditorBrowsableState.Never) ]
		public void Reset() 
		{
			this.ResetFilePath();
			this.ResetImageType();
			this.ResetImageURL();
			this.ResetScenario();
		}

		#endregion Methods
		#endregion Ultra Specific Code

		#region Constructors
		public WebDeploymentScenario()
		{
		}

		public WebDeploymentScenario(Infragistics.UltraChart.Resources.IChartComponent component ) : base( component )
		{
		}
		#endregion Constructors

		#region Base Class Overrides

		#region ToString
		/// <summary>
		/// Used for displaying the scenario in the property browser.
		/// </summary>		
		public override string ToString()
		{
			return scenario.ToString();
		}
		#endregion ToString

		#endregion Base Class Overrides

		/// <summary>
		/// Works out which numbered image file to write next and fills the four resolved URL and
		/// path fields. mappedPath is the physical folder for the URL's file name. Example with the
		/// default URL "ChartImages/Chart_#SEQNUM(100).jpg": the newest matching file is
		/// Chart_42.jpg, so ImageURLResolved1 becomes "ChartImages/Chart_43.jpg" and
		/// FilePathResolved1 becomes mappedPath joined with "Chart_43.jpg".
		/// </summary>
		public void UpdateCircularFilenames( string mappedPath )
		{
			// Starts at -1 so that when no numbered file is found, the +1 below yields slot 0.
			long mostRecentNumber = -1;	//the highest number updated
			// Stays 1 when the URL has no #SEQNUM token. The search block is then skipped, so this
			// value is not used.
			long numToWrap = 1;			//the file count before wrapping
			string URL = (string) this.imageURL.Clone();
			string virtualPath = "";

			//seperate and sort out the directories as needed
			String[] arrURLDirectories = URL.Split('/');
			// Everything before the last '/' becomes virtualPath, with a trailing '/'. Only the
			// file name is searched on disk. A URL with no '/' leaves virtualPath empty.
			if( arrURLDirectories.Length > 1 )
			{
				for( int i=arrURLDirectories.Length-2; i > -1; i-- )
				{
					virtualPath = arrURLDirectories[i] + "/" + virtualPath;
				}
				URL = arrURLDirectories[arrURLDirectories.Length-1];
			}

			string libUrl = (string) URL.Clone(); //the lib url filter to search for
			string reqURL = (string) URL.Clone(); //the request URL filter to search for
			// Matches "#SEQNUM(n)" with optional spaces, and captures the wrap count n.
			string SequenceNumberExpression = @"#SEQNUM\s*\(\s*(\d+)\s*\)";
			DateTime maxFileDateTime = DateTime.MinValue;

			//are we doing a search?
			if (Regex.Match(URL, SequenceNumberExpression).Success)
			{
				MatchCollection matches = Regex.Matches( URL, SequenceNumberExpression );
				// Only the first token's count is used, although every token is replaced below. A
				// count too large for a long makes Parse throw. A count of 0 makes the modulo
				// below throw DivideByZeroException.
				numToWrap =  long.Parse( matches[0].Groups[1].Value );

				// The file-system wildcard for the disk search. "Chart_#SEQNUM(100).jpg" becomes
				// "Chart_*.jpg*".
				URL = Regex.Replace( URL, SequenceNumberExpression, "*");
				URL += "*";
				// The regex that pulls the number back out of a found file name:
				// "Chart_\s*(\d+)\s*.jpg". The rest of the name is used as a regex without
				// escaping, so its '.' matches any character.
				libUrl = Regex.Replace( libUrl, SequenceNumberExpression, @"\s*(\d+)\s*");
				// Placeholder that is swapped for the chosen number once it is known.
				reqURL = Regex.Replace( reqURL, SequenceNumberExpression, "KXRX");

				String[] paths = Directory.GetFiles(mappedPath, URL);
				foreach( String file in paths )
				{
					Console.WriteLine(file);
					// Matched against the full path returned by GetFiles, not only the file name,
					// and the match is not anchored.
					MatchCollection fileMatches = Regex.Matches( file, libUrl );
					if( fileMatches.Count > 0 && fileMatches[0].Success )
					{
						long currNum = long.Parse( fileMatches[0].Groups[1].Value );				
						DateTime lastMod = System.IO.File.GetLastWriteTime( file );
						// Strictly later wins, so on equal write times the file enumerated first
						// keeps the slot. The newest file is chosen by time, not the highest
						// number.
						if( lastMod.CompareTo( maxFileDateTime ) > 0 )
						{
							maxFileDateTime = lastMod;
							mostRecentNumber = currNum;
						}
					}
				}
				mostRecentNumber = mostRecentNumber + 1;
				// Wraps the slot into 0..numToWrap-1. Example: with 100 slots, newest 99 gives 100
				// % 100 = 0, so the oldest slot is overwritten.
				mostRecentNumber = mostRecentNumber % numToWrap;
				reqURL = reqURL.Replace( "KXRX", mostRecentNumber.ToString() );
			}
		
			//get the virtual path relative to the base url
			this.imageURLResolved1 = virtualPath + reqURL;
			// Joined with the platform's directory separator.
			this.filePathResolved1 = Path.Combine( mappedPath, reqURL );

			// The second pair names a companion file in the same folder, with the file name
			// prefixed by "Base_".
			this.imageURLResolved2 = virtualPath + "Base_" + reqURL;
			this.filePathResolved2 = Path.Combine( mappedPath, "Base_" + reqURL );
		}
	}
}
