namespace RTF2HTML
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// CoClass lets "new Converter()" create a ConverterClass.
    /// </summary>
    [ComImport, Guid("1A21ED6E-1BB2-11D9-B234-000D87800515"), CoClass(typeof(ConverterClass))]
    public interface Converter : IConverter, _IConverterEvents_Event
    {
    }

    [ComImport, Guid("1A21ED70-1BB2-11D9-B234-000D87800515"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(4096)]
    public interface _IConverterEvents
    {
    }

    [ComEventInterface(typeof(_IConverterEvents), typeof(_IConverterEvents_EventProvider)), TypeLibType(16)]
    public interface _IConverterEvents_Event
    {
    }

    internal sealed partial class _IConverterEvents_EventProvider
    {
        /// <summary>
        /// Each sink is unadvised by its cookie before the connection point is released. The fields
        /// are then cleared, so a second call returns at the null check.
        /// </summary>
        public void Finalize()
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    return;
                }
                foreach (_IConverterEvents_SinkHelper helper in this.m_aEventSinkHelpers)
                {
                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                }
                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                this.m_ConnectionPoint = null;
                this.m_aEventSinkHelpers = null;
            }
        }
    }
}
