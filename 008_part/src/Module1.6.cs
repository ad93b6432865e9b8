internal partial class Module1 {
    /// <summary>
    /// Returns the address of the node's left link rather than its value, so callers can both read
    /// it and overwrite it; jfd applies it to the head node to reach the slot that jfa and jfc
    /// reset to the head.
    /// </summary>
    internal static unsafe std.aih._Node** jdh(std.aih._Node* _Pnode) {
        std.aih._Node** a = &_Pnode->_Left;
        return a;
    }
    /// <summary>
    /// Address of the parent link; jgr applies it to the head node, where this slot holds the root.
    /// </summary>
    internal static unsafe std.aih._Node** jdi(std.aih._Node* _Pnode) {
        std.aih._Node** a = &_Pnode->_Parent;
        return a;
    }
    /// <summary>
    /// Address of the right link; jgq applies it to the head node to reach the slot that jfa and
    /// jfc reset to the head.
    /// </summary>
    internal static unsafe std.aih._Node** jdj(std.aih._Node* _Pnode) {
        std.aih._Node** a = &_Pnode->_Right;
        return a;
    }
    /// <summary>
    /// Points iterator b at the node held in the head's left slot, which is the head itself while
    /// the tree is empty, and returns b.
    /// </summary>
    internal static unsafe std.agm.iterator* jdl(std.agm* a, std.agm.iterator* b) {
        jgb(b, *jfd(a), a);
        std.agm.iterator* c = b;
        return c;
    }
    /// <summary>
    /// Points iterator b at the head node; jhc rejects dereferencing this position and jhm rejects
    /// advancing from it.
    /// </summary>
    internal static unsafe std.agm.iterator* jdm(std.agm* a, std.agm.iterator* b) {
        jgb(b, a->_Myhead, a);
        std.agm.iterator* c = b;
        return c;
    }
    internal static unsafe std.aio* jdo(std.aio* a) {
        return a;
    }
    /// <summary>
    /// Frees one node; the count argument is ignored.
    /// </summary>
    internal static unsafe void jdp(std.aip* a, std.aih._Node* _Ptr, uint __unnamed001) {
        delete((void*)_Ptr);
    }
    internal static unsafe void jdq(std.aiq* a, std.aih._Node** _Ptr) {
        // jir has an empty body, so this call has no effect.
        jir(_Ptr);
    }
    internal static unsafe WTL.aae* jdr(WTL.aae* a, HWND__* hWnd) {
        guw((ATL.CWindow*)a, hWnd);
        return a;
    }
    /// <summary>
    /// Always leaves *bHandled at 0 and returns 0, so the message still reaches later handlers. For
    /// 794 the pointer is moved back 76 bytes and then forward 4 before jpo is called with 128, 500
    /// and 0; a null input gives a zero base before the 4 is added. For 1152, iyd runs with false;
    /// other messages do nothing.
    /// </summary>
    internal static unsafe int jea(ahg* a, uint uMsg, uint wParam, int lParam, int* bHandled) {
        *bHandled = 0;
        uint b = uMsg;
        switch (b) {
        case 794:
            nint f;
            if (a != null) {
                f = (nint)a - 76;
            } else {
                f = 0;
            }
            jpo((ATL.CWindow*)(f + 4), 128u, 500u, 0);
            break;
        case 1152:
            iyd(a, false);
            break;
        }
        int c = 0;
        return c;
    }
    internal static unsafe ATL.ahs* jec(ATL.ahs* a) {
        // Zeroes the thread handle so that no handle is held until one is assigned.
        a->m_hThread = 0;
        return a;
    }
    internal static unsafe uint jee(std.ahk* a) {
        uint b = jfv(&a->_Alval);
        return b;
    }
    /// <summary>
    /// jiu has an empty body, so the range is left as it is.
    /// </summary>
    internal static unsafe void jef(std.ahk* a, int* _First, int* _Last) {
        jiu(_First, _Last, &a->_Alval);
    }
    internal static unsafe void jej(std.aie* a, int* _Ptr, uint __unnamed001) {
        delete((void*)_Ptr);
    }
    internal static unsafe int* jek(std.aie* a, uint _Count) {
        int* b = jiz(_Count, 0);
        return b;
    }
    /// <summary>
    /// Constructs a checked iterator. _Ptr must lie between the pointers at byte offsets 12 and 16
    /// of the container, with both ends allowed, so the one-past-end position passes. A null
    /// container or an out-of-range pointer goes to _invalid_parameter_noinfo before the iterator
    /// is attached.
    /// </summary>
    internal static unsafe std.agl* jem(std.agl* a, int* _Ptr, std._Container_base_aux* _Pvector) {
        jeu((std.air*)a);
        if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 12)) > (nuint)(nint)_Ptr || !((nuint)(nint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 16)))) {
            _invalid_parameter_noinfo();
        }
        ezj((std._Iterator_base_aux*)a, _Pvector);
        a->_Ptr = _Ptr;
        return a;
    }
    /// <summary>
    /// Gives the distance in elements, not in bytes. For example, pointers 12 bytes apart give 3,
    /// and the result is negative when a is before _Right. The eyz and eyc checks come first.
    /// </summary>
    internal static unsafe int jen(std.agl* a, std.agl* _Right) {
        if (!eyz((std._Iterator_base_aux*)a) || !eyc((std._Iterator_base_aux*)a, (std._Iterator_base_aux*)_Right)) {
            _invalid_parameter_noinfo();
        }
        int b = (int)(a->_Ptr - _Right->_Ptr);
        return b;
    }
    /// <summary>
    /// jeo, jep and jer (and jlj, jlm and jlp further down) just return whatever GUID pointer their
    /// helper supplies.
    /// </summary>
    internal static unsafe _GUID* jeo() {
        _GUID* a = jfx();
        return a;
    }
    internal static unsafe _GUID* jep() {
        _GUID* a = jfy();
        return a;
    }
    internal static unsafe _GUID* jer() {
        _GUID* a = jfz();
        return a;
    }
    /// <summary>
    /// Same as jec: clears the thread handle and returns a.
    /// </summary>
    internal static unsafe ATL.aim* jes(ATL.aim* a) {
        a->m_hThread = 0;
        return a;
    }
    /// <summary>
    /// Destructor with a flag. jqb always runs, but the memory is freed only when bit 0 of b is
    /// set. The same address is returned either way, and it must not be dereferenced after the
    /// delete.
    /// </summary>
    internal static unsafe void* jet(tagMenuItemData* a, uint b) {
        jqb(a);
        if ((b & 1u) != 0u) {
            delete((void*)a);
        }
        void* c = a;
        return c;
    }
    /// <summary>
    /// Runs the base initialization chain jev and then ezg on the iterator, and returns a.
    /// </summary>
    internal static unsafe std.air* jeu(std.air* a) {
        jev((std.ais*)a);
        return a;
    }
    internal static unsafe std.ais* jev(std.ais* a) {
        ezg((std._Iterator_base_aux*)a);
        return a;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool jew(WTL.vt* a) {
        int c;
        if (a->m_hMenu == 0) {
            c = 1;
        } else {
            c = 0;
        }
        bool b = c != 0;
        return b;
    }
    /// <summary>
    /// Forwards to CheckMenuItem on the held menu, which returns the item's previous check state or
    /// -1 if the item does not exist.
    /// </summary>
    internal static unsafe uint jex(WTL.vt* a, uint nIDCheckItem, uint nCheck) {
        uint b = CheckMenuItem(a->m_hMenu, nIDCheckItem, nCheck);
        return b;
    }
    internal static unsafe int jey(WTL.vt* a, uint nPosition, uint nFlags, HBITMAP__* hBmpUnchecked, HBITMAP__* hBmpChecked) {
        int b = SetMenuItemBitmaps(a->m_hMenu, nPosition, nFlags, hBmpUnchecked, hBmpChecked);
        return b;
    }
    /// <summary>
    /// Empties the tree. jgm must read the root before the root slot is overwritten, otherwise the
    /// nodes would be lost without being freed. Afterwards the root, the left slot and the right
    /// slot all point back at the head, and the size is 0.
    /// </summary>
    internal static unsafe void jfa(std.agm* a) {
        jgm(a, *jgr(a));
        *jgr(a) = a->_Myhead;
        a->_Mysize = 0;
        *jfd(a) = a->_Myhead;
        *jgq(a) = a->_Myhead;
    }
    /// <summary>
    /// Sets up an empty tree. The head from jgt gets its flag byte set to 1; every loop in this
    /// file stops at a node whose flag byte is nonzero. The head's three links then point at
    /// itself.
    /// </summary>
    internal static unsafe void jfc(std.agm* a) {
        a->_Myhead = jgt(a);
        *jgj(a->_Myhead) = 1;
        *jgr(a) = a->_Myhead;
        *jfd(a) = a->_Myhead;
        *jgq(a) = a->_Myhead;
        a->_Mysize = 0;
    }
    internal static unsafe std.aih._Node** jfd(std.agm* a) {
        std.aih._Node** b = jdh(a->_Myhead);
        return b;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.aio* jdo(std.aio* a, std.aio* b) {
        return a;
    }
    internal static unsafe void jfg(ahg* a, WTL.CMenuItemInfo* mii, tagMenuItemData* pmd) {
    }
    /// <summary>
    /// Only clears *bHandled so that default processing still happens.
    /// </summary>
    internal static unsafe void jfh(ahg* a, HMENU__* __unnamed000, int* bHandled) {
        *bHandled = 0;
    }
    /// <summary>
    /// Replaces pmd-&gt;szName with a copy of the item text. When the text is null, the old name is
    /// kept. For example, the text "File" gives wcslen 4 and c = 5 characters, so g = 10 bytes. A
    /// count above 2147483647 would overflow when doubled, so g saturates to uint.MaxValue instead;
    /// wcscpy_s is still limited to c characters.
    /// </summary>
    internal static unsafe void jfi(ahg* a, WTL.CMenuItemInfo* mii, tagMenuItemData* pmd) {
        if (mii->dwTypeData == 0) {
            return;
        }
        if (pmd->szName != null) {
            delete(pmd->szName);
        }
        uint b;
        uint c = wcslen(mii->dwTypeData) + 1;
        b = c;
        uint g;
        if (b <= 2147483647) {
            g = b * 2;
        } else {
            g = uint.MaxValue;
        }
        char* f = (char*)lit(g);
        pmd->szName = f;
        wcscpy_s(pmd->szName, c, mii->dwTypeData);
    }
    /// <summary>
    /// Shrinks the item rect by one pixel at the top, left and bottom. The right edge comes from
    /// the left edge, not from rcItem-&gt;right. For example, left 10 and cxExtraSpace 16 make jgw
    /// 24, so right = 10 - 2 + 24 = 32.
    /// </summary>
    internal static unsafe void jfj(ahg* a, tagRECT* rcItem, tagRECT* @ref) {
        @ref->left = rcItem->left + 1;
        @ref->top = rcItem->top + 1;
        @ref->right = rcItem->left - 2 + jgw(a);
        @ref->bottom = rcItem->bottom - 1;
    }
    /// <summary>
    /// Since 0 &lt; b always holds, the result is always 1073741823. Multiplied by a 4-byte int,
    /// that is 4294967292 bytes, which still fits in a uint.
    /// </summary>
    internal static unsafe uint jfv(std.aie* a) {
        uint b = 1073741823u;
        uint f;
        if (0u < b) {
            f = b;
        } else {
            f = 1u;
        }
        uint c = f;
        return c;
    }
    /// <summary>
    /// Moves the iterator by _Off elements through the checked jha and returns it.
    /// </summary>
    internal static unsafe std.agi* jfw(std.agi* a, int _Off) {
        jha((std.agl*)a, _Off);
        std.agi* b = a;
        return b;
    }
    /// <summary>
    /// Takes the int at byte offset 4, shifts it right by 16 and keeps the low byte, i.e. bits 16
    /// to 23. For example, 0x00AB1234 gives 0xAB (171).
    /// </summary>
    internal static unsafe int jga(WTL.agx._AtlDlgResizeData* a) {
        int b = (byte)((ushort)(*(int*)((nint)a + 4) >>> 16 & 65535) & 255);
        return b;
    }
    /// <summary>
    /// Iterator constructor that delegates all work, including the null-list check, to jhb.
    /// </summary>
    internal static unsafe std.agm.iterator* jgb(std.agm.iterator* a, std.aih._Node* _Pnode, std.agm* _Plist) {
        jhb((std.agm.const_iterator*)a, _Pnode, _Plist);
        return a;
    }
    internal static unsafe std.ait* jgc(std.agm.const_iterator* a) {
        std.ait* b = jhc(a);
        return b;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool jge(std.agm.const_iterator* a, std.agm.const_iterator* _Right) {
        if (!eyz((std._Iterator_base_aux*)a) || !eyc((std._Iterator_base_aux*)a, (std._Iterator_base_aux*)_Right)) {
            _invalid_parameter_noinfo();
        }
        int c;
        if (a->_Ptr == _Right->_Ptr) {
            c = 1;
        } else {
            c = 0;
        }
        bool b = c != 0;
        return b;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool jgf(std.agm.const_iterator* a, std.agm.const_iterator* _Right) {
        int c;
        if (!jge(a, _Right)) {
            c = 1;
        } else {
            c = 0;
        }
        bool b = c != 0;
        return b;
    }
    /// <summary>
    /// Assigns strSrc to a through ejz.
    /// </summary>
    internal static unsafe ATL.jc* eka(ATL.jc* a, ATL.jc* strSrc) {
        ejz((ATL.jb*)a, (ATL.jb*)strSrc);
        ATL.jc* b = a;
        return b;
    }
    /// <summary>
    /// Returns -1 for a start outside [0, length) or when there is no match. The index comes from
    /// the distance to the start of the whole buffer, halved for 2-byte chars, so it does not count
    /// from iStart. For example, "abcab" searched for 'b' from 2 matches 8 bytes in, giving 4.
    /// </summary>
    internal static unsafe int huc(ATL.jc* a, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char ch, int iStart) {
        char* b;
        int c;
        int f = ejh((ATL.jb*)a);
        if (iStart < 0 || iStart >= f) {
            c = -1;
        } else {
            b = jpk(eji((ATL.jb*)a) + iStart, ch);
            nint g;
            if (b == null) {
                g = -1;
            } else {
                g = (nint)b - (nint)eji((ATL.jb*)a) >> 1;
            }
            c = (int)g;
        }
        return c;
    }
    /// <summary>
    /// Draws with the device context's current pen and brush through the GDI Rectangle call.
    /// </summary>
    internal static unsafe int jgh(WTL.ao* a, tagRECT* lpRect) {
        int b = Rectangle(a->m_hDC, lpRect->left, lpRect->top, lpRect->right, lpRect->bottom);
        return b;
    }
    internal static unsafe sbyte* jgi(std.aih._Node* _Pnode) {
        sbyte* a = (sbyte*)((nint)_Pnode + 20);
        return a;
    }
    /// <summary>
    /// The byte at offset 21 is the sentinel flag tested throughout: nonzero marks the head, which
    /// stands in for every missing child.
    /// </summary>
    internal static unsafe sbyte* jgj(std.aih._Node* _Pnode) {
        sbyte* a = (sbyte*)((nint)_Pnode + 21);
        return a;
    }
    /// <summary>
    /// Reads the key as the first uint of the node's value, via jhg and jhj.
    /// </summary>
    internal static unsafe uint* jgk(std.aih._Node* _Pnode) {
        uint* a = jhj(jhg(_Pnode));
        return a;
    }
    /// <summary>
    /// Wraps the node found by jhh in iterator b; when no node qualifies, this is the head.
    /// </summary>
    internal static unsafe std.agm.iterator* jgl(std.agm* a, std.agm.iterator* b, uint* _Keyval) {
        jgb(b, jhh(a, _Keyval), a);
        std.agm.iterator* c = b;
        return c;
    }
    /// <summary>
    /// Frees the subtree under _Rootnode. Right subtrees are handled by recursion and left chains
    /// by the loop, so the recursion depth follows right links only. The left child is saved in b
    /// before the current node is freed.
    /// </summary>
    internal static unsafe void jgm(std.agm* a, std.aih._Node* _Rootnode) {
        std.aih._Node* b = _Rootnode;
        while (*jgj(b) == 0) {
            jgm(a, b->_Right);
            b = b->_Left;
            jgv(&a->_Alnod, _Rootnode);
            jdp(&a->_Alnod, _Rootnode, 1u);
            _Rootnode = b;
        }
    }
    /// <summary>
    /// Rotates left around _Wherenode: its right child b takes its place, and b's old left subtree
    /// becomes _Wherenode's right. A sentinel child keeps its parent link unchanged. When
    /// _Wherenode is the root, the head's root slot is updated instead of a child link.
    /// </summary>
    internal static unsafe void jgn(std.agm* a, std.aih._Node* _Wherenode) {
        std.aih._Node* b = _Wherenode->_Right;
        _Wherenode->_Right = b->_Left;
        if (*jgj(b->_Left) == 0) {
            b->_Left->_Parent = _Wherenode;
        }
        b->_Parent = _Wherenode->_Parent;
        if (_Wherenode == (*jgr(a))) {
            *jgr(a) = b;
        } else if (_Wherenode == (*jdh(_Wherenode->_Parent))) {
            *jdh(_Wherenode->_Parent) = b;
        } else {
            *jdj(_Wherenode->_Parent) = b;
        }
        *jdh(b) = _Wherenode;
        _Wherenode->_Parent = b;
    }
    /// <summary>
    /// Follows right links until the next one is the sentinel, giving the largest node of the
    /// subtree. The start must not be the sentinel.
    /// </summary>
    internal static unsafe std.aih._Node* jgo(std.aih._Node* _Pnode) {
        while (*jgj(*jdj(_Pnode)) == 0) {
            _Pnode = (*jdj(_Pnode));
        }
        std.aih._Node* a = _Pnode;
        return a;
    }
    /// <summary>
    /// The mirror of jgo: the smallest node of the subtree.
    /// </summary>
    internal static unsafe std.aih._Node* jgp(std.aih._Node* _Pnode) {
        while (*jgj(*jdh(_Pnode)) == 0) {
            _Pnode = (*jdh(_Pnode));
        }
        std.aih._Node* a = _Pnode;
        return a;
    }
    internal static unsafe std.aih._Node** jgq(std.agm* a) {
        std.aih._Node** b = jdj(a->_Myhead);
        return b;
    }
    internal static unsafe std.aih._Node** jgr(std.agm* a) {
        std.aih._Node** b = jdi(a->_Myhead);
        return b;
    }
    /// <summary>
    /// Mirror of jgn: a right rotation in which the left child b replaces _Wherenode and b's old
    /// right subtree becomes _Wherenode's left.
    /// </summary>
    internal static unsafe void jgs(std.agm* a, std.aih._Node* _Wherenode) {
        std.aih._Node* b = _Wherenode->_Left;
        _Wherenode->_Left = b->_Right;
        if (*jgj(b->_Right) == 0) {
            b->_Right->_Parent = _Wherenode;
        }
        b->_Parent = _Wherenode->_Parent;
        if (_Wherenode == (*jgr(a))) {
            *jgr(a) = b;
        } else if (_Wherenode == (*jdj(_Wherenode->_Parent))) {
            *jdj(_Wherenode->_Parent) = b;
        } else {
            *jdh(_Wherenode->_Parent) = b;
        }
        *jdj(b) = _Wherenode;
        _Wherenode->_Parent = b;
    }
    internal static unsafe void jgv(std.aip* a, std.aih._Node* _Ptr) {
        jjb(_Ptr);
    }
    /// <summary>
    /// Width used by jfj: the extra space plus 8 pixels.
    /// </summary>
    internal static unsafe int jgw(ahg* a) {
        int b = a->cxExtraSpace + 8;
        return b;
    }
    /// <summary>
    /// Builds a rounded-rectangle outline with radius r. Four straight edges alternate with four
    /// 90-degree arcs, each in a 2r-by-2r box at a corner, with start angles of 270, 0, 90 and 180
    /// taken clockwise. For example, for rect 0,0,100,50 with r = 10, the top edge runs from (10,0)
    /// to (90,0), then the arc box sits at (80,0). htp starts the figure and hts ends it.
    /// </summary>
    internal static unsafe void jgz(ahg* a, tagRECT* rect, int nRadius, Gdiplus.GraphicsPath* path) {
        int b = nRadius;
        htp(path);
        htq(path, rect->left + b, rect->top, rect->right - b, rect->top);
        htr(path, rect->right - b * 2, rect->top, b * 2, b * 2, 270f, 90f);
        htq(path, rect->right, rect->top + b, rect->right, rect->bottom - b);
        htr(path, rect->right - b * 2, rect->bottom - b * 2, b * 2, b * 2, 0f, 90f);
        htq(path, rect->right - b, rect->bottom, rect->left + b, rect->bottom);
        htr(path, rect->left, rect->bottom - b * 2, b * 2, b * 2, 90f, 90f);
        htq(path, rect->left, rect->bottom - b, rect->left, rect->top + b);
        htr(path, rect->left, rect->top, b * 2, b * 2, 180f, 90f);
        hts(path);
    }
    /// <summary>
    /// Checked +=: the target pointer must stay within the two pointers at offsets 12 and 16 of the
    /// owning container, with both ends allowed. Negative offsets are accepted as long as they stay
    /// in range.
    /// </summary>
    internal static unsafe std.agl* jha(std.agl* a, int _Off) {
        if (!eyz((std._Iterator_base_aux*)a)) {
            _invalid_parameter_noinfo();
        }
        if ((a->_Ptr + _Off > *(int**)((nint)ewu((std._Iterator_base_aux*)a) + 16)) || (a->_Ptr + _Off < *(int**)((nint)ewu((std._Iterator_base_aux*)a) + 12))) {
            _invalid_parameter_noinfo();
        }
        a->_Ptr = a->_Ptr + _Off;
        std.agl* b = a;
        return b;
    }
    /// <summary>
    /// Stores the node before the list is checked for null; on success, attaches the iterator to
    /// the list through ezj.
    /// </summary>
    internal static unsafe std.agm.const_iterator* jhb(std.agm.const_iterator* a, std.aih._Node* _Pnode, std.agm* _Plist) {
        jhe((std.aiu*)a);
        a->_Ptr = _Pnode;
        if (_Plist == null) {
            _invalid_parameter_noinfo();
        }
        ezj((std._Iterator_base_aux*)a, (std._Container_base_aux*)_Plist);
        return a;
    }
    /// <summary>
    /// Rejects dereferencing the head (end position) and returns the address of the node's value.
    /// </summary>
    internal static unsafe std.ait* jhc(std.agm.const_iterator* a) {
        if (!eyz((std._Iterator_base_aux*)a)) {
            _invalid_parameter_noinfo();
        }
        if (a->_Ptr == ((std.agm*)ewu((std._Iterator_base_aux*)a))->_Myhead) {
            _invalid_parameter_noinfo();
        }
        std.ait* b = jhg(a->_Ptr);
        return b;
    }
    internal static unsafe std.agm.const_iterator* jgd(std.agm.const_iterator* a) {
        jhm(a);
        std.agm.const_iterator* b = a;
        return b;
    }
    internal static unsafe std.aih._Node* jhd(std.agm.const_iterator* a) {
        std.aih._Node* b = a->_Ptr;
        return b;
    }
    internal static unsafe std.aiu* jhe(std.aiu* a) {
        jhf((std.aiv*)a);
        return a;
    }
    internal static unsafe std.aiv* jhf(std.aiv* a) {
        ezg((std._Iterator_base_aux*)a);
        return a;
    }
    /// <summary>
    /// Does nothing when both strings already share one data block. Characters are copied through
    /// ejx when ejf holds for the target's block or the first ints of the two blocks differ.
    /// Otherwise the block returned by gxs for the source is installed with ejn, after ekd runs on
    /// the old one.
    /// </summary>
    internal static unsafe ATL.jb* ejz(ATL.jb* a, ATL.jb* strSrc) {
        ATL.CStringData* b;
        ATL.CStringData* c = ekc(strSrc);
        b = ekc(a);
        ATL.jb* f;
        if (c != b) {
            if (ejf(b) || *(int*)c != *(int*)b) {
                ejx(a, eji(strSrc), ejh(strSrc));
            } else {
                ATL.CStringData* g = gxs(c);
                ekd(b);
                ejn(a, g);
            }
        }
        f = a;
        return f;
    }
    internal static unsafe std.ait* jhg(std.aih._Node* _Pnode) {
        std.ait* a = &_Pnode->_Myval;
        return a;
    }
    /// <summary>
    /// Descends from the root. When esn returns true for (node key, search key) it goes right;
    /// otherwise it remembers the node and goes left. The result is the last remembered node, or
    /// the head when none was remembered.
    /// </summary>
    internal static unsafe std.aih._Node* jhh(std.agm* a, uint* _Keyval) {
        std.aih._Node* b = (*jgr(a));
        std.aih._Node* c = a->_Myhead;
        while (*jgj(b) == 0) {
            if (esn(&a->comp, jgk(b), _Keyval)) {
                b = (*jdj(b));
            } else {
                c = b;
                b = (*jdh(b));
            }
        }
        std.aih._Node* f = c;
        return f;
    }
    internal static unsafe uint* jhj(std.ait* _Val) {
        uint* a = (uint*)_Val;
        return a;
    }
    internal static unsafe std.aih._Node* jhk(std.aip* a, uint _Count) {
        std.aih._Node* b = jjd(_Count, 0);
        return b;
    }
    /// <summary>
    /// jje constructs the node pointer in place at _Ptr, using the value in *_Val.
    /// </summary>
    internal static unsafe void jhl(std.aiq* a, std.aih._Node** _Ptr, std.aih._Node** _Val) {
        jje(_Ptr, _Val);
    }
    /// <summary>
    /// Advances to the in-order successor. When there is a right subtree, it goes to that subtree's
    /// smallest node. Otherwise it climbs while it is its parent's right child. Starting from the
    /// largest node, the climb passes the root and reaches the head, i.e. the end position;
    /// advancing from the head itself is rejected.
    /// </summary>
    internal static unsafe void jhm(std.agm.const_iterator* a) {
        if (!eyz((std._Iterator_base_aux*)a)) {
            _invalid_parameter_noinfo();
        }
        if (*jgj(a->_Ptr) != 0) {
            _invalid_parameter_noinfo();
        } else if (*jgj(*jdj(a->_Ptr)) == 0) {
            a->_Ptr = jgp(*jdj(a->_Ptr));
        } else {
            std.aih._Node* b;
            while (true) {
                b = a->_Ptr->_Parent;
                if (*jgj(b) != 0 || a->_Ptr != (*jdj(b))) {
                    break;
                }
                a->_Ptr = b;
            }
            a->_Ptr = b;
        }
    }
    internal static unsafe void jhs(ATL.aik* a) {
        jbp(a);
    }
    /// <summary>
    /// Swaps the two ints, skipping the work when both pointers are the same.
    /// </summary>
    internal static unsafe void jht(int* _Left, int* _Right) {
        if (_Left != _Right) {
            int a = *_Left;
            *_Left = *_Right;
            *_Right = a;
        }
    }
    internal static unsafe boost.aiz* lnt(std.ti* a) {
        boost.aiz* b = null;
        return b;
    }
    internal static unsafe boost.foreach_detail_.aja* hlw(std.ti* a, boost.mpl.qd* b) {
        boost.foreach_detail_.aja* c = null;
        return c;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool jif(boost.foreach_detail_.auto_any_base* cur, boost.foreach_detail_.auto_any_base* end, boost.foreach_detail_.aja* __unnamed002) {
        // Tells whether the current and end positions stored in the two holders are equal, by way
        // of hmy.
        bool a = hmy((std.th*)jkv(cur), (std.th*)jkv(end));
        return a;
    }
    internal static unsafe void jig(boost.foreach_detail_.auto_any_base* cur, boost.foreach_detail_.aja* __unnamed001) {
        hol(jkv(cur));
    }
    internal static unsafe _bstr_t* jih(boost.foreach_detail_.auto_any_base* cur, boost.foreach_detail_.aja* __unnamed001) {
        _bstr_t* a = hok(jkv(cur));
        return a;
    }
    internal static unsafe std.agj* jii(std.agj* a, std.ti* _Cont) {
        jjx(a, _Cont);
        std.agj* b = a;
        return b;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool jip(int @null, ahj* p) {
        if (@null != 0) {
            _com_issue_error(-2147467261);
        }
        bool a = jjh(p, 0);
        return a;
    }
    internal static unsafe void jir(std.aih._Node** _Ptr) {
    }
    internal static unsafe void* jis(uint __unnamed000, WTL.agx._AtlDlgResizeData* p) {
        void* a = p;
        return a;
    }
    internal static unsafe void jit(void* a, WTL.agx._AtlDlgResizeData* b) {
    }
    internal static unsafe int* jiv(std.ahk* a, int* _First, int* _Last, int* _Ptr) {
        int* b = jld(_First, _Last, _Ptr, &a->_Alval);
        return b;
    }
    internal static unsafe std.ec* jiy(std.ec* a, std.aie* b) {
        return a;
    }
    internal static unsafe std.aiq* jja(std.aiq* a, std.aio* b) {
        return a;
    }
    internal static unsafe void jjb(std.aih._Node* _Ptr) {
    }
    internal static unsafe std.aip* jjc(std.aip* a, std.aio* b) {
        return a;
    }
    internal static unsafe void jje(std.aih._Node** _Ptr, std.aih._Node** _Val) {
        std.aih._Node** a, b;
        void* c = _Ptr;
        a = (std.aih._Node**)@new(4u, c);
        if (a != null) {
            *a = *_Val;
            b = a;
        } else {
            b = null;
        }
    }
    internal static unsafe std.ec* jjf(std.ec* a, std.aio* b) {
        return a;
    }
    /// <summary>
    /// Passes the message to the window procedure held in m_pfnSuperWindowProc.
    /// </summary>
    internal static unsafe int jjg(ATL.agw* a, uint uMsg, uint wParam, int lParam) {
        int b = CallWindowProcW(a->m_pfnSuperWindowProc, a->m_hWnd, uMsg, wParam, lParam);
        return b;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool jjh(ahj* a, int @null) {
        if (@null != 0) {
            _com_issue_error(-2147467261);
        }
        int c;
        if (a->_Myptr == 0) {
            c = 1;
        } else {
            c = 0;
        }
        bool b = c != 0;
        return b;
    }
    internal static unsafe boost._bi.ajc* jjm(boost._bi.ajc* a, boost._bi.agr a1, boost._bi.agq a2, boost._bi.agp a3) {
        jkf((boost._bi.ajh*)a, a1, a2, a3);
        return a;
    }
    /// <summary>
    /// jjn and the following holders copy the pointed-to value into _Myval.
    /// </summary>
    internal static unsafe boost._bi.agr* jjn(boost._bi.agr* a, CSupplierProxyImpl** t) {
        a->_Myval = *t;
        return a;
    }
    internal static unsafe boost._bi.agq* jjo(boost._bi.agq* a, int* t) {
        a->_Myval = *t;
        return a;
    }
    internal static unsafe boost._bi.agp* jjp(boost._bi.agp* a, uint* t) {
        a->_Myval = *t;
        return a;
    }
    internal static unsafe boost._bi.ajd* jjs(boost._bi.ajd* a, boost._bi.agr a1, boost._bi.agq a2, boost._bi.agt a3, boost._bi.agp a4) {
        jkg((boost._bi.aji*)a, a1, a2, a3, a4);
        return a;
    }
    internal static unsafe boost._bi.agt* jjt(boost._bi.agt* a, IDispatch** t) {
        a->_Myval = *t;
        return a;
    }
    internal static unsafe boost.foreach_detail_.aiy* jju(boost.foreach_detail_.aiy* a, std.ti** t) {
        a->_Myval = *t;
        return a;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ahi* jjw(ahi* a, ahi* cp) {
        *(int*)a = *(int*)cp;
        jkh(a);
        return a;
    }
    internal static unsafe std.agj* jjx(std.agj* a, std.ti* _Cont) {
        a->_Mycont = _Cont;
        return a;
    }
    /// <summary>
    /// Assigning through this iterator passes the value to gmq with the bound container; jjz and
    /// jka return the iterator unchanged.
    /// </summary>
    internal static unsafe std.agj* jjy(std.agj* a, _bstr_t* _Val) {
        gmq(a->_Mycont, _Val);
        std.agj* b = a;
        return b;
    }
    internal static unsafe std.agj* jjz(std.agj* a) {
        std.agj* b = a;
        return b;
    }
    internal static unsafe std.agj* jka(std.agj* a) {
        std.agj* b = a;
        return b;
    }
    internal static unsafe void jkb(boost.aje* a) {
        // isq runs only for a non-null pointer, so an empty holder is skipped.
        if (a->_Myptr != null) {
            isq(a->_Myptr);
        }
    }
    internal static unsafe LocalRPC.ajf* jkc(boost.aje* a) {
        LocalRPC.ajf* b = a->_Myptr;
        return b;
    }
    internal static unsafe void jkd(boost.ajg* a) {
        if (*(int*)a != 0) {
            isq(*(int*)a);
        }
    }
    internal static unsafe int jke(LocalRPC.ajf* a) {
        int b = a->_Count;
        return b;
    }
    /// <summary>
    /// Takes the value from jlx(rhs) and runs isp on it only when it is nonzero; jkd runs isq on
    /// the same field.
    /// </summary>
    internal static unsafe boost.ajg* jkm(boost.ajg* a, boost.aje* rhs, boost.detail.sp_empty __unnamed001) {
        *(int*)a = jlx(rhs);
        if (*(int*)a != 0) {
            isp(*(int*)a);
        }
        return a;
    }
    internal static unsafe int* jkp(std.agi* _It) {
        int* a;
        std._Different_checked_iterator_base_type_tag b;
        a = jnk(_It, b);
        return a;
    }
    internal static unsafe std.random_access_iterator_tag* jkq(std.random_access_iterator_tag* a, std.agi* b) {
        std.random_access_iterator_tag* c = a;
        return c;
    }
    /// <summary>
    /// Pairs elements from both ends moving inward and calls jnl on each pair. For example, with 5
    /// elements the pairs are (0,4) and (1,3); the middle element is untouched, and an empty range
    /// does nothing.
    /// </summary>
    internal static unsafe void jkr(int* _First, int* _Last, std.random_access_iterator_tag __unnamed002) {
        while (_First < _Last) {
            _Last = _Last - 1;
            jnl(_First, _Last);
            _First = _First + 1;
        }
    }
    internal static unsafe std.ti** jkt(boost.foreach_detail_.auto_any_base* a) {
        std.ti** b = (std.ti**)a;
        return b;
    }
    internal static unsafe std.ti* jku(std.ti* t) {
        std.ti* a = t;
        return a;
    }
    internal static unsafe std.ts* hnr(std.ts* a, std.ti* r) {
        jnm(a, r);
        std.ts* b = a;
        return b;
    }
    internal static unsafe std.ts* hns(std.ts* a, std.ti* r) {
        jnn(a, r);
        std.ts* b = a;
        return b;
    }
    /// <summary>
    /// jkt and jkv reinterpret the start of the holder's storage as the stored object.
    /// </summary>
    internal static unsafe std.ts* jkv(boost.foreach_detail_.auto_any_base* a) {
        std.ts* b = (std.ts*)a;
        return b;
    }
    internal static unsafe std._Scalar_ptr_iterator_tag jlb(int** a, int** b) {
        std._Scalar_ptr_iterator_tag c, f;
        c = f;
        return c;
    }
    internal static unsafe void jlc(int* _First, uint _Count, int* _Val, std.aie* __unnamed003, std._Scalar_ptr_iterator_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005) {
        jns(_First, _Count, _Val);
    }
    internal static unsafe void jiu(int* _First, int* _Last, std.aie* _Al, std._Scalar_ptr_iterator_tag __unnamed003) {
    }
    internal static unsafe int* jle(int** _It) {
        int* a;
        std._Unchanged_checked_iterator_base_type_tag b;
        a = jle(_It, b);
        return a;
    }
    /// <summary>
    /// Writes *_Val into every element in [_First, _Last); an empty range writes nothing.
    /// </summary>
    internal static unsafe void jlf(int* _First, int* _Last, int* _Val) {
        while (_First != _Last) {
            *_First = *_Val;
            _First = _First + 1;
        }
    }
    internal static unsafe std.random_access_iterator_tag* jlg(std.random_access_iterator_tag* a, int** b, int** c) {
        std.random_access_iterator_tag* f = a;
        return f;
    }
    internal static unsafe std._Undefined_move_tag jlh(int** a) {
        std._Undefined_move_tag b, c;
        b = c;
        return b;
    }
    internal static unsafe _GUID* jlj() {
        _GUID* a = jmt();
        return a;
    }
    /// <summary>
    /// fjx runs on the old state before the new interface pointer overwrites the first word; jlo
    /// follows the same order with jcf.
    /// </summary>
    internal static unsafe void jlk(ng* a, ForexBoard.IFXTSymbolList* pInterface) {
        fjx(a);
        *(ForexBoard.IFXTSymbolList**)a = pInterface;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool jll(ng* a, int @null) {
        int c;
        if (!jms(a, @null)) {
            c = 1;
        } else {
            c = 0;
        }
        bool b = c != 0;
        return b;
    }
    internal static unsafe _GUID* jlm() {
        _GUID* a = jmv();
        return a;
    }
    internal static unsafe void jlo(ahu* a, ForexBoard.IFXTSymbolListManager* pInterface) {
        jcf(a);
        *(ForexBoard.IFXTSymbolListManager**)a = pInterface;
    }
    internal static unsafe _GUID* jlp() {
        _GUID* a = jmx();
        return a;
    }
}
