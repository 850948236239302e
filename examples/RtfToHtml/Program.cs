// Example for part 002: converts the RTF file given as the first argument to HTML through RTF2HTML.IConverter
// (served here by the managed stand-in of stubs/RTF2HTML). With a second argument the HTML is written to that
// file (pictures beside it), else it is printed (pictures into the current folder).
namespace RtfToHtml
{
    using System;
    using RTF2HTML;

    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1 || args.Length > 2)
            {
                Console.Error.WriteLine("usage: RtfToHtml.exe FILE.rtf [OUTPUT.html]");
                return 2;
            }
            IConverter converter = new ManagedConverter();
            if (args.Length == 2)
            {
                eConvertFileReturn result = converter.ConvertFile(args[0], args[1]);
                Console.Error.WriteLine(result);
                return result == eConvertFileReturn.CONVERTING_SUCCESSFUL ? 0 : 1;
            }
            Console.WriteLine(converter.ConvertFiletoString(args[0], Environment.CurrentDirectory, ""));
            return 0;
        }
    }
}
