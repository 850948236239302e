using System;
using System.Security.Permissions;

namespace Infragistics.UltraChart.Shared.Exceptions
{
	/// <summary>
	/// Class for  ImageStoreException.
	/// </summary>
	public class ImageStoreException : Exception
	{
		/// <summary>
		/// Default Constructor.
		/// </summary>
		public ImageStoreException() : base()
		{
		}

		/// <summary>
		/// Constructor with exception message.
		/// </summary>
		/// <param name="message">Exception Message</param>
		public ImageStoreException( String message ): base( message )
		{
		}

		/// <summary>
		/// Constructor with exception message and a second exception.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="innerEx">The inner ex.</param>
		public ImageStoreException( string message, Exception innerEx ): base( message, innerEx )
		{
		}

	}
}
