using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web.UI;
using System.Web;
using Infragistics.UltraChart.Resources;

namespace Infragistics.WebUI.UltraWebChart
{
	/// <summary>
	/// SecureImagePipe Web Control to pipe control images from the session back to the browser
	/// </summary>
	[ToolboxBitmap(typeof(SecureImagePipe))]
	public class SecureImagePipe : System.Web.UI.Control
	{		
		#region Member Variables

		private ImageFormat imgType = ImageFormat.Png;
		private Infragistics.UltraChart.Shared.Styles.SupportedImageType supportedImageType = DefaultConstants.D_PipedImageType;
		private Infragistics.UltraChart.Shared.Styles.SupportedImageType _ImageType = DefaultConstants.DefImageType;
		private bool pragmaNoCache = DefaultConstants.D_PipedImageNoCache;
		private static Bitmap ErrorImage = new Bitmap(100,100);
		private static bool ImageCreated = false;

		#endregion  //Member Variables

		#region Constructor
		
		/// <summary>
		/// Constructor. Creates the error image if it doesn't exist.
		/// </summary>
		public SecureImagePipe()
		{			
			CreateErrorImage();
		}
		#endregion //Constructor

		#region Methods

		/// <summary>
		/// Creates the error image.
		/// </summary>
		private static void CreateErrorImage()
		{		
			// The image is static and shared by all instances; the flag means it is drawn only by
			// the first constructor call in the app domain.
			if (!ImageCreated)
			{
				using (Graphics g = Graphics.FromImage(ErrorImage))
				using (Pen errPen = new Pen(Color.Red,3))
				using (Brush white = new SolidBrush(Color.White))
				{
					// The 100 by 100 bitmap gets a white fill, a red border inset by one pixel and two
					// corner-to-corner diagonals, with two localized lines of text written over them.
					g.FillRectangle(white, 0,0,99,99);
					g.DrawRectangle(errPen, 1,1,97,97);
					g.DrawLine(errPen, 0,0,100,100);
					g.DrawLine(errPen, 100,0,0,100);                
					using (Font f = new Font("Ariel",14))
					using (Brush b = new SolidBrush(Color.DarkMagenta))
					{
						g.DrawString(SR.GetString("SR_MISSING_IMG_MSG_LINE_1"), f, b, 10 , 25);
						g.DrawString(SR.GetString("SR_MISSING_IMG_MSG_LINE_2"), f, b, 10 , 50);
					}
				}
				// The flag is set only after drawing ends, so an exception during drawing leaves
				// it false and the next constructor draws again.
				ImageCreated = true;
			}
		}
		/// <summary>
		/// Sends the image from the session back to the browser.
		/// </summary>
		/// <param name="output">The html writer to direct output to.</param>
		protected override void Render(HtmlTextWriter output)
		{
			if (!this.IsDesignMode())
			{
				string chartID = Context.Request.QueryString["ChartID"];
				string randomKey = Context.Request.QueryString["KxRx"];
				// Clearing first drops any page markup already buffered, so the response holds
				// only the header and the image bytes.
				Context.Response.Clear();				
				if (pragmaNoCache)
				{
					Context.Response.AddHeader("pragma","no-cache");					
				}
				bool wroteImage = false;
				// The session key is the ChartID and KxRx query values joined by an underscore, so
				// "c1" and "s2" look up "c1_s2"; a missing value adds nothing, which gives keys
				// such as "c1_".
				Bitmap bmp = (Bitmap)Context.Session[chartID + "_" + randomKey ];

				if (bmp != null)
				{
                    StreamTheImage(bmp);
					wroteImage = true;
				}

				if (!wroteImage)
				{
					// Runs when the session holds nothing under the key, whether the ID is wrong
					// or the entry was never stored. The error image is shared by all requests,
					// and a bitmap is saved by one thread at a time.
					lock (ErrorImage)
						StreamTheImage(ErrorImage);
				}

				// A line break follows the image bytes and the response is flushed at once, on
				// both the chart path and the error path.
				Context.Response.Write("\r\n");
				Context.Response.Flush();
			}
			else
			{
				// The design surface shows a placeholder table naming the format instead of an
				// image.
				output.WriteLine("<table cellspacing=5 border=1><tr><td bgcolor=yellow><b>Infragistics SecureImagePipe<sup>TM</sup></b>&nbsp;&nbsp;(image/" + imgType.ToString().ToLower() + ") </td></tr></table>");
			}
		}

		private void StreamTheImage( Bitmap bmp )
		{
            Context.Response.ContentType = "image/" + imgType.ToString().ToLower();

			Stream stream;
			// PNG, TIFF and BMP go through a memory buffer before reaching the response, and any
			// other format is saved straight to the output stream.
			if (imgType == ImageFormat.Png || imgType == ImageFormat.Tiff || imgType == ImageFormat.Bmp)
			{
				stream = new MemoryStream();
			}
			else
			{
				stream = Context.Response.OutputStream;
			}
			// Whatever imgType holds also sets the Content-Type above, so the header and the bytes
			// always describe the same format.
			bmp.Save(stream, imgType);
			if(stream is MemoryStream)
			{
				byte[] binaryImage = ((MemoryStream)stream).ToArray();
				Context.Response.OutputStream.Write(binaryImage, 0, binaryImage.Length);
			}
		}


		#endregion //Methods

		#region Properties

		/// <summary>
		/// The image type to emit
		/// </summary>
		[LocalizedCategory("SR_0")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_1")]
		public Infragistics.UltraChart.Shared.Styles.SupportedImageType ImageType
		{
			set
			{
				this.supportedImageType = value;
				// Values not matched below leave imgType as it was, so output keeps the previous
				// format while the getter returns the new value.
				switch (supportedImageType)
				{
					case Infragistics.UltraChart.Shared.Styles.SupportedImageType.JPEG:
                        this.imgType = System.Drawing.Imaging.ImageFormat.Jpeg;
						break;
					case Infragistics.UltraChart.Shared.Styles.SupportedImageType.BMP:
                        this.imgType = System.Drawing.Imaging.ImageFormat.Bmp;
						break;
					case Infragistics.UltraChart.Shared.Styles.SupportedImageType.PNG:
                        this.imgType = System.Drawing.Imaging.ImageFormat.Png;
						break;
					case Infragistics.UltraChart.Shared.Styles.SupportedImageType.TIFF:
                        this.imgType = System.Drawing.Imaging.ImageFormat.Tiff;
						break;	
				}
			}
			get { return this.supportedImageType; }
		}

		/// <summary>
		/// Flag to determine if the 'pragma' attribute's value of 'no-cache' is emitted to the browser
		/// </summary>
		/// <p class="body">The pragma attribute allows for server side control on client side data caching.
		/// While the "no-cache" value mandates that the client must always request data from the originating 
		/// server instead of using previously cached data, not every browser honors this specification. 
		/// As a general rule, IE tends to honor the pragma value where as NetScape does not.</p>
		[LocalizedCategory("SR_0")]
		[LocalizedDescription("LD_2")]
		public bool PragmaNoCache
		{
			set
			{
				this.pragmaNoCache = value;
			}
			get
			{ 
				return this.pragmaNoCache; 
			}
		}

		/// <summary>
		/// Sets/Gets the ID for this instance
		/// </summary>
		[LocalizedCategory("SR_0")]
		public override string ID
		{
			set
			{
				base.ID = value;
			}
			get
			{
				return base.ID;
			}
		}

		/// <summary>
		/// Returns if the control is in design mode
		/// </summary>
		/// <returns></returns>
		private bool IsDesignMode()
		{	
			// With no site, as at run time, this returns false, so Render streams the image.
			return base.Site != null && base.Site.DesignMode;
		}
		#endregion //Properties

		#region Non Browsable 

		/// <summary>
		/// Toggles the ability to maintain state on the server side
		/// </summary>
		[Browsable(false),EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool EnableViewState
		{
			// View state is always off and cannot be set; this control has no state to keep
			// between requests.
			get { return false; }
		}

		/// <summary>
		/// Returns if the control is visible
		/// </summary>
		[Browsable(false),EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool Visible
		{
			// The page renders only visible controls, so the pipe stays visible: its Render clears
			// the page's markup and writes the image.
			get { return base.Visible; }
		}

        #endregion //Non Browsable

        #region Serialization
        /// <summary>
        /// Indicates whether or not the ImageType property should be persisted.
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeImageType()
        {
            // Only an image type that differs from the piped default is persisted.
            return this.supportedImageType != DefaultConstants.D_PipedImageType;
        }
        /// <summary>
        /// Resets the ImageType property to its default value.
        /// </summary>
        public void ResetSerializeImageType()
        {
            // Set through the property, so imgType follows the default as well.
            this.ImageType = DefaultConstants.D_PipedImageType;
        }
        /// <summary>
        /// Indicates whether or not the PragmaNoCache property should be persisted.
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializePragmaNoCache()
        {
            return this.pragmaNoCache != DefaultConstants.D_PipedImageNoCache;
        }
        #endregion 
    }

    #region SR Singleton Class

    /// <summary>
    /// provides convenience functions to get strings from resources based on a name
    /// </summary>
    internal sealed class SR
    {
        private System.Resources.ResourceManager resources = null;
        private static SR loader = null;

        private SR()
        {
            string baseName = AssemblyRef.BaseResourceName;
            resources = new System.Resources.ResourceManager(baseName, this.GetType().Assembly);
        }

        private static SR GetLoader()
        {
            // The check is repeated inside the lock, so two threads racing on the first call still
            // create just one loader.
            if (loader == null)
            {
                System.Type t = typeof(SR);
                System.Threading.Monitor.Enter(t);
                try
                {
                    if ( loader == null )
                    {
                        loader = new SR();
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(t);
                }
            }
            return loader;
        }

        public static string GetString(string name)
        {
            return GetString(null, name);
        }

        public static string GetString(string name, params object[] args)
        {
            return GetString(null, name, args);
        }

        public static string GetString(System.Globalization.CultureInfo culture, string name)
        {
            return GetString(culture, name, null);
        }

        public static string GetString(System.Globalization.CultureInfo culture, string name, params object[] args)
        {
            SR sys = SR.GetLoader();
            if (sys == null)
                return null;
            string res = sys.resources.GetString(name, culture);

            // Formatting runs only when arguments are passed, so a resource without arguments may
            // contain literal braces.
            if (args != null && args.Length > 0)
					res = string.Format(res, args);

            return res;
        }
    }
    #endregion 

    /// <summary>
    /// LocalizedCategory attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    internal sealed class LocalizedCategoryAttribute : System.ComponentModel.CategoryAttribute
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="category"></param>
        public LocalizedCategoryAttribute(string category)
            : base(category)
        {
        }

        /// <summary>
        /// Returns the localized string
        /// </summary>
        /// <param name="value">String to localize</param>
        /// <returns>Returns a localized string</returns>
        protected override string GetLocalizedString(string value)
        {
            return SR.GetString(value);
        }
    }

    /// <summary>
    /// LocalizedDescription Attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    internal sealed class LocalizedDescriptionAttribute : System.ComponentModel.DescriptionAttribute
    {
        private bool loaded = false;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="description"></param>
        public LocalizedDescriptionAttribute(string description)
            : base(description)
        {
        }

        /// <summary>
        /// Returns the localized string
        /// </summary>
        public override string Description
        {
            get
            {
                // The lookup runs once per attribute instance, and later reads return the cached
                // text.
                if (!loaded)
                {
                    loaded = true;
                    DescriptionValue = SR.GetString(base.Description);
                }
                return base.Description;
            }
        }
    }
}
