using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Casts the holder to the iterator stored in its storage (kuc) and hands it to ktf, which runs
    /// hjp on it and discards the returned pointer.
    /// </summary>
    internal static unsafe void krn(boost.foreach_detail_.auto_any_base* cur, boost.foreach_detail_.amy* unusedTag)
    {
        ktf(kuc(cur));
    }

    /// <summary>
    /// Reads the element pointer for the holder's iterator through kte, so the two validity checks
    /// in kti run first.
    /// </summary>
    internal static unsafe uint* kro(boost.foreach_detail_.auto_any_base* cur, boost.foreach_detail_.amy* unusedTag)
    {
        return kte(kuc(cur));
    }

    /// <summary>
    /// Both node-pointer overloads, this one and krr, leave the pointer untouched.
    /// </summary>
    internal static unsafe void krq(std.akx._Node** _Ptr)
    {
    }

    internal static unsafe void krr(std.aky._Node** _Ptr)
    {
    }

    /// <summary>
    /// This and the sibling converting helpers below return self without reading other, so no state
    /// is copied from the source object.
    /// </summary>
    internal static unsafe std.abx* krs(std.abx* self, std.abk* other)
    {
        return self;
    }

    internal static unsafe std.aca* krt(std.aca* self, std.abn* other)
    {
        return self;
    }

    internal static unsafe std.acc* kru(std.acc* self, std.alb* other)
    {
        return self;
    }

    internal static unsafe std.ali* krw(std.ali* self, std.alc* other)
    {
        return self;
    }

    internal static unsafe std.all* krx(std.all* self, std.ale* other)
    {
        return self;
    }

    internal static unsafe std.abw* kry(std.abw* self, std.abk* other)
    {
        return self;
    }

    internal static unsafe void ksa(std.abb._Node** _Ptr, std.abb._Node** _Val)
    {
        std.abb._Node** slot = (std.abb._Node**)@new(4u, (void*)_Ptr);
        if (slot != null)
        {
            *slot = *_Val;
        }
    }

    internal static unsafe std.abz* ksb(std.abz* self, std.abn* other)
    {
        return self;
    }

    internal static unsafe void ksd(std.abc._Node** _Ptr, std.abc._Node** _Val)
    {
        std.abc._Node** slot = (std.abc._Node**)@new(4u, (void*)_Ptr);
        if (slot != null)
        {
            *slot = *_Val;
        }
    }

    internal static unsafe std.acb* kse(std.acb* self, std.alb* other)
    {
        return self;
    }

    internal static unsafe void ksf(std.abd._Node** _Ptr, std.abd._Node** _Val)
    {
        std.abd._Node** slot = (std.abd._Node**)@new(4u, (void*)_Ptr);
        if (slot != null)
        {
            *slot = *_Val;
        }
    }

    internal static unsafe std.alh* ksg(std.alh* self, std.alc* other)
    {
        return self;
    }

    /// <summary>
    /// Passes flags 0 to kst, so the payload 12 bytes into the node is torn down but the node's
    /// memory is not deleted.
    /// </summary>
    internal static unsafe void ksi(std.akx._Node* _Ptr)
    {
        kst(_Ptr, 0u);
    }

    internal static unsafe void ksj(std.akx._Node** _Ptr, std.akx._Node** _Val)
    {
        std.akx._Node** slot = (std.akx._Node**)@new(4u, (void*)_Ptr);
        if (slot != null)
        {
            *slot = *_Val;
        }
    }

    internal static unsafe std.alk* ksk(std.alk* self, std.ale* other)
    {
        return self;
    }

    internal static unsafe void ksm(std.aky._Node* _Ptr)
    {
        ksu(_Ptr, 0u);
    }

    internal static unsafe void ksn(std.aky._Node** _Ptr, std.aky._Node** _Val)
    {
        std.aky._Node** slot = (std.aky._Node**)@new(4u, (void*)_Ptr);
        if (slot != null)
        {
            *slot = *_Val;
        }
    }

    internal static unsafe std.ec* kso(std.ec* self, std.abk* other)
    {
        return self;
    }

    internal static unsafe std.ec* ksp(std.ec* self, std.abn* other)
    {
        return self;
    }

    internal static unsafe std.ec* ksq(std.ec* self, std.alb* other)
    {
        return self;
    }

    internal static unsafe std.ec* ksr(std.ec* self, std.alc* other)
    {
        return self;
    }

    internal static unsafe std.ec* kss(std.ec* self, std.ale* other)
    {
        return self;
    }

    /// <summary>
    /// Bit 0 of flags alone decides deletion: flags 1 or 3 delete the node after ksv, while 0 or 2
    /// only run ksv; the same address is returned either way.
    /// </summary>
    internal static unsafe void* kst(std.akx._Node* node, uint flags)
    {
        ksv(node);
        if ((flags & 1u) != 0u)
        {
            delete((void*)node);
        }
        return (void*)node;
    }

    internal static unsafe void* ksu(std.aky._Node* node, uint flags)
    {
        ksw(node);
        if ((flags & 1u) != 0u)
        {
            delete((void*)node);
        }
        return (void*)node;
    }

    /// <summary>
    /// The node's payload begins 12 bytes past the node start, and keu receives that inner address.
    /// </summary>
    internal static unsafe void ksv(std.akx._Node* node)
    {
        keu((std.akr*)((nint)node + 12));
    }

    internal static unsafe void ksw(std.aky._Node* node)
    {
        kew((std.akt*)((nint)node + 12));
    }

    /// <summary>
    /// Follows the CallWindowProcW argument order, passing the int at offset 32 as the procedure to
    /// call and the int at offset 4 as the window handle, with the message arguments unchanged.
    /// </summary>
    internal static unsafe int ksx(ATL.zq* self, uint uMsg, uint wParam, int lParam)
    {
        return CallWindowProcW(*(int*)((nint)self + 32), *(int*)((nint)self + 4), uMsg, wParam, lParam);
    }

    /// <summary>
    /// Stores the container pointer in the holder's first word; ktm later reads it back by casting
    /// the same holder.
    /// </summary>
    internal static unsafe boost.foreach_detail_.aly* ksy(boost.foreach_detail_.aly* self, std.akj** t)
    {
        *(std.akj**)self = *t;
        return self;
    }

    /// <summary>
    /// Runs kkf on the const_iterator view of the same object and returns the mutable iterator; ktd
    /// and ktf follow this same pattern with kla and hjp.
    /// </summary>
    internal static unsafe std.ake.iterator* kta(std.ake.iterator* self)
    {
        kkf((std.ake.const_iterator*)self);
        return self;
    }

    internal static unsafe boost.foreach_detail_.amk* ktb(boost.foreach_detail_.amk* self, std.akk** t)
    {
        *(std.akk**)self = *t;
        return self;
    }

    internal static unsafe std.akf.iterator* ktd(std.akf.iterator* self)
    {
        kla((std.akf.const_iterator*)self);
        return self;
    }

    internal static unsafe uint* kte(std.zc.iterator* self)
    {
        return kti((std.zc.const_iterator*)self);
    }

    internal static unsafe std.zc.iterator* ktf(std.zc.iterator* self)
    {
        hjp((std.zc.const_iterator*)self);
        return self;
    }

    internal static unsafe boost.foreach_detail_.amw* ktg(boost.foreach_detail_.amw* self, std.zu** t)
    {
        *(std.zu**)self = *t;
        return self;
    }

    /// <summary>
    /// Two checks happen before the value is produced: eyz must accept the iterator, and its node
    /// at offset 4 must differ from the int at offset 24 of the object ewu returns. Each failure
    /// calls _invalid_parameter_noinfo, and kjh then turns the node into the element pointer.
    /// </summary>
    internal static unsafe uint* kti(std.zc.const_iterator* self)
    {
        if (!eyz((std._Iterator_base_aux*)self))
        {
            _invalid_parameter_noinfo();
        }
        if (*(int*)((nint)self + 4) == *(int*)((nint)ewu((std._Iterator_base_aux*)self) + 24))
        {
            _invalid_parameter_noinfo();
        }
        return kjh(*(int*)((nint)self + 4));
    }

    /// <summary>
    /// Inclusive on both ends: with bounds 1 and 12, X = 1 or 12 gives true, and X = 0 or 13 gives
    /// false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ktj(short* X, int* XMin, int* XMax)
    {
        return *X >= *XMin && *X <= *XMax;
    }

    /// <summary>
    /// The enum bounds are compared as ints, so the short is checked against their numeric values,
    /// inclusive at both ends.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ktk(short* X, tsDateTime.EMonth* XMin, tsDateTime.EMonth* XMax)
    {
        return *X >= (int)*XMin && *X <= (int)*XMax;
    }

    /// <summary>
    /// Valid only after ksy has written the container pointer into the holder's first word.
    /// </summary>
    internal static unsafe std.akj** ktm(boost.foreach_detail_.auto_any_base* holder)
    {
        return (std.akj**)holder;
    }

    internal static unsafe std.akj* ktn(std.akj* t)
    {
        return t;
    }

    /// <summary>
    /// Fills self from container r through kuo, which calls kjr; ktp does the same through kup and
    /// khh.
    /// </summary>
    internal static unsafe std.ake.iterator* kto(std.ake.iterator* self, std.akj* r)
    {
        kuo(self, r);
        return self;
    }

    internal static unsafe std.ake.iterator* ktp(std.ake.iterator* self, std.akj* r)
    {
        kup(self, r);
        return self;
    }

    /// <summary>
    /// Here the holder's storage is the iterator itself rather than a pointer to one.
    /// </summary>
    internal static unsafe std.ake.iterator* ktq(boost.foreach_detail_.auto_any_base* holder)
    {
        return (std.ake.iterator*)holder;
    }

    internal static unsafe std.akk** kts(boost.foreach_detail_.auto_any_base* holder)
    {
        return (std.akk**)holder;
    }

    internal static unsafe std.akk* ktt(std.akk* t)
    {
        return t;
    }

    internal static unsafe std.akf.iterator* ktu(std.akf.iterator* self, std.akk* r)
    {
        kuq(self, r);
        return self;
    }

    internal static unsafe std.akf.iterator* ktv(std.akf.iterator* self, std.akk* r)
    {
        kur(self, r);
        return self;
    }

    internal static unsafe std.akf.iterator* ktw(boost.foreach_detail_.auto_any_base* holder)
    {
        return (std.akf.iterator*)holder;
    }

    internal static unsafe std.zu** kty(boost.foreach_detail_.auto_any_base* holder)
    {
        return (std.zu**)holder;
    }

    internal static unsafe std.zu* ktz(std.zu* t)
    {
        return t;
    }

    /// <summary>
    /// Fills the iterator from container r through kus, which calls hgz; kub does the same through
    /// kut and hha.
    /// </summary>
    internal static unsafe std.zc.iterator* kua(std.zc.iterator* self, std.zu* r)
    {
        kus(self, r);
        return self;
    }

    internal static unsafe std.zc.iterator* kub(std.zc.iterator* self, std.zu* r)
    {
        kut(self, r);
        return self;
    }

    internal static unsafe std.zc.iterator* kuc(boost.foreach_detail_.auto_any_base* holder)
    {
        return (std.zc.iterator*)holder;
    }

    internal static unsafe std.bidirectional_iterator_tag* kud(std.bidirectional_iterator_tag* self, std.yt.iterator* source)
    {
        return self;
    }

    /// <summary>
    /// Returns v as given; the int tag is not read.
    /// </summary>
    internal static unsafe std.akj* kuf(std.akj* v, int unusedTag)
    {
        return v;
    }

    /// <summary>
    /// Stores the container pointer as the object's first word, and kuh reads that word back;
    /// kuj/kuk and kum/kun do the same for their types.
    /// </summary>
    internal static unsafe boost.detail.ana* kug(boost.detail.ana* self, std.akj* v)
    {
        *(std.akj**)self = v;
        return self;
    }

    internal static unsafe std.akj* kuh(boost.detail.ana* self)
    {
        return *(std.akj**)self;
    }

    internal static unsafe std.akk* kui(std.akk* v, int unusedTag)
    {
        return v;
    }

    internal static unsafe boost.detail.anb* kuj(boost.detail.anb* self, std.akk* v)
    {
        *(std.akk**)self = v;
        return self;
    }

    internal static unsafe std.akk* kuk(boost.detail.anb* self)
    {
        return *(std.akk**)self;
    }

    internal static unsafe std.zu* kul(std.zu* v, int unusedTag)
    {
        return v;
    }

    internal static unsafe boost.detail.anc* kum(boost.detail.anc* self, std.zu* v)
    {
        *(std.zu**)self = v;
        return self;
    }

    internal static unsafe std.zu* kun(boost.detail.anc* self)
    {
        return *(std.zu**)self;
    }

    /// <summary>
    /// The container is cast to its list type and kjr writes into self, so self must point to
    /// writable iterator storage.
    /// </summary>
    internal static unsafe std.ake.iterator* kuo(std.ake.iterator* self, std.akj* container)
    {
        kjr((std.ake*)container, self);
        return self;
    }

    internal static unsafe std.ake.iterator* kup(std.ake.iterator* self, std.akj* container)
    {
        khh((std.ake*)container, self);
        return self;
    }

    internal static unsafe std.akf.iterator* kuq(std.akf.iterator* self, std.akk* container)
    {
        kkm((std.akf*)container, self);
        return self;
    }

    internal static unsafe std.akf.iterator* kur(std.akf.iterator* self, std.akk* container)
    {
        khu((std.akf*)container, self);
        return self;
    }

    internal static unsafe std.zc.iterator* kus(std.zc.iterator* self, std.zu* container)
    {
        hgz((std.zc*)container, self);
        return self;
    }

    internal static unsafe std.zc.iterator* kut(std.zc.iterator* self, std.zu* container)
    {
        hha((std.zc*)container, self);
        return self;
    }

    /// <summary>
    /// This and the other window wrappers read the window handle as the first int of the
    /// ATL.CWindow.
    /// </summary>
    internal static unsafe HMENU__* kuu(ATL.CWindow* self)
    {
        return GetMenu(*(int*)self);
    }

    /// <summary>
    /// Writes the icon width and height through the two pointers; the tagSIZE overload below points
    /// them at offsets 0 and 4 of the size.
    /// </summary>
    internal static unsafe int kuw(WTL.CImageList* self, int* cx, int* cy)
    {
        return ImageList_GetIconSize(*(int*)self, cx, cy);
    }

    /// <summary>
    /// Layout: x at offset 0, y at offset 4.
    /// </summary>
    internal static unsafe WTL.CPoint* hrb(WTL.CPoint* self, int initX, int initY)
    {
        *(int*)self = initX;
        *(int*)((nint)self + 4) = initY;
        return self;
    }

    internal static unsafe HICON__* kuy(WTL.CImageList* self, int nIndex, uint uFlags)
    {
        return ImageList_GetIcon(*(int*)self, nIndex, uFlags);
    }

    internal static unsafe int kuw(WTL.CImageList* self, tagSIZE* size)
    {
        return ImageList_GetIconSize(*(int*)self, (int*)size, (int*)((nint)size + 4));
    }

    /// <summary>
    /// The low 16 bits become cx and the high 16 bits become cy, each sign-extended through short:
    /// dwSize 0x0010FFFF gives cx = -1 and cy = 16.
    /// </summary>
    internal static unsafe WTL.CSize* hwq(WTL.CSize* self, uint dwSize)
    {
        *(int*)self = (short)(dwSize & 65535u);
        *(int*)((nint)self + 4) = (short)(dwSize >> 16 & 65535u);
        return self;
    }

    /// <summary>
    /// Stores the string pointer in the union's first word; the uint overload below stores an id
    /// there instead.
    /// </summary>
    internal static unsafe ATL._U_STRINGorID* kuz(ATL._U_STRINGorID* self, char* lpString)
    {
        *(char**)self = lpString;
        return self;
    }

    /// <summary>
    /// Forwards every argument to kva and returns self so the call can be used as construction.
    /// </summary>
    internal static unsafe WTL.CToolInfo* kvb(WTL.CToolInfo* self, uint nFlags, HWND__* hWnd, uint nIDTool, tagRECT* lpRect, char* lpstrText, int lUserParam)
    {
        kva(self, nFlags, hWnd, nIDTool, lpRect, lpstrText, lUserParam);
        return self;
    }

    /// <summary>
    /// Returns the address of self converted to int.
    /// </summary>
    internal static unsafe int kvc(WTL.CToolInfo* self)
    {
        return (int)self;
    }

    /// <summary>
    /// Sends message 1025 to the stored handle with bActivate as wParam and 0 as lParam.
    /// </summary>
    internal static unsafe void kve(WTL.vr* self, int bActivate)
    {
        SendMessage(*(int*)self, 1025u, (uint)bActivate, 0);
    }

    internal static unsafe int kvh(ATL.CWindow* self)
    {
        return UpdateWindow(*(int*)self);
    }

    /// <summary>
    /// Both branches return dwExStyle unchanged, so 0 maps to 0.
    /// </summary>
    internal static uint kvk(uint dwExStyle)
    {
        return dwExStyle != 0u ? dwExStyle : 0u;
    }

    /// <summary>
    /// A fixed style value replaces dwStyle only when it is 0; any nonzero style passes through
    /// unchanged.
    /// </summary>
    internal static uint kvl(uint dwStyle)
    {
        return dwStyle != 0u ? dwStyle : 1442840576u;
    }

    internal static unsafe int kvm(char* pszA, char* pszB)
    {
        return wcscmp(pszA, pszB);
    }

    /// <summary>
    /// Returns 1 for any non-null pointer and 0 for null.
    /// </summary>
    internal static unsafe int kvn(char* psz, uint nMaxLength)
    {
        return psz != null ? 1 : 0;
    }

    internal static unsafe int kvo(WTL.CImageList* self, HBITMAP__* hBitmap, uint crMask)
    {
        return ImageList_AddMasked(*(int*)self, hBitmap, crMask);
    }

    /// <summary>
    /// The handle from ImageList_Create is stored in self before it is tested, so a failed create
    /// leaves 0 in the object and returns 0.
    /// </summary>
    internal static unsafe int kvp(WTL.CImageList* self, int cx, int cy, uint nFlags, int nInitial, int nGrow)
    {
        *(int*)self = ImageList_Create(cx, cy, nFlags, nInitial, nGrow);
        return *(int*)self != 0 ? 1 : 0;
    }

    internal static unsafe ATL._U_RECT* lny(ATL._U_RECT* self, tagRECT* lpRect)
    {
        *(tagRECT**)self = lpRect;
        return self;
    }

    internal static unsafe ATL._U_MENUorID* jrh(ATL._U_MENUorID* self, HMENU__* hMenu)
    {
        *(HMENU__**)self = hMenu;
        return self;
    }

    /// <summary>
    /// The sentry's state is the byte at offset 4, and any nonzero value counts as true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool kvr(std.we.sentry* self)
    {
        return *(byte*)((nint)self + 4) != 0;
    }

    /// <summary>
    /// Steps exactly one character forward without checking for the terminator.
    /// </summary>
    internal static unsafe char* kvw(char* psz)
    {
        return psz + 1;
    }

    internal static unsafe char* kvx(char* pszBlock, char* pszMatch)
    {
        return wcspbrk(pszBlock, pszMatch);
    }

    internal static unsafe char* lnu(char* pszBlock, char* pszMatch)
    {
        return hub(pszBlock, pszMatch);
    }

    /// <summary>
    /// A null pointer gives length 0 instead of reaching wcslen.
    /// </summary>
    internal static unsafe int kvy(char* psz)
    {
        return psz != null ? (int)wcslen(psz) : 0;
    }

    /// <summary>
    /// Only the low 16 bits of nID are kept, zero-extended: 70000 is stored as 4464.
    /// </summary>
    internal static unsafe ATL._U_STRINGorID* kuz(ATL._U_STRINGorID* self, uint nID)
    {
        *(int*)self = (ushort)nID;
        return self;
    }

    /// <summary>
    /// hsh finds the node for the key, and iav builds result from that node and the owning
    /// container.
    /// </summary>
    internal static unsafe std.ax.iterator* hsi(std.ax* self, std.ax.iterator* result, WTLControls.eColorType* _Keyval)
    {
        iav(result, hsh(self, _Keyval), self);
        return result;
    }

    /// <summary>
    /// iat sets up the base part first, then the node pointer at offset 4 is cleared so the
    /// iterator refers to no node.
    /// </summary>
    internal static unsafe std.ax.const_iterator* iau(std.ax.const_iterator* self)
    {
        iat((std.ws*)self);
        *(int*)((nint)self + 4) = 0;
        return self;
    }

    /// <summary>
    /// The element count is kept at offset 28 of the container.
    /// </summary>
    internal static unsafe uint kvz(std.ax* self)
    {
        return (uint)(*(int*)((nint)self + 28));
    }

    /// <summary>
    /// Moves the iterator to the next node of a linked tree, after eyz validates it.
    /// </summary>
    internal static unsafe void kwa(std.ax.const_iterator* self)
    {
        if (!eyz((std._Iterator_base_aux*)self))
        {
            _invalid_parameter_noinfo();
        }
        // The node pointer lives at offset 4 and is updated in place.
        std.wm._Node** current = (std.wm._Node**)((nint)self + 4);
        // When the current node has the iao flag set, the iterator moves to the node ibc returns,
        // and landing on another flagged node is reported.
        if (*iao(*current) != 0)
        {
            *current = *ibc(*current);
            if (*iao(*current) != 0)
            {
                _invalid_parameter_noinfo();
            }
        }
        else if (*iao(*iay(*current)) == 0)
        {
            *current = iaf(*iay(*current));
        }
        else
        {
            // Otherwise, when the iay link is flagged, climb through iaz parents while the current
            // node is its parent's iay link and the parent is unflagged.
            std.wm._Node* parent;
            while (true)
            {
                parent = *iaz(*current);
                if (*iao(parent) != 0 || *current != *iay(parent))
                {
                    break;
                }
                *current = parent;
            }
            // A flagged node at the end of the climb is reported; otherwise the first parent
            // reached from its other side becomes the new position.
            if (*iao(*current) != 0)
            {
                _invalid_parameter_noinfo();
            }
            else
            {
                *current = parent;
            }
        }
    }

    internal static unsafe std.ax.const_iterator* kwb(std.ax.const_iterator* self)
    {
        kwa(self);
        return self;
    }

    internal static unsafe std.ax.iterator* kwc(std.ax.iterator* self)
    {
        kwb((std.ax.const_iterator*)self);
        return self;
    }

    /// <summary>
    /// Returns 536870911, because the zero test always picks maxCount and never 1.
    /// </summary>
    internal static unsafe uint kwd(std.wq* self)
    {
        uint maxCount = 536870911u;
        return 0u < maxCount ? maxCount : 1u;
    }

    /// <summary>
    /// The limit comes from the sub-object at offset 20 of the container.
    /// </summary>
    internal static unsafe uint kwe(std.ax* self)
    {
        return kwd((std.wq*)((nint)self + 20));
    }

    /// <summary>
    /// Pair layout: the color key at offset 0 and the uint value at offset 4.
    /// </summary>
    internal static unsafe std.wg* kwj(std.wg* self, WTLControls.eColorType* _Val1, uint* _Val2)
    {
        *(WTLControls.eColorType*)self = *_Val1;
        *(uint*)((nint)self + 4) = *_Val2;
        return self;
    }

    internal static unsafe std.wg* kwk(std.ax.iterator* self)
    {
        return hsp((std.ax.const_iterator*)self);
    }

    /// <summary>
    /// The color-pair table is embedded in the button at offset 712.
    /// </summary>
    internal static unsafe WTLControls.CColorPairs* kwn(CButtonST* self)
    {
        return (WTLControls.CColorPairs*)((nint)self + 712);
    }

    internal static unsafe HWND__* kwp(ATL.CWindow* self)
    {
        return SetActiveWindow(*(int*)self);
    }

    internal static unsafe uint kwq(ATL.CWindow* self)
    {
        return (uint)GetWindowLongW(*(int*)self, -20);
    }

    internal static unsafe int jpn(ATL.CWindow* self, HWND__* hWndInsertAfter, int x, int y, int cx, int cy, uint nFlags)
    {
        return SetWindowPos(*(int*)self, hWndInsertAfter, x, y, cx, cy, nFlags);
    }

    internal static unsafe int kws(ATL.CWindow* self, int x, int y, int nWidth, int nHeight, int bRepaint)
    {
        return MoveWindow(*(int*)self, x, y, nWidth, nHeight, bRepaint);
    }

    /// <summary>
    /// Short-circuit: kwt is called only when hzs returns true, and the result is 1 only if both
    /// succeed.
    /// </summary>
    internal static int kwu()
    {
        return hzs() && kwt() != 0 ? 1 : 0;
    }

    /// <summary>
    /// Layout: left, top, right and bottom at offsets 0, 4, 8 and 12.
    /// </summary>
    internal static unsafe WTL.CRect* gvd(WTL.CRect* self, int l, int t, int r, int b)
    {
        *(int*)self = l;
        *(int*)((nint)self + 4) = t;
        *(int*)((nint)self + 8) = r;
        *(int*)((nint)self + 12) = b;
        return self;
    }

    /// <summary>
    /// Two passes: iby supplies the length, the buffer gets one extra slot for the terminator
    /// (length 5 asks for 6), the three-argument ibz fills it and returns the length it copied, and
    /// jro records that length.
    /// </summary>
    internal static unsafe int ibz(ATL.CWindow* self, ATL.jb* strText)
    {
        int length = iby(self);
        char* buffer = ejr(strText, length + 1);
        length = ibz(self, buffer, length + 1);
        jro(strText, length);
        return length;
    }

    /// <summary>
    /// When ejj reports true for the string data, ejk runs with the data's int at offset 4 before
    /// the character pointer at offset 0 is returned.
    /// </summary>
    internal static unsafe char* ejr(ATL.jb* self)
    {
        ATL.CStringData* data = ekc(self);
        if (ejj(data))
        {
            ejk(self, *(int*)((nint)data + 4));
        }
        return *(char**)self;
    }

    /// <summary>
    /// True when the wrapper holds no pointer, or when the int at the address fbg returns is 0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool kww(_bstr_t* self)
    {
        if (*(int*)self == 0)
        {
            return true;
        }
        return *(int*)fbg(*(int*)self) == 0;
    }

    /// <summary>
    /// jsv clears the variant first, then the type tag 8 goes at offset 0 and the string pointer at
    /// offset 8. An empty source stores null; otherwise the bytes are copied with their byte length
    /// from SysStringByteLen, and a null allocation is raised through _com_issue_error.
    /// </summary>
    internal static unsafe _variant_t* kwx(_variant_t* self, _bstr_t* bstrSrc)
    {
        jsv(self);
        *(short*)self = 8;
        if (kww(bstrSrc))
        {
            *(char**)((nint)self + 8) = null;
        }
        else
        {
            char* source = fbh(bstrSrc);
            *(char**)((nint)self + 8) = SysAllocStringByteLen((sbyte*)source, SysStringByteLen(source));
            if (*(char**)((nint)self + 8) == null)
            {
                _com_issue_error(unchecked((int)0x8007000E));
            }
        }
        return self;
    }

    /// <summary>
    /// VariantCopy's result code is passed to edu before self is returned.
    /// </summary>
    internal static unsafe _variant_t* kwx(_variant_t* self, _variant_t* varSrc)
    {
        edu(VariantCopy((tagVARIANT*)self, (tagVARIANT*)varSrc));
        return self;
    }

    /// <summary>
    /// Unsigned addition wraps, so a sum smaller than the addend means overflow: 0xFFFFFFF0 + 0x20
    /// wraps to 0x10, returning -1 and leaving *puResult untouched.
    /// </summary>
    internal static unsafe int kwy(uint uAugend, uint uAddend, uint* puResult)
    {
        if (uAugend + uAddend < uAddend)
        {
            return -1;
        }
        *puResult = uAugend + uAddend;
        return 0;
    }

    /// <summary>
    /// The product is formed in 64 bits and kept only if it fits in 32: 70000 * 70000 =
    /// 4,900,000,000 returns -1 without writing.
    /// </summary>
    internal static unsafe int kwz(uint uMultiplicand, uint uMultiplier, uint* puResult)
    {
        ulong product = (ulong)uMultiplicand * (ulong)uMultiplier;
        if (product <= 4294967295ul)
        {
            *puResult = (uint)product;
            return 0;
        }
        return -1;
    }

    /// <summary>
    /// Reads the double stored at offset 72; kxc reads the one at offset 80.
    /// </summary>
    internal static unsafe double kxb(ForexBoard.CFXTSymbol* self)
    {
        return *(double*)((nint)self + 72);
    }

    internal static unsafe double kxc(ForexBoard.CFXTSymbol* self)
    {
        return *(double*)((nint)self + 80);
    }

    /// <summary>
    /// Passes the ATL member at offset 4 to fce, and kxe passes the same member to fcc; the trading
    /// and back-end objects use offsets 12 and 16.
    /// </summary>
    internal static unsafe void kxd(ForexBoard.CSymbolListManager* self)
    {
        fce((ATL.ij*)((nint)self + 4));
    }

    internal static unsafe void kxe(ForexBoard.CSymbolListManager* self)
    {
        fcc((ATL.ij*)((nint)self + 4));
    }

    /// <summary>
    /// enk receives self and the table from kxg; kxj, kxo and kxq repeat this with their own
    /// tables.
    /// </summary>
    internal static unsafe int kxf(ForexBoard.CSymbolListManager* self, _GUID* iid, void** ppvObject)
    {
        return enk((void*)self, kxg(), iid, ppvObject);
    }

    internal static unsafe void kxh(ForexBoard.CFXTTrading* self)
    {
        fce((ATL.ij*)((nint)self + 12));
    }

    internal static unsafe void kxi(ForexBoard.CFXTTrading* self)
    {
        fcc((ATL.ij*)((nint)self + 12));
    }

    internal static unsafe int kxj(ForexBoard.CFXTTrading* self, _GUID* iid, void** ppvObject)
    {
        return enk((void*)self, kxk(), iid, ppvObject);
    }

    internal static unsafe void kxm(ForexBoard.CFXTBackEndObj* self)
    {
        fce((ATL.ij*)((nint)self + 16));
    }

    internal static unsafe void kxn(ForexBoard.CFXTBackEndObj* self)
    {
        fcc((ATL.ij*)((nint)self + 16));
    }

    internal static unsafe int kxo(ForexBoard.CFXTBackEndObj* self, _GUID* iid, void** ppvObject)
    {
        return enk((void*)self, kxp(), iid, ppvObject);
    }

    internal static unsafe int kxq(ForexBoard.CFXTBackEndObj.CEventsImpl* self, _GUID* iid, void** ppvObject)
    {
        return enk((void*)self, kxr(), iid, ppvObject);
    }

    /// <summary>
    /// dvk runs on self viewed as IProvideClassInfo.
    /// </summary>
    internal static unsafe ATL.ani* kya(ATL.ani* self)
    {
        dvk((IProvideClassInfo*)self);
        return self;
    }

    /// <summary>
    /// Order: kzb prepares the events slot at 68 and kyt the trading slot at 72. The trading object
    /// then gets the database interface at offset 20 and the host interface at offset 8, which
    /// stays null when self is null. Last, kys prepares the symbol-list slot at 64 and feo gets the
    /// same database. The result is always 0.
    /// </summary>
    internal static unsafe int kyc(ForexBoard.CFXTBackEndObj* self)
    {
        kzb((boost.ano*)((nint)self + 68));
        kyt((boost.anl*)((nint)self + 72));
        ForexBoard.IBackEndHost* host = self != null ? (ForexBoard.IBackEndHost*)((nint)self + 8) : null;
        hbb(kzn((boost.anl*)((nint)self + 72)), (ForexBoard.IDatabase*)((nint)self + 20), host);
        kys((boost.ank*)((nint)self + 64));
        feo(kzf((boost.ank*)((nint)self + 64)), (ForexBoard.IDatabase*)((nint)self + 20));
        return 0;
    }

    /// <summary>
    /// hbc must run on the trading object before kzm nulls its slot, because kzn reads the object
    /// out of that same slot.
    /// </summary>
    internal static unsafe void kyd(ForexBoard.CFXTBackEndObj* self)
    {
        kzi((boost.ano*)((nint)self + 68), null);
        hbc(kzn((boost.anl*)((nint)self + 72)));
        kzm((boost.anl*)((nint)self + 72), null);
        kze((boost.ank*)((nint)self + 64), null);
    }

    internal static unsafe void kyj(ATL.anj* self)
    {
        fdt((ATL.nd*)self);
    }

    /// <summary>
    /// Receives the interface at offset 8 of the back-end object and steps back 8 bytes to reach
    /// the owner. The connected flag is stored at offset 77 before kyr reads it, and hbf runs on
    /// the trading object only when connected.
    /// </summary>
    internal static unsafe void kyo(ForexBoard.CFXTBackEndObj* hostView, [MarshalAs(UnmanagedType.U1)] bool bConnected)
    {
        ForexBoard.CFXTBackEndObj* owner = (ForexBoard.CFXTBackEndObj*)((nint)hostView - 8);
        *(bool*)((nint)owner + 77) = bConnected;
        kyr(owner, false);
        if (bConnected)
        {
            hbf(kzn((boost.anl*)((nint)owner + 72)));
        }
    }

    /// <summary>
    /// Marks the byte at offset 76, then lets kyr publish the current state without forcing it.
    /// </summary>
    internal static unsafe void kyp(ForexBoard.CFXTBackEndObj* hostView)
    {
        ForexBoard.CFXTBackEndObj* owner = (ForexBoard.CFXTBackEndObj*)((nint)hostView - 8);
        *(byte*)((nint)owner + 76) = 1;
        kyr(owner, false);
    }

    /// <summary>
    /// The state comes from the byte at offset 77 and is compared with the last sent value at
    /// offset 80. If the stored value is Disconnected and the flag becomes 1, Connected is stored
    /// and sent; a repeat call with the same flag sends nothing unless forceSend is true.
    /// </summary>
    internal static unsafe void kyr(ForexBoard.CFXTBackEndObj* self, [MarshalAs(UnmanagedType.U1)] bool forceSend)
    {
        ForexBoard.eFXTState state = *(byte*)((nint)self + 77) != 0
            ? ForexBoard.eFXTState.Connected
            : ForexBoard.eFXTState.Disconnected;
        if ((int)state != *(int*)((nint)self + 80) || forceSend)
        {
            *(int*)((nint)self + 80) = (int)state;
            kyn(kzj((boost.ano*)((nint)self + 68)), state);
        }
    }

    /// <summary>
    /// Always returns null.
    /// </summary>
    internal static unsafe char* kyu()
    {
        return null;
    }

    /// <summary>
    /// The default form starts the slot empty.
    /// </summary>
    internal static unsafe boost.ank* kzc(boost.ank* self)
    {
        *(ForexBoard.CSymbolListManager**)self = null;
        return self;
    }

    /// <summary>
    /// Calls duk on the held object when there is one; the slot itself is not cleared. kzh and kzl
    /// do the same for their types.
    /// </summary>
    internal static unsafe void kzd(boost.ank* self)
    {
        ForexBoard.CSymbolListManager* held = *(ForexBoard.CSymbolListManager**)self;
        if (held != null)
        {
            duk(held);
        }
    }

    internal static unsafe ForexBoard.CSymbolListManager* kzf(boost.ank* self)
    {
        return *(ForexBoard.CSymbolListManager**)self;
    }

    internal static unsafe boost.ano* kzg(boost.ano* self)
    {
        *(ForexBoard.CFXTBackEndObj.CEventsImpl**)self = null;
        return self;
    }

    internal static unsafe void kzh(boost.ano* self)
    {
        ForexBoard.CFXTBackEndObj.CEventsImpl* held = *(ForexBoard.CFXTBackEndObj.CEventsImpl**)self;
        if (held != null)
        {
            duk(held);
        }
    }

    internal static unsafe ForexBoard.CFXTBackEndObj.CEventsImpl* kzj(boost.ano* self)
    {
        return *(ForexBoard.CFXTBackEndObj.CEventsImpl**)self;
    }

    internal static unsafe boost.anl* kzk(boost.anl* self)
    {
        *(ForexBoard.CFXTTrading**)self = null;
        return self;
    }

    internal static unsafe void kzl(boost.anl* self)
    {
        ForexBoard.CFXTTrading* held = *(ForexBoard.CFXTTrading**)self;
        if (held != null)
        {
            duk(held);
        }
    }

    internal static unsafe ForexBoard.CFXTTrading* kzn(boost.anl* self)
    {
        return *(ForexBoard.CFXTTrading**)self;
    }

    /// <summary>
    /// A null pv is routed to lai with null; anything else goes to laj.
    /// </summary>
    internal static unsafe int kzo(void* pv, _GUID* riid, void** ppv)
    {
        if (pv == null)
        {
            return lai(null, riid, ppv);
        }
        return laj(pv, riid, ppv);
    }

    /// <summary>
    /// True when the first int is nonzero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool kzq(ng* self)
    {
        return *(int*)self != 0;
    }

    /// <summary>
    /// fgm receives the interface pointer through the ATL base view of self.
    /// </summary>
    internal static unsafe ATL.anj* kzr(ATL.anj* self, ForexBoard.IFXTSymbol* lp)
    {
        fgm((ATL.nd*)self, lp);
        return self;
    }

    /// <summary>
    /// The pointer is stored unconditionally, but duj runs only when p is non-null and add_ref is
    /// true; with add_ref false the slot takes over a reference the caller already holds.
    /// </summary>
    internal static unsafe boost.ank* kzc(boost.ank* self, ForexBoard.CSymbolListManager* p, [MarshalAs(UnmanagedType.U1)] bool add_ref)
    {
        ForexBoard.CSymbolListManager** held = (ForexBoard.CSymbolListManager**)self;
        *held = p;
        if (*held != null && add_ref)
        {
            duj(*held);
        }
        return self;
    }

    /// <summary>
    /// Exchanges the two raw pointers without any duj or duk calls, so each reference simply moves
    /// to the other slot.
    /// </summary>
    internal static unsafe void kzt(boost.ank* self, boost.ank* rhs)
    {
        ForexBoard.CSymbolListManager* previous = *(ForexBoard.CSymbolListManager**)self;
        *(ForexBoard.CSymbolListManager**)self = *(ForexBoard.CSymbolListManager**)rhs;
        *(ForexBoard.CSymbolListManager**)rhs = previous;
    }

    /// <summary>
    /// Same rule as the symbol-list overload: duj runs only for a non-null p with add_ref set.
    /// </summary>
    internal static unsafe boost.ano* kzg(boost.ano* self, ForexBoard.CFXTBackEndObj.CEventsImpl* p, [MarshalAs(UnmanagedType.U1)] bool add_ref)
    {
        ForexBoard.CFXTBackEndObj.CEventsImpl** held = (ForexBoard.CFXTBackEndObj.CEventsImpl**)self;
        *held = p;
        if (*held != null && add_ref)
        {
            duj(*held);
        }
        return self;
    }

    /// <summary>
    /// Swaps the held pointers with no change to reference counts.
    /// </summary>
    internal static unsafe void kzu(boost.ano* self, boost.ano* rhs)
    {
        ForexBoard.CFXTBackEndObj.CEventsImpl* previous = *(ForexBoard.CFXTBackEndObj.CEventsImpl**)self;
        *(ForexBoard.CFXTBackEndObj.CEventsImpl**)self = *(ForexBoard.CFXTBackEndObj.CEventsImpl**)rhs;
        *(ForexBoard.CFXTBackEndObj.CEventsImpl**)rhs = previous;
    }
}
