/*
 * Wraps native interop helpers that work on raw pointers, reading and writing fields at fixed byte
 * offsets. The helpers cover COM interface slots and error raising, checked iterator stepping and
 * comparison used by foreach-style loops over _bstr_t elements, and SAFEARRAY and VARIANT
 * handling. They also cover a tree lookup keyed by color type, button state, cursor and redraw
 * handling, memory-DC flush and teardown, GDI+ color byte extraction, and path building. Many
 * members only forward to other Module1 members. Several members return a typed null pointer
 * without reading their arguments, so only their pointer type carries meaning.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

internal partial class Module1
{
    /// <summary>
    /// Zeroes the interface slot first, so the slot holds null unless hnh stores a pointer. Any
    /// negative result raises through _com_issue_error, except -2147467262, which is tolerated and
    /// returns the slot as hnh left it.
    /// </summary>
    internal static unsafe zv* hla(zv* a, ForexBoard.CFXTTrading* p)
    {
        *(int*)a = 0;
        int _hr = hnh(a, p);
        if (_hr < 0 && _hr != -2147467262)
        {
            _com_issue_error(_hr);
        }
        zv* _t1 = a;
        return _t1;
    }
    /// <summary>
    /// Returns a null pointer and never reads its argument; the functions from here down to hlw
    /// behave the same way for their own pointer types.
    /// </summary>
    internal static unsafe boost.acm* hli(std.ti* a)
    {
        boost.acm* _t0 = 0;
        return _t0;
    }
    internal static unsafe boost.mpl.acn* hlj(boost.acm* a)
    {
        boost.mpl.acn* _t0 = 0;
        return _t0;
    }
    internal static unsafe boost.mpl.qd* hll(std.ti* a, int b)
    {
        boost.mpl.qd* _t0 = 0;
        return _t0;
    }
    internal static unsafe boost.mpl.aco* hlm(boost.mpl.acn* a, boost.mpl.qd* b)
    {
        boost.mpl.aco* _t0 = 0;
        return _t0;
    }
    internal static unsafe boost.@foreach.acp* hlo(std.ti** a, boost_foreach_argument_dependent_lookup_hack b)
    {
        boost.@foreach.acp* _t0 = 0;
        return _t0;
    }
    internal static unsafe boost.mpl.acq* hlp(boost.@foreach.acp* a)
    {
        boost.mpl.acq* _t0 = 0;
        return _t0;
    }
    internal static unsafe boost.@foreach.acr* hlq(std.ti** a, boost_foreach_argument_dependent_lookup_hack b)
    {
        boost.@foreach.acr* _t0 = 0;
        return _t0;
    }
    internal static unsafe boost.mpl.acs* hlr(boost.mpl.acq* a, boost.@foreach.acr* b)
    {
        boost.mpl.acs* _t0 = 0;
        return _t0;
    }
    internal static unsafe boost.mpl.act* hlt(boost.mpl.aco* a, boost.mpl.acs* b)
    {
        boost.mpl.act* _t0 = 0;
        return _t0;
    }
    internal static unsafe boost.mpl.ql* hlv(std.ti* a)
    {
        boost.mpl.ql* _t0 = 0;
        return _t0;
    }
    internal static unsafe boost.foreach_detail_.acv* hlw(std.ti* a, boost.mpl.ql* b)
    {
        boost.foreach_detail_.acv* _t0 = 0;
        return _t0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hlz(boost.foreach_detail_.auto_any_base* cur, boost.foreach_detail_.auto_any_base* end, boost.foreach_detail_.acv* __unnamed002)
    {

        // hnt reinterprets each auto_any_base as a std.th iterator. hmy then checks that both
        // iterators belong to the same container and compares their positions, so the loop ends
        // when cur reaches end.
        bool _t0 = hmy(hnt(cur), hnt(end));
        return _t0;
    }
    internal static unsafe void hma(boost.foreach_detail_.auto_any_base* cur, boost.foreach_detail_.acv* __unnamed001)
    {
        // Steps cur forward one element through hmx, which rejects stepping past the container's
        // end.
        hmx(hnt(cur));
    }
    internal static unsafe _bstr_t* hmb(boost.foreach_detail_.auto_any_base* cur, boost.foreach_detail_.acv* __unnamed001)
    {
        // hfp yields the _bstr_t element that the current iterator position refers to.
        _bstr_t* _t0 = hfp(hnt(cur));
        return _t0;
    }
    /// <summary>
    /// Does nothing; the node pointer is neither read nor changed, and the same holds for the other
    /// empty node functions below.
    /// </summary>
    internal static unsafe void hmc(std.abb._Node** _Ptr)
    {
    }
    internal static unsafe void hmd(std.abc._Node** _Ptr)
    {
    }
    internal static unsafe void hme(std.abd._Node** _Ptr)
    {
    }
    internal static unsafe void hmf(std.abe._Node** _Ptr)
    {
    }
    internal static unsafe void hmg(std.abb._Node* _Ptr)
    {
    }
    /// <summary>
    /// Returns a unchanged and ignores b.
    /// </summary>
    internal static unsafe std.acf* hmh(std.acf* a, std.abq* b)
    {
        return a;
    }
    internal static unsafe void hmi(std.abc._Node* _Ptr)
    {
        // A flag of 0 makes hmr tear down the node's contents without releasing the node's own
        // memory.
        hmr(_Ptr, 0u);
    }
    internal static unsafe void hmj(std.abd._Node* _Ptr)
    {
    }
    internal static unsafe std.ace* hmk(std.ace* a, std.abq* b)
    {
        return a;
    }
    internal static unsafe void hmm(std.abe._Node* _Ptr)
    {
        // A flag of 0 makes hms tear down the node's contents without releasing the node's own
        // memory.
        hms(_Ptr, 0u);
    }
    internal static unsafe void hmn(std.abe._Node** _Ptr, std.abe._Node** _Val)
    {
        std.abe._Node** _t1;
        void* _t2 = (void*)_Ptr;
        // Calls @new with size 4 and the _Ptr address. When the result is non-null, the 4-byte
        // pointer value read from _Val is copied into it.
        std.abe._Node** pt = (std.abe._Node**)@new(4u, _t2);
        if (pt != null)
        {
            *(int*)pt = *(int*)_Val;
            _t1 = pt;
        }
        else
        {
            _t1 = 0;
        }
    }
    internal static unsafe std.ec* hmo(std.ec* a, std.abq* b)
    {
        return a;
    }
    internal static unsafe void hmq(appearance_settings.k.appearance_settings_storage* a)
    {
        ham((std.zr*)a);
    }
    internal static unsafe void* hmr(std.abc._Node* a, uint b)
    {
        // Tears down the value 12 bytes into the node before anything else. Bit 0 of b alone
        // decides whether the node's memory goes through delete. The same address is returned
        // either way and must not be dereferenced when bit 0 was set.
        hmt(a);
        if ((b & 1) != 0)
        {
            delete((void*)a);
        }
        void* _t0 = (void*)a;
        return _t0;
    }
    internal static unsafe void* hms(std.abe._Node* a, uint b)
    {
        hmu(a);
        if ((b & 1) != 0)
        {
            delete((void*)a);
        }
        void* _t0 = (void*)a;
        return _t0;
    }
    internal static unsafe void hmt(std.abc._Node* a)
    {
        // The node's stored value begins 12 bytes past the node start; hdo tears down that value.
        hdo((std.aas*)((byte*)a + 12));
    }
    internal static unsafe void hmu(std.abe._Node* a)
    {
        // The node's stored value begins 12 bytes past the node start; hds tears down that value.
        hds((std.aav*)((byte*)a + 12));
    }
    [SpecialName]
    internal static unsafe zy* hmv(zy* a, zy* cp)
    {
        *(int*)a = *(int*)cp;
        // The raw 4-byte pointer is copied first, so hfz acts on the newly copied pointer in a.
        hfz(a);
        return a;
    }
    [SpecialName]
    internal static unsafe aao* hdg(aao* a, aao* cp)
    {
        *(int*)a = *(int*)cp;
        // The raw 4-byte pointer is copied first, so hnd acts on the newly copied pointer in a.
        hnd(a);
        return a;
    }
    internal static unsafe int hmw(std.ts* a, std.th* _Right)
    {
        int _t0 = gon((std.th*)a, _Right);
        return _t0;
    }
    internal static unsafe std.th* hmx(std.th* a)
    {
        // Precondition: the iterator must be attached to a container, checked through eyz. The
        // position word at offset 4 is compared with the container's end word at offset 16. Each
        // step adds 4 bytes, one pointer-sized element. Example: position 0x1000 and end 0x1008
        // step to 0x1004 and then 0x1008; a further call reports an invalid parameter.
        if (!(eyz((std._Iterator_base_aux*)a)))
        {
            _invalid_parameter_noinfo();
        }
        if (*(uint*)((byte*)a + 4) >= *(uint*)((byte*)ewu((std._Iterator_base_aux*)a) + 16))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)((byte*)a + 4) = *(int*)((byte*)a + 4) + 4;
        std.th* _t1 = a;
        return _t1;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hmy(std.th* a, std.th* _Right)
    {
        // Both iterators must be attached and must share a container, checked through eyc;
        // otherwise an invalid parameter is reported. Equality then means equal position words at
        // offset 4.
        if (!(eyz((std._Iterator_base_aux*)a)) || !(eyc((std._Iterator_base_aux*)a, (std._Iterator_base_aux*)_Right)))
        {
            _invalid_parameter_noinfo();
        }
        int _t0;
        if (*(int*)((byte*)a + 4) == *(int*)((byte*)_Right + 4))
        {
            _t0 = 1;
        }
        else
        {
            _t0 = 0;
        }
        return _t0 != 0;
    }
    internal static unsafe boost.foreach_detail_.acu* hmz(boost.foreach_detail_.acu* a, std.ti** t)
    {
        *(int*)a = *(int*)t;
        return a;
    }
    internal static unsafe void hnb(ForexBoard.CFXTTrading* _obj, mcstg_helpers.CMCStgLoadArhive* _arch)
    {
        // Loading goes hnb to hne to hnu, and saving goes hnc to hnf to hnv; each layer only
        // forwards its arguments.
        hne(_obj, _arch);
    }
    internal static unsafe void hnc(ForexBoard.CFXTTrading* _obj, mcstg_helpers.CMCStgSaveArhive* _arch)
    {
        hnf(_obj, _arch);
    }
    internal static unsafe void hne(ForexBoard.CFXTTrading* _obj, mcstg_helpers.CMCStgLoadArhive* _arch)
    {
        hnu(_obj, _arch);
    }
    internal static unsafe void hnf(ForexBoard.CFXTTrading* _obj, mcstg_helpers.CMCStgSaveArhive* _arch)
    {
        hnv(_obj, _arch);
    }
    internal static unsafe _bstr_t* hnl(std.ts* _It)
    {
        _bstr_t* _t0;
        std._Different_checked_iterator_base_type_tag _t1;
        // The tag value is never set or read: hpa ignores it and returns the element pointer held
        // at offset 4 of the iterator.
        _t0 = hpa(_It, _t1);
        return _t0;
    }
    internal static unsafe std.ti** hnp(boost.foreach_detail_.auto_any_base* a)
    {
        std.ti** _t0 = (std.ti**)a;
        return _t0;
    }
    internal static unsafe std.ti* hnq(std.ti* t)
    {
        std.ti* _t0 = t;
        return _t0;
    }
    internal static unsafe std.th* hnr(std.th* a, std.ti* r)
    {
        // hph calls gni with the container first and the iterator second, then returns the
        // iterator.
        hph((std.th*)a, r);
        std.th* _t0 = a;
        return _t0;
    }
    internal static unsafe std.th* hns(std.th* a, std.ti* r)
    {
        hpi((std.th*)a, r);
        std.th* _t0 = a;
        return _t0;
    }
    internal static unsafe std.th* hnt(boost.foreach_detail_.auto_any_base* a)
    {
        std.th* _t0 = (std.th*)a;
        return _t0;
    }
    internal static unsafe _GUID* hnx()
    {
        _GUID* _t0 = hoq();
        return _t0;
    }
    internal static unsafe void hny(zy* a, ITS_TradingCenter.ITC_TradingProfile* pInterface)
    {
        // hei runs on the old slot content before the new pointer is written. The new pointer is
        // stored as is, with no further call on it.
        hei(a);
        *(int*)a = pInterface;
    }
    internal static unsafe _GUID* hnz()
    {
        _GUID* _t0 = hor();
        return _t0;
    }
    internal static unsafe void hob(zv* a, ForexBoard.IFXTCurrentState* pInterface)
    {
        // hel runs on the old slot content before the new pointer is written. The new pointer is
        // stored as is, with no further call on it.
        hel(a);
        *(int*)a = pInterface;
    }
    internal static unsafe _GUID* hoc()
    {
        _GUID* _t0 = hou();
        return _t0;
    }
    internal static unsafe void hoe(aac* a, ITS_TradingCenter.ITC_TradingInfoContext* pInterface)
    {
        // hos runs on the old slot content before the new pointer is written. The new pointer is
        // stored as is, with no further call on it.
        hos(a);
        *(int*)a = pInterface;
    }
    internal static unsafe ITS_TradingCenter.ITC_ManualTradingInfo* hof(aao* a)
    {
        // An empty slot raises an error through _com_issue_error instead of returning null, so
        // callers get a non-null pointer or an exception.
        if (*(int*)a == 0)
        {
            _com_issue_error(-2147467261);
        }
        ITS_TradingCenter.ITC_ManualTradingInfo* _t0 = *(int*)a;
        return _t0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hog(aao* a, int @null)
    {
        int _t0;
        // Negates hov. With @null equal to 0, the result is true exactly when the slot holds a
        // non-null pointer. A nonzero @null raises inside hov before any comparison.
        if (!(hov(a, @null)))
        {
            _t0 = 1;
        }
        else
        {
            _t0 = 0;
        }
        return _t0 != 0;
    }
    internal static unsafe _GUID* hoh()
    {
        _GUID* _t0 = hox();
        return _t0;
    }
    internal static unsafe void hoj(aap* a, ITS_TradingCenter.ITC_ManualTrading* pInterface)
    {
        hfo(a);
        *(int*)a = pInterface;
    }
    internal static unsafe _bstr_t* hok(std.ts* a)
    {
        // hfp reads the element at the iterator's current position, with the checked iterator
        // treated as std.th.
        _bstr_t* _t0 = hfp((std.th*)a);
        return _t0;
    }
    internal static unsafe std.ts* hol(std.ts* a)
    {
        // Advances in place through the bounds-checked hmx and returns the same iterator.
        hmx((std.th*)a);
        std.ts* _t0 = a;
        return _t0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hom(std.th* a, std.th* _Right)
    {
        int _t0;
        // Inequality of two iterators, built on hmy, so the same same-container checks apply.
        if (!(hmy((std.th*)a, _Right)))
        {
            _t0 = 1;
        }
        else
        {
            _t0 = 0;
        }
        return _t0 != 0;
    }
    internal static unsafe std.ti* hon(std.ti* v, int __unnamed001)
    {
        std.ti* _t0 = v;
        return _t0;
    }
    internal static unsafe boost.detail.acx* hoo(boost.detail.acx* a, std.ti* v)
    {
        *(int*)a = v;
        return a;
    }
    internal static unsafe std.ti* hop(boost.detail.acx* a)
    {
        std.ti* _t0 = *(int*)a;
        return _t0;
    }
    internal static unsafe int hnw(ATL.vl* a, tagSAFEARRAYBOUND* pBound, uint uDims)
    {
        int _t0;
        // Refuses to run when an array is already held. Rejects a null pBound or zero dimensions.
        // Otherwise SafeArrayCreate gets element type 8, uDims dimensions and the given bounds. An
        // allocation failure returns its own code. A created array is then locked through hoy, and
        // the lock result is returned; the array stays assigned even if locking fails.
        if (*(int*)a != 0)
        {
            _t0 = -2147467259;
        }
        else if (null == pBound || 0 == uDims)
        {
            _t0 = -2147024809;
        }
        else
        {
            int _t1 = 0;
            *(int*)a = SafeArrayCreate(8, uDims, pBound);
            if (0 == *(int*)a)
            {
                _t1 = -2147024882;
            }
            else
            {
                _t1 = hoy(a);
            }
            _t0 = _t1;
        }
        return _t0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hov(aao* a, int @null)
    {
        // Any nonzero @null raises an error. Otherwise the result tells whether the slot at offset
        // 0 is empty.
        if (@null != 0)
        {
            _com_issue_error(-2147467261);
        }
        int _t0;
        if (*(int*)a == 0)
        {
            _t0 = 1;
        }
        else
        {
            _t0 = 0;
        }
        return _t0 != 0;
    }
    internal static unsafe int hoy(ATL.vl* a)
    {
        // Locks the array handle held in the first field of a and returns SafeArrayLock's result
        // unchanged.
        int _t0 = SafeArrayLock(*(int*)a);
        return _t0;
    }
    internal static unsafe _bstr_t* hpa(std.ts* _It, std._Different_checked_iterator_base_type_tag __unnamed001)
    {
        _bstr_t* _t0 = hpj(_It);
        return _t0;
    }
    internal static unsafe _bstr_t* hpg(details.stub_converter* a, _bstr_t* _elem)
    {
        _bstr_t* _t0 = _elem;
        return _t0;
    }
    internal static unsafe std.th* hph(std.th* a, std.ti* c)
    {
        gni(c, (std.th*)a);
        std.th* _t0 = a;
        return _t0;
    }
    internal static unsafe std.th* hpi(std.th* a, std.ti* c)
    {
        gnj(c, (std.th*)a);
        std.th* _t0 = a;
        return _t0;
    }
    internal static unsafe _bstr_t* hpj(std.ts* a)
    {
        // Returns the raw element pointer held at offset 4 of the iterator, with no bounds or
        // attachment check.
        _bstr_t* _t0 = *(int*)((byte*)a + 4);
        return _t0;
    }
    internal static unsafe std.acy* hpk(std.acy* a, _bstr_t** _Val1, _bstr_t** _Val2)
    {
        *(int*)a = *(int*)_Val1;
        *(int*)((byte*)a + 4) = *(int*)_Val2;
        return a;
    }
    internal static unsafe void hpm(_bstr_t* _Left, _bstr_t* _Right)
    {
        hpv(_Left, _Right);
    }
    internal static unsafe int* hpn(_bstr_t* a)
    {
        // Returns null without reading a.
        int* _t0 = null;
        return _t0;
    }
    internal static unsafe _bstr_t* hpo(_bstr_t* a)
    {
        // Returns null without reading a.
        _bstr_t* _t0 = null;
        return _t0;
    }
    internal static unsafe std.random_access_iterator_tag* hps(std.random_access_iterator_tag* a, std.ts* b)
    {
        std.random_access_iterator_tag* _t0 = a;
        return _t0;
    }
    internal static unsafe ATL.CComSafeArrayBound* hqc(ATL.CComSafeArrayBound* a, uint ulCount, int lLowerBound)
    {
        *(int*)a = (int)ulCount;
        *(int*)((byte*)a + 4) = lLowerBound;
        return a;
    }
    internal static unsafe void hqg(ATL.CAtlWinModule* a, ATL._AtlCreateWndData* pData, void* pObject)
    {
        AtlWinModuleAddCreateWndData((ATL._ATL_WIN_MODULE70*)a, pData, pObject);
    }
    internal static unsafe int hqh(WTL.CImageList* a)
    {
        int _t0;
        int bRet;
        // With no image list held, the result is 0. After a destroy call, the handle is cleared
        // only when ImageList_Destroy succeeds, so a failed destroy leaves the handle in place.
        if (*(int*)a == 0)
        {
            _t0 = 0;
        }
        else
        {
            bRet = ImageList_Destroy(*(int*)a);
            if (bRet != 0)
            {
                *(int*)a = 0;
            }
            _t0 = bRet;
        }
        return _t0;
    }
    internal static unsafe int hqj(ATL.CComVariant* a)
    {
        int _t0 = VariantClear((tagVARIANT*)a);
        return _t0;
    }
    internal static unsafe void hqk(ATL.CComVariant* a)
    {
        hqj(a);
    }
    internal static unsafe int hql(tagSAFEARRAY* psaArray, ushort* pvtType)
    {
        // A failed SafeArrayGetVartype result passes through unchanged. On success, type 13 is
        // rewritten to 9 only when both flag bits 0x40 and 0x400 are set in the feature word at
        // offset 2 of the array descriptor.
        int _hr = SafeArrayGetVartype(psaArray, pvtType);
        int _t0;
        if (_hr < 0)
        {
            _t0 = _hr;
        }
        else
        {
            if ((pvtType != null && *pvtType == 13) && (psaArray != null && ((*(ushort*)((byte*)psaArray + 2) & 0x40) != 0 && (*(ushort*)((byte*)psaArray + 2) & 0x400) != 0)))
            {
                *(short*)pvtType = 9;
            }
            _t0 = _hr;
        }
        return _t0;
    }
    internal static unsafe void hqn(void* _S1, uint _S1max, void* _S2, uint _N)
    {
        // emi receives the result code from memcpy_s.
        emi(memcpy_s(_S1, _S1max, _S2, _N));
    }
    internal static unsafe int hqo(ATL.CComVariant* a, tagVARIANT* pDest)
    {
        int _t0;
        int hr;
        // A null destination yields an error code without touching either variant. Otherwise the
        // destination is cleared first. Only when clearing succeeds are the 16 bytes of this
        // variant copied over it, and this variant's type word is set to 0, so the value now
        // belongs to pDest alone. A failed clear returns that failure with the source unchanged.
        if (null == pDest)
        {
            _t0 = -2147467261;
        }
        else
        {
            hr = VariantClear(pDest);
            if (hr >= 0)
            {
                hqn((void*)pDest, 16u, (void*)a, 16u);
                *(short*)a = 0;
                hr = 0;
            }
            _t0 = hr;
        }
        return _t0;
    }
    internal static unsafe void hqp(ATL.vk* a)
    {
        // The window-procedure thunk sits 8 bytes into the object.
        hyk((ATL.CWndProcThunk*)((byte*)(a) + 8));
    }
    internal static unsafe void hqq(ATL.vj* a)
    {
        hqp((ATL.vk*)a);
    }
    internal static unsafe void hqt(WTL.vr* a, tagMSG* lpMsg)
    {
        // Sends message 1031 to the window handle in the first field, with lpMsg passed as lParam.
        SendMessage(*(int*)a, 1031u, 0u, lpMsg);
    }
    internal static unsafe int hqu(CButtonST* a, uint uMsg, uint wParam, int lParam, int* bHandled)
    {
        // The message stored at offset 24 is relayed only when the window at offset 56 passes the
        // icc check. bHandled is set to 0 so the message keeps being processed by other handlers.
        if (icc((ATL.CWindow*)((byte*)(a) + 56)) != 0)
        {
            hqt((WTL.vr*)((byte*)(a) + 56), *(int*)((byte*)(a) + 24));
        }
        *bHandled = 0;
        int _t0 = 1;
        return _t0;
    }
    internal static unsafe ATL.CWindow* hqv(ATL.CWindow* a, HWND__* hWnd)
    {
        *(int*)a = hWnd;
        ATL.CWindow* _t0 = a;
        return _t0;
    }
    internal static unsafe int hqw(ATL.CWindow* a, tagPOINT* lpPoint)
    {
        int _t0 = ClientToScreen(*(int*)a, lpPoint);
        return _t0;
    }
    internal static unsafe int hqy(CButtonST* a, HWND__* hWnd)
    {
        // Runs the current-message handling of hro, then the state reset of hrj; always returns 0.
        hro((ATL.vh*)a);
        hrj(a);
        int _t0 = 0;
        return _t0;
    }
    internal static unsafe HWND__* hqz(ATL.CWindow* a)
    {
        HWND__* _t0 = SetFocus(*(int*)a);
        return _t0;
    }
    internal static unsafe HWND__* hra(ATL.CWindow* a)
    {
        HWND__* _t0 = SetCapture(*(int*)a);
        return _t0;
    }
    internal static unsafe WTL.CPoint* hrb(WTL.CPoint* a)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = 0;
        return a;
    }
    internal static unsafe int hrc(ATL.CWindow* a, uint message, uint wParam, int lParam)
    {
        int _t0 = SendMessage(*(int*)a, message, wParam, lParam);
        return _t0;
    }
    internal static unsafe int hrd(ATL.CWindow* a, tagPOINT* lpPoint)
    {
        int _t0 = ScreenToClient(*(int*)a, lpPoint);
        return _t0;
    }
    internal static unsafe void hre(WTLControls.CButtonSTRendererEx* a, tagRECT* rcArea, uint eStyleEx)
    {
        int _t0;
        // When bit value 2 of eStyleEx is set, writes the 4-byte value at offset 4 of the renderer
        // into the first field of rcArea. Otherwise rcArea is left untouched.
        if (0u != (eStyleEx & 2u))
        {
            _t0 = 1;
        }
        else
        {
            _t0 = 0;
        }
        if (0 == _t0)
        {
            return;
        }
        *(int*)rcArea = *(int*)((byte*)a + 4);
    }
    internal static unsafe CPoint* hrg(CPoint* a, int initX, int initY)
    {
        *(int*)a = initX;
        *(int*)((byte*)a + 4) = initY;
        return a;
    }
    internal static unsafe void hrh(CButtonST* a, uint nState, int bMinimized, HWND__* pWndOther)
    {
        hro((ATL.vh*)a);
        // Only an nState of 0 leads to the state reset in hrj.
        if (0u == nState)
        {
            hrj(a);
        }
        return;
    }
    internal static unsafe void hri(CButtonST* a, int bEnable)
    {
        hro((ATL.vh*)a);
        // Only a zero bEnable leads to the state reset in hrj.
        if (0 == bEnable)
        {
            hrj(a);
        }
    }
    internal static unsafe void hrj(CButtonST* a)
    {
        // Nothing happens unless hxz approves. Clearing bit 0 of the flags byte at offset 60 with
        // mask 254 keeps the other bits; for example, 0x03 becomes 0x02. The window at offset 4 is
        // then redrawn through ibr.
        if (!hxz(a))
        {
            return;
        }
        if ((*(byte*)((byte*)a + 60) & 1) != 0)
        {
            *(sbyte*)((byte*)a + 60) = (sbyte)(*(byte*)((byte*)a + 60) & 254);
            ibr((ATL.CWindow*)((byte*)a + 4), 1);
        }
    }
    internal static unsafe void hrk(CButtonST* a)
    {
        hro((ATL.vh*)a);
        hrj(a);
    }
    internal static unsafe void hrl(CButtonST* a, HWND__* pWnd)
    {
        // Mouse capture is released and the window at offset 4 redrawn only while bit 0 at offset
        // 60 is set. hyd with 0 runs in every case.
        if ((*(byte*)((byte*)a + 60) & 1) != 0)
        {
            ReleaseCapture();
            ibr((ATL.CWindow*)((byte*)a + 4), 1);
        }
        hyd(a, 0);
    }
    internal static unsafe int hrm(CButtonST* a, HWND__* pWnd, uint nHitTest, uint message)
    {
        int _t0;
        // A cursor handle stored at offset 52 is applied and the call reports it handled with 1.
        // Without one, hyd with 0 runs and the result is 0.
        if (*(int*)((byte*)a + 52) != 0)
        {
            SetCursor(*(int*)((byte*)a + 52));
            _t0 = 1;
        }
        else
        {
            hyd(a, 0);
            _t0 = 0;
        }
        return _t0;
    }
    internal static unsafe void hrn(CButtonST* a)
    {
        // After message handling, the device context at offset 64 is released through hry and the
        // object at offset 68 goes through gwn.
        hro((ATL.vh*)a);
        hry((WTL.vp*)((byte*)a + 64));
        gwn((WTL.vq*)((byte*)a + 68));
    }
    internal static unsafe int hro(ATL.vh* a)
    {
        // The current message pointer is read from offset 24. Its fields at offsets 4, 8 and 12
        // are passed as message, wParam and lParam to the four-argument overload. With no current
        // message, the result is 0.
        ATL._ATL_MSG* _t0 = *(int*)((byte*)a + 24);
        int _t1 = 0;
        if (_t0 != null)
        {
            _t1 = hro((ATL.vh*)a, (uint)(*(int*)((byte*)_t0 + 4)), (uint)(*(int*)((byte*)_t0 + 8)), *(int*)((byte*)_t0 + 12));
        }
        return _t1;
    }
    internal static unsafe int hrp(WTL.CTheme* a)
    {
        // Returns 1 when no theme handle is held. After closing, the handle is cleared only when
        // CloseThemeData reports success.
        int _t0 = 1;
        if (0 != *(int*)a)
        {
            _t0 = CloseThemeData(*(int*)a);
            if (_t0 >= 0)
            {
                *(int*)a = 0;
            }
        }
        return _t0;
    }
    internal static unsafe void hrr(WTLControls.CButtonSTRendererEx* a, HWND__* hOwner)
    {
        *(int*)a = hOwner;
    }
    internal static int hrt()
    {
        int _t0;
        // Returns 1 only when hzs holds and hrs is nonzero; hrs runs only when hzs is true.
        if (hzs() && 0 != hrs())
        {
            _t0 = 1;
        }
        else
        {
            _t0 = 0;
        }
        return _t0;
    }
    internal static unsafe char* hrx(ATL.jb* a, int nLength)
    {
        char* _t0;
        // The buffer pointer comes from ejr before ejv runs with the same length, and that earlier
        // pointer is returned.
        char* psz = ejr(a, nLength);
        ejv(a, nLength);
        _t0 = psz;
        return _t0;
    }
    internal static unsafe int hry(WTL.vp* a)
    {
        int _t0;
        int bRet;
        // Returns 0 when no device context is held. The handle is zeroed only after DeleteDC
        // succeeds.
        if (*(int*)a == 0)
        {
            _t0 = 0;
        }
        else
        {
            bRet = DeleteDC(*(int*)a);
            if (bRet != 0)
            {
                *(int*)a = 0;
            }
            _t0 = bRet;
        }
        return _t0;
    }
    internal static unsafe void hrz(CustomDraw.CMemoryDCEx* a)
    {
        // The byte at offset 36 marks an active memory DC; when it is zero, the call does nothing.
        // The object saved at offset 32 is selected back through hyp before the DC is deleted. The
        // DC handles at offsets 0 and 8 are then cleared, and unlike hsd, nothing is copied to the
        // target.
        if (0 == *(byte*)((byte*)a + 36))
        {
            return;
        }
        hyp((WTL.vp*)a, *(int*)((byte*)a + 32));
        hry((WTL.vp*)a);
        *(int*)a = 0;
        *(int*)((byte*)a + 8) = 0;
        gwn((WTL.vq*)((byte*)a + 28));
        *(sbyte*)((byte*)a + 36) = 0;
    }
    internal static unsafe int hsa(WTL.vp* a, int x, int y, tagPOINT* lpPoint)
    {
        int _t0 = SetViewportOrgEx(*(int*)a, x, y, lpPoint);
        return _t0;
    }
    internal static unsafe void hsd(CustomDraw.CMemoryDCEx* a)
    {
        if (0 == *(byte*)((byte*)a + 36))
        {
            return;
        }
        // The rectangle occupies offsets 12 to 24 as left, top, right and bottom. For example,
        // (10, 20, 110, 70) gives a 100 by 50 copy from the memory DC at offset 0 to the target DC
        // at offset 8, at the same coordinates, using raster code 13369376.
        int nWidth = *(int*)((byte*)a + 20) - *(int*)((byte*)a + 12);
        int nHeight = *(int*)((byte*)a + 24) - *(int*)((byte*)a + 16);
        BitBlt(*(int*)((byte*)a + 8), *(int*)((byte*)a + 12), *(int*)((byte*)a + 16), nWidth, nHeight, *(int*)a, *(int*)((byte*)a + 12), *(int*)((byte*)a + 16), 13369376u);
        hyp((WTL.vp*)a, *(int*)((byte*)a + 32));
        gwn((WTL.vq*)((byte*)a + 28));
        *(sbyte*)((byte*)a + 36) = 0;
    }
    internal static unsafe int hsf(WTL.vp* a, tagRECT* lpRect, HBRUSH__* hBrush)
    {
        int _t0 = FillRect(*(int*)a, lpRect, hBrush);
        return _t0;
    }
    internal static unsafe int hsg(CustomDraw.CMemoryDCEx* a, tagRECT* rcDraw, uint clrFill)
    {
        int _t0;
        HBRUSH__* hBrush;
        int _t1;
        int bRet;
        // An empty rectangle or a fill value of all ones is rejected before any brush is created.
        if (IsRectEmpty(rcDraw) != 0 || uint.MaxValue == clrFill)
        {
            _t0 = -2147024809;
        }
        else
        {
            hBrush = CreateSolidBrush(clrFill);
            if (hsf((WTL.vp*)a, rcDraw, hBrush) != 0)
            {
                _t1 = 0;
            }
            else
            {
                // A failed fill reports the last Win32 error converted to an HRESULT.
                _t1 = HRESULT_FROM_WIN32(GetLastError());
            }
            bRet = _t1;
            // The brush is created for each call and deleted whether or not the fill succeeded.
            DeleteObject((void*)hBrush);
            _t0 = bRet;
        }
        return _t0;
    }
    internal static unsafe std.wm._Node* hsh(std.ax* a, WTLControls.eColorType* _Keyval)
    {
        // Lower-bound search: the walk starts at the node from iah, and the head at offset 24 is
        // the default result. While iao reports a real node, a node whose key is less than _Keyval
        // is passed by following ibc. Otherwise the node is recorded and the walk follows iay.
        // Example: with keys 1, 3 and 5, searching 3 returns node 3, and searching 6 returns the
        // head.
        std.wm._Node* _t0 = *(std.wm._Node**)iah(a);
        std.wm._Node* _Pnode1 = *(std.wm._Node**)((byte*)a + 24);
        while (0 == *iao(_t0))
        {
            if (hsj((std.be*)((byte*)a + 8), hsl(_t0), _Keyval))
            {
                _t0 = *(std.wm._Node**)ibc(_t0);
            }
            else
            {
                _Pnode1 = _t0;
                _t0 = *(std.wm._Node**)iay(_t0);
            }
        }
        std.wm._Node* _t1 = _Pnode1;
        return _t1;
    }
    internal static unsafe std.ax.const_iterator* hsi(std.ax* a, std.ax.const_iterator* _Pnodeptr_2, WTLControls.eColorType* _Keyval)
    {
        // Wraps the node found by hsh in a const_iterator bound to this tree.
        iau((std.ax.const_iterator*)_Pnodeptr_2, hsh(a, _Keyval), (std.ax*)a);
        std.ax.const_iterator* _t0 = _Pnodeptr_2;
        return _t0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hsj(std.be* a, WTLControls.eColorType* _Left, WTLControls.eColorType* _Right)
    {
        int _t0;
        // Color types compare as plain 32-bit integers.
        if (*(int*)_Left < *(int*)_Right)
        {
            _t0 = 1;
        }
        else
        {
            _t0 = 0;
        }
        return _t0 != 0;
    }
    internal static unsafe WTLControls.eColorType* hsk(std.wg* _Val)
    {
        WTLControls.eColorType* _t0 = (WTLControls.eColorType*)&(*(int*)_Val);
        return _t0;
    }
    internal static unsafe WTLControls.eColorType* hsl(std.wm._Node* _Pnode)
    {
        WTLControls.eColorType* _t0 = hsk(hso(_Pnode));
        return _t0;
    }
    internal static unsafe std.ax.const_iterator* hsn(std.ax* a, std.ax.const_iterator* _Pnodeptr_2)
    {
        // Builds the end iterator from the head node at offset 24.
        iau((std.ax.const_iterator*)_Pnodeptr_2, *(int*)((byte*)a + 24), (std.ax*)a);
        std.ax.const_iterator* _t0 = _Pnodeptr_2;
        return _t0;
    }
    internal static unsafe std.wg* hso(std.wm._Node* _Pnode)
    {
        // The stored value begins 12 bytes into a node, and its key is the value's first field, as
        // read by hsk.
        std.wg* _t0 = (std.wg*)((byte*)_Pnode + 12);
        return _t0;
    }
    internal static unsafe std.wg* hsp(std.ax.const_iterator* a)
    {
        // Rejects an unattached iterator and an iterator at the head; dereferencing the end
        // position is invalid.
        if (!(eyz((std._Iterator_base_aux*)a)))
        {
            _invalid_parameter_noinfo();
        }
        if (*(int*)((byte*)a + 4) == *(int*)((byte*)ewu((std._Iterator_base_aux*)a) + 24))
        {
            _invalid_parameter_noinfo();
        }
        std.wg* _t0 = hso(*(std.wm._Node**)((byte*)a + 4));
        return _t0;
    }
    internal static unsafe std.wg* hsq(std.ax.const_iterator* _Pnodeptr_2)
    {
        std.wg* _t0 = hsp(_Pnodeptr_2);
        return _t0;
    }
    internal static unsafe CustomDraw.CColorEx* hst(CustomDraw.CColorEx* a, uint clr, byte btAlpha)
    {
        // Splits clr from its low byte upward and passes the bytes after btAlpha. Example:
        // 0x00336699 yields 0x99, then 0x66, then 0x33.
        hta((Gdiplus.Color*)a, btAlpha, (byte)(clr & 0xFF), (byte)(((ushort)clr >> 8) & 0xFF), (byte)((clr >> 16) & 0xFF));
        return a;
    }
    internal static unsafe void hsu(CustomDraw.CColorEx* a)
    {
    }
    internal static unsafe byte hsv(Gdiplus.Color* a)
    {
        // The top byte of the packed 32-bit value is returned.
        byte _t0 = (byte)(*(uint*)a >> 24);
        return _t0;
    }
    internal static unsafe byte hsw(Gdiplus.Color* a)
    {
        byte _t0 = hsv(a);
        return _t0;
    }
    internal static unsafe byte hsx(Gdiplus.Color* a)
    {
        byte _t0 = htc(a);
        return _t0;
    }
    internal static unsafe byte hsy(Gdiplus.Color* a)
    {
        byte _t0 = htd(a);
        return _t0;
    }
    internal static unsafe byte hsz(Gdiplus.Color* a)
    {
        byte _t0 = hte(a);
        return _t0;
    }
    internal static unsafe Gdiplus.Color* hta(Gdiplus.Color* a, uint argb)
    {
        *(uint*)a = argb;
        return a;
    }
    internal static unsafe byte htc(Gdiplus.Color* a)
    {
        // Bits 16 to 23 of the packed value.
        byte _t0 = (byte)(*(uint*)a >> 16);
        return _t0;
    }
    internal static unsafe byte htd(Gdiplus.Color* a)
    {
        // Bits 8 to 15 of the packed value.
        byte _t0 = (byte)(*(uint*)a >> 8);
        return _t0;
    }
    internal static unsafe byte hte(Gdiplus.Color* a)
    {
        // The lowest 8 bits of the packed value.
        byte _t0 = (byte)(*(uint*)a);
        return _t0;
    }
    internal static unsafe uint htf(Gdiplus.Color* a)
    {
        // Reverses the order of the three low bytes and drops the top byte. Example: 0xFF112233
        // becomes 0x00332211.
        uint _t0 = (uint)((uint)(htc(a) | (uint)htd(a) << 8) | (uint)hte(a) << 16);
        return _t0;
    }
    internal static unsafe uint htg(CustomDraw.CColorEx* a)
    {
        uint _t0 = htf((Gdiplus.Color*)a);
        return _t0;
    }
    internal static unsafe Gdiplus.Status hth(Gdiplus.Graphics* a, Gdiplus.Pen* pen, Gdiplus.GraphicsPath* path)
    {
        Gdiplus.GpPath* _t0;
        Gdiplus.GpPen* _t1;
        // A null pen or path is passed to GdipDrawPath as a null handle. hvx then processes the
        // returned status for this graphics object.
        if (path != null)
        {
            _t0 = *(int*)path;
        }
        else
        {
            _t0 = null;
        }
        if (pen != null)
        {
            _t1 = *(int*)pen;
        }
        else
        {
            _t1 = null;
        }
        Gdiplus.Status _t2 = hvx((Gdiplus.Graphics*)a, GdipDrawPath(*(int*)a, _t1, _t0));
        return _t2;
    }
    internal static unsafe Gdiplus.GraphicsPath* htj(Gdiplus.GraphicsPath* a, Gdiplus.FillMode fillMode)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = (int)GdipCreatePath(fillMode, (Gdiplus.GpPath**)a);
        return a;
    }
    internal static unsafe void htk(Gdiplus.GraphicsPath* a)
    {
        GdipDeletePath(*(int*)a);
    }
    internal static unsafe Gdiplus.Rect* htl(Gdiplus.Rect* a, int x, int y, int width, int height)
    {
        *(int*)a = x;
        *(int*)((byte*)a + 4) = y;
        *(int*)((byte*)a + 8) = width;
        *(int*)((byte*)a + 12) = height;
        return a;
    }
    internal static unsafe void hto(Gdiplus.LinearGradientBrush* a)
    {
        hvs((Gdiplus.Brush*)a);
    }
    internal static unsafe Gdiplus.Status htp(Gdiplus.GraphicsPath* a)
    {
        // Each path call passes its status through gwb with the path object.
        Gdiplus.Status _t0 = gwb((Gdiplus.GraphicsPath*)a, GdipStartPathFigure(*(int*)a));
        return _t0;
    }
    internal static unsafe Gdiplus.Status htq(Gdiplus.GraphicsPath* a, int x1, int y1, int x2, int y2)
    {
        Gdiplus.Status _t0 = gwb((Gdiplus.GraphicsPath*)a, GdipAddPathLineI(*(int*)a, x1, y1, x2, y2));
        return _t0;
    }
    internal static unsafe Gdiplus.Status htr(Gdiplus.GraphicsPath* a, int x, int y, int width, int height, float startAngle, float sweepAngle)
    {
        // Angles follow GDI+ arc semantics in degrees: sweepAngle is measured from startAngle.
        Gdiplus.Status _t0 = gwb((Gdiplus.GraphicsPath*)a, GdipAddPathArcI(*(int*)a, x, y, width, height, startAngle, sweepAngle));
        return _t0;
    }
    internal static unsafe Gdiplus.Status hts(Gdiplus.GraphicsPath* a)
    {
        Gdiplus.Status _t0 = gwb((Gdiplus.GraphicsPath*)a, GdipClosePathFigure(*(int*)a));
        return _t0;
    }
}
