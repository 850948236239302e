// Stand-in for the document library's PDF generator (Aspose.Pdf.Pdf): BindXML reads the XML that
// Aspose.Word.Document.Save(stream, SaveFormat.FormatAsposePdf) writes (from the stream's start), and
// Save writes a plain PDF 1.4 file of its text lines (Helvetica, 50 lines a page). No XSL is taken.
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

namespace Aspose.Pdf
{
	/// <summary>
	/// A PDF document built from the library's XML.
	/// </summary>
	public class Pdf
	{
		private const int _linesPerPage = 50;

		private ArrayList _lines = new ArrayList();
		private bool _isImagesInXmlDeleteNeeded;

		/// <summary>
		/// The value is stored but never read. The library uses it to delete image files named in
		/// the XML once the PDF is made.
		/// </summary>
		public bool IsImagesInXmlDeleteNeeded
		{
			set { _isImagesInXmlDeleteNeeded = value; }
		}

		/// <summary>
		/// Reads the document's text from the XML; one line per Text element.
		/// </summary>
		public void BindXML(Stream xmlStream, Stream xslStream)
		{
			if(xmlStream.CanSeek)
				xmlStream.Position = 0;
			XmlDocument xml = new XmlDocument();
			xml.XmlResolver = null;
			xml.Load(xmlStream);
			_lines.Clear();
			foreach(XmlNode text in xml.SelectNodes("/Pdf/Section/Text"))
				_lines.Add(text.InnerText);
		}

		public void Save(string fileName)
		{
			Encoding latin1 = Encoding.GetEncoding("ISO-8859-1");
			MemoryStream pdf = new MemoryStream();
			ArrayList offsets = new ArrayList();
			int pageCount = Math.Max(1, (_lines.Count + _linesPerPage - 1) / _linesPerPage);

			Write(pdf, latin1, "%PDF-1.4\n");
			StringBuilder kids = new StringBuilder();
			for(int i = 0; i < pageCount; i++)
				kids.Append(4 + 2 * i).Append(" 0 R ");
			WriteObject(pdf, latin1, offsets, "<< /Type /Catalog /Pages 2 0 R >>");
			WriteObject(pdf, latin1, offsets, "<< /Type /Pages /Kids [" + kids.ToString().Trim() + "] /Count " + pageCount + " >>");
			WriteObject(pdf, latin1, offsets, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
			for(int i = 0; i < pageCount; i++)
			{
				StringBuilder content = new StringBuilder("BT\n/F1 11 Tf\n14 TL\n50 792 Td\n");
				for(int j = i * _linesPerPage; j < Math.Min(_lines.Count, (i + 1) * _linesPerPage); j++)
					content.Append("T* (").Append(Escape((string)_lines[j])).Append(") Tj\n");
				content.Append("ET\n");
				WriteObject(pdf, latin1, offsets, "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * i) + " 0 R >>");
				WriteObject(pdf, latin1, offsets, "<< /Length " + latin1.GetByteCount(content.ToString()) + " >>\nstream\n" + content + "endstream");
			}

			long xref = pdf.Length;
			StringBuilder trailer = new StringBuilder();
			trailer.Append("xref\n0 ").Append(offsets.Count + 1).Append("\n0000000000 65535 f \n");
			foreach(long offset in offsets)
				trailer.Append(offset.ToString("0000000000")).Append(" 00000 n \n");
			trailer.Append("trailer\n<< /Size ").Append(offsets.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
			Write(pdf, latin1, trailer.ToString());
			File.WriteAllBytes(fileName, pdf.ToArray());
		}

		private static void WriteObject(MemoryStream pdf, Encoding encoding, ArrayList offsets, string body)
		{
			offsets.Add(pdf.Length);
			Write(pdf, encoding, offsets.Count + " 0 obj\n" + body + "\nendobj\n");
		}

		private static void Write(MemoryStream pdf, Encoding encoding, string text)
		{
			byte[] bytes = encoding.GetBytes(text);
			pdf.Write(bytes, 0, bytes.Length);
		}

		private static string Escape(string line)
		{
			return line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)").Replace("\t", "    ");
		}
	}
}
