/*
 * Declares managed COM bindings for a native converter that takes RTF from a file path or a string
 * and returns a status code or a string, with folder arguments for images. IConverter lists the
 * dispatch methods, and ConverterClass is the coclass whose extern members the runtime forwards to
 * the COM object under the same DispIds. The enums fix the numeric result and option values. The
 * event provider wraps a connection point container supplied at construction, and Init must run
 * before its connection point or sink list is used.
 */
namespace RTF2HTML
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("1A21ED6E-1BB2-11D9-B234-000D87800515"), TypeLibType(4160)]
    public interface IConverter
    {
        /// <summary>
        /// The status comes back as an eConvertFileReturn value, and both paths cross as BSTRs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        eConvertFileReturn ConvertFile([In, MarshalAs(UnmanagedType.BStr)] string RtfFilePath, [MarshalAs(UnmanagedType.BStr)] string OutputPath);
        /// <summary>
        /// The result is a BSTR that is marshalled back to a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(13)][return: MarshalAs(UnmanagedType.BStr)]
        string ConvertFiletoString([In, MarshalAs(UnmanagedType.BStr)] string RtfFilePath, [MarshalAs(UnmanagedType.BStr)] string ImageFolder, [MarshalAs(UnmanagedType.BStr)] string ImageSubFolder);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(14)][return: MarshalAs(UnmanagedType.BStr)]
        string ConvertString([In, MarshalAs(UnmanagedType.BStr)] string strRtf, [MarshalAs(UnmanagedType.BStr)] string ImageFolder, [MarshalAs(UnmanagedType.BStr)] string ImageSubFolder);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(18)]
        void ResetImageCounter();
    }

    /// <summary>
    /// The values are set explicitly because the native side returns them as plain integers: 0
    /// means success and 1 to 5 are distinct failures.
    /// </summary>
    public enum eConvertFileReturn
    {
        CONVERTING_SUCCESSFUL = 0,
        NOT_ENOUGH_MEMORY = 1,
        HTML_CREATE_ERROR = 2,
        RTF_OPEN_ERROR = 3,
        RTF_HAS_ZERO_LENGTH = 4,
        UNKNOWN_ERROR = 5
    }

    /// <summary>
    /// The values are implicit, running from Windows_1250 = 0 to UTF_8 = 19, so inserting or
    /// reordering a member renumbers every member after it.
    /// </summary>
    public enum eEncoding
    {
        Windows_1250,
        Windows_1251,
        Windows_1252,
        Windows_1253,
        Windows_1254,
        Windows_1255,
        Windows_1256,
        Windows_1257,
        Windows_1258,
        ISO_8859_1,
        ISO_8859_2,
        ISO_8859_3,
        ISO_8859_4,
        ISO_8859_5,
        ISO_8859_6,
        ISO_8859_7,
        ISO_8859_8,
        ISO_8859_9,
        KOI8_R,
        UTF_8
    }

    public enum eHtmlParts
    {
        Html_completely,
        Html_body
    }

    public enum eOutputFormat
    {
        Xhtml,
        Html,
        Html_with_CSS
    }

    /// <summary>
    /// The ComSourceInterfaces string is a list of names ended by null characters, and this one
    /// names a single event interface.
    /// </summary>
    [ComImport, TypeLibType(2), Guid("1A21ED6F-1BB2-11D9-B234-000D87800515"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("RTF2HTML._IConverterEvents\0\0")]
    public class ConverterClass : IConverter, Converter, _IConverterEvents_Event
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        public virtual extern eConvertFileReturn ConvertFile([In, MarshalAs(UnmanagedType.BStr)] string RtfFilePath, [MarshalAs(UnmanagedType.BStr)] string OutputPath);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(13)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ConvertFiletoString([In, MarshalAs(UnmanagedType.BStr)] string RtfFilePath, [MarshalAs(UnmanagedType.BStr)] string ImageFolder, [MarshalAs(UnmanagedType.BStr)] string ImageSubFolder);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(14)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ConvertString([In, MarshalAs(UnmanagedType.BStr)] string strRtf, [MarshalAs(UnmanagedType.BStr)] string ImageFolder, [MarshalAs(UnmanagedType.BStr)] string ImageSubFolder);
        /// <summary>
        /// 0x12 is 18, the same DispId that IConverter gives ResetImageCounter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12)]
        public virtual extern void ResetImageCounter();
    }

    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IConverterEvents_SinkHelper : _IConverterEvents
    {
        /// <summary>
        /// Starts at 0 and stays 0 until a connection cookie is stored here.
        /// </summary>
        public int m_dwCookie;

        internal _IConverterEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
        }
    }

    internal sealed partial class _IConverterEvents_EventProvider : _IConverterEvents_Event, IDisposable
    {
        private UCOMIConnectionPoint m_ConnectionPoint;
        private ArrayList m_aEventSinkHelpers;
        private UCOMIConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// The cast throws if RetVal does not implement the container interface, and the
        /// constructor does not call Init.
        /// </summary>
        public _IConverterEvents_EventProvider(object RetVal)
        {
            this.m_ConnectionPointContainer = (UCOMIConnectionPointContainer) RetVal;
        }

        private void Init()
        {
            UCOMIConnectionPoint ppCP = null;
            // The event interface id is built from raw bytes and passed by ref, as
            // FindConnectionPoint requires.
            Guid riid = new Guid(new byte[] { 
                0x70, 0xed, 0x21, 0x1a, 0xb2, 0x1b, 0xd9, 0x11, 0xb2, 0x34, 0, 13, 0x87, 0x80, 5, 0x15
             });
            this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out ppCP);
            this.m_ConnectionPoint = ppCP;
            // Each call creates a new list, so any sink helpers held before are dropped.
            this.m_aEventSinkHelpers = new ArrayList();
        }

        public void Dispose()
        {
            // GC.SuppressFinalize runs after the explicit Finalize call so that the collector does
            // not finalize the object a second time.
            this.Finalize();
            GC.SuppressFinalize(this);
        }
    }
}
