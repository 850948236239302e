// Stand-in for the document library's word-processing document (Aspose.Word): a document loaded from
// a plain text template. Mail merge regions in the template are written
//   {{TableStart:Name}} ... {{Column}} ... {{TableEnd:Name}}
// ExecuteWithRegions(table) repeats each region named after the table once per row, with each
// {{Column}} replaced by the row's value; fields naming no column stay as they are.
// Save(path) writes the merged text; Save(stream, FormatAsposePdf) writes it as the PDF library's XML
// (one Text element per line) for Aspose.Pdf.Pdf.BindXML.
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;

namespace Aspose.Word
{
	/// <summary>
	/// The formats a document saves to.
	/// </summary>
	public enum SaveFormat
	{
		FormatAsposePdf
	}

	/// <summary>
	/// A document made from a text template.
	/// </summary>
	public class Document
	{
		private StringBuilder _text;
		private MailMerge _mailMerge;

		public Document(string fileName)
		{
			_text = new StringBuilder(File.ReadAllText(fileName));
			_mailMerge = new MailMerge(_text);
		}

		public MailMerge MailMerge
		{
			get { return _mailMerge; }
		}

		public void Save(string fileName)
		{
			File.WriteAllText(fileName, _text.ToString());
		}

		public void Save(Stream stream, SaveFormat format)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Encoding = new UTF8Encoding(false);
			settings.CloseOutput = false;
			using(XmlWriter writer = XmlWriter.Create(stream, settings))
			{
				writer.WriteStartElement("Pdf");
				writer.WriteStartElement("Section");
				foreach(string line in _text.ToString().Replace("\r\n", "\n").Split('\n'))
				{
					writer.WriteStartElement("Text");
					writer.WriteElementString("Segment", line);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Mail merge of a document.
	/// </summary>
	public class MailMerge
	{
		private StringBuilder _text;

		internal MailMerge(StringBuilder text)
		{
			_text = text;
		}

		/// <summary>
		/// Fills every region named after the table with one copy per row.
		/// </summary>
		public void ExecuteWithRegions(DataTable dataTable)
		{
			string startMark = "{{TableStart:" + dataTable.TableName + "}}";
			string endMark = "{{TableEnd:" + dataTable.TableName + "}}";
			string text = _text.ToString();
			StringBuilder result = new StringBuilder();
			int position = 0;
			while(true)
			{
				int start = text.IndexOf(startMark, position, StringComparison.Ordinal);
				int end = start < 0 ? -1 : text.IndexOf(endMark, start, StringComparison.Ordinal);
				if(end < 0)
					break;
				result.Append(text, position, start - position);
				string region = text.Substring(start + startMark.Length, end - start - startMark.Length);
				foreach(DataRow row in dataTable.Rows)
				{
					string copy = region;
					foreach(DataColumn column in dataTable.Columns)
						copy = copy.Replace("{{" + column.ColumnName + "}}", Convert.ToString(row[column]));
					result.Append(copy);
				}
				position = end + endMark.Length;
			}
			result.Append(text, position, text.Length - position);
			_text.Length = 0;
			_text.Append(result.ToString());
		}
	}
}
