/*
 * Small static helpers over raw native memory: they read and write fields at fixed byte offsets of
 * native objects, store or return a first pointer-sized slot, and forward to Win32 window, menu
 * and GDI calls, GDI+ and COM with the handle held there. A growable array of 4-byte items is kept
 * as a three-slot header (data pointer at offset 0, count at 4, capacity at 8): jre zeroes it, jqh
 * appends with doubling, jpr removes by index and jtb frees it. The header must be zeroed before
 * the first append. GDI+ wrappers keep their native object at offset 4 and the last failing status
 * at offset 8, which jsn records and jrz reads and clears. Pointers and handles are read and
 * written as 32-bit ints, so every layout here assumes 4-byte pointers.
 */
using System.Runtime.InteropServices;
using ATL;
using boost;
using boost._bi;
using boost._mfi;
using boost.detail;
using ForexBoard;
using Gdiplus;
using LocalRPC;
using LocalRPC.details;
using std;
using WTL;
using WTLControls;

internal partial class Module1
{
	/// <summary>
	/// Runs jcr on self first and only then overwrites the first slot with pInterface, so jcr still
	/// sees the previous contents.
	/// </summary>
	internal static unsafe void jlr(ahi* self, IFXTDataProvider* pInterface)
	{
		jcr(self);
		*(int*)self = (int)pInterface;
	}

	/// <summary>
	/// Inverse of jmw: true when the first slot is non-zero. Like jmw, a non-zero argument raises a
	/// COM error before anything is tested.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool jls(ahi* self, int @null)
	{
		int result;
		if (!jmw(self, @null))
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal static unsafe _GUID* jlt()
	{
		return jmz();
	}

	internal static unsafe void jlv(ahw* self, IFXTBackEnd* pInterface)
	{
		jcs(self);
		*(int*)self = (int)pInterface;
	}

	/// <summary>
	/// Stores p unconditionally, then calls isp on it only when p is non-null and add_ref is true.
	/// With add_ref false the pointer is stored without any isp call.
	/// </summary>
	internal static unsafe aje* jlw(aje* self, ajf* p, [MarshalAs(UnmanagedType.U1)] bool add_ref)
	{
		*(int*)self = (int)p;
		if (*(int*)self != 0 && add_ref)
		{
			isp((ajf*)(*(int*)self));
		}
		return self;
	}

	internal static unsafe ajf* jlx(aje* self)
	{
		return (ajf*)(*(int*)self);
	}

	/// <summary>
	/// Waits on the CSyncTaskEvent embedded at byte offset 48, passing timeout and flags straight
	/// to ljp. jme does the same on the same offset.
	/// </summary>
	internal static unsafe uint jlz(ajm* self, uint _timeout, int _flags)
	{
		return ljp((CSyncTaskEvent*)((byte*)self + 48), _timeout, _flags);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool jma(ajm* self)
	{
		return true;
	}

	/// <summary>
	/// Reads the 32-bit field at offset 44 as unsigned. jmh reads the same offset.
	/// </summary>
	internal static unsafe uint jmc(ajn* self)
	{
		return (uint)(*(int*)((byte*)self + 44));
	}

	internal static unsafe uint jme(ajp* self, uint _timeout, int _flags)
	{
		return ljp((CSyncTaskEvent*)((byte*)self + 48), _timeout, _flags);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool jmf(ajp* self)
	{
		return true;
	}

	internal static unsafe uint jmh(ajq* self)
	{
		return (uint)(*(int*)((byte*)self + 44));
	}

	internal static unsafe ti* jmi(ti* v, int __unnamed001)
	{
		return v;
	}

	internal static unsafe ajs* jmj(ajs* self, ti* v)
	{
		*(int*)self = (int)v;
		return self;
	}

	internal static unsafe ti* jmk(ajs* self)
	{
		return (ti*)(*(int*)self);
	}

	/// <summary>
	/// Both jmm and jmo reinterpret their object as ajf and go through jmq, which hands it to isu
	/// as a CTaskCounter.
	/// </summary>
	internal static unsafe void jmm(ajn* self)
	{
		jmq((ajf*)self);
	}

	internal static unsafe void jmo(ajq* self)
	{
		jmq((ajf*)self);
	}

	internal static unsafe void jmq(ajf* self)
	{
		isu((CTaskCounter*)self);
	}

	/// <summary>
	/// A non-zero argument raises a COM error through _com_issue_error with a fixed HRESULT, so
	/// only a literal zero may be compared. The result is true when the first slot is zero.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool jms(ng* self, int @null)
	{
		if (@null != 0)
		{
			_com_issue_error(-2147467261);
		}
		int result;
		if (*(int*)self == 0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool jmw(ahi* self, int @null)
	{
		if (@null != 0)
		{
			_com_issue_error(-2147467261);
		}
		int result;
		if (*(int*)self == 0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal static unsafe int* jnk(agi* _It, _Different_checked_iterator_base_type_tag __unnamed001)
	{
		return jnz(_It);
	}

	internal static unsafe void jnl(int* _Left, int* _Right)
	{
		jht(_Left, _Right);
	}

	/// <summary>
	/// Passes self as the second argument to gni and returns self so calls can be chained. jnn does
	/// the same with gnj.
	/// </summary>
	internal static unsafe ts* jnm(ts* self, ti* c)
	{
		gni(c, self);
		return self;
	}

	internal static unsafe ts* jnn(ts* self, ti* c)
	{
		gnj(c, self);
		return self;
	}

	internal static unsafe void jnr(_bstr_t* _First, _bstr_t* _Last)
	{
		joe(_First, _Last, hpo(_First));
	}

	internal static unsafe int* jnt(int* _First, int* _Last, int* _Dest, aie* _Al, _Undefined_move_tag __unnamed004, _Range_checked_iterator_tag __unnamed005)
	{
		return joh(_First, _Last, _Dest, _Al);
	}

	internal static unsafe int* jle(int** _It, _Unchanged_checked_iterator_base_type_tag __unnamed001)
	{
		return *_It;
	}

	/// <summary>
	/// Copies the range backward so that it ends at _Dest. Example: _First at 0x1000 and _Last at
	/// 0x100C give count 3, ptr = _Dest - 12 and a 12-byte move. memmove_s tolerates overlapping
	/// ranges, and the start of the copied block is returned.
	/// </summary>
	internal static unsafe int* jnu(int* _First, int* _Last, int* _Dest, random_access_iterator_tag __unnamed003, _Scalar_ptr_iterator_tag __unnamed004, _Range_checked_iterator_tag __unnamed005)
	{
		// The byte distance is shifted right by 2 to count 4-byte elements.
		int count = (int)((uint)(int)_Last - (uint)(int)_First >> 2);
		int* ptr = (int*)((byte*)_Dest - count * 4);
		if (count > 0)
		{
			memmove_s(ptr, (uint)(count * 4), _First, (uint)(count * 4));
		}
		return ptr;
	}

	/// <summary>
	/// Returns the pointer stored at offset 4; jnk uses it as the underlying iterator.
	/// </summary>
	internal static unsafe int* jnz(agi* self)
	{
		return (int*)(*(int*)((byte*)self + 4));
	}

	internal static unsafe void joa(ajf* self, int* _val)
	{
		*(int*)((byte*)self + 8) = *_val;
	}

	/// <summary>
	/// Picks a pivot by ordering samples with joo. With 40 or fewer elements it orders _First, _Mid
	/// and _Last once. Larger ranges use step = (count + 1) / 8: for count 100, step is 12, giving
	/// three triples around _First, _Mid and _Last, then a final ordering of _First + 12, _Mid and
	/// _Last - 12.
	/// </summary>
	internal static unsafe void job(_bstr_t* _First, _bstr_t* _Mid, _bstr_t* _Last)
	{
		if (40 >= (uint)(int)_Last - (uint)(int)_First >> 2)
		{
			joo(_First, _Mid, _Last);
			return;
		}
		uint step = (uint)((int)((int)(((uint)_Last - (uint)_First >> 2) + 1) / 8));
		joo(_First, (_bstr_t*)((byte*)_First + (int)(step * 4u)), (_bstr_t*)((byte*)_First + (int)(step * 2u * 4u)));
		joo((_bstr_t*)((byte*)_Mid - (int)(step * 4u)), _Mid, (_bstr_t*)((byte*)_Mid + (int)(step * 4u)));
		joo((_bstr_t*)((byte*)_Last - (int)(step * 2u * 4u)), (_bstr_t*)((byte*)_Last - (int)(step * 4u)), _Last);
		joo((_bstr_t*)((byte*)_First + (int)(step * 4u)), _Mid, (_bstr_t*)((byte*)_Last - (int)(step * 4u)));
	}

	/// <summary>
	/// Calls joq on [_First, _Last) and then drops one element from the end, repeating until fewer
	/// than two elements remain. A range of 0 or 1 elements does nothing.
	/// </summary>
	internal static unsafe void jod(_bstr_t* _First, _bstr_t* _Last)
	{
		while (1 < (uint)(int)_Last - (uint)(int)_First >> 2)
		{
			joq(_First, _Last);
			_Last = (_bstr_t*)((byte*)_Last - 4);
		}
	}

	internal static unsafe random_access_iterator_tag* jof(random_access_iterator_tag* self, int** iterator)
	{
		return self;
	}

	/// <summary>
	/// Reads three bound values from self at offsets 0, 4 and 8 and calls jok. The list0 accessors
	/// only reinterpret these slots, so args itself contributes nothing. joj does the same with
	/// four values at offsets 0 to 12 and calls jol.
	/// </summary>
	internal static unsafe int joi(ajc* self, cd __unnamed000, ags* f, list0* args, int __unnamed003)
	{
		return jok(jom(f, 0), *(int*)jos(args, (agr*)self), *jot(args, (agq*)((byte*)self + 4)), (uint)(*(int*)jou(args, (agp*)((byte*)self + 8))));
	}

	internal static unsafe int joj(ajd* self, cd __unnamed000, agu* f, list0* args, int __unnamed003)
	{
		return jol(jon(f, 0), *(int*)jos(args, (agr*)self), *jot(args, (agq*)((byte*)self + 4)), *(int*)jov(args, (agt*)((byte*)self + 8)), (uint)(*(int*)jou(args, (agp*)((byte*)self + 12))));
	}

	internal static unsafe ags* jom(ags* f, int __unnamed001)
	{
		return f;
	}

	internal static unsafe agu* jon(agu* f, int __unnamed001)
	{
		return f;
	}

	/// <summary>
	/// Three conditional swaps through hpm: _Mid against _First, _Last against _Mid, then _Mid
	/// against _First again. If gkz is a strict ordering, the three end up ordered and _Mid holds
	/// the median.
	/// </summary>
	internal static unsafe void joo(_bstr_t* _First, _bstr_t* _Mid, _bstr_t* _Last)
	{
		if (gkz(_Mid, _First))
		{
			hpm(_Mid, _First);
		}
		if (gkz(_Last, _Mid))
		{
			hpm(_Last, _Mid);
		}
		if (gkz(_Mid, _First))
		{
			hpm(_Mid, _First);
		}
	}

	/// <summary>
	/// Writes *_Val into _Count consecutive 4-byte slots. A count of zero writes nothing.
	/// </summary>
	internal static unsafe void jog(int* _First, uint _Count, int* _Val, _Range_checked_iterator_tag __unnamed003)
	{
		while (0u < _Count)
		{
			_Count -= 1u;
			*_First = *_Val;
			_First = (int*)((byte*)_First + 4);
		}
	}

	/// <summary>
	/// Forward copy of the same kind as jnu. It returns _Dest plus count elements, one past the
	/// copied block; 3 elements return _Dest + 12 bytes.
	/// </summary>
	internal static unsafe int* jor(int* _First, int* _Last, int* _Dest, aie* __unnamed003, _Scalar_ptr_iterator_tag __unnamed004, _Range_checked_iterator_tag __unnamed005)
	{
		uint count = (uint)((int)((uint)(int)_Last - (uint)(int)_First >> 2));
		int* result = (int*)((byte*)_Dest + (int)(count * 4u));
		if (count > 0u)
		{
			memmove_s(_Dest, count * 4u, _First, count * 4u);
		}
		int* ptr = result;
		return ptr;
	}

	internal static unsafe CSupplierProxyImpl** jos(list0* self, agr* v)
	{
		return jow(v);
	}

	internal static unsafe int* jot(list0* self, agq* v)
	{
		return jox(v);
	}

	internal static unsafe uint* jou(list0* self, agp* v)
	{
		return joy(v);
	}

	internal static unsafe IDispatch** jov(list0* self, agt* v)
	{
		return joz(v);
	}

	internal static unsafe CSupplierProxyImpl** jow(agr* self)
	{
		return (CSupplierProxyImpl**)self;
	}

	internal static unsafe int* jox(agq* self)
	{
		return (int*)self;
	}

	internal static unsafe uint* joy(agp* self)
	{
		return (uint*)self;
	}

	internal static unsafe IDispatch** joz(agt* self)
	{
		return (IDispatch**)self;
	}

	internal static unsafe void jpf(vj* self, HWND__* hWnd)
	{
	}

	internal static unsafe list0* jpi(list0* self)
	{
		return self;
	}

	/// <summary>
	/// Standard wcschr: returns a pointer to the first chMatch, or null when there is none. A
	/// chMatch of 0 finds the terminator.
	/// </summary>
	internal static unsafe char* jpk(char* pszBlock, [MarshalAs(UnmanagedType.U2)] char chMatch)
	{
		return wcschr(pszBlock, chMatch);
	}

	/// <summary>
	/// A null image is passed to GDI+ as a null GpImage. Otherwise the native image is read from
	/// offset 4 of the wrapper, and the status goes through hvx.
	/// </summary>
	internal static unsafe Status jpl(Graphics* self, Image* image, int x, int y)
	{
		GpImage* gpImage;
		if (image != null)
		{
			gpImage = (GpImage*)(*(int*)((byte*)image + 4));
		}
		else
		{
			gpImage = null;
		}
		return hvx(self, GdipDrawImageI(*(int*)self, gpImage, x, y));
	}

	internal static unsafe int jpm(ao* self, tagRECT* lpRect, uint nEdge, uint nFlags)
	{
		return DrawEdge(*(int*)self, lpRect, nEdge, nFlags);
	}

	internal static unsafe int lnv(ao* self, char* lpstrText, int cchText, tagRECT* lpRect, uint uFormat)
	{
		return DrawText(*(int*)self, lpstrText, cchText, lpRect, uFormat);
	}

	/// <summary>
	/// Converts the rect's left, top, right and bottom into position and size. Example: {10, 20,
	/// 110, 70} becomes x 10, y 20, width 100, height 50.
	/// </summary>
	internal static unsafe int jpn(CWindow* self, HWND__* hWndInsertAfter, tagRECT* lpRect, uint nFlags)
	{
		return SetWindowPos(*(int*)self, hWndInsertAfter, *(int*)lpRect, *(int*)((byte*)lpRect + 4), *(int*)((byte*)lpRect + 8) - *(int*)lpRect, *(int*)((byte*)lpRect + 12) - *(int*)((byte*)lpRect + 4), nFlags);
	}

	internal static unsafe int jpp(vs* self)
	{
		return *(int*)((byte*)self + 4);
	}

	/// <summary>
	/// memmove_s's error code is handed to emi.
	/// </summary>
	internal static unsafe void jpq(void* _S1, uint _S1max, void* _S2, uint _N)
	{
		emi(memmove_s(_S1, _S1max, _S2, _N));
	}

	/// <summary>
	/// Removes one item by shifting the later items down. Example: count 5, index 1 moves 3 items
	/// (12 bytes) from index 2 to index 1, and count becomes 4. An out-of-range index returns 0
	/// with no change. Capacity is never reduced.
	/// </summary>
	internal static unsafe int jpr(vs* self, int nIndex)
	{
		int result;
		if (nIndex < 0 || nIndex >= *(int*)((byte*)self + 4))
		{
			result = 0;
		}
		else
		{
			// Removing the last item needs no move, only the count decrement.
			if (nIndex != *(int*)((byte*)self + 4) - 1)
			{
				jpq((void*)(*(int*)self + nIndex * 4), (uint)((*(int*)((byte*)self + 4) - nIndex) * 4), (void*)(*(int*)self + nIndex * 4 + 4), (uint)((*(int*)((byte*)self + 4) - (nIndex + 1)) * 4));
			}
			*(int*)((byte*)self + 4) = *(int*)((byte*)self + 4) - 1;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Lock and unlock go through GDI+ on the native bitmap at offset 4, and any failure is
	/// recorded by jsn.
	/// </summary>
	internal static unsafe Status jpv(Bitmap* self, Rect* rect, uint flags, int format, BitmapData* lockedBitmapData)
	{
		return jsn((Image*)self, GdipBitmapLockBits(*(int*)((byte*)self + 4), rect, flags, format, lockedBitmapData));
	}

	internal static unsafe Status jpw(Bitmap* self, BitmapData* lockedBitmapData)
	{
		return jsn((Image*)self, GdipBitmapUnlockBits(*(int*)((byte*)self + 4), lockedBitmapData));
	}

	/// <summary>
	/// Unpacks the Rect as X, Y, Width, Height for the integer overload.
	/// </summary>
	internal static unsafe Bitmap* jpz(Bitmap* self, Rect* rect, int format)
	{
		return jpz(self, *(int*)rect, *(int*)((byte*)rect + 4), *(int*)((byte*)rect + 8), *(int*)((byte*)rect + 12), format);
	}

	/// <summary>
	/// Passes a non-zero first slot to ljb and then zeroes it, so a second call skips ljb.
	/// </summary>
	internal static unsafe void jqb(tagMenuItemData* self)
	{
		if (*(int*)self != 0)
		{
			ljb(*(int*)self);
		}
		*(int*)self = 0;
	}

	internal static unsafe HMENU__* jqc(vt* self)
	{
		return (HMENU__*)(*(int*)self);
	}

	internal static unsafe void* jqd(uint __unnamed000, HMENU__** p)
	{
		return p;
	}

	internal static unsafe void jqe(void* memory, HMENU__** place)
	{
	}

	internal static unsafe vs.Wrapper* jqf(vs.Wrapper* self, HMENU__** _t)
	{
		*(int*)self = *(int*)_t;
		return self;
	}

	/// <summary>
	/// Appends t, growing storage only when count equals capacity. New capacity is 1 from empty and
	/// otherwise double the count, so 4 becomes 8. If growth fails the call returns 0 and the array
	/// is left as it was.
	/// </summary>
	internal static unsafe int jqh(vs* self, HMENU__** t)
	{
		if (*(int*)((byte*)self + 4) == *(int*)((byte*)self + 8))
		{
			int outsideArray = 1;
			// t may not point into the current storage, since _recalloc can move the block and
			// leave t dangling. Such a call raises an error through emh.
			if (!((uint)t < (uint)(*(int*)self)) && !((uint)t >= (uint)(*(int*)self + *(int*)((byte*)self + 8) * 4)))
			{
				outsideArray = 0;
			}
			if (outsideArray == 0)
			{
				emh(-2147467259);
			}
			int newSize;
			if (*(int*)((byte*)self + 8) == 0)
			{
				newSize = 1;
			}
			else
			{
				newSize = *(int*)((byte*)self + 4) * 2;
			}
			// Rejects a negative size from doubling overflow and any size whose byte count,
			// newSize * 4, would not fit in 32 bits.
			if (newSize < 0 || (uint)newSize > 536870911u)
			{
				return 0;
			}
			void* ptr = _recalloc(*(int*)self, (uint)newSize, 4u);
			if (ptr == null)
			{
				return 0;
			}
			*(int*)((byte*)self + 8) = newSize;
			*(int*)self = (int)ptr;
		}
		// jqg writes t at index count before the count is raised.
		jqg(self, *(int*)((byte*)self + 4), t);
		*(int*)((byte*)self + 4) = *(int*)((byte*)self + 4) + 1;
		return 1;
	}

	internal static unsafe int jqj(vt* self, uint uItem, int bByPosition, tagMENUITEMINFOW* lpmii)
	{
		return SetMenuItemInfoW(*(int*)self, uItem, bByPosition, lpmii);
	}

	/// <summary>
	/// Zeroes every slot except offsets 16 and 20, which start at -1.
	/// </summary>
	internal static unsafe tagMenuItemData* jqk(tagMenuItemData* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
		*(int*)((byte*)self + 16) = -1;
		*(int*)((byte*)self + 20) = -1;
		*(int*)((byte*)self + 24) = 0;
		*(int*)((byte*)self + 28) = 0;
		*(int*)((byte*)self + 32) = 0;
		return self;
	}

	internal static unsafe int jql(vt* self, uint uItem, int bByPosition, tagMENUITEMINFOW* lpmii)
	{
		return GetMenuItemInfoW(*(int*)self, uItem, bByPosition, lpmii);
	}

	/// <summary>
	/// Zeroes all 48 bytes, then sets the size field to 48, or to 44 when jqm returns true.
	/// </summary>
	internal static unsafe CMenuItemInfo* jqn(CMenuItemInfo* self)
	{
		memset(self, 0, 48u);
		*(int*)self = 48;
		if (jqm())
		{
			*(int*)self = 44;
		}
		return self;
	}

	internal static unsafe int jqo(vt* self)
	{
		return GetMenuItemCount(*(int*)self);
	}

	internal static unsafe int jqp(vp* self, char* lpstrText, int cchText, tagRECT* lpRect, uint uFormat)
	{
		return DrawText(*(int*)self, lpstrText, cchText, lpRect, uFormat);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool jqq(wp* self, tagLOGFONTW* LogFont)
	{
		int result;
		// GetObject reports the bytes written, and success requires exactly 92, the size of
		// LOGFONTW.
		if (GetObject(*(int*)self, 92, (void*)LogFont) == 92)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal static unsafe _IMAGELIST* jqr(CImageList* self)
	{
		return (_IMAGELIST*)(*(int*)self);
	}

	internal static unsafe void jqs(CWindow* self, int bRedraw)
	{
		// Message 11 is WM_SETREDRAW, with bRedraw passed as wParam.
		SendMessage(*(int*)self, 11u, (uint)bRedraw, 0);
	}

	internal static unsafe int jqt(CWindow* self)
	{
		return IsWindowVisible(*(int*)self);
	}

	internal static unsafe int jqu(CWindow* self, uint nIDEvent)
	{
		return KillTimer(*(int*)self, nIDEvent);
	}

	internal static unsafe int jqv(CWindow* self, int nCmdShow)
	{
		return ShowWindow(*(int*)self, nCmdShow);
	}

	/// <summary>
	/// Calls ehg only when the slot at offset 12 or the slot at offset 20 is zero. Otherwise it
	/// returns 0 without doing anything.
	/// </summary>
	internal static unsafe int jqy(CComTypeInfoHolder* self, uint lcid)
	{
		int hr = 0;
		if (*(int*)((byte*)self + 12) == 0 || *(int*)((byte*)self + 20) == 0)
		{
			hr = ehg(self, lcid);
		}
		return hr;
	}

	internal static unsafe int ocslen(char* x)
	{
		return lstrlenW(x);
	}

	internal static unsafe int lnx(vp* self, char* lpstrText, int cchText, tagRECT* lpRect, uint uFormat)
	{
		return DrawText(*(int*)self, lpstrText, cchText, lpRect, uFormat);
	}

	internal static unsafe CImageList* jrd(CImageList* self, _IMAGELIST* hImageList)
	{
		*(int*)self = (int)hImageList;
		return self;
	}

	internal static unsafe vs* jre(vs* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	internal static unsafe ve* jrf(ve* self)
	{
		jre((vs*)self);
		return self;
	}

	internal static unsafe _U_RECT* jrg(_U_RECT* self, tagRECT* rc)
	{
		*(int*)self = (int)rc;
		return self;
	}

	internal static unsafe _U_MENUorID* jrh(_U_MENUorID* self, uint nID)
	{
		*(int*)self = (int)nID;
		return self;
	}

	/// <summary>
	/// The stored handle is cleared only when DestroyWindow succeeds; on failure it is kept.
	/// </summary>
	internal static unsafe int jrj(CWindow* self)
	{
		int result;
		if (DestroyWindow(*(int*)self) == 0)
		{
			result = 0;
		}
		else
		{
			*(int*)self = 0;
			result = 1;
		}
		return result;
	}

	internal static unsafe HICON__* jrk(CWindow* self, HICON__* hIcon, int bBigIcon)
	{
		// Message 128 is WM_SETICON and 127 is WM_GETICON. The previous or current icon handle
		// comes back as the result.
		return (HICON__*)SendMessage(*(int*)self, 128u, (uint)bBigIcon, hIcon);
	}

	internal static unsafe HICON__* jrl(CWindow* self, int bBigIcon)
	{
		return (HICON__*)SendMessage(*(int*)self, 127u, (uint)bBigIcon, 0);
	}

	/// <summary>
	/// Edits the extended style (index -20). Example: old 0x100 with dwRemove 0x100 and dwAdd 0
	/// gives 0. An unchanged style returns 0 without writing.
	/// </summary>
	internal static unsafe int jrm(CWindow* self, uint dwRemove, uint dwAdd, uint nFlags)
	{
		int result;
		uint newStyle;
		uint oldStyle = (uint)GetWindowLongW(*(int*)self, -20);
		newStyle = (oldStyle & ~dwRemove) | dwAdd;
		if (oldStyle == newStyle)
		{
			result = 0;
		}
		else
		{
			SetWindowLongW(*(int*)self, -20, (int)newStyle);
			if (nFlags != 0u)
			{
				// 0x17 adds no-size, no-move, no-zorder and no-activate, so only the frame is
				// refreshed, and only when the caller passed flags.
				SetWindowPos(*(int*)self, 0, 0, 0, 0, 0, nFlags | 0x17u);
			}
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// A null pointer gives 0. Otherwise wcsnlen stops at sizeInXChar, so a buffer with no
	/// terminator yields that bound.
	/// </summary>
	internal static unsafe int jrn(char* psz, uint sizeInXChar)
	{
		int length;
		if (psz == null)
		{
			length = 0;
		}
		else
		{
			length = (int)wcsnlen(psz, sizeInXChar);
		}
		return length;
	}

	/// <summary>
	/// A length of -1 means recount the characters in the buffer, bounded by the capacity at offset
	/// 8 of the header returned by ekc, before ejv applies the length.
	/// </summary>
	internal static unsafe void jro(jb* self, int nNewLength)
	{
		if (nNewLength == -1)
		{
			int capacity = *(int*)((byte*)ekc((void*)self) + 8);
			nNewLength = jrn((char*)(*(int*)self), (uint)capacity);
		}
		ejv((void*)self, nNewLength);
	}

	internal unsafe static int GetTextMetrics(HDC__* hdc, tagTEXTMETRICW* lptm)
	{
		return GetTextMetricsW(hdc, lptm);
	}

	internal static unsafe int jrp(CWindow* self, int bEnable)
	{
		return EnableWindow(*(int*)self, bEnable);
	}

	internal static unsafe int jrq(CWindow* self, char* lpszString)
	{
		return SetWindowTextW(*(int*)self, lpszString);
	}

	internal static unsafe int jrr(CWindow* self)
	{
		return IsWindowEnabled(*(int*)self);
	}

	/// <summary>
	/// Forwards to the renderer embedded at byte offset 680; jsz uses the same offset.
	/// </summary>
	internal static unsafe void jrt(CButtonST* self, _IMAGELIST* hImageList)
	{
		jrs((CButtonSTRenderer*)((byte*)self + 680), hImageList);
	}

	/// <summary>
	/// Returns the recorded status and resets it to 0, so each failure is reported once.
	/// </summary>
	internal static unsafe Status jrz(Image* self)
	{
		Status status = (Status)(*(int*)((byte*)self + 8));
		*(int*)((byte*)self + 8) = 0;
		return status;
	}

	/// <summary>
	/// The id is narrowed to ushort, so values above 65535 lose their high bits.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool jsa(CGdiPlusBitmapResource* self, uint id, char* pType, HINSTANCE__* hInst)
	{
		return jsa(self, (ushort)id, pType, hInst);
	}

	internal static unsafe void jsg(Image* self, GpImage* nativeImage)
	{
		*(int*)((byte*)self + 4) = (int)nativeImage;
	}

	internal static unsafe void jsj(Bitmap* self)
	{
		jsi((Image*)self);
	}

	/// <summary>
	/// Releases through jsk first, then unlocks and frees the global memory block at offset 8 and
	/// zeroes the slot so a repeated call skips it.
	/// </summary>
	internal static unsafe void jsl(CGdiPlusBitmapResource* self)
	{
		jsk((CGdiPlusBitmap*)self);
		if (*(int*)((byte*)self + 8) != 0)
		{
			GlobalUnlock(*(int*)((byte*)self + 8));
			GlobalFree(*(int*)((byte*)self + 8));
			*(int*)((byte*)self + 8) = 0;
		}
	}

	/// <summary>
	/// Only failures are stored, so a later success does not erase an earlier error. The status is
	/// returned unchanged either way.
	/// </summary>
	internal static unsafe Status jsn(Image* self, Status status)
	{
		Status result;
		if ((int)status != 0)
		{
			*(int*)((byte*)self + 8) = (int)status;
			result = status;
		}
		else
		{
			result = status;
		}
		return result;
	}

	internal static unsafe Status jso(Bitmap* self, Color* colorBackground, HBITMAP__** hbmReturn)
	{
		return jsn((Image*)self, GdipCreateHBITMAPFromBitmap(*(int*)((byte*)self + 4), hbmReturn, hvj(colorBackground)));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool jsu(_bstr_t* self, _bstr_t* str)
	{
		int result;
		if (glg(self, str) != 0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal static unsafe void jsv(_variant_t* self)
	{
		// VariantClear's HRESULT is handed to edu. jsw clears the variant the same way and returns
		// it as a raw tagVARIANT.
		edu(VariantClear((tagVARIANT*)self));
	}

	internal static unsafe tagVARIANT* jsw(_variant_t* self)
	{
		jsv(self);
		return (tagVARIANT*)self;
	}

	/// <summary>
	/// Looks up the child control by ID and attaches it to item through guw. item is returned even
	/// when GetDlgItem finds no control.
	/// </summary>
	internal static unsafe CWindow* jsx(CWindow* self, CWindow* item, int nID)
	{
		guw(item, GetDlgItem(*(int*)self, nID));
		return item;
	}

	internal static unsafe int jsy(CWindow* self, tagRECT* lpRectUpdate, HRGN__* hRgnUpdate, uint flags)
	{
		return RedrawWindow(*(int*)self, lpRectUpdate, hRgnUpdate, flags);
	}

	internal static unsafe void jsz(CButtonST* self, int iImageIndex)
	{
		hwz((CButtonSTRenderer*)((byte*)self + 680), iImageIndex);
	}

	/// <summary>
	/// Frees the data block if there is one and resets all three slots, leaving the header as jre
	/// produces it.
	/// </summary>
	internal static unsafe void jtb(vs* self)
	{
		if (*(int*)self != 0)
		{
			int index = 0;
			while (index < *(int*)((byte*)self + 4))
			{
				index++;
			}
			free(*(int*)self);
			*(int*)self = 0;
		}
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
	}

	internal static unsafe void jtc(vs* self)
	{
		jtb(self);
	}

	internal static unsafe void jtd(ve* self)
	{
		jtc((vs*)self);
	}

	internal static unsafe wx* jte(wx* self, HWND__* hWnd)
	{
		guw((CWindow*)self, hWnd);
		return self;
	}

	internal static unsafe CMessageMap* jtf(CMessageMap* self)
	{
		return self;
	}

	internal static unsafe CDynamicStdCallThunk* jtg(CDynamicStdCallThunk* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal static unsafe CWndProcThunk* jth(CWndProcThunk* self)
	{
		// Zeroes the first slot of the thunk member at offset 12.
		jtg((CDynamicStdCallThunk*)((byte*)self + 12));
		return self;
	}

	internal static unsafe vg* jtk(vg* self)
	{
		jtj((vh*)self);
		return self;
	}

	internal static unsafe vr* jtl(vr* self, HWND__* hWnd)
	{
		guw((CWindow*)self, hWnd);
		return self;
	}

	/// <summary>
	/// Stores the theme handle, then calls hzs; its result is discarded.
	/// </summary>
	internal static unsafe CTheme* jtn(CTheme* self, void* hTheme)
	{
		*(int*)self = (int)hTheme;
		hzs();
		return self;
	}

	/// <summary>
	/// Slot 0 is zero, slot 4 is -1, the window is at offset 8, the theme at 24, and bytes 16 to 23
	/// are zeroed. Offsets 12 to 15 are not written.
	/// </summary>
	internal static unsafe CButtonSTRenderer* jto(CButtonSTRenderer* self, CWindow* cWnd, CTheme* cTheme)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = -1;
		*(int*)((byte*)self + 8) = (int)cWnd;
		*(int*)((byte*)self + 24) = (int)cTheme;
		memset((byte*)self + 16, 0, 8u);
		return self;
	}

	internal static unsafe ec* jtp(ec* self, wq* other)
	{
		return self;
	}

	internal static unsafe wv* jts(wv* self, wq* other)
	{
		return self;
	}

	internal static unsafe ww* jtu(ww* self, wq* other)
	{
		return self;
	}

	internal static unsafe wm._Node* jty(wv* self, uint _Count)
	{
		return jtx(_Count, 0);
	}

	internal static unsafe void jtz(wm._Node** _Ptr, wm._Node** _Val)
	{
		void* data = (void*)_Ptr;
		wm._Node** ptr = (wm._Node**)@new(4u, data);
		if (ptr != null)
		{
			*(int*)ptr = *(int*)_Val;
		}
	}

	internal static unsafe void jua(ww* self, wm._Node** _Ptr, wm._Node** _Val)
	{
		jtz(_Ptr, _Val);
	}

	/// <summary>
	/// Takes a node from jub into offset 24 and sets the int reached through iao on it to 1. The
	/// three slots reached through iah, iaw and iae are all pointed at that node, and the count at
	/// offset 28 is set to zero.
	/// </summary>
	internal static unsafe void juc(ax* self)
	{
		*(int*)((byte*)self + 24) = (int)jub(self);
		*iao(*(int*)((byte*)self + 24)) = 1;
		*(int*)iah(self) = *(int*)((byte*)self + 24);
		*(int*)iaw(self) = *(int*)((byte*)self + 24);
		*(int*)iae(self) = *(int*)((byte*)self + 24);
		*(int*)((byte*)self + 28) = 0;
	}

	internal static unsafe wq* gxv(wq* self)
	{
		return self;
	}

	internal static unsafe CColorPairs* juf(CColorPairs* self)
	{
		jue((vf*)self);
		return self;
	}

	internal static unsafe CButtonSTRendererEx* jug(CButtonSTRendererEx* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		return self;
	}

	/// <summary>
	/// Clears the byte flag at offset 768 and returns 0 without touching bHandled.
	/// </summary>
	internal static unsafe int juk(MenuButton* self, uint uMsg, uint wParam, int lParam, int* bHandled)
	{
		*(sbyte*)((byte*)self + 768) = 0;
		int result = 0;
		return result;
	}

	/// <summary>
	/// Short-circuits: jum is not called when hzs returns false. The result is 1 only when both
	/// succeed.
	/// </summary>
	internal static int jun()
	{
		int result;
		if (hzs() && jum() != 0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result;
	}

	internal static unsafe int jus(vt* self)
	{
		return IsMenu(*(int*)self);
	}

	/// <summary>
	/// x is replaced by jut(x, y) before the menu is shown; y is passed through unchanged.
	/// </summary>
	internal static unsafe int juu(vt* self, uint uFlags, int x, int y, HWND__* hWnd, tagTPMPARAMS* lptpm)
	{
		x = jut(x, y);
		return TrackPopupMenuEx(*(int*)self, uFlags, x, y, hWnd, lptpm);
	}

	internal static unsafe vt* juw(vt* self, HMENU__* hMenu)
	{
		*(int*)self = (int)hMenu;
		return self;
	}
}
