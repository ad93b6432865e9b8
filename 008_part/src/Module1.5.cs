/*
 * Static helpers that work directly on native memory. They cover checked 32-bit add and multiply,
 * combo-box, list-view, menu and button wrappers, COM smart-pointer helpers, a growable array of
 * 24-byte records, and vector-style helpers over a buffer of ints. The window wrappers send Win32
 * messages to a handle read as the first int of the wrapper, or at offset 4 for the symbol list
 * control and the dialog. The smart-pointer helpers keep an interface pointer in their first int
 * and raise failures through _com_issue_error. Dialog handlers reach embedded controls by fixed
 * byte offsets, sometimes after stepping back from an interface subobject. Pointers and handles
 * are stored as 32-bit ints throughout.
 */
using System;
using System.Runtime.CompilerServices;

internal partial class Module1
{
    /// <summary>
    /// Zeroes the first int of the shared_count in place and returns the same pointer, so callers
    /// can chain it as an initialiser.
    /// </summary>
    internal static unsafe boost.detail.shared_count* gvx(boost.detail.shared_count* a)
    {
        *(int*) a = 0;
        return a;
    }

    /// <summary>
    /// Returns 0 and writes the sum when the addition does not wrap. On overflow it returns -1 and
    /// leaves *puResult untouched.
    /// </summary>
    internal static unsafe int irr(uint uAugend, uint uAddend, uint* puResult)
    {
        int num;
        // Unsigned addition wraps modulo 2^32, so a sum smaller than one operand means overflow.
        // For example, 0xFFFFFFFF + 2 wraps to 1, which is less than 2.
        if ((uAugend + uAddend) < uAddend)
        {
            num = -1;
        }
        else
        {
            *((int*) ((void*) puResult)) = (int) (uAugend + uAddend);
            num = 0;
        }
        return num;
    }

    /// <summary>
    /// Returns 0 and writes the product when it fits in 32 bits. Otherwise it returns -1 without
    /// writing.
    /// </summary>
    internal static unsafe int irs(uint uMultiplicand, uint uMultiplier, uint* puResult)
    {
        int num;
        // Widening to 64 bits keeps the exact product. For example, 0x10000 * 0x10000 =
        // 0x100000000, which exceeds 0xFFFFFFFF, so -1 is returned.
        ulong num2 = (ulong) uMultiplicand * uMultiplier;
        if (num2 <= 0xffffffffL)
        {
            *puResult = (uint) num2;
            num = 0;
        }
        else
        {
            num = -1;
        }
        return num;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool irx(ForexBoard.CSymbolListCtrl* a)
    {
        byte num;
        if (0 != ixm((WTL.aae*) ((nint) a + 4), 0, 2))
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        bool flag = num != 0;
        return flag;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool iry(ForexBoard.CSymbolListCtrl* a)
    {
        byte num;
        if (0 != ixm((WTL.aae*) ((nint) a + 4), ixk((WTL.aae*) ((nint) a + 4)) - 1, 2))
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        bool flag = num != 0;
        return flag;
    }

    /// <summary>
    /// Returns the index of the first selected item, or -1 when none is selected (through ixq).
    /// </summary>
    internal static unsafe int irz(ForexBoard.CSymbolListCtrl* a)
    {
        int num = ixq((WTL.aae*) ((nint) a + 4));
        return num;
    }

    /// <summary>
    /// Sets the selected bit (state and mask both 2) on item Index. It then asks the list view to
    /// scroll that item into view, with partial visibility allowed.
    /// </summary>
    internal static unsafe void isa(ForexBoard.CSymbolListCtrl* a, int Index)
    {
        ixn((WTL.aae*) ((nint) a + 4), Index, 2, 2);
        ixw((WTL.aae*) ((nint) a + 4), Index, 1);
    }

    /// <summary>
    /// Clears bHandled so the message still reaches other handlers, and always returns 0.
    /// </summary>
    internal static unsafe int isd(ForexBoard.CSymbolListCtrl* a, uint uMsg, uint wParam, int lParam, int* bHandled)
    {
        *bHandled = 0;
        // Only a wParam of 0x20 changes state: it sets the byte flag at 0x24 and clears the one at
        // 0x25.
        if (((int)wParam) == 0x20)
        {
            *((sbyte*) ((nint) a + 0x24)) = 1;
            *((sbyte*) ((nint) a + 0x25)) = 0;
        }
        int num = 0;
        return num;
    }

    /// <summary>
    /// Counts the items for which ixs returns nonzero, sending one LVM_GETITEMSTATE per item. An
    /// item with no state image gives -1 and is therefore counted, while state image 1 gives 0 and
    /// is not.
    /// </summary>
    internal static unsafe int isg(ForexBoard.CSymbolListCtrl* a)
    {
        int num2;
        int num3;
        // The item count is read once before the loop, so items added while counting are not
        // visited.
        int num4 = ixk((WTL.aae*) ((nint) a + 4));
        num3 = 0;
        num2 = 0;
        while (num2 < num4)
        {
            if (ixs((WTL.aae*) ((nint) a + 4), num2) != 0)
            {
                num3++;
            }
            num2++;
        }
        int num = num3;
        return num;
    }

    /// <summary>
    /// Runs ixg on the same memory seen as ATL.agw and returns a for chaining.
    /// </summary>
    internal static unsafe ATL.agv* isi(ATL.agv* a)
    {
        ixg((ATL.agw*) a);
        return a;
    }

    internal static unsafe void isj(ATL.agv* a)
    {
        isl((ATL.agw*) a);
    }

    /// <summary>
    /// Reaches ixj through isj and isl. Each step only reinterprets the pointer, so ixj's offset 8
    /// is measured from the start of the list control.
    /// </summary>
    internal static unsafe void isk(ForexBoard.CSymbolListCtrl* a)
    {
        isj((ATL.agv*) a);
    }

    internal static unsafe void isl(ATL.agw* a)
    {
        ixj((ATL.aad*) a);
    }

    /// <summary>
    /// 86400 is the number of seconds in a day, so cvj is one second as a fraction of a day. For
    /// example, 30 * cvj ≈ 0.000347.
    /// </summary>
    internal static void iso()
    {
        cvj = 1.0 / 86400.0;
    }

    /// <summary>
    /// Thin wrapper over CRT malloc; a null result is returned unchanged. Blocks from it are freed
    /// by iss or ist, which both call free.
    /// </summary>
    internal static unsafe void* isr(uint _N)
    {
        void* voidPtr = malloc(_N);
        return voidPtr;
    }

    internal static unsafe void iss(void* _Ptr)
    {
        free(_Ptr);
    }

    internal static unsafe void ist(void* _Ptr)
    {
        free(_Ptr);
    }

    /// <summary>
    /// Forwards to gvy, treating the exception as its std.runtime_error part.
    /// </summary>
    internal static unsafe void isy(LocalRPC.local_rpc_exception* a)
    {
        gvy((std.runtime_error*) a);
    }

    /// <summary>
    /// Resolves a QueryInterface request through enk, using the object, the interface table from
    /// itb, the requested IID and the out slot. The HRESULT is returned unchanged.
    /// </summary>
    internal static unsafe int ita(CSupplierProxyImpl* a, _GUID* iid, void** ppvObject)
    {
        int num = enk((void*) a, itb(), iid, ppvObject);
        return num;
    }

    internal static unsafe ATL.aha* iui(ATL.aha* a)
    {
        return a;
    }

    /// <summary>
    /// iuj, iuk, iul and iuo only reinterpret the pointer and forward it. iun reaches izj through
    /// iuo.
    /// </summary>
    internal static unsafe void iuj(ATL.agy* a)
    {
        iyp((ATL.ahl*) a);
    }

    internal static unsafe void iuk(ATL.agz* a)
    {
        iyy((ATL.aho*) a);
    }

    internal static unsafe void iul(ATL.ahb* a)
    {
        iza((ATL.ahp*) a);
    }

    /// <summary>
    /// Forwards to ljs, treating the thread object as its CActiveObject_base part.
    /// </summary>
    internal static unsafe void ium(LocalRPC.CActiveObject_thread* a)
    {
        ljs((LocalRPC.CActiveObject_base*) a);
    }

    internal static unsafe void iun(ATL.ahc* a)
    {
        iuo((ATL.ahd*) a);
    }

    internal static unsafe void iuo(ATL.ahd* a)
    {
        izj((ATL.ahs*) a);
    }

    /// <summary>
    /// Runs ivb (and through it jta) on the same memory, then returns a.
    /// </summary>
    internal static unsafe ATL.ahf* iut(ATL.ahf* a)
    {
        ivb((ATL.vj*) a);
        return a;
    }

    internal static unsafe void iuu(ATL.ahf* a)
    {
        hqq((ATL.vj*) a);
    }

    /// <summary>
    /// Forwards to jhs, treating the resize helper's memory as an ATL.aik array.
    /// </summary>
    internal static unsafe void iuv(WTL.agx* a)
    {
        jhs((ATL.aik*) a);
    }

    internal static unsafe ATL.vj* ivb(ATL.vj* a)
    {
        jta((ATL.vk*) a);
        return a;
    }

    internal static unsafe void ivc(std.ahh* a)
    {
        ixf((std.agm*) a);
    }

    /// <summary>
    /// Command handler that runs iwe first. It then ends the dialog with the control ID wID as the
    /// result code, so the clicked control's ID becomes the dialog's return value.
    /// </summary>
    internal static unsafe int ivf(ForexBoard.CFormatWindowDlg* a, ushort __unnamed000, ushort wID, HWND__* __unnamed002, int* __unnamed003)
    {
        iwe(a);
        ixx((ATL.ahf*) a, wID);
        int num = 0;
        return num;
    }

    /// <summary>
    /// Routes command 0xe5 to isb and command 230 to isc, both on the symbol list control embedded
    /// 0x3b0 bytes into the dialog. Other IDs are ignored, and the handler always returns 0.
    /// </summary>
    internal static unsafe int ivk(ForexBoard.CFormatWindowDlg* a, ushort __unnamed000, ushort wID, HWND__* __unnamed002, int* __unnamed003)
    {
        int num = wID;
        switch (num)
        {
            case 0xe5:
                isb((ForexBoard.CSymbolListCtrl*) ((nint) a + 0x3b0));
                break;

            case 230:
                isc((ForexBoard.CSymbolListCtrl*) ((nint) a + 0x3b0));
                break;
        }
        int num2 = 0;
        return num2;
    }

    /// <summary>
    /// Runs ivt on the dialog and returns 0; the message arguments are not used.
    /// </summary>
    internal static unsafe int ivl(ForexBoard.CFormatWindowDlg* a, uint b, uint c, int d, int* e)
    {
        ivt((ForexBoard.CFormatWindowDlg*) a);
        int num = 0;
        return num;
    }

    /// <summary>
    /// a points 0x20 bytes into a CFormatWindowDlg, so every access first subtracts 0x20 to reach
    /// the dialog base. State 0x100 maps to jsz 0 with iwa false, 0x200 to jsz 2 with iwa false,
    /// and 0x300 to jsz 1 with iwa true.
    /// </summary>
    internal static unsafe void iwb(ForexBoard.CFormatWindowDlg* a, int state)
    {
        int num = state;
        switch (num)
        {
            case 0x100:
                jsz((CButtonST*) ((nint) a - 0x20 + 0xa8), 0);
                iwa((ForexBoard.CFormatWindowDlg*) ((nint) a - 0x20), false);
                break;

            case 0x200:
                jsz((CButtonST*) ((nint) a - 0x20 + 0xa8), 2);
                iwa((ForexBoard.CFormatWindowDlg*) ((nint) a - 0x20), false);
                break;

            case 0x300:
                jsz((CButtonST*) ((nint) a - 0x20 + 0xa8), 1);
                iwa((ForexBoard.CFormatWindowDlg*) ((nint) a - 0x20), true);
                break;
        }
        // Runs after the switch for every state, including values that matched no case, on the
        // window 0xac bytes into the dialog.
        jsy((ATL.CWindow*) ((nint) a - 0x20 + 0xac), 0, 0, 0x105);
    }

    /// <summary>
    /// a points 40 bytes into the dialog; iwf runs on the dialog base before ivx does.
    /// </summary>
    internal static unsafe int iwd(ForexBoard.CFormatWindowDlg* a)
    {
        iwf((ForexBoard.CFormatWindowDlg*) ((nint) a - 40));
        ivx((ForexBoard.CFormatWindowDlg*) ((nint) a - 40));
        int num = 0;
        return num;
    }

    /// <summary>
    /// Zeroes the first int so jbe starts from an empty value. A negative HRESULT from the copy is
    /// passed to emh.
    /// </summary>
    internal static unsafe ATL.vl* hbw(ATL.vl* a, tagSAFEARRAY* psaSrc)
    {
        *((int*) a) = 0;
        int num = jbe(a, psaSrc);
        if (num < 0)
        {
            emh(num);
        }
        ATL.vl* vlPtr = a;
        return vlPtr;
    }

    internal static unsafe int iwr(WTL.vp* a, tagTEXTMETRICW* lpMetrics)
    {
        // The first int of the wrapper is the device context handle. GetTextMetrics returns
        // nonzero on success.
        int num = GetTextMetrics(*((int*) a), lpMetrics);
        return num;
    }

    /// <summary>
    /// Attaches hWnd through guw and returns the wrapper for chaining.
    /// </summary>
    internal static unsafe WTL.ahe* iws(WTL.ahe* a, HWND__* hWnd)
    {
        guw((ATL.CWindow*) a, hWnd);
        return a;
    }

    internal static unsafe int iwt(WTL.ahe* a)
    {
        // CB_GETCOUNT returns the number of items in the combo box.
        int num = SendMessage(*((int*) a), 0x146, 0, 0);
        return num;
    }

    internal static unsafe int iwu(WTL.ahe* a)
    {
        // CB_GETCURSEL returns the selected index, or -1 when nothing is selected.
        int num = SendMessage(*((int*) a), 0x147, 0, 0);
        return num;
    }

    internal static unsafe int iwv(WTL.ahe* a, int nSelect)
    {
        // CB_SETCURSEL selects nSelect; passing -1 clears the selection.
        int num = SendMessage(*((int*) a), 0x14e, (uint) nSelect, 0);
        return num;
    }

    internal static unsafe int iww(WTL.ahe* a)
    {
        // CB_GETDROPPEDWIDTH returns the minimum width of the drop-down list.
        int num = SendMessage(*((int*) a), 0x15f, 0, 0);
        return num;
    }

    internal static unsafe int iwx(WTL.ahe* a, uint nWidth)
    {
        // CB_SETDROPPEDWIDTH sets that minimum width to nWidth.
        int num = SendMessage(*((int*) a), 0x160, nWidth, 0);
        return num;
    }

    /// <summary>
    /// Reads item text in two steps. jbf gets the length, hrx is asked for a buffer of that size,
    /// and the char* overload fills it. It returns -1 when the index is invalid or no buffer was
    /// obtained; otherwise it returns the copied length.
    /// </summary>
    internal static unsafe int iwy(WTL.ahe* a, int nIndex, ATL.jc* strText)
    {
        int num2;
        int num;
        char* lpszString;
        int iNdEx = jbf(a, nIndex);
        // A length of -1 means nIndex is invalid, and strText is left untouched.
        if (iNdEx == -1)
        {
            num = -1;
        }
        else
        {
            num2 = -1;
            lpszString = hrx((ATL.jb*) strText, iNdEx);
            if (lpszString != null)
            {
                // Calls the char* overload of iwy, picked by argument type, so this is not
                // recursion.
                num2 = iwy(a, nIndex, lpszString);
                // jro is called with -1 only when hrx returned a buffer, pairing each successful
                // hrx call with one jro call.
                jro((ATL.jb*) strText, -1);
            }
            num = num2;
        }
        return num;
    }

    internal static unsafe void iwz(WTL.ahe* a)
    {
        // CB_RESETCONTENT removes every item from the combo box.
        SendMessage(*((int*) a), 0x14b, 0, 0);
    }

    internal static unsafe int ixa(WTL.ahe* a, char* lpszString)
    {
        // CB_ADDSTRING returns the index of the new item, or a negative value on failure.
        int num = SendMessage(*((int*) a), 0x143, 0, lpszString);
        return num;
    }

    internal static unsafe int ixb(WTL.ahe* a, int nStartAfter, char* lpszString)
    {
        // CB_SELECTSTRING selects the first item after nStartAfter whose text begins with
        // lpszString; -1 searches from the start. It returns that item's index, or -1 when none
        // matches.
        int num = SendMessage(*((int*) a), 0x14d, (uint) nStartAfter, lpszString);
        return num;
    }

    /// <summary>
    /// Stores the new popup menu handle in the first int, overwriting any handle already there.
    /// Returns 1 if the handle is nonzero and 0 otherwise.
    /// </summary>
    internal static unsafe int ixc(WTL.vt* a)
    {
        *((int*) a) = CreatePopupMenu();
        int num2;
        if (*((int*) a) != 0)
        {
            num2 = 1;
        }
        else
        {
            num2 = 0;
        }
        int num = num2;
        return num;
    }

    internal static unsafe int ixd(WTL.vt* a, uint nFlags, uint nIDNewItem, char* lpszNewItem)
    {
        int num = AppendMenuW(*((int*) ((void*) a)), nFlags, nIDNewItem, lpszNewItem);
        return num;
    }

    internal static unsafe int ixe(WTL.wx* a)
    {
        // BM_GETCHECK (240) returns the check state of the button.
        int num = SendMessage(*((int*) a), 240, 0, 0);
        return num;
    }

    /// <summary>
    /// Does nothing with either argument.
    /// </summary>
    internal static unsafe void ixi(ATL.agw* a, HWND__* b)
    {
    }

    internal static unsafe void ixj(ATL.aad* a)
    {
        // Passes the window procedure thunk located 8 bytes into the object to hyk.
        hyk((ATL.CWndProcThunk*) ((nint) a + 8));
    }

    internal static unsafe int ixk(WTL.aae* a)
    {
        // LVM_GETITEMCOUNT returns the number of items in the list view.
        int num = SendMessage(*((int*) a), 0x1004, 0, 0);
        return num;
    }

    internal static unsafe int ixl(WTL.aae* a, tagLVITEMW* pItem)
    {
        // 0x104C is LVM_SETITEMW, which applies the attributes described by pItem.
        int num = SendMessage(*((int*) a), 0x104c, 0, pItem);
        return num;
    }

    internal static unsafe uint ixm(WTL.aae* a, int nItem, uint nMask)
    {
        // LVM_GETITEMSTATE returns the state bits of nItem, limited to those in nMask.
        uint num = (uint) SendMessage(*((int*) ((void*) a)), 0x102c, (uint) nItem, (int) nMask);
        return num;
    }

    internal static unsafe int ixo(WTL.aae* a, int nCol, int cx)
    {
        // LVM_SETCOLUMNWIDTH with cx narrowed to its low 16 bits, so -1 arrives as 65535.
        int num = SendMessage(*((int*) a), 0x101e, (uint) nCol, (ushort) cx);
        return num;
    }

    internal static unsafe uint ixp(WTL.aae* a)
    {
        // LVM_GETSELECTEDCOUNT returns how many items are selected.
        uint num = (uint) SendMessage(*((int*) a), 0x1032, 0, 0);
        return num;
    }

    internal static unsafe int ixq(WTL.aae* a)
    {
        // LVM_GETNEXTITEM starting at -1 with flag 2 (LVNI_SELECTED) returns the first selected
        // index, or -1.
        int num = SendMessage(*((int*) a), 0x100c, uint.MaxValue, 2);
        return num;
    }

    internal static unsafe uint ixr(WTL.aae* a, uint dwExStyle, uint dwExMask)
    {
        // The mask travels in wParam and the style in lParam. The call returns the previous
        // extended styles.
        uint num = (uint) SendMessage(*((int*) ((void*) a)), 0x1036, dwExMask, (int) dwExStyle);
        return num;
    }

    /// <summary>
    /// Extracts the state image index from bits 12-15 and subtracts 1. For example, state 0x2000
    /// gives 1, 0x1000 gives 0, and no image gives -1.
    /// </summary>
    internal static unsafe int ixs(WTL.aae* a, int nIndex)
    {
        int num;
        uint num2 = ixm(a, nIndex, 0xf000);
        num = ((int) num2 >> 12) - 1;
        return num;
    }

    internal static unsafe int ixt(WTL.aae* a, int nCol, tagLVCOLUMNW* pColumn)
    {
        // LVM_INSERTCOLUMNW returns the new column's index, or -1 on failure.
        int num = SendMessage(*((int*) a), 0x1061, (uint) nCol, pColumn);
        return num;
    }

    internal static unsafe int ixu(WTL.aae* a, tagLVITEMW* pItem)
    {
        // LVM_INSERTITEMW returns the new item's index, or -1 on failure.
        int num = SendMessage(*((int*) a), 0x104d, 0, pItem);
        return num;
    }

    internal static unsafe int ixv(WTL.aae* a)
    {
        // LVM_DELETEALLITEMS removes every item from the list.
        int num = SendMessage(*((int*) a), 0x1009, 0, 0);
        return num;
    }

    internal static unsafe int ixw(WTL.aae* a, int nItem, int bPartialOK)
    {
        // LVM_ENSUREVISIBLE with bPartialOK narrowed to 16 bits.
        int num = SendMessage(*((int*) a), 0x1013, (uint) nItem, (ushort) bPartialOK);
        return num;
    }

    internal static unsafe int ixx(ATL.ahf* a, int nRetCode)
    {
        // The dialog's window handle is read from offset 4 before EndDialog is called.
        int num = EndDialog(*((int*) ((nint) a + 4)), nRetCode);
        return num;
    }

    /// <summary>
    /// Initialises the smart pointer to hold no interface.
    /// </summary>
    internal static unsafe ahj* iyf(ahj* a)
    {
        *((int*) a) = 0;
        return a;
    }

    [SpecialName]
    internal static unsafe ahj* iyf(ahj* a, ahj* cp)
    {
        *((int*) a) = *((int*) cp);
        jbz(a);
        return a;
    }

    internal static unsafe void iyg(ahj* a)
    {
        jby(a);
    }

    internal static unsafe ITS_qmStorage.IqmStorage* iyh(ahj* a)
    {
        // Returns the held pointer without checking for null.
        ITS_qmStorage.IqmStorage* iqmStoragePtr = (ITS_qmStorage.IqmStorage*) (*((int*) a));
        return iqmStoragePtr;
    }

    internal static unsafe ITS_qmStorage.IqmStorage* iyi(ahj* a)
    {
        // A null pointer raises E_POINTER (-2147467261) instead of being returned.
        if (*((int*) a) == 0)
        {
            _com_issue_error(-2147467261);
        }
        ITS_qmStorage.IqmStorage* iqmStoragePtr = (ITS_qmStorage.IqmStorage*) (*((int*) a));
        return iqmStoragePtr;
    }

    /// <summary>
    /// A null pctinfo returns E_POINTER; otherwise it writes 1 and returns S_OK.
    /// </summary>
    internal static unsafe int iyk(ATL.aha* a, uint* pctinfo)
    {
        int num;
        if (pctinfo == null)
        {
            num = -2147467261;
        }
        else
        {
            *((int*) pctinfo) = 1;
            num = 0;
        }
        return num;
    }

    internal static unsafe ATL.agy* iyo(ATL.agy* a)
    {
        jca((ATL.ahl*) a);
        return a;
    }

    [SpecialName]
    internal static unsafe ATL.agy* iyo(ATL.agy* a, ATL.agy* lp)
    {
        // Passes the other wrapper's interface pointer to the two-argument jca.
        jca((ATL.ahl*) a, *((ITS_tsSupplier.ItsSupplier**) lp));
        return a;
    }

    internal static unsafe ITS_tsSupplier.ItsSupplier* iyq(ATL.ahl* a)
    {
        ITS_tsSupplier.ItsSupplier* itsSupplierPtr = (ITS_tsSupplier.ItsSupplier*) (*((int*) a));
        return itsSupplierPtr;
    }

    internal static unsafe ITS_tsSupplier.ItsSupplier** iyr(ATL.ahl* a)
    {
        // Returns the address of the slot itself, for use as an out parameter. The held pointer is
        // not cleared first.
        ITS_tsSupplier.ItsSupplier** itsSupplierPtr = (ITS_tsSupplier.ItsSupplier**) a;
        return itsSupplierPtr;
    }

    internal static unsafe ATL.ahm* iys(ATL.ahl* a)
    {
        ATL.ahm* ahmPtr = (ATL.ahm*) (*((int*) a));
        return ahmPtr;
    }

    /// <summary>
    /// Nulls the held pointer in place.
    /// </summary>
    internal static unsafe ATL.ahn* iyu(ATL.ahn* a)
    {
        *((int*) a) = 0;
        return a;
    }

    internal static unsafe void iyv(ATL.ahn* a)
    {
        jcb(a);
    }

    internal static unsafe ATL.agz* iyx(ATL.agz* a)
    {
        jcc((ATL.aho*) a);
        return a;
    }

    internal static unsafe ATL.ahb* iyz(ATL.ahb* a)
    {
        jcd((ATL.ahp*) a);
        return a;
    }

    internal static unsafe ATL.ahq* izb(ATL.ahp* a)
    {
        ATL.ahq* ahqPtr = (ATL.ahq*) (*((int*) a));
        return ahqPtr;
    }

    internal static unsafe ATL.ahq** izc(ATL.ahp* a)
    {
        ATL.ahq** ahqPtr = (ATL.ahq**) a;
        return ahqPtr;
    }

    internal static unsafe ATL.ahr* izd(ATL.ahp* a)
    {
        ATL.ahr* ahrPtr = (ATL.ahr*) (*((int*) a));
        return ahrPtr;
    }

    /// <summary>
    /// Returns duh's result for the field 4 bytes into the object.
    /// </summary>
    internal static unsafe uint izf(ATL.ahq* a)
    {
        uint num = duh((ATL.cr*) ((nint) a + 4));
        return num;
    }

    internal static unsafe int izh(ATL.ahq* a, _GUID* iid, void** ppvObject)
    {
        // Treats the ahq as a CSupplierProxyImpl at the same address and answers through ita.
        int num = ita((CSupplierProxyImpl*)((void*) a), iid, ppvObject);
        return num;
    }

    internal static unsafe ITS_tsSupplier.ItsSupplierDlg* izk(ATL.ahs* a)
    {
        ITS_tsSupplier.ItsSupplierDlg* itsSupplierDlgPtr = (ITS_tsSupplier.ItsSupplierDlg*) (*((int*) a));
        return itsSupplierDlgPtr;
    }

    internal static unsafe ATL.aht* izl(ATL.ahs* a)
    {
        ATL.aht* ahtPtr = (ATL.aht*) (*((int*) a));
        return ahtPtr;
    }

    internal static unsafe void izm(ahu* a)
    {
        jcf(a);
    }

    internal static unsafe ForexBoard.IFXTSymbolListManager* izn(ahu* a)
    {
        // A null pointer raises E_POINTER through _com_issue_error.
        if (*((int*) a) == 0)
        {
            _com_issue_error(-2147467261);
        }
        ForexBoard.IFXTSymbolListManager* IFXTSymbolListManagerPtr = (ForexBoard.IFXTSymbolListManager*) (*((int*) a));
        return IFXTSymbolListManagerPtr;
    }

    internal static unsafe ahv* izo(ahv* a)
    {
        *((int*) a) = 0;
        return a;
    }

    internal static unsafe void izp(ahv* a)
    {
        jch(a);
    }

    internal static unsafe ITS_ItsPlugins.ItsAddSymbolDlgAdapt* izq(ahv* a)
    {
        if (*((int*) a) == 0)
        {
            _com_issue_error(-2147467261);
        }
        ITS_ItsPlugins.ItsAddSymbolDlgAdapt* itsAddSymbolDlgAdaptPtr = (ITS_ItsPlugins.ItsAddSymbolDlgAdapt*) (*((int*) a));
        return itsAddSymbolDlgAdaptPtr;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool izr(ahv* a)
    {
        int num;
        if (*((int*) a) != 0)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        bool flag = num != 0;
        return flag;
    }

    internal static unsafe std.agi* izv(std.ahk* a, std.agi* b)
    {
        // Builds in b an iterator at the buffer start (offset 12), bound to container a through
        // jcq. izw does the same with the end pointer at 0x10.
        jcq(b, *((int**) ((nint) a + 12)), (std._Container_base_aux*) a);
        std.agi* agiPtr = b;
        return agiPtr;
    }

    internal static unsafe std.agi* izw(std.ahk* a, std.agi* b)
    {
        jcq(b, *((int**) ((nint) a + 0x10)), (std._Container_base_aux*) a);
        std.agi* agiPtr = b;
        return agiPtr;
    }

    internal static unsafe uint izx(std.ahk* a)
    {
        // The element count is (end - begin) >> 2, since elements are 4-byte ints. For example,
        // begin 0x1000 and end 0x1010 give 4.
        uint num = ((uint) (*((int*) ((nint) a + 0x10)) - *((int*) ((nint) a + 12)))) >> 2;
        return num;
    }

    internal static unsafe int* izy(std.ahk* a, uint _Pos)
    {
        // An index at or past the size reaches _invalid_parameter_noinfo; on an empty vector every
        // index does.
        if (_Pos >= izx(a))
        {
            _invalid_parameter_noinfo();
        }
        // The element address is begin + _Pos * 4.
        int* numPtr = (int*) ((void*) (*((int*) ((nint) a + 12)) + (_Pos * 4)));
        return numPtr;
    }

    internal static unsafe void jaa(ahi* a)
    {
        jcr(a);
    }

    internal static unsafe ForexBoard.IFXTDataProvider* jab(ahi* a)
    {
        if (*((int*) a) == 0)
        {
            _com_issue_error(-2147467261);
        }
        ForexBoard.IFXTDataProvider* IFXTDataProviderPtr = (ForexBoard.IFXTDataProvider*) (*((int*) a));
        return IFXTDataProviderPtr;
    }

    internal static unsafe void jac(ahw* a)
    {
        jcs(a);
    }

    internal static unsafe ForexBoard.IFXTBackEnd* jad(ahw* a)
    {
        if (*((int*) a) == 0)
        {
            _com_issue_error(-2147467261);
        }
        ForexBoard.IFXTBackEnd* IFXTBackEndPtr = (ForexBoard.IFXTBackEnd*) (*((int*) a));
        return IFXTBackEndPtr;
    }

    /// <summary>
    /// Nulls the slot, then creates an instance through jct. Failures other than E_NOINTERFACE
    /// (-2147467262) raise through _com_issue_error.
    /// </summary>
    internal static unsafe ahx* jae(ahx* a, _GUID* clsid, IUnknown* pOuter, uint dwClsContext)
    {
        *((int*) a) = 0;
        int num = jct(a, clsid, pOuter, dwClsContext);
        // E_NOINTERFACE returns without raising, so callers must test the pointer; jah raises
        // E_POINTER on null.
        if (num < 0)
        {
            if (num != -2147467262)
            {
                _com_issue_error(num);
            }
        }
        ahx* ahxPtr = a;
        return ahxPtr;
    }

    internal static unsafe void jaf(ahx* a)
    {
        jcu(a);
    }

    internal static unsafe ITS_tsudfcom.ItsRequest* jag(ahx* a)
    {
        ITS_tsudfcom.ItsRequest* itsRequestPtr = (ITS_tsudfcom.ItsRequest*) (*((int*) a));
        return itsRequestPtr;
    }

    internal static unsafe ITS_tsudfcom.ItsRequest* jah(ahx* a)
    {
        if (*((int*) a) == 0)
        {
            _com_issue_error(-2147467261);
        }
        ITS_tsudfcom.ItsRequest* itsRequestPtr = (ITS_tsudfcom.ItsRequest*) (*((int*) a));
        return itsRequestPtr;
    }

    /// <summary>
    /// Same creation rule as jae, using jcv to create the instance.
    /// </summary>
    internal static unsafe ahy* jai(ahy* a, _GUID* clsid, IUnknown* pOuter, uint dwClsContext)
    {
        *((int*) a) = 0;
        int num = jcv(a, clsid, pOuter, dwClsContext);
        if (num < 0)
        {
            if (num != -2147467262)
            {
                _com_issue_error(num);
            }
        }
        ahy* ahyPtr = a;
        return ahyPtr;
    }

    internal static unsafe void jaj(ahy* a)
    {
        jcw(a);
    }

    internal static unsafe ITS_tsudfcom.ItsTable* jak(ahy* a)
    {
        ITS_tsudfcom.ItsTable* itsTablePtr = (ITS_tsudfcom.ItsTable*) (*((int*) a));
        return itsTablePtr;
    }

    internal static unsafe ITS_tsudfcom.ItsTable* jal(ahy* a)
    {
        if (*((int*) a) == 0)
        {
            _com_issue_error(-2147467261);
        }
        ITS_tsudfcom.ItsTable* itsTablePtr = (ITS_tsudfcom.ItsTable*) (*((int*) a));
        return itsTablePtr;
    }

    internal static unsafe ahz* jam(ahz* a)
    {
        *((int*) a) = 0;
        return a;
    }

    internal static unsafe void jan(ahz* a)
    {
        jcx(a);
    }

    /// <summary>
    /// Runs jcx on the held pointer before clearing the slot, so the old value goes to jcx rather
    /// than being overwritten unseen. It then returns the slot address as an out parameter.
    /// </summary>
    internal static unsafe ITS_tsudfcom.ItsField** jao(ahz* a)
    {
        jcx(a);
        *((int*) a) = 0;
        ITS_tsudfcom.ItsField** itsFieldPtr = (ITS_tsudfcom.ItsField**) a;
        return itsFieldPtr;
    }

    internal static unsafe ITS_tsudfcom.ItsField* jap(ahz* a)
    {
        if (*((int*) a) == 0)
        {
            _com_issue_error(-2147467261);
        }
        ITS_tsudfcom.ItsField* itsFieldPtr = (ITS_tsudfcom.ItsField*) (*((int*) a));
        return itsFieldPtr;
    }

    internal static unsafe aia* jaq(aia* a)
    {
        *((int*) a) = 0;
        return a;
    }

    internal static unsafe void jar(aia* a)
    {
        jcz(a);
    }

    internal static unsafe IManageProfilesDlg* jas(aia* a)
    {
        if (*((int*) a) == 0)
        {
            _com_issue_error(-2147467261);
        }
        IManageProfilesDlg* IManageProfilesDlgPtr = (IManageProfilesDlg*) (*((int*) a));
        return IManageProfilesDlgPtr;
    }

    /// <summary>
    /// Same creation rule as jae, using jda to create the instance.
    /// </summary>
    internal static unsafe aib* jau(aib* a, _GUID* clsid, IUnknown* pOuter, uint dwClsContext)
    {
        *((int*) a) = 0;
        int num = jda(a, clsid, pOuter, dwClsContext);
        if (num < 0)
        {
            if (num != -2147467262)
            {
                _com_issue_error(num);
            }
        }
        aib* aibPtr = a;
        return aibPtr;
    }

    internal static unsafe void jav(aib* a)
    {
        jdb(a);
    }

    internal static unsafe symbol_mapping.ISymbolMapping* jaw(aib* a)
    {
        if (*((int*) a) == 0)
        {
            _com_issue_error(-2147467261);
        }
        symbol_mapping.ISymbolMapping* iSymbolMappingPtr = (symbol_mapping.ISymbolMapping*) (*((int*) a));
        return iSymbolMappingPtr;
    }

    /// <summary>
    /// Each step of the chain down to jbi only reinterprets the pointer.
    /// </summary>
    internal static unsafe void jax(std.aic* a)
    {
        jbb((std.aig*) a);
    }

    internal static unsafe void jay(ATL.aid* a)
    {
        jde((ATL.aim*) a);
    }

    internal static unsafe void jba(std.aif* a)
    {
        jco((std.ail*) a);
    }

    internal static unsafe void jbb(std.aig* a)
    {
        jbc((std.aih*) a);
    }

    internal static unsafe void jbc(std.aih* a)
    {
        jbd((std.aii*) a);
    }

    internal static unsafe void jbd(std.aii* a)
    {
        jbi((std.aij*) a);
    }

    /// <summary>
    /// CB_GETLBTEXT copies item text into lpszText, which must hold at least the jbf length plus
    /// one char. It returns that length, or -1 for a bad index.
    /// </summary>
    internal static unsafe int iwy(WTL.ahe* a, int nIndex, char* lpszText)
    {
        int num = SendMessage(*((int*) a), 0x148, (uint) nIndex, lpszText);
        return num;
    }

    internal static unsafe int jbf(WTL.ahe* a, int nIndex)
    {
        // CB_GETLBTEXTLEN returns the text length excluding the terminator, or -1 for a bad index.
        int num = SendMessage(*((int*) a), 0x149, (uint) nIndex, 0);
        return num;
    }

    /// <summary>
    /// The array record is a data pointer at 0, a size at 4 and a capacity at 8; all three start at
    /// zero.
    /// </summary>
    internal static unsafe ATL.aik* jbm(ATL.aik* a)
    {
        *((int*) a) = 0;
        *((int*) ((nint) a + 4)) = 0;
        *((int*) ((nint) a + 8)) = 0;
        return a;
    }

    internal static unsafe int jbn(ATL.aik* a)
    {
        int num = *((int*) ((nint) a + 4));
        return num;
    }

    /// <summary>
    /// Appends a copy of t, growing the buffer when it is full. Returns 1 on success. Returns 0
    /// with the array unchanged when the new capacity is out of range or _recalloc fails.
    /// </summary>
    internal static unsafe int jbo(ATL.aik* a, WTL.agx._AtlDlgResizeData* t)
    {
        int num3;
        WTL.agx._AtlDlgResizeData* dataPtr;
        if (*((int*) ((nint) a + 4)) == *((int*) ((nint) a + 8)))
        {
            int num4;
            // When the buffer is full and t points inside [data, data + capacity * 24), emh is
            // called with E_FAIL. Reallocation can move the block that t points into.
            if (!((nuint) t < (uint) *((int*) a)) && !((nuint) t >= (uint) (*((int*) a) + (*((int*) ((nint) a + 8)) * 0x18))))
            {
                num4 = 0;
            }
            else
            {
                num4 = 1;
            }
            int flag1 = num4;
            if (flag1 == 0)
            {
                emh(-2147467259);
            }
            int num5;
            // Growth rule: capacity 0 becomes 1, otherwise the size doubles (for example, 4
            // becomes 8).
            if (*((int*) ((nint) a + 8)) == 0)
            {
                num5 = 1;
            }
            else
            {
                num5 = *((int*) ((nint) a + 4)) * 2;
            }
            num3 = num5;
            // 0x05555555 * 24 = 0x7FFFFFF8, the largest 24-byte multiple that fits in a signed
            // 32-bit byte count.
            if ((num3 < 0) || (((uint) num3) > 0x05555555))
            {
                return 0;
            }
            // _recalloc zero-fills the new tail and keeps the old block on failure, so a 0 return
            // leaves the existing elements valid.
            dataPtr = (WTL.agx._AtlDlgResizeData*) _recalloc(*((WTL.agx._AtlDlgResizeData**) ((void*) a)), (uint) num3, 0x18);
            if (dataPtr == null)
            {
                return 0;
            }
            *((int*) ((nint) a + 8)) = num3;
            *((int*) ((void*) a)) = (int) dataPtr;
        }
        // jdt writes t at index size, and the size grows only after that.
        jdt(a, *((int*) ((nint) a + 4)), t);
        *((int*) ((nint) a + 4)) = *((int*) ((nint) a + 4)) + 1;
        return 1;
    }

    /// <summary>
    /// Frees the buffer if one exists and zeroes all three fields. Calling it on an empty array
    /// only rewrites zeros.
    /// </summary>
    internal static unsafe void jbp(ATL.aik* a)
    {
        if (*((int*) a) != 0)
        {
            free((void*) *((int*) a));
            *((int*) a) = 0;
        }
        *((int*) ((nint) a + 4)) = 0;
        *((int*) ((nint) a + 8)) = 0;
    }

    internal static unsafe WTL.agx._AtlDlgResizeData* jbq(ATL.aik* a, int nIndex)
    {
        // An index outside [0, size) goes to elb with 0xc000008c
        // (EXCEPTION_ARRAY_BOUNDS_EXCEEDED).
        if ((nIndex < 0) || (nIndex >= *((int*) ((nint) a + 4))))
        {
            elb(0xc000008c, 1);
        }
        // Records are 24 bytes apart, so index 2 is at data + 48.
        WTL.agx._AtlDlgResizeData* dataPtr1 = (WTL.agx._AtlDlgResizeData*) (*((int*) a) + (nIndex * 0x18));
        return dataPtr1;
    }

    /// <summary>
    /// The byte flag at 0x25 chooses jdw when set and jdx when clear; jbs makes the same choice
    /// between jdy and jdz.
    /// </summary>
    internal static unsafe int jbr(ahg* a, uint uMsg, uint wParam, int lParam, int* bHandled)
    {
        int num;
        if (*((sbyte*) ((nint) a + 0x25)) != 0)
        {
            num = jdw(a, uMsg, wParam, lParam, bHandled);
        }
        else
        {
            num = jdx(a, uMsg, wParam, lParam, bHandled);
        }
        return num;
    }

    internal static unsafe int jbs(ahg* a, uint uMsg, uint wParam, int lParam, int* bHandled)
    {
        int num;
        if (*((sbyte*) ((nint) a + 0x25)) != 0)
        {
            num = jdy(a, uMsg, wParam, lParam, bHandled);
        }
        else
        {
            num = jdz(a, uMsg, wParam, lParam, bHandled);
        }
        return num;
    }

    /// <summary>
    /// Clears bHandled. For wParam 0x80 it calls jqu on the owner's window, then sends 0x480 to
    /// itself through jea. It always returns 0.
    /// </summary>
    internal static unsafe int jbt(ahg* a, uint uMsg, uint wParam, int lParam, int* bHandled)
    {
        *bHandled = 0;
        if (((int) wParam) == 0x80)
        {
            nint owner;
            // The owner lies 0x4c bytes before a. The null test keeps a null a from becoming a
            // nonzero address.
            if (a != null)
            {
                owner = (nint) a - 0x4c;
            }
            else
            {
                owner = 0;
            }
            jqu((ATL.CWindow*) (owner + 4), 0x80);
            jea(a, 0x480, 0, 0, bHandled);
        }
        int num = 0;
        return num;
    }

    /// <summary>
    /// lParam is a DRAWITEMSTRUCT. Only a menu item (CtlType 1, ODT_MENU) with non-null itemData at
    /// offset 44 is drawn by jdu. Anything else clears bHandled so default drawing runs, and the
    /// return value is 1 either way.
    /// </summary>
    internal static unsafe int jbu(ahg* a, uint uMsg, uint wParam, int lParam, int* bHandled)
    {
        int num;
        tagDRAWITEMSTRUCT* tdrawitemstructPtr = (tagDRAWITEMSTRUCT*) ((void*) lParam);
        tagMenuItemData* dataPtr = *((tagMenuItemData**) ((nint) tdrawitemstructPtr + 44));
        if ((*((int*) tdrawitemstructPtr) == 1) && (dataPtr != null))
        {
            jdu(a, tdrawitemstructPtr);
        }
        else
        {
            *bHandled = 0;
        }
        num = 1;
        return num;
    }

    /// <summary>
    /// Same rule for a MEASUREITEMSTRUCT, whose itemData is at offset 20, with jdv doing the
    /// measuring.
    /// </summary>
    internal static unsafe int jbv(ahg* a, uint uMsg, uint wParam, int lParam, int* bHandled)
    {
        int num;
        tagMEASUREITEMSTRUCT* tmeasureitemstructPtr = (tagMEASUREITEMSTRUCT*) ((void*) lParam);
        tagMenuItemData* dataPtr = *((tagMenuItemData**) ((nint) tmeasureitemstructPtr + 20));
        if ((*((int*) tmeasureitemstructPtr) == 1) && (dataPtr != null))
        {
            jdv(a, tmeasureitemstructPtr);
        }
        else
        {
            *bHandled = 0;
        }
        num = 1;
        return num;
    }

    internal static unsafe _GUID* jbx()
    {
        _GUID* guidPtr = jeb();
        return guidPtr;
    }

    /// <summary>
    /// jca, jcc and jcd each null the interface slot.
    /// </summary>
    internal static unsafe ATL.ahl* jca(ATL.ahl* a)
    {
        *((int*) a) = 0;
        return a;
    }

    internal static unsafe ATL.aho* jcc(ATL.aho* a)
    {
        *((int*) a) = 0;
        return a;
    }

    internal static unsafe ATL.ahp* jcd(ATL.ahp* a)
    {
        *((int*) a) = 0;
        return a;
    }

    internal static unsafe ATL.ahd* jce(ATL.ahd* a)
    {
        jec((ATL.ahs*) a);
        return a;
    }

    internal static unsafe _GUID* jcg()
    {
        _GUID* guidPtr = jed();
        return guidPtr;
    }

    /// <summary>
    /// Capacity is (capacity end at 20 - begin) &gt;&gt; 2, or 0 when no buffer exists.
    /// </summary>
    internal static unsafe uint jci(std.ahk* a)
    {
        int num2;
        if (*((int*) ((nint) a + 12)) == 0)
        {
            num2 = 0;
        }
        else
        {
            num2 = (*((int*) ((nint) a + 20)) - *((int*) ((nint) a + 12))) >> 2;
        }
        uint num = (uint) num2;
        return num;
    }

    /// <summary>
    /// Clears begin, end and capacity end first, so a capacity of 0 returns false with an empty
    /// vector. A capacity above jee's maximum calls jeh. Otherwise the allocator at offset 8
    /// supplies the buffer and true is returned.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool jck(std.ahk* a, uint _Capacity)
    {
        *((int*) ((nint) a + 12)) = 0;
        *((int*) ((nint) a + 0x10)) = 0;
        *((int*) ((nint) a + 20)) = 0;
        bool flag;
        if (_Capacity == 0)
        {
            flag = false;
        }
        else
        {
            if (jee(a) < _Capacity)
            {
                jeh();
            }
            else
            {
                *((int*) ((nint) a + 12)) = (int) jek((std.aie*) ((nint) a + 8), _Capacity);
                *((int*) ((nint) a + 0x10)) = *((int*) ((nint) a + 12));
                *((int*) ((nint) a + 20)) = *((int*) ((nint) a + 12)) + ((int) _Capacity * 4);
            }
            flag = true;
        }
        return flag;
    }

    /// <summary>
    /// Destroys [begin, end) through jef before handing the whole capacity back to the allocator,
    /// then zeroes all three pointers.
    /// </summary>
    internal static unsafe void jcl(std.ahk* a)
    {
        if (*((int*) ((nint) a + 12)) != 0)
        {
            jef(a, *((int**) ((nint) a + 12)), *((int**) ((nint) a + 0x10)));
            jej((std.aie*) ((nint) a + 8), *((int**) ((nint) a + 12)), ((uint) (*((int*) ((nint) a + 20)) - *((int*) ((nint) a + 12)))) >> 2);
        }
        *((int*) ((nint) a + 12)) = 0;
        *((int*) ((nint) a + 0x10)) = 0;
        *((int*) ((nint) a + 20)) = 0;
    }

    /// <summary>
    /// Fills _Count copies of *_Val starting at _Ptr, then returns _Ptr + _Count, counted in ints.
    /// </summary>
    internal static unsafe int* jcm(std.ahk* a, int* _Ptr, uint _Count, int* _Val)
    {
        jiq((int*) ((void*) _Ptr), _Count, _Val, (std.aie*) ((void*) ((nint) a + 8)));
        int* numPtr = _Ptr + _Count;
        return numPtr;
    }

    internal static unsafe std.aie* jcp(std.aie* a)
    {
        return a;
    }

    /// <summary>
    /// Ignores b and returns a, since the allocator carries no state here.
    /// </summary>
    [SpecialName]
    internal static unsafe std.aie* jcp(std.aie* a, std.aie* b)
    {
        return a;
    }

    internal static unsafe std.agi* jcq(std.agi* a, int* _Ptr, std._Container_base_aux* _Pvector)
    {
        jem((std.agl*) a, (int*) ((void*) _Ptr), _Pvector);
        return a;
    }

    internal static unsafe _GUID* jcy()
    {
        _GUID* guidPtr = jeq();
        return guidPtr;
    }

    /// <summary>
    /// Writes the low 8 bits of nCount into bits 16-23 of the int at offset 4, keeping the other
    /// bits. For example, 0x12345678 with nCount 3 becomes 0x12035678, and nCount 0x105 stores 5.
    /// </summary>
    internal static unsafe void jdc(WTL.agx._AtlDlgResizeData* a, int nCount)
    {
        uint num = (uint) (((ushort) ((nCount & 0xff) & 0xffff)) << 0x10);
        *((int*) ((nint) a + 4)) = *((int*) ((nint) a + 4)) & -16711681;
        *((int*) ((nint) a + 4)) = *((int*) ((nint) a + 4)) | ((int) num);
    }

    internal static unsafe ATL.aid* jdd(ATL.aid* a)
    {
        jes((ATL.aim*) a);
        return a;
    }

    internal static unsafe IGlobalInterfaceTable** jdf(ATL.aim* a)
    {
        // Returns the slot address itself, not the pointer held in it.
        IGlobalInterfaceTable** ppTablePtr = (IGlobalInterfaceTable**) a;
        return ppTablePtr;
    }

    internal static unsafe ATL.ain* jdg(ATL.aim* a)
    {
        ATL.ain* ainPtr = (ATL.ain*) (*((int*) a));
        return ainPtr;
    }
}
