// Stand-in for the document library's licence classes (Aspose.Word.License, Aspose.Pdf.License).
// No licence is accepted here: SetLicense always refuses, with FileNotFoundException when there is no
// such file and InvalidOperationException otherwise.
using System;
using System.IO;

namespace Aspose.Word
{
	/// <summary>
	/// The word-processing library's licence.
	/// </summary>
	public class License
	{
		public void SetLicense(string licenseName)
		{
			LicenseCheck.Refuse(licenseName);
		}
	}
}

namespace Aspose.Pdf
{
	/// <summary>
	/// The PDF library's licence.
	/// </summary>
	public class License
	{
		public void SetLicense(string licenseName)
		{
			Aspose.Word.LicenseCheck.Refuse(licenseName);
		}
	}
}

namespace Aspose.Word
{
	internal class LicenseCheck
	{
		internal static void Refuse(string licenseName)
		{
			if(!File.Exists(licenseName))
				throw new FileNotFoundException("Cannot find the licence file.", licenseName);
			throw new InvalidOperationException("The licence " + licenseName + " is not accepted.");
		}
	}
}
