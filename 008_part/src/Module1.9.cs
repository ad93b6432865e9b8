/*
 * Static helpers that work on native objects through raw pointers and fixed byte offsets. They
 * cover three areas: window wrappers that forward to Win32 calls, button message handlers that
 * keep their state in an int flags word and an int toggle, and ordered trees with lookup,
 * iteration, pair construction and teardown. Each tree keeps its comparator at offset 8, a head
 * node pointer at offset 24 and its element count at offset 28. The head serves as the end
 * position and as the result of a failed lower-bound search. The matching Init method must run
 * before any lookup or iteration on a tree.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Sends message 4098 to the window whose handle is the first 32-bit field of self. dwFlags
	/// goes as wParam and the structure address, cast to int, as lParam; SendMessage's reply is
	/// returned unchanged.
	/// </summary>
	internal unsafe static int DateTimePickerSetSystemTime(WTL.aan* self, uint dwFlags, _SYSTEMTIME* lpSysTime)
	{
		int result = SendMessage((HWND__*)(*(int*)self), 4098u, dwFlags, (int)lpSysTime);
		return result;
	}

	/// <summary>
	/// Here the dialog handle sits at offset 4 of self, not at offset 0 as in the picker wrapper
	/// above; EndDialog's result is returned.
	/// </summary>
	internal unsafe static int DialogEndDialog(ATL.zt* self, int nRetCode)
	{
		int result = EndDialog((HWND__*)(*(int*)((nint)self + 4)), nRetCode);
		return result;
	}

	/// <summary>
	/// The count is stored as a 32-bit int at offset 28 and read back as unsigned; ZcInit sets it
	/// to zero.
	/// </summary>
	internal unsafe static uint ZcSize(std.zc* self)
	{
		uint result = (uint)(*(int*)((nint)self + 28));
		return result;
	}

	/// <summary>
	/// The aki object begins with an akm slot at the same address, so construction consists only of
	/// clearing that slot.
	/// </summary>
	internal unsafe static ATL.aki* AkiConstruct(ATL.aki* self)
	{
		AkmConstruct((ATL.akm*)self);
		return self;
	}

	/// <summary>
	/// Reads the pointer in the slot that AkmConstruct zeroes, so it yields null until something
	/// stores a pointer there.
	/// </summary>
	internal unsafe static ITS_MCPropDS.IMCPropertyContext* AkmGetPointer(ATL.akm* self)
	{
		ITS_MCPropDS.IMCPropertyContext* result = *(ITS_MCPropDS.IMCPropertyContext**)self;
		return result;
	}

	/// <summary>
	/// Returns the slot's own address rather than its contents, so a callee can write a pointer
	/// straight into it.
	/// </summary>
	internal unsafe static ITS_MCPropDS.IMCPropertyContext** AkmAddressOf(ATL.akm* self)
	{
		ITS_MCPropDS.IMCPropertyContext** result = (ITS_MCPropDS.IMCPropertyContext**)self;
		return result;
	}

	/// <summary>
	/// Reads the same slot as AkmGetPointer, taken as a 32-bit value and viewed as akn.
	/// </summary>
	internal unsafe static ATL.akn* AkmArrow(ATL.akm* self)
	{
		ATL.akn* result = (ATL.akn*)(*(int*)self);
		return result;
	}

	/// <summary>
	/// The three foreach getters only reinterpret the holder's address; each relies on the held
	/// object starting at offset 0.
	/// </summary>
	internal unsafe static std.akj* ForeachAkoGet(boost.foreach_detail_.ako* self)
	{
		std.akj* result = (std.akj*)self;
		return result;
	}

	internal unsafe static std.akk* ForeachAkpGet(boost.foreach_detail_.akp* self)
	{
		std.akk* result = (std.akk*)self;
		return result;
	}

	internal unsafe static std.zu* ForeachAkqGet(boost.foreach_detail_.akq* self)
	{
		std.zu* result = (std.zu*)self;
		return result;
	}

	/// <summary>
	/// Only the second member, at offset 4, is passed to fay; the key at offset 0 is a plain int
	/// and gets no call.
	/// </summary>
	internal unsafe static void AkrPairDestroy(std.akr* self)
	{
		fay((_bstr_t*)((nint)self + 4));
	}

	/// <summary>
	/// Teardown is a chain of casts on one address: aks to akv to akx to akz, ending in khl. Each
	/// layer starts at offset 0 of the layer above, so only the final call does work.
	/// </summary>
	internal unsafe static void AksDestroy(std.aks* self)
	{
		AkvDestroy((std.akv*)self);
	}

	internal unsafe static void AktPairDestroy(std.akt* self)
	{
		fay((_bstr_t*)((nint)self + 4));
	}

	/// <summary>
	/// This is the parallel chain for aku: it goes through akw, aky and ala and ends in khy.
	/// </summary>
	internal unsafe static void AkuDestroy(std.aku* self)
	{
		AkwDestroy((std.akw*)self);
	}

	internal unsafe static void AkvDestroy(std.akv* self)
	{
		AkxDestroy((std.akx*)self);
	}

	internal unsafe static void AkwDestroy(std.akw* self)
	{
		AkyDestroy((std.aky*)self);
	}

	internal unsafe static void AkxDestroy(std.akx* self)
	{
		AkzDestroy((std.akz*)self);
	}

	internal unsafe static void AkyDestroy(std.aky* self)
	{
		AlaDestroy((std.ala*)self);
	}

	internal unsafe static void AkzDestroy(std.akz* self)
	{
		khl((std.ald*)self);
	}

	internal unsafe static void AlaDestroy(std.ala* self)
	{
		khy((std.alf*)self);
	}

	internal unsafe static int CheckedStringLength(ATL.jc* self, char* psz)
	{
		int num;
		// The string must pass kvn with a bound of int.MaxValue (2147483647) before its length is
		// taken. A zero result from kvn leads to emh with a fixed error code.
		if (kvn(psz, 2147483647u) != 0)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		int num2 = num;
		if (num2 == 0)
		{
			emh(-2147467259);
		}
		// The length comes from kvm, which gets psz and the view that eji returns for self taken
		// as a jb.
		int result = kvm(eji((ATL.jb*)self), psz);
		return result;
	}

	/// <summary>
	/// Both helpers receive the same new length; keep ejr ahead of ejw.
	/// </summary>
	internal unsafe static void SetLength(ATL.jb* self, int nNewLength)
	{
		ejr(self, nNewLength);
		ejw(self, nNewLength);
	}

	/// <summary>
	/// Returns what kvl makes of the style; GetWndExStyle does the same through kvk.
	/// </summary>
	internal static uint GetWndStyle(uint dwStyle)
	{
		uint result = kvl(dwStyle);
		return result;
	}

	internal static uint GetWndExStyle(uint dwExStyle)
	{
		uint result = kvk(dwExStyle);
		return result;
	}

	/// <summary>
	/// AlbSelf, AbkSelf, AbnSelf, AlcSelf and AleSelf all return their argument untouched.
	/// </summary>
	internal unsafe static std.alb* AlbSelf(std.alb* self)
	{
		return self;
	}

	/// <summary>
	/// The key is the first field of the node's value (AafKey is a plain cast), so an abb key sits
	/// at node offset 16.
	/// </summary>
	internal unsafe static uint* AbbNodeKey(std.abb._Node* _Pnode)
	{
		uint* result = AafKey(AbbNodeValue(_Pnode));
		return result;
	}

	/// <summary>
	/// YtLowerBoundNode finds the node, then hew binds it with the owning tree into the caller's
	/// iterator storage. That same storage is returned so calls can chain.
	/// </summary>
	internal unsafe static std.yt.iterator* YtLowerBound(std.yt* self, std.yt.iterator* iterator, uint* _Keyval)
	{
		hew(iterator, YtLowerBoundNode(self, _Keyval), self);
		std.yt.iterator* result = iterator;
		return result;
	}

	internal unsafe static std.yt.const_iterator* YtLowerBound(std.yt* self, std.yt.const_iterator* iterator, uint* _Keyval)
	{
		hex(iterator, YtLowerBoundNode(self, _Keyval), self);
		std.yt.const_iterator* result = iterator;
		return result;
	}

	/// <summary>
	/// kim fills the caller's range object for the key, and the same pointer is handed back.
	/// </summary>
	internal unsafe static std.abl* YtEqualRange(std.yt* self, std.abl* range, uint* _Keyval)
	{
		kim(self, range, _Keyval);
		std.abl* result = range;
		return result;
	}

	internal unsafe static std.abk* AbkSelf(std.abk* self)
	{
		return self;
	}

	internal unsafe static uint* AbcNodeKey(std.abc._Node* _Pnode)
	{
		uint* result = AasKey(AbcNodeValue(_Pnode));
		return result;
	}

	internal unsafe static std.yu.iterator* YuLowerBound(std.yu* self, std.yu.iterator* iterator, uint* _Keyval)
	{
		hht(iterator, YuLowerBoundNode(self, _Keyval), self);
		std.yu.iterator* result = iterator;
		return result;
	}

	internal unsafe static std.abn* AbnSelf(std.abn* self)
	{
		return self;
	}

	/// <summary>
	/// iterator and const_iterator share one layout, so the mutable accessors cast to the const
	/// form and reuse its checks.
	/// </summary>
	internal unsafe static std.aaf* YtIteratorValue(std.yt.iterator* self)
	{
		std.aaf* result = YtConstIteratorValue((std.yt.const_iterator*)self);
		return result;
	}

	internal unsafe static std.yt.iterator* YtIteratorAdvance(std.yt.iterator* self)
	{
		hgv((std.yt.const_iterator*)self);
		std.yt.iterator* result = self;
		return result;
	}

	internal unsafe static std.aaf* YtConstIteratorValue(std.yt.const_iterator* self)
	{
		// eyz must accept the iterator; otherwise _invalid_parameter_noinfo is reported.
		if (!eyz((std._Iterator_base_aux*)self))
		{
			_invalid_parameter_noinfo();
		}
		// The iterator's node pointer is at offset 4, and ewu leads to the tree, whose head is at
		// offset 24. An iterator on the head is at end and has no value, so that case is reported
		// too.
		if (*(int*)((nint)self + 4) == *(int*)((nint)ewu((std._Iterator_base_aux*)self) + 24))
		{
			_invalid_parameter_noinfo();
		}
		std.aaf* result = AbbNodeValue((std.abb._Node*)(*(int*)((nint)self + 4)));
		return result;
	}

	internal unsafe static void ZnNoop(boost.zn*** self)
	{
	}

	/// <summary>
	/// Stores lParam at offset 88 as a recorded press, then passes the message to kgl.
	/// </summary>
	internal unsafe static int CheckButtonOnLButtonDblClk(WTL.aai* self, uint uMsg, uint wParam, int lParam, int* bHandled)
	{
		*(int*)((nint)self + 88) = lParam;
		int result = kgl((WTL.aaj*)self, uMsg, wParam, lParam, bHandled);
		return result;
	}

	/// <summary>
	/// A release flips the toggle at offset 84 only when a press was recorded: 0 becomes 1 and 1
	/// becomes 0. Offset 88 then goes back to -1, so a second release without a new press changes
	/// nothing. The message then goes on to kgn.
	/// </summary>
	internal unsafe static int CheckButtonOnLButtonUp(WTL.aai* self, uint uMsg, uint wParam, int lParam, int* bHandled)
	{
		if (*(int*)((nint)self + 88) != -1)
		{
			*(int*)((nint)self + 84) = *(int*)((nint)self + 84) ^ 1;
			*(int*)((nint)self + 88) = -1;
		}
		int result = kgn((WTL.aaj*)self, uMsg, wParam, lParam, bHandled);
		return result;
	}

	/// <summary>
	/// Records the press exactly as the double-click handler does, then runs the shared bitmap
	/// button press logic and returns its result.
	/// </summary>
	internal unsafe static int CheckButtonOnLButtonDown(WTL.aai* self, uint uMsg, uint wParam, int lParam, int* bHandled)
	{
		*(int*)((nint)self + 88) = lParam;
		int result = BitmapButtonOnLButtonDown((WTL.aaj*)self, uMsg, wParam, lParam, bHandled);
		return result;
	}

	/// <summary>
	/// kjc does the setup; clearing bHandled lets other handlers still see the message.
	/// </summary>
	internal unsafe static int BitmapButtonOnInit(WTL.aaj* self, uint uMsg, uint wParam, int lParam, int* bHandled)
	{
		kjc(self);
		*bHandled = 0;
		int result = 1;
		return result;
	}

	/// <summary>
	/// The window at offset 60 is released only when icc reports it nonzero. Its handle field is
	/// then zeroed, so a repeat call skips the release.
	/// </summary>
	internal unsafe static int BitmapButtonOnDestroy(WTL.aaj* self, uint uMsg, uint wParam, int lParam, int* bHandled)
	{
		if (icc((ATL.CWindow*)((nint)self + 60)) != 0)
		{
			jrj((ATL.CWindow*)((nint)self + 60));
			*(int*)((nint)self + 60) = 0;
		}
		*bHandled = 0;
		int result = 1;
		return result;
	}

	/// <summary>
	/// Returns 1 without drawing anything and leaves bHandled untouched.
	/// </summary>
	internal unsafe static int BitmapButtonOnEraseBackground(WTL.aaj* self, uint uMsg, uint wParam, int lParam, int* bHandled)
	{
		int result = 1;
		return result;
	}

	internal unsafe static int BitmapButtonOnFocus(WTL.aaj* self, uint uMsg, uint wParam, int lParam, int* bHandled)
	{
		int num;
		// Bit 1 of the flags word at offset 68 is set only for uMsg 7 and cleared for any other
		// message routed here. Example: flags 5 with uMsg 7 gives 5 & -3 = 5, then 5 | 2 = 7; with
		// another message, 7 & -3 gives 5.
		if (uMsg == 7u)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		int num2 = num;
		*(int*)((nint)self + 68) = *(int*)((nint)self + 68) & -3 | (num2 & 1) << 1;
		// Every flag change in these handlers is followed by ibr(…, 1) and then kvh on the window
		// at offset 4; a new state path should keep that pair.
		ibr((ATL.CWindow*)((nint)self + 4), 1);
		kvh((ATL.CWindow*)((nint)self + 4));
		*bHandled = 0;
		int result = 1;
		return result;
	}

	internal unsafe static int BitmapButtonOnLButtonDown(WTL.aaj* self, uint uMsg, uint wParam, int lParam, int* bHandled)
	{
		// hro is consulted only when style bit 0 at offset 36 is clear; otherwise the result stays
		// 0.
		int num = 0;
		if (!BitmapButtonStyleBitSet(self))
		{
			num = hro((ATL.vh*)self, uMsg, wParam, lParam);
		}
		// hra is called only when GetCapture returns a handle other than the one at offset 4, so
		// it is not repeated while this window already holds capture.
		if ((nint)GetCapture() != *(int*)((nint)self + 4))
		{
			hra((ATL.CWindow*)((nint)self + 4));
		}
		// Bit 2 is set once per press; if it is already set, the ibr/kvh pair does not run again.
		if ((*(int*)((nint)self + 68) >> 2 & 1) == 0)
		{
			*(int*)((nint)self + 68) |= 4;
			ibr((ATL.CWindow*)((nint)self + 4), 1);
			kvh((ATL.CWindow*)((nint)self + 4));
		}
		int result = num;
		return result;
	}

	/// <summary>
	/// Losing capture ends a press. Bit 2 is cleared only if it was set, for example 7 &amp; -5 =
	/// 3, and only then does the ibr/kvh pair run.
	/// </summary>
	internal unsafe static int BitmapButtonOnCaptureChanged(WTL.aaj* self, uint uMsg, uint wParam, int lParam, int* bHandled)
	{
		if ((*(int*)((nint)self + 68) >> 2 & 1) == 1)
		{
			*(int*)((nint)self + 68) = *(int*)((nint)self + 68) & -5;
			ibr((ATL.CWindow*)((nint)self + 4), 1);
			kvh((ATL.CWindow*)((nint)self + 4));
		}
		*bHandled = 0;
		int result = 1;
		return result;
	}

	/// <summary>
	/// The ibr/kvh pair runs on every call, with no flag change.
	/// </summary>
	internal unsafe static int BitmapButtonOnEnable(WTL.aaj* self, uint uMsg, uint wParam, int lParam, int* bHandled)
	{
		ibr((ATL.CWindow*)((nint)self + 4), 1);
		kvh((ATL.CWindow*)((nint)self + 4));
		*bHandled = 0;
		int result = 1;
		return result;
	}

	/// <summary>
	/// Clears bit 0 only when it is set. Unlike most handlers here, it returns 0 and leaves
	/// bHandled untouched.
	/// </summary>
	internal unsafe static int BitmapButtonOnMouseLeave(WTL.aaj* self, uint uMsg, uint wParam, int lParam, int* bHandled)
	{
		if ((*(int*)((nint)self + 68) & 1) == 1)
		{
			*(int*)((nint)self + 68) = *(int*)((nint)self + 68) & -2;
			ibr((ATL.CWindow*)((nint)self + 4), 1);
			kvh((ATL.CWindow*)((nint)self + 4));
		}
		int result = 0;
		return result;
	}

	internal unsafe static int BitmapButtonOnKeyDown(WTL.aaj* self, uint uMsg, uint wParam, int lParam, int* bHandled)
	{
		int result;
		// With key code 32 and style bit 0 set, the handler returns 0 and does nothing else. Other
		// key codes take the else branch, but only code 32 sets bit 2 there.
		if (wParam == 32u && BitmapButtonStyleBitSet(self))
		{
			result = 0;
		}
		else
		{
			if (wParam == 32u && (*(int*)((nint)self + 68) >> 2 & 1) == 0)
			{
				*(int*)((nint)self + 68) |= 4;
				ibr((ATL.CWindow*)((nint)self + 4), 1);
				kvh((ATL.CWindow*)((nint)self + 4));
			}
			*bHandled = 0;
			result = 1;
		}
		return result;
	}

	internal unsafe static int BitmapButtonOnKeyUp(WTL.aaj* self, uint uMsg, uint wParam, int lParam, int* bHandled)
	{
		int result;
		// Mirrors key-down. For code 32 without the style bit, a set bit 2 is cleared and the
		// ibr/kvh pair runs.
		if (wParam == 32u && BitmapButtonStyleBitSet(self))
		{
			result = 0;
		}
		else
		{
			if (wParam == 32u && (*(int*)((nint)self + 68) >> 2 & 1) == 1)
			{
				*(int*)((nint)self + 68) = *(int*)((nint)self + 68) & -5;
				ibr((ATL.CWindow*)((nint)self + 4), 1);
				kvh((ATL.CWindow*)((nint)self + 4));
			}
			*bHandled = 0;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Returns 0 and leaves bHandled untouched.
	/// </summary>
	internal unsafe static int BitmapButtonOnIgnoredMessage(WTL.aaj* self, uint uMsg, uint wParam, int lParam, int* bHandled)
	{
		int result = 0;
		return result;
	}

	/// <summary>
	/// Returns null rather than a class name string.
	/// </summary>
	internal unsafe static char* EmptyClassName()
	{
		char* result = null;
		return result;
	}

	internal unsafe static _GUID* GetInterfaceGuid()
	{
		_GUID* result = kjf();
		return result;
	}

	/// <summary>
	/// In abd nodes the stored value is the key itself, so UintKeySelf just returns its argument.
	/// </summary>
	internal unsafe static uint* AbdNodeKey(std.abd._Node* _Pnode)
	{
		uint* result = UintKeySelf(AbdNodeValue(_Pnode));
		return result;
	}

	internal unsafe static uint* UintKeySelf(uint* _Val)
	{
		uint* result = _Val;
		return result;
	}

	/// <summary>
	/// Zero in the first slot means no pointer is held; AkmGetPointer then returns null.
	/// </summary>
	internal unsafe static ATL.akm* AkmConstruct(ATL.akm* self)
	{
		*(int*)self = 0;
		return self;
	}

	/// <summary>
	/// The key of an akx node is the first field of its akr pair, so it sits at node offset 12.
	/// </summary>
	internal unsafe static ITS_TradingPluginAPI.MTPA_OrdrCtgry* AkxNodeKey(std.akx._Node* _Pnode)
	{
		ITS_TradingPluginAPI.MTPA_OrdrCtgry* result = AkrKey(AkxNodeValue(_Pnode));
		return result;
	}

	internal unsafe static std.ake.iterator* AkeEnd(std.ake* self, std.ake.iterator* iterator)
	{
		// End is the head node read from tree offset 24, bound together with the tree.
		AkeIteratorConstruct(iterator, (std.akx._Node*)(*(int*)((nint)self + 24)), self);
		std.ake.iterator* result = iterator;
		return result;
	}

	internal unsafe static std.ake.iterator* AkeLowerBound(std.ake* self, std.ake.iterator* iterator, ITS_TradingPluginAPI.MTPA_OrdrCtgry* _Keyval)
	{
		AkeIteratorConstruct(iterator, AkeLowerBoundNode(self, _Keyval), self);
		std.ake.iterator* result = iterator;
		return result;
	}

	internal unsafe static std.alc* AlcSelf(std.alc* self)
	{
		return self;
	}

	/// <summary>
	/// Compares only the first int of each key and never reads self. Because the test is strict,
	/// equal keys return false, which makes the lower-bound walk settle on the first equal key.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool OrderCategoryLess(std.akg* self, ITS_TradingPluginAPI.MTPA_OrdrCtgry* _Left, ITS_TradingPluginAPI.MTPA_OrdrCtgry* _Right)
	{
		int num;
		if (*(int*)_Left < *(int*)_Right)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		bool result = num != 0;
		return result;
	}

	/// <summary>
	/// The key is copied as one int to offset 0; eop then builds the second member at offset 4 from
	/// _Val2.
	/// </summary>
	internal unsafe static std.akr* AkrPairConstruct(std.akr* self, ITS_TradingPluginAPI.MTPA_OrdrCtgry* _Val1, _bstr_t* _Val2)
	{
		*(int*)self = *(int*)_Val1;
		eop((_bstr_t*)((nint)self + 4), _Val2);
		return self;
	}

	internal unsafe static std.akr* AkeIteratorValue(std.ake.iterator* self)
	{
		std.akr* result = AkeConstIteratorValue((std.ake.const_iterator*)self);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AkeConstIteratorEquals(std.ake.const_iterator* self, std.ake.const_iterator* _Right)
	{
		// Both iterators must pass eyz, and the pair must pass eyc, before their node pointers at
		// offset 4 are compared. Otherwise _invalid_parameter_noinfo is reported.
		if (!eyz((std._Iterator_base_aux*)self) || !eyc((std._Iterator_base_aux*)self, (std._Iterator_base_aux*)_Right))
		{
			_invalid_parameter_noinfo();
		}
		int num;
		if (*(int*)((nint)self + 4) == *(int*)((nint)_Right + 4))
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		bool result = num != 0;
		return result;
	}

	/// <summary>
	/// Returns the raw node at offset 4 without any of the validity checks.
	/// </summary>
	internal unsafe static std.akx._Node* AkeConstIteratorNode(std.ake.const_iterator* self)
	{
		std.akx._Node* result = (std.akx._Node*)(*(int*)((nint)self + 4));
		return result;
	}

	internal unsafe static ITS_TradingPluginAPI.MTPA_OrdrTimeInForce* AkyNodeKey(std.aky._Node* _Pnode)
	{
		ITS_TradingPluginAPI.MTPA_OrdrTimeInForce* result = AktKey(AkyNodeValue(_Pnode));
		return result;
	}

	internal unsafe static std.akf.iterator* AkfEnd(std.akf* self, std.akf.iterator* iterator)
	{
		AkfIteratorConstruct(iterator, (std.aky._Node*)(*(int*)((nint)self + 24)), self);
		std.akf.iterator* result = iterator;
		return result;
	}

	internal unsafe static std.akf.iterator* AkfLowerBound(std.akf* self, std.akf.iterator* iterator, ITS_TradingPluginAPI.MTPA_OrdrTimeInForce* _Keyval)
	{
		AkfIteratorConstruct(iterator, AkfLowerBoundNode(self, _Keyval), self);
		std.akf.iterator* result = iterator;
		return result;
	}

	internal unsafe static std.ale* AleSelf(std.ale* self)
	{
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TimeInForceLess(std.akh* self, ITS_TradingPluginAPI.MTPA_OrdrTimeInForce* _Left, ITS_TradingPluginAPI.MTPA_OrdrTimeInForce* _Right)
	{
		int num;
		if (*(int*)_Left < *(int*)_Right)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		bool result = num != 0;
		return result;
	}

	internal unsafe static std.akt* AktPairConstruct(std.akt* self, ITS_TradingPluginAPI.MTPA_OrdrTimeInForce* _Val1, _bstr_t* _Val2)
	{
		*(int*)self = *(int*)_Val1;
		eop((_bstr_t*)((nint)self + 4), _Val2);
		return self;
	}

	internal unsafe static std.akt* AkfIteratorValue(std.akf.iterator* self)
	{
		std.akt* result = AkfConstIteratorValue((std.akf.const_iterator*)self);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AkfConstIteratorEquals(std.akf.const_iterator* self, std.akf.const_iterator* _Right)
	{
		if (!eyz((std._Iterator_base_aux*)self) || !eyc((std._Iterator_base_aux*)self, (std._Iterator_base_aux*)_Right))
		{
			_invalid_parameter_noinfo();
		}
		int num;
		if (*(int*)((nint)self + 4) == *(int*)((nint)_Right + 4))
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		bool result = num != 0;
		return result;
	}

	internal unsafe static std.aky._Node* AkfConstIteratorNode(std.akf.const_iterator* self)
	{
		std.aky._Node* result = (std.aky._Node*)(*(int*)((nint)self + 4));
		return result;
	}

	/// <summary>
	/// Advances in place through the const form and returns the same iterator.
	/// </summary>
	internal unsafe static std.zc.iterator* ZcIteratorAdvance(std.zc.iterator* self)
	{
		ZcConstIteratorAdvance((std.zc.const_iterator*)self);
		std.zc.iterator* result = self;
		return result;
	}

	internal unsafe static std.aas* YuIteratorValue(std.yu.iterator* self)
	{
		std.aas* result = YuConstIteratorValue((std.yu.const_iterator*)self);
		return result;
	}

	/// <summary>
	/// The key is copied as an int to offset 0, and lip builds the hv at offset 4 from _Val2.
	/// </summary>
	internal unsafe static std.aas* AasPairConstruct(std.aas* self, uint* _Val1, std.hv* _Val2)
	{
		*(int*)self = *(int*)_Val1;
		lip((std.hv*)((nint)self + 4), _Val2);
		return self;
	}

	internal unsafe static ATL.aak* AakConstruct(ATL.aak* self)
	{
		jtj((ATL.vh*)self);
		return self;
	}

	/// <summary>
	/// guw attaches hWnd to the CWindow at self's own address; DateTimePickerConstruct does the
	/// same.
	/// </summary>
	internal unsafe static WTL.zx* ZxConstruct(WTL.zx* self, HWND__* hWnd)
	{
		guw((ATL.CWindow*)self, hWnd);
		return self;
	}

	/// <summary>
	/// other is never read; the call only returns self, as AlcAssign and AleAssign also do.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.alb* AlbAssign(std.alb* self, std.alb* other)
	{
		return self;
	}

	internal unsafe static std.aaf* AbbNodeValue(std.abb._Node* _Pnode)
	{
		// abb nodes keep their value at offset 16, four bytes further in than abc, abd, akx and
		// aky nodes.
		std.aaf* result = (std.aaf*)((nint)_Pnode + 16);
		return result;
	}

	internal unsafe static uint YtSize(std.yt* self)
	{
		uint result = (uint)(*(int*)((nint)self + 28));
		return result;
	}

	/// <summary>
	/// Must run before any lookup. The head comes from klm and is flagged nil, and the slots
	/// exposed by hij, heq and hgh all point at it. The count is set to zero, so on an empty tree a
	/// walk stops at once and returns the head.
	/// </summary>
	internal unsafe static void YtInit(std.yt* self)
	{
		*(int*)((nint)self + 24) = klm(self);
		*hgb((std.abb._Node*)(*(int*)((nint)self + 24))) = 1;
		*(int*)hij(self) = *(int*)((nint)self + 24);
		*(int*)heq(self) = *(int*)((nint)self + 24);
		*(int*)hgh(self) = *(int*)((nint)self + 24);
		*(int*)((nint)self + 28) = 0;
	}

	/// <summary>
	/// The walk starts at the node in the hij slot. A node whose key is less than _Keyval sends it
	/// right; otherwise that node becomes the candidate and the walk goes left. It stops at a nil
	/// node and returns the last candidate, or the head if every key is smaller. With keys 10, 20
	/// and 30, a search for 15 gives 20 and a search for 40 gives the head.
	/// </summary>
	internal unsafe static std.abb._Node* YtLowerBoundNode(std.yt* self, uint* _Keyval)
	{
		std.abb._Node* node = (std.abb._Node*)(*(int*)hij(self));
		std.abb._Node* bound = (std.abb._Node*)(*(int*)((nint)self + 24));
		while (*hgb(node) == 0)
		{
			// esn is the comparator stored at tree offset 8.
			if (esn((std.bh*)((nint)self + 8), AbbNodeKey(node), _Keyval))
			{
				node = (std.abb._Node*)(*(int*)hge(node));
			}
			else
			{
				bound = node;
				node = (std.abb._Node*)(*(int*)hgc(node));
			}
		}
		std.abb._Node* result = bound;
		return result;
	}

	internal unsafe static uint* AafKey(std.aaf* _Val)
	{
		uint* result = (uint*)_Val;
		return result;
	}

	internal unsafe static std.aas* AbcNodeValue(std.abc._Node* _Pnode)
	{
		std.aas* result = (std.aas*)((nint)_Pnode + 12);
		return result;
	}

	internal unsafe static uint YuSize(std.yu* self)
	{
		uint result = (uint)(*(int*)((nint)self + 28));
		return result;
	}

	/// <summary>
	/// Same setup as YtInit, using klp, hir, hip and hgr.
	/// </summary>
	internal unsafe static void YuInit(std.yu* self)
	{
		*(int*)((nint)self + 24) = klp(self);
		*hgl((std.abc._Node*)(*(int*)((nint)self + 24))) = 1;
		*(int*)hir(self) = *(int*)((nint)self + 24);
		*(int*)hip(self) = *(int*)((nint)self + 24);
		*(int*)hgr(self) = *(int*)((nint)self + 24);
		*(int*)((nint)self + 28) = 0;
	}

	/// <summary>
	/// Same walk as YtLowerBoundNode, for abc nodes, starting from the hir slot.
	/// </summary>
	internal unsafe static std.abc._Node* YuLowerBoundNode(std.yu* self, uint* _Keyval)
	{
		std.abc._Node* node = (std.abc._Node*)(*(int*)hir(self));
		std.abc._Node* bound = (std.abc._Node*)(*(int*)((nint)self + 24));
		while (*hgl(node) == 0)
		{
			if (esn((std.bh*)((nint)self + 8), AbcNodeKey(node), _Keyval))
			{
				node = (std.abc._Node*)(*(int*)hgo(node));
			}
			else
			{
				bound = node;
				node = (std.abc._Node*)(*(int*)hgm(node));
			}
		}
		std.abc._Node* result = bound;
		return result;
	}

	internal unsafe static uint* AasKey(std.aas* _Val)
	{
		uint* result = (uint*)_Val;
		return result;
	}

	/// <summary>
	/// hfw sets up the base part, then the node pointer is cleared, so a fresh iterator refers to
	/// no node.
	/// </summary>
	internal unsafe static std.yt.const_iterator* YtConstIteratorConstruct(std.yt.const_iterator* self)
	{
		hfw((std.abt*)self);
		*(int*)((nint)self + 4) = 0;
		return self;
	}

	internal unsafe static std.yt.const_iterator* YtConstIteratorAdvance(std.yt.const_iterator* self)
	{
		kls(self);
		std.yt.const_iterator* result = self;
		return result;
	}

	internal unsafe static int CheckButtonIsChecked(WTL.aai* self)
	{
		int num;
		// The result is 1 only when style bit 4096 at offset 36 is set and the toggle at offset 84
		// is nonzero. With that bit clear, the result is 0 whatever the release toggle holds.
		if ((*(int*)((nint)self + 36) & 4096) != 0 && *(int*)((nint)self + 84) != 0)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		int result = num;
		return result;
	}

	/// <summary>
	/// Tests bit 0 of the style field at offset 36. The press and key handlers skip their normal
	/// path when this bit is set.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool BitmapButtonStyleBitSet(WTL.aaj* self)
	{
		int num;
		if ((*(int*)((nint)self + 36) & 1) != 0)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		bool result = num != 0;
		return result;
	}

	internal unsafe static WTL.aan* DateTimePickerConstruct(WTL.aan* self, HWND__* hWnd)
	{
		guw((ATL.CWindow*)self, hWnd);
		return self;
	}

	internal unsafe static uint* AbdNodeValue(std.abd._Node* _Pnode)
	{
		uint* result = (uint*)((nint)_Pnode + 12);
		return result;
	}

	internal unsafe static uint ZcMaxSize(std.zc* self)
	{
		// The limit comes from klk applied to the member at offset 20.
		uint result = klk((std.alb*)((nint)self + 20));
		return result;
	}

	/// <summary>
	/// Same setup as YtInit for zc, using kjk, hke, hiw and hkd; hjy receives the head as an int.
	/// </summary>
	internal unsafe static void ZcInit(std.zc* self)
	{
		*(int*)((nint)self + 24) = kjk(self);
		*hjy(*(int*)((nint)self + 24)) = 1;
		*(int*)hke(self) = *(int*)((nint)self + 24);
		*(int*)hiw(self) = *(int*)((nint)self + 24);
		*(int*)hkd(self) = *(int*)((nint)self + 24);
		*(int*)((nint)self + 28) = 0;
	}

	/// <summary>
	/// akx and aky nodes share one layout: left link at 0, parent at 4, right at 8, the pair value
	/// at 12 and a nil flag byte at 21.
	/// </summary>
	internal unsafe static sbyte* AkxNodeIsNil(std.akx._Node* _Pnode)
	{
		sbyte* result = (sbyte*)((nint)_Pnode + 21);
		return result;
	}

	internal unsafe static std.akx._Node** AkxNodeLeft(std.akx._Node* _Pnode)
	{
		std.akx._Node** result = (std.akx._Node**)_Pnode;
		return result;
	}

	internal unsafe static std.akx._Node** AkxNodeParent(std.akx._Node* _Pnode)
	{
		std.akx._Node** result = (std.akx._Node**)((nint)_Pnode + 4);
		return result;
	}

	internal unsafe static std.akx._Node** AkxNodeRight(std.akx._Node* _Pnode)
	{
		std.akx._Node** result = (std.akx._Node**)((nint)_Pnode + 8);
		return result;
	}

	internal unsafe static std.akr* AkxNodeValue(std.akx._Node* _Pnode)
	{
		std.akr* result = (std.akr*)((nint)_Pnode + 12);
		return result;
	}

	internal unsafe static std.ake.iterator* AkeBegin(std.ake* self, std.ake.iterator* iterator)
	{
		// Begin reads the kmb slot, which AkeInit points at the head, so on an empty tree begin
		// equals end.
		AkeIteratorConstruct(iterator, (std.akx._Node*)(*(int*)kmb(self)), self);
		std.ake.iterator* result = iterator;
		return result;
	}

	internal unsafe static uint AkeSize(std.ake* self)
	{
		uint result = (uint)(*(int*)((nint)self + 28));
		return result;
	}

	/// <summary>
	/// The head from kmf is flagged nil and linked through kmd, through kmb and through its own
	/// right link (see AkeRightmost), and the count is set to zero.
	/// </summary>
	internal unsafe static void AkeInit(std.ake* self)
	{
		*(int*)((nint)self + 24) = kmf(self);
		*AkxNodeIsNil((std.akx._Node*)(*(int*)((nint)self + 24))) = 1;
		*(int*)kmd(self) = *(int*)((nint)self + 24);
		*(int*)kmb(self) = *(int*)((nint)self + 24);
		*(int*)AkeRightmost(self) = *(int*)((nint)self + 24);
		*(int*)((nint)self + 28) = 0;
	}

	/// <summary>
	/// Same lower-bound walk as YtLowerBoundNode, using OrderCategoryLess on the comparator at
	/// offset 8 and starting from the kmd slot.
	/// </summary>
	internal unsafe static std.akx._Node* AkeLowerBoundNode(std.ake* self, ITS_TradingPluginAPI.MTPA_OrdrCtgry* _Keyval)
	{
		std.akx._Node* node = (std.akx._Node*)(*(int*)kmd(self));
		std.akx._Node* bound = (std.akx._Node*)(*(int*)((nint)self + 24));
		while (*AkxNodeIsNil(node) == 0)
		{
			if (OrderCategoryLess((std.akg*)((nint)self + 8), AkxNodeKey(node), _Keyval))
			{
				node = *AkxNodeRight(node);
			}
			else
			{
				bound = node;
				node = *AkxNodeLeft(node);
			}
		}
		std.akx._Node* result = bound;
		return result;
	}

	/// <summary>
	/// The rightmost link is kept in the head node's right field rather than in a separate tree
	/// field.
	/// </summary>
	internal unsafe static std.akx._Node** AkeRightmost(std.ake* self)
	{
		std.akx._Node** result = AkxNodeRight((std.akx._Node*)(*(int*)((nint)self + 24)));
		return result;
	}

	internal unsafe static ITS_TradingPluginAPI.MTPA_OrdrCtgry* AkrKey(std.akr* _Val)
	{
		ITS_TradingPluginAPI.MTPA_OrdrCtgry* result = (ITS_TradingPluginAPI.MTPA_OrdrCtgry*)_Val;
		return result;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.alc* AlcAssign(std.alc* self, std.alc* other)
	{
		return self;
	}

	/// <summary>
	/// count is ignored; the node is freed with a single delete.
	/// </summary>
	internal unsafe static void AkxNodeDeallocate(std.alh* self, std.akx._Node* _Ptr, uint count)
	{
		delete((void*)_Ptr);
	}

	internal unsafe static void AkxNodeDestroy(std.ali* self, std.akx._Node** _Ptr)
	{
		krq(_Ptr);
	}

	internal unsafe static std.ake.iterator* AkeIteratorConstruct(std.ake.iterator* self, std.akx._Node* _Pnode, std.ake* _Plist)
	{
		// Delegates to kkd through the const layout, which shares its address with the iterator.
		kkd((std.ake.const_iterator*)self, _Pnode, _Plist);
		return self;
	}

	internal unsafe static std.ake.const_iterator* AkeConstIteratorConstruct(std.ake.const_iterator* self)
	{
		// klf sets up the base part, then the node pointer is cleared.
		klf((std.alm*)self);
		*(int*)((nint)self + 4) = 0;
		return self;
	}

	/// <summary>
	/// Runs the same two checks as YtConstIteratorValue before returning the akr pair stored in the
	/// node.
	/// </summary>
	internal unsafe static std.akr* AkeConstIteratorValue(std.ake.const_iterator* self)
	{
		if (!eyz((std._Iterator_base_aux*)self))
		{
			_invalid_parameter_noinfo();
		}
		if (*(int*)((nint)self + 4) == *(int*)((nint)ewu((std._Iterator_base_aux*)self) + 24))
		{
			_invalid_parameter_noinfo();
		}
		std.akr* result = AkxNodeValue((std.akx._Node*)(*(int*)((nint)self + 4)));
		return result;
	}

	internal unsafe static std.ake.const_iterator* AkeConstIteratorAdvance(std.ake.const_iterator* self)
	{
		// kmk steps the iterator forward in place; in the method below, kmj steps it back.
		kmk(self);
		std.ake.const_iterator* result = self;
		return result;
	}

	internal unsafe static std.ake.const_iterator* AkeConstIteratorRetreat(std.ake.const_iterator* self)
	{
		kmj(self);
		std.ake.const_iterator* result = self;
		return result;
	}

	internal unsafe static sbyte* AkyNodeIsNil(std.aky._Node* _Pnode)
	{
		sbyte* result = (sbyte*)((nint)_Pnode + 21);
		return result;
	}

	internal unsafe static std.aky._Node** AkyNodeLeft(std.aky._Node* _Pnode)
	{
		std.aky._Node** result = (std.aky._Node**)_Pnode;
		return result;
	}

	internal unsafe static std.aky._Node** AkyNodeParent(std.aky._Node* _Pnode)
	{
		std.aky._Node** result = (std.aky._Node**)((nint)_Pnode + 4);
		return result;
	}

	internal unsafe static std.aky._Node** AkyNodeRight(std.aky._Node* _Pnode)
	{
		std.aky._Node** result = (std.aky._Node**)((nint)_Pnode + 8);
		return result;
	}

	internal unsafe static std.akt* AkyNodeValue(std.aky._Node* _Pnode)
	{
		std.akt* result = (std.akt*)((nint)_Pnode + 12);
		return result;
	}

	internal unsafe static std.akf.iterator* AkfBegin(std.akf* self, std.akf.iterator* iterator)
	{
		AkfIteratorConstruct(iterator, (std.aky._Node*)(*(int*)kmp(self)), self);
		std.akf.iterator* result = iterator;
		return result;
	}

	internal unsafe static uint AkfSize(std.akf* self)
	{
		uint result = (uint)(*(int*)((nint)self + 28));
		return result;
	}

	/// <summary>
	/// Mirrors AkeInit for akf, using kmt, kmr and kmp and the head's right link.
	/// </summary>
	internal unsafe static void AkfInit(std.akf* self)
	{
		*(int*)((nint)self + 24) = kmt(self);
		*AkyNodeIsNil((std.aky._Node*)(*(int*)((nint)self + 24))) = 1;
		*(int*)kmr(self) = *(int*)((nint)self + 24);
		*(int*)kmp(self) = *(int*)((nint)self + 24);
		*(int*)AkfRightmost(self) = *(int*)((nint)self + 24);
		*(int*)((nint)self + 28) = 0;
	}

	/// <summary>
	/// Same walk as AkeLowerBoundNode, using TimeInForceLess and starting from the kmr slot.
	/// </summary>
	internal unsafe static std.aky._Node* AkfLowerBoundNode(std.akf* self, ITS_TradingPluginAPI.MTPA_OrdrTimeInForce* _Keyval)
	{
		std.aky._Node* node = (std.aky._Node*)(*(int*)kmr(self));
		std.aky._Node* bound = (std.aky._Node*)(*(int*)((nint)self + 24));
		while (*AkyNodeIsNil(node) == 0)
		{
			if (TimeInForceLess((std.akh*)((nint)self + 8), AkyNodeKey(node), _Keyval))
			{
				node = *AkyNodeRight(node);
			}
			else
			{
				bound = node;
				node = *AkyNodeLeft(node);
			}
		}
		std.aky._Node* result = bound;
		return result;
	}

	internal unsafe static std.aky._Node** AkfRightmost(std.akf* self)
	{
		std.aky._Node** result = AkyNodeRight((std.aky._Node*)(*(int*)((nint)self + 24)));
		return result;
	}

	internal unsafe static ITS_TradingPluginAPI.MTPA_OrdrTimeInForce* AktKey(std.akt* _Val)
	{
		ITS_TradingPluginAPI.MTPA_OrdrTimeInForce* result = (ITS_TradingPluginAPI.MTPA_OrdrTimeInForce*)_Val;
		return result;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.ale* AleAssign(std.ale* self, std.ale* other)
	{
		return self;
	}

	/// <summary>
	/// count is ignored here as well; the node is freed with delete.
	/// </summary>
	internal unsafe static void AkyNodeDeallocate(std.alk* self, std.aky._Node* _Ptr, uint count)
	{
		delete((void*)_Ptr);
	}

	internal unsafe static void AkyNodeDestroy(std.all* self, std.aky._Node** _Ptr)
	{
		krr(_Ptr);
	}

	internal unsafe static std.akf.iterator* AkfIteratorConstruct(std.akf.iterator* self, std.aky._Node* _Pnode, std.akf* _Plist)
	{
		kky((std.akf.const_iterator*)self, _Pnode, _Plist);
		return self;
	}

	internal unsafe static std.akf.const_iterator* AkfConstIteratorConstruct(std.akf.const_iterator* self)
	{
		klg((std.aln*)self);
		*(int*)((nint)self + 4) = 0;
		return self;
	}

	/// <summary>
	/// Runs the same validity and end checks before returning the akt pair stored in the node.
	/// </summary>
	internal unsafe static std.akt* AkfConstIteratorValue(std.akf.const_iterator* self)
	{
		if (!eyz((std._Iterator_base_aux*)self))
		{
			_invalid_parameter_noinfo();
		}
		if (*(int*)((nint)self + 4) == *(int*)((nint)ewu((std._Iterator_base_aux*)self) + 24))
		{
			_invalid_parameter_noinfo();
		}
		std.akt* result = AkyNodeValue((std.aky._Node*)(*(int*)((nint)self + 4)));
		return result;
	}

	internal unsafe static std.akf.const_iterator* AkfConstIteratorAdvance(std.akf.const_iterator* self)
	{
		// kmy steps forward in place; kmx in the next method steps back.
		kmy(self);
		std.akf.const_iterator* result = self;
		return result;
	}

	internal unsafe static std.akf.const_iterator* AkfConstIteratorRetreat(std.akf.const_iterator* self)
	{
		kmx(self);
		std.akf.const_iterator* result = self;
		return result;
	}

	internal unsafe static std.zc.const_iterator* ZcConstIteratorAdvance(std.zc.const_iterator* self)
	{
		kmz(self);
		std.zc.const_iterator* result = self;
		return result;
	}

	internal unsafe static std.yu.const_iterator* YuConstIteratorConstruct(std.yu.const_iterator* self)
	{
		// hia sets up the base part, then the node pointer is cleared.
		hia((std.acg*)self);
		*(int*)((nint)self + 4) = 0;
		return self;
	}

	internal unsafe static std.aas* YuConstIteratorValue(std.yu.const_iterator* self)
	{
		// Rejects an iterator that eyz does not accept and one sitting on the head, just as the
		// other value accessors do.
		if (!eyz((std._Iterator_base_aux*)self))
		{
			_invalid_parameter_noinfo();
		}
		if (*(int*)((nint)self + 4) == *(int*)((nint)ewu((std._Iterator_base_aux*)self) + 24))
		{
			_invalid_parameter_noinfo();
		}
		std.aas* result = AbcNodeValue((std.abc._Node*)(*(int*)((nint)self + 4)));
		return result;
	}
}
