// Stand-in for the COM converter server (the ConverterClass that 002's interop declarations describe), which
// cannot be had here: a managed RTF2HTML.IConverter that hands the conversion on to RtfPipe. A file is written
// as a complete HTML document, a string is returned as the HTML body's content. Pictures are written into the
// image folder (which must exist; for ConvertFile the output file's folder) as imageN plus the extension of
// their type and linked as imageSubFolder/imageN; N counts on over the calls of one converter until
// ResetImageCounter restarts it.
namespace RTF2HTML
{
    using System;
    using System.IO;
    using System.Text;
    using RtfPipe;

    /// <summary>
    /// Converts RTF to HTML through RtfPipe, in the place of the COM converter server.
    /// </summary>
    public class ManagedConverter : IConverter
    {
        private int m_ImageCounter;

        public eConvertFileReturn ConvertFile(string RtfFilePath, string OutputPath)
        {
            Stream rtf;
            try
            {
                rtf = File.OpenRead(RtfFilePath);
            }
            catch (Exception)
            {
                return eConvertFileReturn.RTF_OPEN_ERROR;
            }
            string html;
            using (rtf)
            {
                if (rtf.Length == 0)
                {
                    return eConvertFileReturn.RTF_HAS_ZERO_LENGTH;
                }
                try
                {
                    html = this.ToHtml(rtf, Path.GetDirectoryName(Path.GetFullPath(OutputPath)), null, true);
                }
                catch (IOException)
                {
                    // A picture could not be written beside the output file.
                    return eConvertFileReturn.HTML_CREATE_ERROR;
                }
                catch (Exception)
                {
                    return eConvertFileReturn.UNKNOWN_ERROR;
                }
            }
            try
            {
                File.WriteAllText(OutputPath, html, Encoding.UTF8);
            }
            catch (Exception)
            {
                return eConvertFileReturn.HTML_CREATE_ERROR;
            }
            return eConvertFileReturn.CONVERTING_SUCCESSFUL;
        }

        public string ConvertFiletoString(string RtfFilePath, string ImageFolder, string ImageSubFolder)
        {
            using (Stream rtf = File.OpenRead(RtfFilePath))
            {
                return this.ToHtml(rtf, ImageFolder, ImageSubFolder, false);
            }
        }

        public string ConvertString(string strRtf, string ImageFolder, string ImageSubFolder)
        {
            return this.ToHtml(strRtf, ImageFolder, ImageSubFolder, false);
        }

        public void ResetImageCounter()
        {
            this.m_ImageCounter = 0;
        }

        private string ToHtml(RtfSource rtf, string imageFolder, string imageSubFolder, bool fullDocument)
        {
            RtfHtmlSettings settings = new RtfHtmlSettings();
            settings.ImageUriGetter = picture => this.SaveImage(picture, imageFolder, imageSubFolder);
            if (fullDocument)
            {
                settings = settings.WithFullDocument();
            }
            return Rtf.ToHtml(rtf, settings);
        }

        /// <summary>
        /// Writes the picture into the image folder and gives the link to it.
        /// </summary>
        private string SaveImage(Picture picture, string imageFolder, string imageSubFolder)
        {
            this.m_ImageCounter++;
            string fileName = "image" + this.m_ImageCounter + GetExtension(picture.MimeType());
            File.WriteAllBytes(Path.Combine(imageFolder, fileName), picture.Bytes);
            return string.IsNullOrEmpty(imageSubFolder) ? fileName : imageSubFolder.TrimEnd('/') + "/" + fileName;
        }

        private static string GetExtension(string mimeType)
        {
            switch (mimeType)
            {
                case "image/png":
                    return ".png";
                case "image/jpeg":
                    return ".jpg";
                case "image/x-emf":
                    return ".emf";
                case "windows/metafile":
                    return ".wmf";
                case "image/x-pict":
                    return ".pict";
                default:
                    return ".bmp";
            }
        }
    }
}
