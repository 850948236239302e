using System;
using System.IO;
using RTF2HTML;
using Xunit;

namespace Tests.RTF2HTML
{
	public class ConverterTests : IDisposable
	{
		private const string Text = @"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\pard Plain \b bold\b0  and \i italic\i0 .\par\pard Second.\par}";

		// A 1x1 PNG picture.
		private const string Picture = @"{\pict\pngblip\picw1\pich1 89504e470d0a1a0a0000000d4948445200000001000000010802000000907753de0000000c49444154789c63f8cfc0000003010100c9fe92ef0000000049454e44ae426082}";

		private readonly string dir = Path.Combine(Path.GetTempPath(), "rtf2html-" + Guid.NewGuid().ToString("N"));
		private readonly IConverter converter = new ManagedConverter();

		public ConverterTests()
		{
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		private string WriteRtf(string content)
		{
			string path = Path.Combine(dir, "in.rtf");
			File.WriteAllText(path, content);
			return path;
		}

		private static void AssertConverted(string html)
		{
			Assert.Contains("Plain <strong>bold</strong> and <em>italic</em>.</p>", html);
			Assert.Contains("<p style=\"margin:0;\">Second.</p>", html);
		}

		[Fact]
		public void ConvertFileWritesHtmlDocument()
		{
			string output = Path.Combine(dir, "out.html");

			Assert.Equal(eConvertFileReturn.CONVERTING_SUCCESSFUL, converter.ConvertFile(WriteRtf(Text), output));
			string html = File.ReadAllText(output);
			Assert.StartsWith("<html><body", html);
			AssertConverted(html);
		}

		[Fact]
		public void ConvertFiletoStringReturnsHtml()
		{
			AssertConverted(converter.ConvertFiletoString(WriteRtf(Text), dir, "img"));
		}

		[Fact]
		public void ConvertStringWritesPicturesAndResetRestartsTheirNumbers()
		{
			string rtf = @"{\rtf1\ansi\pard A " + Picture + @" B " + Picture + @"\par}";

			string html = converter.ConvertString(rtf, dir, "pics");
			Assert.Contains("src=\"pics/image1.png\"", html);
			Assert.Contains("src=\"pics/image2.png\"", html);
			Assert.Equal(69, new FileInfo(Path.Combine(dir, "image2.png")).Length);
			Assert.Contains("src=\"pics/image3.png\"", converter.ConvertString(rtf, dir, "pics"));

			converter.ResetImageCounter();
			Assert.Contains("src=\"pics/image1.png\"", converter.ConvertString(rtf, dir, "pics"));
		}

		[Fact]
		public void ConvertFileReturnsErrorCodes()
		{
			string output = Path.Combine(dir, "out.html");

			Assert.Equal(eConvertFileReturn.RTF_OPEN_ERROR, converter.ConvertFile(Path.Combine(dir, "missing.rtf"), output));
			Assert.Equal(eConvertFileReturn.RTF_HAS_ZERO_LENGTH, converter.ConvertFile(WriteRtf(""), output));
			Assert.Equal(eConvertFileReturn.HTML_CREATE_ERROR, converter.ConvertFile(WriteRtf(Text), Path.Combine(dir, "no", "out.html")));
			Assert.False(File.Exists(output));
		}
	}
}
