/*
 * Implements the native side of a COM symbol object that holds a name, data feed, exchange,
 * category, price scale, minimum move, an active flag and the last ask and bid, all at fixed byte
 * offsets from the object pointer. Symbol_FinalConstruct creates the events holder and a managed
 * listener. Symbol_Init fills the fields, and Symbol_StartLoading sends a one-day request to a
 * managed data loader whose result comes back through Symbol_OnDataLoaded, which fires a
 * data-changed event for each status-line value present. Managed objects are reached through
 * GCHandle slots that must be constructed before any Assign or Get and freed once by Destruct. The
 * rest are ATL-style plumbing: reference counting, aggregation forwarding, connection-point
 * enumerators, smart-pointer wrappers and archive serialization overloads.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security;
using std;

internal partial class Module1
{
    /// <summary>
    /// The symbol's single-threaded reference count sits 12 bytes into the object, so AddRef and
    /// Release both offset the pointer before delegating.
    /// </summary>
    internal unsafe static void Symbol_InternalAddRef(global::ForexBoard.CFXTSymbol* @this) => SingleThreadRoot_InternalAddRef((global::ATL.CComObjectRootEx_SingleThread*)((byte*)@this + 12));

    internal unsafe static void Symbol_InternalRelease(global::ForexBoard.CFXTSymbol* @this) => SingleThreadRoot_InternalRelease((global::ATL.CComObjectRootEx_SingleThread*)((byte*)@this + 12));

    /// <summary>
    /// Looks the interface up in the symbol's own interface map, with the object's base pointer as
    /// the start address for the map's offsets.
    /// </summary>
    internal unsafe static int Symbol_InternalQueryInterface(global::ForexBoard.CFXTSymbol* @this, _GUID* iid, void** ppvObject) => InternalQueryInterface((void*)@this, Symbol_GetEntries(), iid, ppvObject);

    /// <summary>
    /// Same lookup as the symbol's, but uses the events object's own map, so each of the two
    /// objects answers only its own interfaces.
    /// </summary>
    internal unsafe static int EventsImpl_InternalQueryInterface(global::ForexBoard.CFXTSymbol.CEventsImpl* @this, _GUID* iid, void** ppvObject) => InternalQueryInterface((void*)@this, EventsImpl_GetEntries(), iid, ppvObject);

    internal unsafe static global::IRegistrarBase* RegistrarBase_Construct(global::IRegistrarBase* @this)
    {
        Unknown_Construct((global::IUnknown*)@this);
        return @this;
    }

    internal unsafe static global::ATL.CVMExpansionVector* VMExpansionVector_Construct(global::ATL.CVMExpansionVector* @this)
    {
        SimpleArray_Construct((global::ATL.CSimpleArrayData*)@this);
        return @this;
    }

    internal unsafe static int Symbol_FinalConstruct(global::ForexBoard.CFXTSymbol* @this)
    {
        // The events holder is created first so that the intrusive pointer at +16 is set before
        // any data callback can fire events through it.
        EventsPtr_CreateInstance((global::boost.intrusive_ptr_CEventsImpl*)((byte*)@this + 16));
        // Stores a new managed listener, bound to this symbol, into the GCHandle slot at +68.
        // Symbol_StartLoading takes its DataCallback from this slot, so loading must not start
        // before this runs.
        ListenerRoot_Assign((global::ManagedListenerRoot*)((byte*)@this + 68), new global::ForexBoard.CFXTSymbol.CManagedListener(@this));
        return 0;
    }

    /// <summary>
    /// Tears down in reverse of Symbol_FinalConstruct: it drops the events holder first, so later
    /// callbacks have no sinks to reach, then releases the listener.
    /// </summary>
    internal unsafe static void Symbol_FinalRelease(global::ForexBoard.CFXTSymbol* @this)
    {
        EventsPtr_AssignRaw((global::boost.intrusive_ptr_CEventsImpl*)((byte*)@this + 16), null);
        // The listener is disposed only when it implements IDisposable. A null slot gives null
        // from the cast, and the null check then skips Dispose.
        var disposable = (object)ListenerRoot_Get((global::ManagedListenerRoot*)((byte*)@this + 68)) as global::System.IDisposable;
        if (disposable != null)
        {
            disposable.Dispose();
        }
        // Only the handle's target is cleared here. The handle itself stays allocated until
        // ListenerRoot_Destruct frees it.
        ListenerRoot_Assign((global::ManagedListenerRoot*)((byte*)@this + 68), null);
    }

    /// <summary>
    /// Copies the three strings into the bstr fields at +20, +24 and +28, stores category and price
    /// parameters, and resets the active flag and both quote caches before the database overload
    /// runs.
    /// </summary>
    internal unsafe static int Symbol_Init(global::ForexBoard.CFXTSymbol* @this, _bstr_t* Name, _bstr_t* DataFeed, _bstr_t* Exchange, int Category, global::ForexBoard.IDatabase* dataBase, double PriceScale, double MinMove)
    {
        // Name at +20 is read again later by Symbol_GetSymbolInfo, Symbol_GetName and
        // Symbol_FillRequest.
        Bstr_Assign((_bstr_t*)((byte*)@this + 20), Name);
        Bstr_Assign((_bstr_t*)((byte*)@this + 24), DataFeed);
        Bstr_Assign((_bstr_t*)((byte*)@this + 28), Exchange);
        *(int*)((byte*)@this + 32) = Category;
        *(double*)((byte*)@this + 40) = PriceScale;
        *(double*)((byte*)@this + 48) = MinMove;
        *(sbyte*)((byte*)@this + 56) = 0;
        *(double*)((byte*)@this + 80) = 0.0;
        *(double*)((byte*)@this + 72) = 0.0;
        // Returns whatever code the overload taking the database returns, so a failure there is
        // passed straight to the caller.
        return Symbol_Init(@this, dataBase);
    }

    /// <summary>
    /// Fills the caller's symbol-info record, storing each wide-string pointer as a 32-bit value at
    /// offsets 0, 4, 8 and 12. It writes only the offsets shown and leaves the rest of the record
    /// as the caller set it.
    /// </summary>
    internal unsafe static void Symbol_GetSymbolInfo(global::ForexBoard.CFXTSymbol* @this, global::ITS_TradingPluginAPI.MTPA_MCSymbolInfo2* pSymbol)
    {
        *(int*)pSymbol = (int)Bstr_ToWide((_bstr_t*)((byte*)@this + 20));
        *(int*)((byte*)pSymbol + 4) = (int)Bstr_ToWide((_bstr_t*)((byte*)@this + 20));
        *(int*)((byte*)pSymbol + 8) = (int)Bstr_ToWide((_bstr_t*)((byte*)@this + 20));
        *(int*)((byte*)pSymbol + 12) = (int)Bstr_ToWide((_bstr_t*)((byte*)@this + 28));
        *(int*)((byte*)pSymbol + 16) = 12;
        *(int*)((byte*)pSymbol + 20) = 1;
        *(double*)((byte*)pSymbol + 24) = 0.0;
        *(int*)((byte*)pSymbol + 32) = (int)(*(double*)((byte*)@this + 48));
        *(double*)((byte*)pSymbol + 40) = *(double*)((byte*)@this + 40);
        *(double*)((byte*)pSymbol + 48) = *(double*)((byte*)@this + 40);
    }

    /// <summary>
    /// Overwrites only the two price fields that Symbol_Init set. The active flag and quote caches
    /// stay as they were.
    /// </summary>
    internal unsafe static void Symbol_SetPriceParams(global::ForexBoard.CFXTSymbol* @this, double PriceScale, double MinMove)
    {
        *(double*)((byte*)@this + 40) = PriceScale;
        *(double*)((byte*)@this + 48) = MinMove;
    }

    internal unsafe static void LoadArchive_Destruct(global::mcstg_helpers.CMCStgLoadArhive* @this)
    {
        // Both archive destructors just cast down to the base archive type and run its destructor.
        InputArchive_Destruct((global::mcstg_helpers.serialization.input_archive*)@this);
    }

    internal unsafe static void SaveArchive_Destruct(global::mcstg_helpers.CMCStgSaveArhive* @this)
    {
        OutputArchive_Destruct((global::mcstg_helpers.serialization.output_archive*)@this);
    }

    /// <summary>
    /// Writes the pointer of a copied string into *pValue as a 32-bit value, and always returns 0
    /// because the copy's result is not checked.
    /// </summary>
    internal unsafe static int Symbol_GetName(global::ForexBoard.CFXTSymbol* @this, char** pValue)
    {
        *(int*)pValue = (int)Bstr_Copy((_bstr_t*)((byte*)@this + 20), true);
        return 0;
    }

    /// <summary>
    /// Converts the byte flag at +56 to the COM boolean form. Any non-zero byte gives -1 and zero
    /// gives 0.
    /// </summary>
    internal unsafe static int Symbol_GetActive(global::ForexBoard.CFXTSymbol* @this, short* pValue)
    {
        *pValue = *(byte*)((byte*)@this + 56) != 0 ? ((short)(-1)) : ((short)0);
        return 0;
    }

    /// <summary>
    /// Only exactly -1 counts as true. For example, Value = 1 stores 0, so the symbol ends up
    /// inactive.
    /// </summary>
    internal unsafe static int Symbol_SetActive(global::ForexBoard.CFXTSymbol* @this, short Value)
    {
        bool flag = Value == -1;
        *(sbyte*)((byte*)@this + 56) = (sbyte)(flag ? 1 : 0);
        return 0;
    }

    /// <summary>
    /// Starts an asynchronous load of the last day of data. It needs the listener from
    /// Symbol_FinalConstruct and a data loader already set in the slot at +60.
    /// </summary>
    internal unsafe static int Symbol_StartLoading(global::ForexBoard.CFXTSymbol* @this)
    {
        global::ZendeDor.LoadDataCallback callback = null;
        global::ZendeDor.InstrumentDataRequest request = default(global::ZendeDor.InstrumentDataRequest);
        Symbol_FillRequest(@this, ref request);
        // The delegate points at the listener's DataCallback, so the loader's completion reaches
        // this symbol through that listener.
        callback = new global::ZendeDor.LoadDataCallback(ListenerRoot_Get((global::ManagedListenerRoot*)((byte*)@this + 68)).DataCallback);
        // BeginLoadData gets a null state object. Its returned result is kept in the slot at +64,
        // which replaces any earlier result's target.
        DataLoaderResultRoot_Assign((global::DataLoaderResultRoot*)((byte*)@this + 64), DataLoaderRoot_Get((global::DataLoaderRoot*)((byte*)@this + 60)).BeginLoadData(request, callback, null));
        return 0;
    }

    /// <summary>
    /// A null output pointer gets a negative failure code and nothing is written. Otherwise the
    /// price scale at +40 is copied out.
    /// </summary>
    internal unsafe static int Symbol_GetPriceScale(global::ForexBoard.CFXTSymbol* @this, double* pValue)
    {
        if (pValue == null)
        {
            return -2147024809;
        }
        *pValue = *(double*)((byte*)@this + 40);
        return 0;
    }

    /// <summary>
    /// Same null-pointer rule as Symbol_GetPriceScale, but it reads the minimum move at +48.
    /// </summary>
    internal unsafe static int Symbol_GetMinMove(global::ForexBoard.CFXTSymbol* @this, double* pValue)
    {
        if (pValue == null)
        {
            return -2147024809;
        }
        *pValue = *(double*)((byte*)@this + 48);
        return 0;
    }

    /// <summary>
    /// Turns the three stored bstrs into managed strings and casts the stored integer category
    /// straight to the request's category enum, so the two must share numbering.
    /// </summary>
    internal unsafe static void Symbol_FillRequest(global::ForexBoard.CFXTSymbol* @this, ref global::ZendeDor.InstrumentDataRequest request)
    {
        request.Symbol = Bstr_ToManaged((_bstr_t*)((byte*)@this + 20));
        request.DataFeed = Bstr_ToManaged((_bstr_t*)((byte*)@this + 24));
        request.Category = (global::ZendeDor.ESymbolCategory)(*(int*)((byte*)@this + 32));
        request.Exchange = Bstr_ToManaged((_bstr_t*)((byte*)@this + 28));
        // A fixed resolution of enum value 4 with a count of 1 is used for every request.
        global::ZendeDor.Resolution resolution = new global::ZendeDor.Resolution((global::ZendeDor.EResolution)4, 1u);
        request.Resolution = resolution;
        // DateTime.Now is read twice, once for From and once for To, so the window is one day
        // measured back from the first read.
        request.From = DateTime.Now.AddDays(-1.0);
        request.To = DateTime.Now;
        request.StatusLineMode = (global::ZendeDor.SubscribeStatusLineMode)2;
    }

    /// <summary>
    /// Does nothing unless the result carries status-line data. Each value then fires
    /// independently, in the order ask, bid, high, low, date.
    /// </summary>
    internal unsafe static void Symbol_OnDataLoaded(global::ForexBoard.CFXTSymbol* @this, global::ZendeDor.IDataLoaderResult Result)
    {
        global::ZendeDor.StatusLineData statusLineData;
        if (Result.SLData.HasValue)
        {
            statusLineData = Result.SLData.Value;
            if (statusLineData.Ask.HasValue)
            {
                // The event fires before the cache at +72 is updated, so a sink that reads the
                // symbol during the event still sees the previous ask.
                EventsImpl_FireDataChanged(EventsPtr_Get((global::boost.intrusive_ptr_CEventsImpl*)((byte*)@this + 16)), global::ForexBoard.eSymbolDataChanged.eSymbolDataChanged_Ask, statusLineData.Ask.Value);
                *(double*)((byte*)@this + 72) = statusLineData.Ask.Value;
            }
            if (statusLineData.Bid.HasValue)
            {
                // Bid follows the ask pattern: fire first, then store it at +80.
                EventsImpl_FireDataChanged(EventsPtr_Get((global::boost.intrusive_ptr_CEventsImpl*)((byte*)@this + 16)), global::ForexBoard.eSymbolDataChanged.eSymbolDataChanged_Bid, statusLineData.Bid.Value);
                *(double*)((byte*)@this + 80) = statusLineData.Bid.Value;
            }
            if (statusLineData.High.HasValue)
            {
                // High and low are only forwarded as events and are not kept on the symbol.
                EventsImpl_FireDataChanged(EventsPtr_Get((global::boost.intrusive_ptr_CEventsImpl*)((byte*)@this + 16)), global::ForexBoard.eSymbolDataChanged.eSymbolDataChanged_High, statusLineData.High.Value);
            }
            if (statusLineData.Low.HasValue)
            {
                EventsImpl_FireDataChanged(EventsPtr_Get((global::boost.intrusive_ptr_CEventsImpl*)((byte*)@this + 16)), global::ForexBoard.eSymbolDataChanged.eSymbolDataChanged_Low, statusLineData.Low.Value);
            }
            if (statusLineData.Date.HasValue)
            {
                DateTime date = statusLineData.Date.Value;
                // The date is sent as an OLE Automation date, a double that counts days from 30
                // December 1899, because the event carries only doubles.
                EventsImpl_FireDataChanged(EventsPtr_Get((global::boost.intrusive_ptr_CEventsImpl*)((byte*)@this + 16)), global::ForexBoard.eSymbolDataChanged.eSymbolDataChanged_Date, date.ToOADate());
            }
        }
    }

    /// <summary>
    /// Zeroes the three 32-bit fields of the array header, so the array starts with no storage and
    /// no elements.
    /// </summary>
    internal unsafe static global::ATL.CSimpleArrayData* SimpleArray_Construct(global::ATL.CSimpleArrayData* @this)
    {
        *(int*)@this = 0;
        *(int*)((byte*)@this + 4) = 0;
        *(int*)((byte*)@this + 8) = 0;
        return @this;
    }

    /// <summary>
    /// Keeps the raw interface pointer and then adds a reference of its own, which the smart
    /// pointer later gives back.
    /// </summary>
    internal unsafe static global::MCContextPtr* ContextPtr_Construct(global::MCContextPtr* @this, global::ITS_MCStg.IMCContext* pInterface)
    {
        *(int*)@this = (int)pInterface;
        ContextPtr_AddRef(@this);
        return @this;
    }

    /// <summary>
    /// Same store-then-AddRef pattern as ContextPtr_Construct, but for the storage interface.
    /// </summary>
    internal unsafe static global::MCStoragePtr* StoragePtr_Construct(global::MCStoragePtr* @this, global::ITS_MCStg.IMCStorage* pInterface)
    {
        *(int*)@this = (int)pInterface;
        StoragePtr_AddRef(@this);
        return @this;
    }

    internal unsafe static char* NullString()
    {
        return null;
    }

    internal unsafe static global::ForexBoard.CFXTSymbol.CEventsImpl* EventsPtr_Get(global::boost.intrusive_ptr_CEventsImpl* @this)
    {
        // Returns the raw events pointer with no AddRef, so the caller must not Release it.
        return (global::ForexBoard.CFXTSymbol.CEventsImpl*)*(int*)@this;
    }

    [DebuggerStepThrough]
    internal unsafe static global::DataLoaderRoot* DataLoaderRoot_Assign(global::DataLoaderRoot* @this, global::ZendeDor.IDataLoader t)
    {
        global::DataLoaderRoot* result;
        // The slot holds a GCHandle turned into an int. Changing Target keeps the same handle, so
        // Construct must have run first or the handle cannot be resolved.
        var gch = GCHandle.FromIntPtr(new IntPtr(*(int*)@this));
        gch.Target = t;
        result = @this;
        return result;
    }

    internal unsafe static global::ZendeDor.IDataLoader DataLoaderRoot_Get(global::DataLoaderRoot* @this)
    {
        global::ZendeDor.IDataLoader result;
        // Returns the handle's current target, which is null until the first Assign.
        var gch = GCHandle.FromIntPtr(new IntPtr(*(int*)@this));
        result = (global::ZendeDor.IDataLoader)gch.Target;

        return result;
    }

    [DebuggerStepThrough]
    internal unsafe static global::DataLoaderResultRoot* DataLoaderResultRoot_Assign(global::DataLoaderResultRoot* @this, global::ZendeDor.IDataLoaderResult t)
    {
        global::DataLoaderResultRoot* result;
        // Same handle-target rule as DataLoaderRoot_Assign, here for the load result kept by
        // Symbol_StartLoading.
        var gch = GCHandle.FromIntPtr(new IntPtr(*(int*)@this));
        gch.Target = t;
        result = @this;

        return result;
    }

    internal unsafe static global::ZendeDor.IDataLoaderResult DataLoaderResultRoot_Get(global::DataLoaderResultRoot* @this)
    {
        global::ZendeDor.IDataLoaderResult result;
        // Returns null if no load has been started since the slot was constructed.
        var gch = GCHandle.FromIntPtr(new IntPtr(*(int*)@this));
        result = (global::ZendeDor.IDataLoaderResult)gch.Target;

        return result;
    }

    [DebuggerStepThrough]
    internal unsafe static global::ManagedListenerRoot* ListenerRoot_Assign(global::ManagedListenerRoot* @this, global::ForexBoard.CFXTSymbol.CManagedListener t)
    {
        global::ManagedListenerRoot* result;
        // Symbol_FinalConstruct sets this target and Symbol_FinalRelease clears it with null.
        var gch = GCHandle.FromIntPtr(new IntPtr(*(int*)@this));
        gch.Target = t;
        result = @this;

        return result;
    }

    internal unsafe static global::ForexBoard.CFXTSymbol.CManagedListener ListenerRoot_Get(global::ManagedListenerRoot* @this)
    {
        global::ForexBoard.CFXTSymbol.CManagedListener result;
        // Symbol_StartLoading dereferences this result without a null check, so the target must be
        // set by then.
        var gch = GCHandle.FromIntPtr(new IntPtr(*(int*)@this));
        result = (global::ForexBoard.CFXTSymbol.CManagedListener)gch.Target;

        return result;
    }

    internal unsafe static int Symbol_CreatorCreateInstance(void* pv, _GUID* riid, void** ppv)
    {
        // A null outer pointer creates a standalone object. A non-null pv is taken as the
        // controlling outer unknown and an aggregated object is built.
        return (pv == null) ? Symbol_CreateObject(null, riid, ppv) : Symbol_CreateAggObject(pv, riid, ppv);
    }

    internal unsafe static int MultiThreadRoot_InitialConstruct(global::ATL.CComObjectRootEx_MultiThread* @this)
    {
        // The critical section lives 4 bytes after the reference count, and the result of its
        // initialization is returned as the construction result.
        return CriticalSection_Init((global::ATL.CComSafeDeleteCriticalSection*)((byte*)@this + 4));
    }

    /// <summary>
    /// Stores the raw pointer and adds a reference only when it is non-zero and add_ref is true.
    /// Passing false adopts a reference the caller already holds.
    /// </summary>
    internal unsafe static global::boost.intrusive_ptr_CEventsImpl* EventsPtr_Construct(global::boost.intrusive_ptr_CEventsImpl* @this, global::ForexBoard.CFXTSymbol.CEventsImpl* p, [MarshalAs(UnmanagedType.U1)] bool add_ref)
    {
        *(int*)@this = (int)p;
        if (*(int*)@this != 0 && add_ref)
        {
            EventsImpl_AddRef((global::ForexBoard.CFXTSymbol.CEventsImpl*)*(int*)@this);
        }
        return @this;
    }

    internal unsafe static void EventsPtr_Destruct(global::boost.intrusive_ptr_CEventsImpl* @this)
    {
        // A null pointer is skipped, so destroying an empty pointer is allowed.
        if (*(int*)@this != 0)
        {
            EventsImpl_Release((global::ForexBoard.CFXTSymbol.CEventsImpl*)*(int*)@this);
        }
    }

    /// <summary>
    /// Exchanges the raw pointers with no AddRef or Release, so each side's reference moves with
    /// its pointer.
    /// </summary>
    internal unsafe static void EventsPtr_Swap(global::boost.intrusive_ptr_CEventsImpl* @this, global::boost.intrusive_ptr_CEventsImpl* rhs)
    {
        global::ForexBoard.CFXTSymbol.CEventsImpl* temp = (global::ForexBoard.CFXTSymbol.CEventsImpl*)*(int*)@this;
        *(int*)@this = *(int*)rhs;
        *(int*)rhs = (int)temp;
    }

    internal unsafe static uint EnumConnectionPointsObject_AddRef(global::ATL.CComObject_EnumConnectionPoints* @this)
    {
        // The enumerator object's reference count sits 24 bytes in.
        return SingleThreadRoot_InternalAddRef((global::ATL.CComObjectRootEx_SingleThread*)((byte*)@this + 24));
    }

    internal unsafe static int EnumConnectionPointsObject_QueryInterface(global::ATL.CComObject_EnumConnectionPoints* @this, _GUID* iid, void** ppvObject)
    {
        return EnumConnectionPoints_InternalQueryInterface((global::ATL.CComEnum_EnumConnectionPoints*)@this, iid, ppvObject);
    }

    /// <summary>
    /// Moves the current position at +16 back to the start at +8. The end at +12 is not touched.
    /// </summary>
    internal unsafe static int ConnectionPointsEnum_Reset(global::ATL.CComEnumImpl_EnumConnectionPoints* @this)
    {
        *(int*)((byte*)@this + 16) = *(int*)((byte*)@this + 8);
        return 0;
    }

    internal unsafe static uint EventsImplObject_AddRef(global::ATL.CComObject_CEventsImpl* @this)
    {
        // The events object uses the multi-threaded root at +16, so its count is changed with
        // interlocked operations.
        return MultiThreadRoot_InternalAddRef((global::ATL.CComObjectRootEx_MultiThread*)((byte*)@this + 16));
    }

    internal unsafe static int EventsImplObject_QueryInterface(global::ATL.CComObject_CEventsImpl* @this, _GUID* iid, void** ppvObject)
    {
        return EventsImpl_InternalQueryInterface((global::ForexBoard.CFXTSymbol.CEventsImpl*)@this, iid, ppvObject);
    }

    internal unsafe static int ClassFactoryObject_QueryInterface(global::ATL.CComObject_ClassFactory* @this, _GUID* iid, void** ppvObject)
    {
        return ClassFactory_InternalQueryInterface((global::ATL.CComClassFactory*)@this, iid, ppvObject);
    }

    internal unsafe static void EventsImpl_Destruct(global::ForexBoard.CFXTSymbol.CEventsImpl* @this)
    {
        // Destroying the events object runs only the connection-point destructor, which it starts
        // with.
        ConnectionPoint_Destruct((global::connection_point_helper.connection_point*)@this);
    }

    internal unsafe static global::IClassFactory* ClassFactory_Construct(global::IClassFactory* @this)
    {
        Unknown_Construct((global::IUnknown*)@this);
        return @this;
    }

    internal unsafe static global::ATL.CComAutoDeleteCriticalSection* AutoDeleteCriticalSection_Construct(global::ATL.CComAutoDeleteCriticalSection* @this)
    {
        SafeDeleteCriticalSection_Construct((global::ATL.CComSafeDeleteCriticalSection*)@this);
        return @this;
    }

    internal unsafe static uint MultiThreadRoot_InternalAddRef(global::ATL.CComObjectRootEx_MultiThread* @this)
    {
        // The count is the first 32-bit field of the root, and the new value after the interlocked
        // increment is returned.
        return InterlockedIncrement((int*)@this);
    }

    internal unsafe static uint MultiThreadRoot_InternalRelease(global::ATL.CComObjectRootEx_MultiThread* @this)
    {
        // Returns the count after the decrement. Freeing the object at zero is left to the caller.
        return InterlockedDecrement((int*)@this);
    }

    internal unsafe static int EnumConnectionPoints_InternalQueryInterface(global::ATL.CComEnum_EnumConnectionPoints* @this, _GUID* iid, void** ppvObject)
    {
        return InternalQueryInterface((void*)@this, EnumConnectionPoints_GetEntries(), iid, ppvObject);
    }

    /// <summary>
    /// AddRef uses the same +12 offset as Symbol_InternalAddRef, because the COM object wrapper
    /// begins with the symbol's layout.
    /// </summary>
    internal unsafe static uint SymbolObject_AddRef(global::ATL.CComObject_CFXTSymbol* @this)
    {
        return SingleThreadRoot_InternalAddRef((global::ATL.CComObjectRootEx_SingleThread*)((byte*)@this + 12));
    }

    internal unsafe static int SymbolObject_QueryInterface(global::ATL.CComObject_CFXTSymbol* @this, _GUID* iid, void** ppvObject)
    {
        return Symbol_InternalQueryInterface((global::ForexBoard.CFXTSymbol*)@this, iid, ppvObject);
    }

    /// <summary>
    /// Initializes the contained symbol's root (at +8 for the contained object, plus 12) before the
    /// outer root at +4. The second step runs only if the first succeeded.
    /// </summary>
    internal unsafe static int SymbolAggObject_InitialConstruct(global::ATL.CComAggObject_CFXTSymbol* @this)
    {
        int hr = SingleThreadRoot_InitialConstruct((global::ATL.CComObjectRootEx_SingleThread*)((byte*)@this + 8 + 12));
        if (hr >= 0)
        {
            hr = SingleThreadRoot_InitialConstruct((global::ATL.CComObjectRootEx_SingleThread*)((byte*)@this + 4));
        }
        return hr;
    }

    /// <summary>
    /// Runs the outer root's final construction first, then returns only the contained symbol's
    /// Symbol_FinalConstruct result.
    /// </summary>
    internal unsafe static int SymbolAggObject_FinalConstruct(global::ATL.CComAggObject_CFXTSymbol* @this)
    {
        RootBase_FinalConstruct((global::ATL.CComObjectRootBase*)((byte*)@this + 4));
        return Symbol_FinalConstruct((global::ForexBoard.CFXTSymbol*)((byte*)@this + 8));
    }

    /// <summary>
    /// The aggregate's own count is the root at +4, separate from the contained symbol's count.
    /// </summary>
    internal unsafe static uint SymbolAggObject_AddRef(global::ATL.CComAggObject_CFXTSymbol* @this)
    {
        return SingleThreadRoot_InternalAddRef((global::ATL.CComObjectRootEx_SingleThread*)((byte*)@this + 4));
    }

    /// <summary>
    /// The contained object does not count itself: AddRef, Release and QueryInterface all go to the
    /// outer unknown held by the root base at +12.
    /// </summary>
    internal unsafe static uint ContainedSymbol_AddRef(global::ATL.CComContainedObject_CFXTSymbol* @this)
    {
        return RootBase_OuterAddRef((global::ATL.CComObjectRootBase*)((byte*)@this + 12));
    }

    internal unsafe static uint ContainedSymbol_Release(global::ATL.CComContainedObject_CFXTSymbol* @this)
    {
        return RootBase_OuterRelease((global::ATL.CComObjectRootBase*)((byte*)@this + 12));
    }

    internal unsafe static int ContainedSymbol_QueryInterface(global::ATL.CComContainedObject_CFXTSymbol* @this, _GUID* iid, void** ppvObject)
    {
        return RootBase_OuterQueryInterface((global::ATL.CComObjectRootBase*)((byte*)@this + 12), iid, ppvObject);
    }

    internal unsafe static global::IEnumConnectionPoints* EnumConnectionPointsInterface_Construct(global::IEnumConnectionPoints* @this)
    {
        Unknown_Construct((global::IUnknown*)@this);
        return @this;
    }

    internal unsafe static void ContainedSymbol_Destruct(global::ATL.CComContainedObject_CFXTSymbol* @this)
    {
        // The contained object shares the symbol's layout, so destroying it is simply the symbol
        // destructor.
        Symbol_Destruct((global::ForexBoard.CFXTSymbol*)@this);
    }

    internal unsafe static global::ATL.IProvideClassInfo2Impl_CFXTSymbol* ProvideClassInfo2Impl_Construct(global::ATL.IProvideClassInfo2Impl_CFXTSymbol* @this)
    {
        ProvideClassInfo_Construct((global::IProvideClassInfo*)@this);
        return @this;
    }

    internal unsafe static global::IProvideClassInfo* ProvideClassInfo_Construct(global::IProvideClassInfo* @this)
    {
        Unknown_Construct((global::IUnknown*)@this);
        return @this;
    }

    /// <summary>
    /// The default construction leaves the pointer null, which EventsPtr_Destruct skips.
    /// </summary>
    internal unsafe static global::boost.intrusive_ptr_CEventsImpl* EventsPtr_Construct(global::boost.intrusive_ptr_CEventsImpl* @this)
    {
        *(int*)@this = 0;
        return @this;
    }

    [DebuggerStepThrough]
    internal unsafe static global::DataLoaderRoot* DataLoaderRoot_Construct(global::DataLoaderRoot* @this)
    {
        *(int*)@this = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null));
        return @this;
    }

    [DebuggerStepThrough]
    internal unsafe static void DataLoaderRoot_Destruct(global::DataLoaderRoot* @this)
    {
        // Frees the handle and then zeroes the slot, so the int no longer names a freed handle.
        var gch = GCHandle.FromIntPtr(new IntPtr(*(int*)@this));
        gch.Free();
        *(int*)@this = 0;
    }

    [DebuggerStepThrough]
    internal unsafe static global::DataLoaderResultRoot* DataLoaderResultRoot_Construct(global::DataLoaderResultRoot* @this)
    {
        *(int*)@this = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null));
        return @this;
    }

    [DebuggerStepThrough]
    internal unsafe static void DataLoaderResultRoot_Destruct(global::DataLoaderResultRoot* @this)
    {
        var gch = GCHandle.FromIntPtr(new IntPtr(*(int*)@this));
        gch.Free();
        *(int*)@this = 0;
    }

    [DebuggerStepThrough]
    internal unsafe static global::ManagedListenerRoot* ListenerRoot_Construct(global::ManagedListenerRoot* @this)
    {
        *(int*)@this = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null));
        return @this;
    }

    [DebuggerStepThrough]
    internal unsafe static void ListenerRoot_Destruct(global::ManagedListenerRoot* @this)
    {
        var gch = GCHandle.FromIntPtr(new IntPtr(*(int*)@this));
        gch.Free();
        *(int*)@this = 0;
    }

    internal unsafe static void SymbolAggObject_FinalRelease(global::ATL.CComAggObject_CFXTSymbol* @this)
    {
        // Mirrors SymbolAggObject_FinalConstruct: the outer root is released first, then the
        // contained symbol at +8.
        RootBase_FinalRelease((global::ATL.CComObjectRootBase*)((byte*)@this + 4));
        Symbol_FinalRelease((global::ForexBoard.CFXTSymbol*)((byte*)@this + 8));
    }

    internal unsafe static global::boost._mfi.mf2_OnDataChanged* OnDataChangedMemFn_Construct(global::boost._mfi.mf2_OnDataChanged* @this, global::FXTSymbolDataChangedMethod func)
    {
        // Wraps the member-function pointer for the data-changed sink method so it can be bound
        // and called on each sink.
        OnDataChangedMemFn_Init(@this, func);
        return @this;
    }

    internal unsafe static void ConnectionPoint_FireEvent(global::connection_point_helper.connection_point* @this, global::boost._bi.bind_t_OnDataChanged* _func, global::IUnknown* _exclude)
    {
        // Passes the bound call and the excluded sink to the implementation without change.
        ConnectionPoint_FireEventImpl(@this, _func, _exclude);
    }

    /// <summary>
    /// Copies up to celt connection-point pointers from the current position at +16 toward the end
    /// at +12 into rgelt.
    /// </summary>
    internal unsafe static int ConnectionPointsEnum_Next(global::ATL.CComEnumImpl_EnumConnectionPoints* @this, uint celt, global::IConnectionPoint** rgelt, uint* pceltFetched)
    {
        // *pceltFetched is cleared before validation, so it reads 0 on every error return.
        if (pceltFetched != null)
        {
            *(int*)pceltFetched = 0;
        }
        if (celt == 0)
        {
            return -2147024809;
        }
        else
        {
            // Asking for more than one element requires a count pointer, because the caller would
            // otherwise not know how many were filled.
            if (rgelt == null || (celt != 1 && pceltFetched == null))
            {
                return -2147467261;
            }
            else
            {
                // Any of start, end or current being zero means the enumerator has no buffer, and
                // a failure code is returned.
                if (*(int*)((byte*)@this + 8) == 0 || *(int*)((byte*)@this + 12) == 0 || *(int*)((byte*)@this + 16) == 0)
                {
                    return -2147467259;
                }
                else
                {
                    // Elements are 4-byte pointers, so the byte distance is shifted right by 2.
                    // For example, 12 bytes left gives a capacity of 3.
                    uint capacity = (uint)(*(int*)((byte*)@this + 12) - *(int*)((byte*)@this + 16) >> 2);
                    int result = 0;
                    if (capacity < celt)
                    {
                        // Asking for more than remain still copies what is left but returns 1
                        // instead of 0. For example, celt 5 with capacity 3 copies 3 and returns
                        // 1.
                        result = 1;
                    }
                    uint remaining = (celt < capacity) ? celt : capacity;
                    if (pceltFetched != null)
                    {
                        *(int*)pceltFetched = (int)remaining;
                    }
                    var current = rgelt;
                    while (remaining-- != 0)
                    {
                        // Each copy goes from the current enumerator slot into the next output
                        // slot.
                        int hr = CopyConnectionPoint(current, (global::IConnectionPoint**)*(int*)((byte*)@this + 16));
                        if (hr < 0)
                        {
                            // On a failed copy, every pointer already copied into rgelt is
                            // destroyed from the first up to the failing slot, so the caller gets
                            // nothing back.
                            while ((nuint)rgelt < (nuint)current)
                            {
                                DestroyConnectionPoint(rgelt);
                                rgelt = (global::IConnectionPoint**)((byte*)rgelt + 4);
                            }
                            if (pceltFetched != null)
                            {
                                *(int*)pceltFetched = 0;
                            }
                            return hr;
                        }
                        // Output and position advance together by one 4-byte element only after a
                        // copy succeeds.
                        current = (global::IConnectionPoint**)((byte*)current + 4);
                        *(int*)((byte*)@this + 16) += 4;
                    }
                    return result;
                }
            }
        }
    }

    /// <summary>
    /// Moves the position forward by up to celt elements and never past the end. For example, celt
    /// 5 with 3 left moves 12 bytes and returns 1.
    /// </summary>
    internal unsafe static int ConnectionPointsEnum_Skip(global::ATL.CComEnumImpl_EnumConnectionPoints* @this, uint celt)
    {
        uint capacity;
        int result;
        // Zero is rejected with a failure code and the position is left where it was.
        if (celt == 0)
        {
            result = -2147024809;
        }
        else
        {
            capacity = (uint)(*(int*)((byte*)@this + 12) - *(int*)((byte*)@this + 16) >> 2);
            uint skipped = (celt > capacity) ? capacity : celt;
            *(int*)((byte*)@this + 16) += (int)skipped * 4;
            result = (celt == skipped) ? 0 : 1;
        }
        return result;
    }

    internal unsafe static global::boost._bi.list3_OnDataChanged* OnDataChangedArgs_Construct(global::boost._bi.list3_OnDataChanged* @this, global::boost.arg_1 a1, global::boost._bi.value_eSymbolDataChanged a2, global::boost._bi.value_double a3)
    {
        // Builds the three bound arguments: the placeholder that receives each sink, the event
        // kind and the double value.
        OnDataChangedStorage_Construct((global::boost._bi.storage3_OnDataChanged*)@this, a1, a2, a3);
        return @this;
    }

    internal unsafe static global::boost._bi.value_eSymbolDataChanged* SymbolDataChangedValue_Construct(global::boost._bi.value_eSymbolDataChanged* @this, global::ForexBoard.eSymbolDataChanged* t)
    {
        *(int*)@this = *(int*)t;
        return @this;
    }

    internal unsafe static global::boost._bi.value_double* DoubleValue_Construct(global::boost._bi.value_double* @this, double* t)
    {
        *(double*)@this = *t;
        return @this;
    }

    internal unsafe static uint EnumConnectionsObject_AddRef(global::ATL.CComObject_EnumConnections* @this)
    {
        // Same +24 count offset as the connection-point enumerator object.
        return SingleThreadRoot_InternalAddRef((global::ATL.CComObjectRootEx_SingleThread*)((byte*)@this + 24));
    }

    internal unsafe static int EnumConnectionsObject_QueryInterface(global::ATL.CComObject_EnumConnections* @this, _GUID* iid, void** ppvObject)
    {
        return EnumConnections_InternalQueryInterface((global::ATL.CComEnum_EnumConnections*)@this, iid, ppvObject);
    }

    internal unsafe static int EnumConnections_InternalQueryInterface(global::ATL.CComEnum_EnumConnections* @this, _GUID* iid, void** ppvObject)
    {
        return InternalQueryInterface((void*)@this, EnumConnections_GetEntries(), iid, ppvObject);
    }

    /// <summary>
    /// Rewinds the connections enumerator exactly as ConnectionPointsEnum_Reset does.
    /// </summary>
    internal unsafe static int ConnectionsEnum_Reset(global::ATL.CComEnumImpl_EnumConnections* @this)
    {
        *(int*)((byte*)@this + 16) = *(int*)((byte*)@this + 8);
        return 0;
    }

    internal unsafe static void Symbol_Load(global::ForexBoard.CFXTSymbol* _obj, global::mcstg_helpers.CMCStgLoadArhive* _arch)
    {
        // Loading and saving each go through two plain forwarders down to the symbol's serialize
        // routines.
        Symbol_LoadImpl(_obj, _arch);
    }

    internal unsafe static void Symbol_Save(global::ForexBoard.CFXTSymbol* _obj, global::mcstg_helpers.CMCStgSaveArhive* _arch)
    {
        Symbol_SaveImpl(_obj, _arch);
    }

    /// <summary>
    /// Leaves the slot untouched, so copying a connection point needs no setup here.
    /// </summary>
    internal unsafe static void ConnectionPointCopy_Init(global::IConnectionPoint** p)
    {
    }

    internal unsafe static global::ForexBoard.CFXTSymbol.CEventsImpl* EventsImpl_Construct(global::ForexBoard.CFXTSymbol.CEventsImpl* @this)
    {
        // The events object starts with its connection-point helper, so constructing that helper
        // is all this does.
        ConnectionPoint_Construct((global::connection_point_helper.connection_point*)@this);
        return @this;
    }

    internal unsafe static global::ATL.IConnectionPointContainerImpl_CEventsImpl* ConnectionPointContainerImpl_Construct(global::ATL.IConnectionPointContainerImpl_CEventsImpl* @this)
    {
        ConnectionPointContainer_Construct((global::IConnectionPointContainer*)@this);
        return @this;
    }

    internal unsafe static global::ATL.IConnectionPointImpl_CEventsImpl* ConnectionPointImpl_Construct(global::ATL.IConnectionPointImpl_CEventsImpl* @this)
    {
        // The locator at offset 0 needs no setup, and the dynamic array of sink unknowns begins at
        // +4.
        CPLocator_Construct((global::ATL._ICPLocator_CEventsImpl*)@this);
        DynamicUnkArray_Construct((global::ATL.CComDynamicUnkArray*)((byte*)@this + 4));
        return @this;
    }

    internal unsafe static global::IConnectionPointContainer* ConnectionPointContainer_Construct(global::IConnectionPointContainer* @this)
    {
        Unknown_Construct((global::IUnknown*)@this);
        return @this;
    }

    internal unsafe static global::ATL._ICPLocator_CEventsImpl* CPLocator_Construct(global::ATL._ICPLocator_CEventsImpl* @this)
    {
        return @this;
    }

    internal unsafe static global::MCContextPtr* ContextPtr_Construct(global::MCContextPtr* @this)
    {
        *(int*)@this = 0;
        return @this;
    }

    /// <summary>
    /// A null interface raises a COM error through _com_issue_error instead of returning a pointer.
    /// </summary>
    internal unsafe static global::ITS_MCStg.IMCContext* ContextPtr_Deref(global::MCContextPtr* @this)
    {
        if (*(int*)@this == 0)
        {
            _com_issue_error(-2147467261);
        }
        return (global::ITS_MCStg.IMCContext*)*(int*)@this;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ContextPtr_IsValid(global::MCContextPtr* @this)
    {
        // True only for a non-zero stored pointer, and it does not touch the reference count.
        return *(int*)@this != 0;
    }

    internal unsafe static void Symbol_LoadImpl(global::ForexBoard.CFXTSymbol* _obj, global::mcstg_helpers.CMCStgLoadArhive* _arch)
    {
        Symbol_SerializeLoad(_obj, _arch);
    }

    internal unsafe static void Symbol_SaveImpl(global::ForexBoard.CFXTSymbol* _obj, global::mcstg_helpers.CMCStgSaveArhive* _arch)
    {
        Symbol_SerializeSave(_obj, _arch);
    }

    internal unsafe static global::IEnumConnections* EnumConnectionsInterface_Construct(global::IEnumConnections* @this)
    {
        Unknown_Construct((global::IUnknown*)@this);
        return @this;
    }

    internal unsafe static global::MCContextPtr* ContextPtr_Assign(global::MCContextPtr* @this, global::MCContextPtr* cp)
    {
        // Passes the other pointer's raw interface to the raw assign, which does the reference
        // handling.
        return ContextPtr_AssignRaw(@this, (global::ITS_MCStg.IMCContext*)*(int*)cp);
    }

    /// <summary>
    /// The placeholder holds no data, so there is nothing to store.
    /// </summary>
    internal unsafe static global::boost._bi.storage1_arg1* PlaceholderStorage_Construct(global::boost._bi.storage1_arg1* @this, global::boost.arg_1 a1)
    {
        return @this;
    }

    /// <summary>
    /// Same algorithm as ConnectionPointsEnum_Next, but each element is an 8-byte connection-data
    /// record.
    /// </summary>
    internal unsafe static int ConnectionsEnum_Next(global::ATL.CComEnumImpl_EnumConnections* @this, uint celt, global::tagCONNECTDATA* rgelt, uint* pceltFetched)
    {
        if (pceltFetched != null)
        {
            *(int*)pceltFetched = 0;
        }
        if (celt == 0)
        {
            return -2147024809;
        }
        else
        {
            if (rgelt == null || (celt != 1 && pceltFetched == null))
            {
                return -2147467261;
            }
            else
            {
                if (*(int*)((byte*)@this + 8) == 0 || *(int*)((byte*)@this + 12) == 0 || *(int*)((byte*)@this + 16) == 0)
                {
                    return -2147467259;
                }
                else
                {
                    // Shifting by 3 divides the byte distance by 8. For example, 24 bytes left
                    // gives a capacity of 3.
                    uint capacity = (uint)(*(int*)((byte*)@this + 12) - *(int*)((byte*)@this + 16) >> 3);
                    int result = 0;
                    if (capacity < celt)
                    {
                        result = 1;
                    }
                    uint remaining = (celt < capacity) ? celt : capacity;
                    if (pceltFetched != null)
                    {
                        *(int*)pceltFetched = (int)remaining;
                    }
                    var current = rgelt;
                    while (remaining-- != 0)
                    {
                        int hr = CopyConnectData(current, (global::tagCONNECTDATA*)*(int*)((byte*)@this + 16));
                        if (hr < 0)
                        {
                            // Records already copied are destroyed one by one, 8 bytes apart,
                            // before the failure code is returned.
                            while ((nuint)rgelt < (nuint)current)
                            {
                                DestroyConnectData(rgelt);
                                rgelt = (global::tagCONNECTDATA*)((byte*)rgelt + 8);
                            }
                            if (pceltFetched != null)
                            {
                                *(int*)pceltFetched = 0;
                            }
                            return hr;
                        }
                        // Output and position advance by one 8-byte record only after a copy
                        // succeeds.
                        current = (global::tagCONNECTDATA*)((byte*)current + 8);
                        *(int*)((byte*)@this + 16) += 8;
                    }
                    return result;
                }
            }
        }
    }

    /// <summary>
    /// Same algorithm as ConnectionPointsEnum_Skip with an element size of 8. For example, celt 2
    /// with capacity 5 moves 16 bytes and returns 0.
    /// </summary>
    internal unsafe static int ConnectionsEnum_Skip(global::ATL.CComEnumImpl_EnumConnections* @this, uint celt)
    {
        uint capacity;
        int ret;
        if (celt == 0)
        {
            ret = -2147024809;
        }
        else
        {
            capacity = (uint)(*(int*)((byte*)@this + 12) - *(int*)((byte*)@this + 16) >> 3);
            uint skipped = (celt > capacity) ? capacity : celt;
            *(int*)((byte*)@this + 16) += (int)skipped * 8;
            ret = (celt == skipped) ? 0 : 1;
        }
        return ret;
    }

    internal unsafe static void ConnectionPoint_FireEventImpl(global::connection_point_helper.connection_point* @this, global::boost._bi.bind_t_OnDataChanged* _func, global::IUnknown* _exclude)
    {
        // The sinks live in the dynamic unknown array 8 bytes into the connection point, and the
        // call is made on each sink except _exclude.
        DispatchToSinks(_func, (global::ATL.CComDynamicUnkArray*)((byte*)@this + 8), @this, _exclude);
    }

    /// <summary>
    /// The output overloads are picked by the data pointer's type (int, double, bstr, bool) and
    /// each writes through the save archive under the given property name.
    /// </summary>
    internal unsafe static int OutputArchive_Serialize(global::mcstg_helpers.serialization.output_archive* @this, int* _data, _bstr_t* _PropName)
    {
        return SaveArchive_Write((global::mcstg_helpers.CMCStgSaveArhive*)@this, _data, _PropName);
    }

    internal unsafe static int OutputArchive_Serialize(global::mcstg_helpers.serialization.output_archive* @this, double* _data, _bstr_t* _PropName)
    {
        return SaveArchive_Write((global::mcstg_helpers.CMCStgSaveArhive*)@this, _data, _PropName);
    }

    internal unsafe static int OutputArchive_Serialize(global::mcstg_helpers.serialization.output_archive* @this, _bstr_t* _data, _bstr_t* _PropName)
    {
        return SaveArchive_Write((global::mcstg_helpers.CMCStgSaveArhive*)@this, _data, _PropName);
    }

    internal unsafe static int OutputArchive_Serialize(global::mcstg_helpers.serialization.output_archive* @this, bool* _data, _bstr_t* _PropName)
    {
        return SaveArchive_Write((global::mcstg_helpers.CMCStgSaveArhive*)@this, _data, _PropName);
    }

    /// <summary>
    /// The input overloads mirror the output ones, reading each type back by property name, so a
    /// load must use the same names and types as the save.
    /// </summary>
    internal unsafe static int InputArchive_Serialize(global::mcstg_helpers.serialization.input_archive* @this, int* _data, _bstr_t* _PropName)
    {
        return LoadArchive_Read((global::mcstg_helpers.CMCStgLoadArhive*)@this, _data, _PropName);
    }

    internal unsafe static int InputArchive_Serialize(global::mcstg_helpers.serialization.input_archive* @this, double* _data, _bstr_t* _PropName)
    {
        return LoadArchive_Read((global::mcstg_helpers.CMCStgLoadArhive*)@this, _data, _PropName);
    }

    internal unsafe static int InputArchive_Serialize(global::mcstg_helpers.serialization.input_archive* @this, _bstr_t* _data, _bstr_t* _PropName)
    {
        return LoadArchive_Read((global::mcstg_helpers.CMCStgLoadArhive*)@this, _data, _PropName);
    }

    internal unsafe static int InputArchive_Serialize(global::mcstg_helpers.serialization.input_archive* @this, bool* _data, _bstr_t* _PropName)
    {
        return LoadArchive_Read((global::mcstg_helpers.CMCStgLoadArhive*)@this, _data, _PropName);
    }

    internal unsafe static global::std.vector_UnknownComPtr_iterator* UnknownVector_Begin(global::std.vector_UnknownComPtr* @this, global::std.vector_UnknownComPtr_iterator* result)
    {
        // Begin reads the first-element pointer at +12 of the vector, and End reads the last
        // pointer at +16. The iterator is tied to this vector for checking.
        UnknownVectorIterator_Construct(result, (global::UnknownComPtr*)*(int*)((byte*)@this + 12), (global::std._Container_base_aux*)@this);
        return result;
    }

    internal unsafe static global::std.vector_UnknownComPtr_iterator* UnknownVector_End(global::std.vector_UnknownComPtr* @this, global::std.vector_UnknownComPtr_iterator* result)
    {
        UnknownVectorIterator_Construct(result, (global::UnknownComPtr*)*(int*)((byte*)@this + 16), (global::std._Container_base_aux*)@this);
        return result;
    }

    /// <summary>
    /// Keeps the connection point and locks the critical section 16 bytes into it.
    /// ScopedLock_Destruct must run exactly once to unlock it.
    /// </summary>
    internal unsafe static global::CritSecHelper.scoped_lock* ScopedLock_Construct(global::CritSecHelper.scoped_lock* @this, global::connection_point_helper.connection_point* _val)
    {
        *(int*)@this = (int)_val;
        CriticalSection_Lock((global::ATL.CComCriticalSection*)(*(int*)@this + 16));
        return @this;
    }

    internal unsafe static void ScopedLock_Destruct(global::CritSecHelper.scoped_lock* @this)
    {
        // Unlocks through the stored pointer, so the connection point must still be alive when the
        // lock is destroyed.
        CriticalSection_Unlock((global::ATL.CComCriticalSection*)(*(int*)@this + 16));
    }

    internal unsafe static global::UnknownComPtr* UnknownPtr_Construct(global::UnknownComPtr* @this, global::IUnknown* pInterface)
    {
        *(int*)@this = (int)pInterface;
        // AddRef runs after storing, so the wrapper owns its own reference and UnknownPtr_Destruct
        // releases it.
        UnknownPtr_AddRef(@this);
        return @this;
    }

    internal unsafe static void UnknownPtr_Destruct(global::UnknownComPtr* @this)
    {
        UnknownPtr_Release(@this);
    }

    internal unsafe static void DataChangedPtr_Destruct(global::FXTSymbolDataChangedPtr* @this)
    {
        DataChangedPtr_Release(@this);
    }

    /// <summary>
    /// A null stored pointer raises a COM error. Otherwise the sink interface is returned without
    /// an extra reference.
    /// </summary>
    internal unsafe static global::ForexBoard.IFXTSymbolDataChanged* DataChangedPtr_Deref(global::FXTSymbolDataChangedPtr* @this)
    {
        if (*(int*)@this == 0)
        {
            _com_issue_error(-2147467261);
        }
        return (global::ForexBoard.IFXTSymbolDataChanged*)*(int*)@this;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool DataChangedPtr_IsValid(global::FXTSymbolDataChangedPtr* @this)
    {
        return *(int*)@this != 0;
    }

    /// <summary>
    /// Checked dereference: the iterator must be attached to a container and point below that
    /// container's end at +16, or the invalid-parameter handler runs.
    /// </summary>
    internal unsafe static global::UnknownComPtr* UnknownVectorConstIterator_Deref(global::std.vector_UnknownComPtr_const_iterator* @this)
    {
        if (!IteratorBase_HasContainer((global::std._Iterator_base_aux*)@this))
        {
            _invalid_parameter_noinfo();
        }
        // Compares the iterator's pointer at +4 with the container's end as unsigned values, so a
        // pointer equal to the end counts as out of range.
        if ((uint)*(int*)((byte*)@this + 4) >= (uint)*(int*)((byte*)IteratorBase_GetContainer((global::std._Iterator_base_aux*)@this) + 16))
        {
            _invalid_parameter_noinfo();
        }
        global::UnknownComPtr* result = (global::UnknownComPtr*)*(int*)((byte*)@this + 4);
        return result;
    }
}
