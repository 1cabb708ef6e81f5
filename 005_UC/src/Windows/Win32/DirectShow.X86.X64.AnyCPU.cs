using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Windows.Win32.Foundation;
using Windows.Win32.Media.MediaFoundation;

namespace Windows.Win32
{
    namespace Media.DirectShow
    {
        /// <summary>Enumerates the filters in a Filter Graph.</summary>
        [SupportedOSPlatform("windows5.0")]
        [Guid("56A86893-0AD4-11CE-B03A-0020AF0BA770")]
        [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
        internal unsafe partial struct IEnumFilters : IVTable<IEnumFilters, IEnumFilters.Vtbl>, IVTable, IComIID
        {
            private void** lpVtbl;

            [OverloadResolutionPriority(1)]
            internal HRESULT QueryInterface(in Guid riid, out void* ppvObject)
            {
                fixed (void** ppvObjectLocal = &ppvObject)
                {
                    fixed (Guid* riidLocal = &riid)
                    {
                        return QueryInterface(riidLocal, ppvObjectLocal);
                    }
                }
            }

            [OverloadResolutionPriority(1)]
            internal HRESULT Next(uint cFilters, IBaseFilter** ppFilter, out uint pcFetched)
            {
                fixed (uint* pcFetchedLocal = &pcFetched)
                {
                    return this.Next(cFilters, ppFilter, pcFetchedLocal);
                }
            }

            internal HRESULT Next(uint cFilters, IBaseFilter** ppFilter)
            {
                return this.Next(cFilters, ppFilter, null);
            }

            [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
            private static HRESULT Next(IEnumFilters* pThis, uint cFilters, IBaseFilter** ppFilter, [Optional] uint* pcFetched)
            {
                try
                {
                    HRESULT hr = ComHelpers.UnwrapCCW<IEnumFilters, IEnumFilters.Interface>(pThis, out IEnumFilters.Interface comObject);
                    if (hr.Failed)
                    {
                        return hr;
                    }
                    return comObject.Next(cFilters, ppFilter, pcFetched);
                }
                catch (Exception ex)
                {
                    return (HRESULT)ex.HResult;
                }
            }

            [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
            private static HRESULT Skip(IEnumFilters* pThis, uint cFilters)
            {
                try
                {
                    HRESULT hr = ComHelpers.UnwrapCCW<IEnumFilters, IEnumFilters.Interface>(pThis, out IEnumFilters.Interface comObject);
                    if (hr.Failed)
                    {
                        return hr;
                    }
                    return comObject.Skip(cFilters);
                }
                catch (Exception ex)
                {
                    return (HRESULT)ex.HResult;
                }
            }

            [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
            private static HRESULT Reset(IEnumFilters* pThis)
            {
                try
                {
                    HRESULT hr = ComHelpers.UnwrapCCW<IEnumFilters, IEnumFilters.Interface>(pThis, out IEnumFilters.Interface comObject);
                    if (hr.Failed)
                    {
                        return hr;
                    }
                    return comObject.Reset();
                }
                catch (Exception ex)
                {
                    return (HRESULT)ex.HResult;
                }
            }

            [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
            private static HRESULT Clone(IEnumFilters* pThis, IEnumFilters** ppEnum)
            {
                try
                {
                    HRESULT hr = ComHelpers.UnwrapCCW<IEnumFilters, IEnumFilters.Interface>(pThis, out IEnumFilters.Interface comObject);
                    if (hr.Failed)
                    {
                        return hr;
                    }
                    return comObject.Clone(ppEnum);
                }
                catch (Exception ex)
                {
                    return (HRESULT)ex.HResult;
                }
            }

            internal HRESULT QueryInterface<T>(out T* ppv)
                where T : unmanaged
            {
                Guid riid = typeof(T).GUID;
                void* ppvObject;
                HRESULT hr = QueryInterface(&riid, &ppvObject);
                if (hr.Succeeded)
                {
                    ppv = (T*)ppvObject;
                }
                else
                {
                    ppv = null;
                }
                return hr;
            }

            internal static readonly Guid IID_Guid = new Guid(0x56A86893, 0x0AD4, 0x11CE, 0xB0, 0x3A, 0x00, 0x20, 0xAF, 0x0B, 0xA7, 0x70);

            [ComImport]
            [Guid("56A86893-0AD4-11CE-B03A-0020AF0BA770")]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            [SupportedOSPlatform("windows5.0")]
            internal interface Interface
            {
                [PreserveSig]
                HRESULT Next(uint cFilters, IBaseFilter** ppFilter, [Optional] uint* pcFetched);

                [PreserveSig]
                HRESULT Skip(uint cFilters);

                [PreserveSig]
                HRESULT Reset();

                [PreserveSig]
                HRESULT Clone(IEnumFilters** ppEnum);
            }

            internal struct Vtbl
            {
                internal delegate* unmanaged[Stdcall]<IEnumFilters*, Guid*, void**, HRESULT> QueryInterface_1;
                internal delegate* unmanaged[Stdcall]<IEnumFilters*, uint> AddRef_2;
                internal delegate* unmanaged[Stdcall]<IEnumFilters*, uint> Release_3;
                internal delegate* unmanaged[Stdcall]<IEnumFilters*, uint, IBaseFilter**, uint*, HRESULT> Next_4;
                internal delegate* unmanaged[Stdcall]<IEnumFilters*, uint, HRESULT> Skip_5;
                internal delegate* unmanaged[Stdcall]<IEnumFilters*, HRESULT> Reset_6;
                internal delegate* unmanaged[Stdcall]<IEnumFilters*, IEnumFilters**, HRESULT> Clone_7;
            }
        }

        /// <summary>Provides methods for building a filter graph.</summary>
        [SupportedOSPlatform("windows5.0")]
        [Guid("56A8689F-0AD4-11CE-B03A-0020AF0BA770")]
        [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
        internal unsafe partial struct IFilterGraph : IVTable<IFilterGraph, IFilterGraph.Vtbl>, IVTable, IComIID
        {
            private void** lpVtbl;

            [OverloadResolutionPriority(1)]
            internal HRESULT QueryInterface(in Guid riid, out void* ppvObject)
            {
                fixed (void** ppvObjectLocal = &ppvObject)
                {
                    fixed (Guid* riidLocal = &riid)
                    {
                        return QueryInterface(riidLocal, ppvObjectLocal);
                    }
                }
            }

            [OverloadResolutionPriority(1)]
            internal HRESULT AddFilter(IBaseFilter* pFilter, string pName)
            {
                fixed (char* pNameLocal = pName)
                {
                    return this.AddFilter(pFilter, new PCWSTR(pNameLocal));
                }
            }

            [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
            private static HRESULT AddFilter(IFilterGraph* pThis, IBaseFilter* pFilter, PCWSTR pName)
            {
                try
                {
                    HRESULT hr = ComHelpers.UnwrapCCW<IFilterGraph, IFilterGraph.Interface>(pThis, out IFilterGraph.Interface comObject);
                    if (hr.Failed)
                    {
                        return hr;
                    }
                    return comObject.AddFilter(pFilter, pName);
                }
                catch (Exception ex)
                {
                    return (HRESULT)ex.HResult;
                }
            }

            [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
            private static HRESULT RemoveFilter(IFilterGraph* pThis, IBaseFilter* pFilter)
            {
                try
                {
                    HRESULT hr = ComHelpers.UnwrapCCW<IFilterGraph, IFilterGraph.Interface>(pThis, out IFilterGraph.Interface comObject);
                    if (hr.Failed)
                    {
                        return hr;
                    }
                    return comObject.RemoveFilter(pFilter);
                }
                catch (Exception ex)
                {
                    return (HRESULT)ex.HResult;
                }
            }

            [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
            private static HRESULT EnumFilters(IFilterGraph* pThis, IEnumFilters** ppEnum)
            {
                try
                {
                    HRESULT hr = ComHelpers.UnwrapCCW<IFilterGraph, IFilterGraph.Interface>(pThis, out IFilterGraph.Interface comObject);
                    if (hr.Failed)
                    {
                        return hr;
                    }
                    return comObject.EnumFilters(ppEnum);
                }
                catch (Exception ex)
                {
                    return (HRESULT)ex.HResult;
                }
            }

            [OverloadResolutionPriority(1)]
            internal HRESULT FindFilterByName(string pName, IBaseFilter** ppFilter)
            {
                fixed (char* pNameLocal = pName)
                {
                    return this.FindFilterByName(new PCWSTR(pNameLocal), ppFilter);
                }
            }

            [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
            private static HRESULT FindFilterByName(IFilterGraph* pThis, PCWSTR pName, IBaseFilter** ppFilter)
            {
                try
                {
                    HRESULT hr = ComHelpers.UnwrapCCW<IFilterGraph, IFilterGraph.Interface>(pThis, out IFilterGraph.Interface comObject);
                    if (hr.Failed)
                    {
                        return hr;
                    }
                    return comObject.FindFilterByName(pName, ppFilter);
                }
                catch (Exception ex)
                {
                    return (HRESULT)ex.HResult;
                }
            }

            [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
            private static HRESULT ConnectDirect(IFilterGraph* pThis, IPin* ppinOut, IPin* ppinIn, [Optional] AM_MEDIA_TYPE* pmt)
            {
                try
                {
                    HRESULT hr = ComHelpers.UnwrapCCW<IFilterGraph, IFilterGraph.Interface>(pThis, out IFilterGraph.Interface comObject);
                    if (hr.Failed)
                    {
                        return hr;
                    }
                    return comObject.ConnectDirect(ppinOut, ppinIn, pmt);
                }
                catch (Exception ex)
                {
                    return (HRESULT)ex.HResult;
                }
            }

            [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
            private static HRESULT Reconnect(IFilterGraph* pThis, IPin* ppin)
            {
                try
                {
                    HRESULT hr = ComHelpers.UnwrapCCW<IFilterGraph, IFilterGraph.Interface>(pThis, out IFilterGraph.Interface comObject);
                    if (hr.Failed)
                    {
                        return hr;
                    }
                    return comObject.Reconnect(ppin);
                }
                catch (Exception ex)
                {
                    return (HRESULT)ex.HResult;
                }
            }

            [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
            private static HRESULT Disconnect(IFilterGraph* pThis, IPin* ppin)
            {
                try
                {
                    HRESULT hr = ComHelpers.UnwrapCCW<IFilterGraph, IFilterGraph.Interface>(pThis, out IFilterGraph.Interface comObject);
                    if (hr.Failed)
                    {
                        return hr;
                    }
                    return comObject.Disconnect(ppin);
                }
                catch (Exception ex)
                {
                    return (HRESULT)ex.HResult;
                }
            }

            [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
            private static HRESULT SetDefaultSyncSource(IFilterGraph* pThis)
            {
                try
                {
                    HRESULT hr = ComHelpers.UnwrapCCW<IFilterGraph, IFilterGraph.Interface>(pThis, out IFilterGraph.Interface comObject);
                    if (hr.Failed)
                    {
                        return hr;
                    }
                    return comObject.SetDefaultSyncSource();
                }
                catch (Exception ex)
                {
                    return (HRESULT)ex.HResult;
                }
            }

            internal HRESULT QueryInterface<T>(out T* ppv)
                where T : unmanaged
            {
                Guid riid = typeof(T).GUID;
                void* ppvObject;
                HRESULT hr = QueryInterface(&riid, &ppvObject);
                if (hr.Succeeded)
                {
                    ppv = (T*)ppvObject;
                }
                else
                {
                    ppv = null;
                }
                return hr;
            }

            internal static readonly Guid IID_Guid = new Guid(0x56A8689F, 0x0AD4, 0x11CE, 0xB0, 0x3A, 0x00, 0x20, 0xAF, 0x0B, 0xA7, 0x70);

            [ComImport]
            [Guid("56A8689F-0AD4-11CE-B03A-0020AF0BA770")]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            [SupportedOSPlatform("windows5.0")]
            internal interface Interface
            {
                [PreserveSig]
                HRESULT AddFilter(IBaseFilter* pFilter, PCWSTR pName);

                [PreserveSig]
                HRESULT RemoveFilter(IBaseFilter* pFilter);

                [PreserveSig]
                HRESULT EnumFilters(IEnumFilters** ppEnum);

                [PreserveSig]
                HRESULT FindFilterByName(PCWSTR pName, IBaseFilter** ppFilter);

                [PreserveSig]
                HRESULT ConnectDirect(IPin* ppinOut, IPin* ppinIn, [Optional] AM_MEDIA_TYPE* pmt);

                [PreserveSig]
                HRESULT Reconnect(IPin* ppin);

                [PreserveSig]
                HRESULT Disconnect(IPin* ppin);

                [PreserveSig]
                HRESULT SetDefaultSyncSource();
            }

            internal struct Vtbl
            {
                internal delegate* unmanaged[Stdcall]<IFilterGraph*, Guid*, void**, HRESULT> QueryInterface_1;
                internal delegate* unmanaged[Stdcall]<IFilterGraph*, uint> AddRef_2;
                internal delegate* unmanaged[Stdcall]<IFilterGraph*, uint> Release_3;
                internal delegate* unmanaged[Stdcall]<IFilterGraph*, IBaseFilter*, PCWSTR, HRESULT> AddFilter_4;
                internal delegate* unmanaged[Stdcall]<IFilterGraph*, IBaseFilter*, HRESULT> RemoveFilter_5;
                internal delegate* unmanaged[Stdcall]<IFilterGraph*, IEnumFilters**, HRESULT> EnumFilters_6;
                internal delegate* unmanaged[Stdcall]<IFilterGraph*, PCWSTR, IBaseFilter**, HRESULT> FindFilterByName_7;
                internal delegate* unmanaged[Stdcall]<IFilterGraph*, IPin*, IPin*, AM_MEDIA_TYPE*, HRESULT> ConnectDirect_8;
                internal delegate* unmanaged[Stdcall]<IFilterGraph*, IPin*, HRESULT> Reconnect_9;
                internal delegate* unmanaged[Stdcall]<IFilterGraph*, IPin*, HRESULT> Disconnect_10;
                internal delegate* unmanaged[Stdcall]<IFilterGraph*, HRESULT> SetDefaultSyncSource_11;
            }
        }

        /// <summary>Controls the run state of a filter. Every standard DirectShow filter exposes this interface.</summary>
        [SupportedOSPlatform("windows5.0")]
        [Guid("56A86899-0AD4-11CE-B03A-0020AF0BA770")]
        [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
        internal unsafe partial struct IMediaFilter : IVTable<IMediaFilter, IMediaFilter.Vtbl>, IVTable, IComIID
        {
            private void** lpVtbl;

            [OverloadResolutionPriority(1)]
            internal HRESULT QueryInterface(in Guid riid, out void* ppvObject)
            {
                fixed (void** ppvObjectLocal = &ppvObject)
                {
                    fixed (Guid* riidLocal = &riid)
                    {
                        return QueryInterface(riidLocal, ppvObjectLocal);
                    }
                }
            }

            [OverloadResolutionPriority(1)]
            internal HRESULT GetClassID(out Guid pClassID)
            {
                fixed (Guid* pClassIDLocal = &pClassID)
                {
                    return this.GetClassID(pClassIDLocal);
                }
            }

            [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
            private static HRESULT GetClassID(IMediaFilter* pThis, Guid* pClassID)
            {
                try
                {
                    HRESULT hr = ComHelpers.UnwrapCCW<IMediaFilter, IMediaFilter.Interface>(pThis, out IMediaFilter.Interface comObject);
                    if (hr.Failed)
                    {
                        return hr;
                    }
                    return comObject.GetClassID(pClassID);
                }
                catch (Exception ex)
                {
                    return (HRESULT)ex.HResult;
                }
            }

            [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
            private static HRESULT Stop(IMediaFilter* pThis)
            {
                try
                {
                    HRESULT hr = ComHelpers.UnwrapCCW<IMediaFilter, IMediaFilter.Interface>(pThis, out IMediaFilter.Interface comObject);
                    if (hr.Failed)
                    {
                        return hr;
                    }
                    return comObject.Stop();
                }
                catch (Exception ex)
                {
                    return (HRESULT)ex.HResult;
                }
            }

            [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
            private static HRESULT Pause(IMediaFilter* pThis)
            {
                try
                {
                    HRESULT hr = ComHelpers.UnwrapCCW<IMediaFilter, IMediaFilter.Interface>(pThis, out IMediaFilter.Interface comObject);
                    if (hr.Failed)
                    {
                        return hr;
                    }
                    return comObject.Pause();
                }
                catch (Exception ex)
                {
                    return (HRESULT)ex.HResult;
                }
            }

            [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
            private static HRESULT Run(IMediaFilter* pThis, long tStart)
            {
                try
                {
                    HRESULT hr = ComHelpers.UnwrapCCW<IMediaFilter, IMediaFilter.Interface>(pThis, out IMediaFilter.Interface comObject);
                    if (hr.Failed)
                    {
                        return hr;
                    }
                    return comObject.Run(tStart);
                }
                catch (Exception ex)
                {
                    return (HRESULT)ex.HResult;
                }
            }

            [OverloadResolutionPriority(1)]
            internal HRESULT GetState(uint dwMilliSecsTimeout, out FILTER_STATE State)
            {
                fixed (FILTER_STATE* StateLocal = &State)
                {
                    return this.GetState(dwMilliSecsTimeout, StateLocal);
                }
            }

            [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
            private static HRESULT GetState(IMediaFilter* pThis, uint dwMilliSecsTimeout, FILTER_STATE* State)
            {
                try
                {
                    HRESULT hr = ComHelpers.UnwrapCCW<IMediaFilter, IMediaFilter.Interface>(pThis, out IMediaFilter.Interface comObject);
                    if (hr.Failed)
                    {
                        return hr;
                    }
                    return comObject.GetState(dwMilliSecsTimeout, State);
                }
                catch (Exception ex)
                {
                    return (HRESULT)ex.HResult;
                }
            }

            [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
            private static HRESULT SetSyncSource(IMediaFilter* pThis, [Optional] IReferenceClock* pClock)
            {
                try
                {
                    HRESULT hr = ComHelpers.UnwrapCCW<IMediaFilter, IMediaFilter.Interface>(pThis, out IMediaFilter.Interface comObject);
                    if (hr.Failed)
                    {
                        return hr;
                    }
                    return comObject.SetSyncSource(pClock);
                }
                catch (Exception ex)
                {
                    return (HRESULT)ex.HResult;
                }
            }

            [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
            private static HRESULT GetSyncSource(IMediaFilter* pThis, IReferenceClock** pClock)
            {
                try
                {
                    HRESULT hr = ComHelpers.UnwrapCCW<IMediaFilter, IMediaFilter.Interface>(pThis, out IMediaFilter.Interface comObject);
                    if (hr.Failed)
                    {
                        return hr;
                    }
                    return comObject.GetSyncSource(pClock);
                }
                catch (Exception ex)
                {
                    return (HRESULT)ex.HResult;
                }
            }

            internal HRESULT QueryInterface<T>(out T* ppv)
                where T : unmanaged
            {
                Guid riid = typeof(T).GUID;
                void* ppvObject;
                HRESULT hr = QueryInterface(&riid, &ppvObject);
                if (hr.Succeeded)
                {
                    ppv = (T*)ppvObject;
                }
                else
                {
                    ppv = null;
                }
                return hr;
            }

            internal static readonly Guid IID_Guid = new Guid(0x56A86899, 0x0AD4, 0x11CE, 0xB0, 0x3A, 0x00, 0x20, 0xAF, 0x0B, 0xA7, 0x70);

            [ComImport]
            [Guid("56A86899-0AD4-11CE-B03A-0020AF0BA770")]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            [SupportedOSPlatform("windows5.0")]
            internal interface Interface : Windows.Win32.System.Com.IPersist.Interface
            {
                [PreserveSig]
                new HRESULT GetClassID(Guid* pClassID);

                [PreserveSig]
                HRESULT Stop();

                [PreserveSig]
                HRESULT Pause();

                [PreserveSig]
                HRESULT Run(long tStart);

                [PreserveSig]
                HRESULT GetState(uint dwMilliSecsTimeout, FILTER_STATE* State);

                [PreserveSig]
                HRESULT SetSyncSource([Optional] IReferenceClock* pClock);

                [PreserveSig]
                HRESULT GetSyncSource(IReferenceClock** pClock);
            }

            internal struct Vtbl
            {
                internal delegate* unmanaged[Stdcall]<IMediaFilter*, Guid*, void**, HRESULT> QueryInterface_1;
                internal delegate* unmanaged[Stdcall]<IMediaFilter*, uint> AddRef_2;
                internal delegate* unmanaged[Stdcall]<IMediaFilter*, uint> Release_3;
                internal delegate* unmanaged[Stdcall]<IMediaFilter*, Guid*, HRESULT> GetClassID_4;
                internal delegate* unmanaged[Stdcall]<IMediaFilter*, HRESULT> Stop_5;
                internal delegate* unmanaged[Stdcall]<IMediaFilter*, HRESULT> Pause_6;
                internal delegate* unmanaged[Stdcall]<IMediaFilter*, long, HRESULT> Run_7;
                internal delegate* unmanaged[Stdcall]<IMediaFilter*, uint, FILTER_STATE*, HRESULT> GetState_8;
                internal delegate* unmanaged[Stdcall]<IMediaFilter*, IReferenceClock*, HRESULT> SetSyncSource_9;
                internal delegate* unmanaged[Stdcall]<IMediaFilter*, IReferenceClock**, HRESULT> GetSyncSource_10;
            }
        }
    }

}
