/*
 * Thin helpers over native window, control, string and date-time objects, each reading or writing
 * fields at fixed byte offsets inside a pointer it is given. Edit-box, combo, date picker and menu
 * helpers forward to Win32 calls through the window handle stored at the start of the wrapper. The
 * number-edit and calendar handlers pair up through timers: set-focus arms timer 125, and the
 * timer handler kills it and clears the selection; calendar subclassing arms timer 1751, and
 * destroy kills it. The date-time helpers keep one 64-bit tick count at offset 0 of SDateTime and
 * split it into days, seconds and sub-seconds. The order dialog's layout remembers the last order
 * type at offset 44 of the layout, so LayoutSetOrderType must see every change in order.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe int MenuDestroy(WTL.vt* menu)
    {
        int result;
        // A null handle counts as nothing to destroy and returns 0 without calling DestroyMenu.
        if (*(HMENU__**)menu == null)
        {
            result = 0;
        }
        else
        {
            // The stored handle is cleared only on success, so a failed destroy keeps the handle
            // and its nonzero result reaches the caller.
            int destroyed = DestroyMenu(*(HMENU__**)menu);
            if (destroyed != 0)
            {
                *(HMENU__**)menu = null;
            }
            result = destroyed;
        }
        return result;
    }

    internal static unsafe void MenuDispose(WTL.vt* menu)
    {
    }

    internal static unsafe void ButtonSetStyle(CButtonST* button, uint uStyle)
    {
        *(int*)((nint)button + 708) = (int)uStyle;
    }

    internal static unsafe void ButtonSetEventSink(CButtonST* button, WTLControls.IButtonSTEventSink* pSink)
    {
        *(WTLControls.IButtonSTEventSink**)((nint)button + 752) = pSink;
    }

    internal static unsafe int WindowReleaseDC(ATL.CWindow* window, HDC__* hDC)
    {
        return ReleaseDC(*(HWND__**)window, hDC);
    }

    internal static unsafe HDC__* WindowGetDC(ATL.CWindow* window)
    {
        return GetDC(*(HWND__**)window);
    }

    internal static unsafe int MessageBox(HWND__* hWnd, char* lpText, char* lpCaption, uint uType)
    {
        return MessageBoxW(hWnd, lpText, lpCaption, uType);
    }

    internal static unsafe int WindowMessageBox(ATL.CWindow* window, char* lpszText, char* lpszCaption, uint nType)
    {
        return MessageBox(*(HWND__**)window, lpszText, lpszCaption, nType);
    }

    internal static unsafe int SendWindowMessage(HWND__* hWnd, uint message, uint wParam, int lParam)
    {
        return SendMessage(hWnd, message, wParam, lParam);
    }

    internal static unsafe int UIntAdd(uint uAugend, uint uAddend, uint* puResult)
    {
        // Unsigned addition wraps on overflow, so the sum falling below an addend shows overflow:
        // 0xFFFFFFFF + 2 wraps to 1, which is below 2, so -1 is returned and *puResult is left
        // untouched.
        if (uAugend + uAddend < uAddend)
        {
            return -1;
        }
        *puResult = uAugend + uAddend;
        return 0;
    }

    internal static unsafe int UIntMult(uint uMultiplicand, uint uMultiplier, uint* puResult)
    {
        // The product is taken in 64 bits so it cannot wrap; 65536 * 65536 = 4294967296 exceeds
        // the 32-bit maximum, so -1 is returned and *puResult is not written.
        ulong product = (ulong)uMultiplicand * uMultiplier;
        if (product <= 4294967295ul)
        {
            *puResult = (uint)product;
            return 0;
        }
        return -1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FormatIntRangeMessage(CEditValidator* validator, char* msg, int MinVal, int MaxVal, char* pBuffer, int nBufSize)
    {
        // On a null buffer or format, false is returned before anything is written.
        if (pBuffer == null || msg == null)
        {
            return false;
        }
        // nBufSize bytes are zeroed, then msg is used as the format with MinVal first and MaxVal
        // second; the validator argument is not used.
        memset(pBuffer, 0, (uint)nBufSize);
        swprintf_s(pBuffer, (uint)nBufSize, msg, MinVal, MaxVal);
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FormatDoubleRangeMessage(CEditValidator* validator, char* msg, double MinVal, double MaxVal, char* pBuffer, int nBufSize)
    {
        if (pBuffer == null || msg == null)
        {
            return false;
        }
        // Same steps as the integer version, with both bounds passed as doubles to the format.
        memset(pBuffer, 0, (uint)nBufSize);
        swprintf_s(pBuffer, (uint)nBufSize, msg, MinVal, MaxVal);
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool NumberEditorHostDefault(WTLControls.NumberEditors.INumberEditorHost* host, int value)
    {
        return false;
    }

    internal static unsafe int NumberEditIsEnabled(WTLControls.NumberEditors.CNumberEditCtrl* edit)
    {
        return 1;
    }

    internal static unsafe int NumberEditOnChange(WTLControls.NumberEditors.CNumberEditCtrl* edit, int notifyCode, int id, HWND__* control, int* _handled)
    {
        // The CWindow for the edit control sits 4 bytes into the object; its result from icb is
        // compared against the sender id.
        ATL.CWindow* window = (ATL.CWindow*)((nint)edit + 4);
        // Notifications from any other control are marked unhandled so later handlers in the map
        // still see them.
        if (icb(window) != id)
        {
            *_handled = 0;
            return 0;
        }
        // jwr runs only when jwq reports true, and message 1025 is sent to this edit only when jqt
        // on its window is nonzero as well.
        if (jwq(edit))
        {
            jwr(edit);
            if (jqt(window) != 0)
            {
                jwy(edit, 1025u, 0u, 0, _handled);
            }
        }
        return 0;
    }

    internal static unsafe int NumberEditOnKillFocus(WTLControls.NumberEditors.CNumberEditCtrl* edit, int notifyCode, int id, HWND__* control, int* _handled)
    {
        ATL.CWindow* window = (ATL.CWindow*)((nint)edit + 4);
        if (icb(window) != id)
        {
            *_handled = 0;
            return 0;
        }
        // When jwq is false, jwk is given the double at offset 64 of the edit, jxh runs, and the
        // byte at offset 80 (set to 1 on focus) is cleared.
        if (!jwq(edit))
        {
            jwk(edit, (double*)((nint)edit + 64));
            jxh(edit);
            *(sbyte*)((nint)edit + 80) = 0;
        }
        else
        {
            // Any balloon tip on the edit is hidden before jwr is tried; offset 80 is cleared only
            // if jwr returns true.
            EditHideBalloonTip((WTL.zx*)((nint)edit + 4));
            if (jwr(edit))
            {
                if (jqt(window) != 0)
                {
                    jwy(edit, 1025u, 0u, 0, _handled);
                }
                jxh(edit);
                *(sbyte*)((nint)edit + 80) = 0;
            }
        }
        return 0;
    }

    internal static unsafe int NumberEditOnSetFocus(WTLControls.NumberEditors.CNumberEditCtrl* edit, int notifyCode, int id, HWND__* control, int* _handled)
    {
        ATL.CWindow* window = (ATL.CWindow*)((nint)edit + 4);
        if (icb(window) != id)
        {
            *_handled = 0;
            return 0;
        }
        *(sbyte*)((nint)edit + 80) = 1;
        // jxe is asked before jxg runs, and its answer decides whether timer 125 is armed to fire
        // after 100 ms.
        bool startTimer = jxe(edit);
        jxg(edit);
        if (startTimer)
        {
            jpo(window, 125u, 100u, 0);
        }
        return 0;
    }

    internal static unsafe int NumberEditOnTimer(WTLControls.NumberEditors.CNumberEditCtrl* edit, uint uMsg, uint wParam, int lParam, int* handled)
    {
        // Timer 125 is killed first so the reset below runs once per focus gain, not every 100 ms.
        jqu((ATL.CWindow*)((nint)edit + 4), 125u);
        NumberEditResetSelection(edit);
        return 0;
    }

    internal static unsafe int NumberEditOnMouseWheel(WTLControls.NumberEditors.CNumberEditCtrl* edit, uint uMsg, uint wParam, int lParam, int* handled)
    {
        // The high word of wParam is read as a signed 16-bit delta, so a high word of 0xFF88
        // becomes -120 before it reaches jxc with false.
        jxc(edit, (short)(wParam >> 16 & 65535u), false);
        return 0;
    }

    internal static unsafe int NumberEditOnKeyDown(WTLControls.NumberEditors.CNumberEditCtrl* edit, uint uMsg, uint wParam, int lParam, int* handled)
    {
        // wParam 38 steps by +1 and 40 by -1, both with true; every key, stepped or not, still
        // reaches the default procedure for the current message.
        switch (wParam)
        {
            case 38:
                jxc(edit, 1, true);
                break;
            case 40:
                jxc(edit, -1, true);
                break;
        }
        return DefaultWindowProc((ATL.zo*)edit);
    }

    internal static unsafe int NumberEditOnRedraw(WTLControls.NumberEditors.CNumberEditCtrl* edit, uint uMsg, uint wParam, int lParam, int* handled)
    {
        // The default repaint runs first, then the window at offset 76 is given 1, and 1 is
        // returned whatever the default returned.
        DefaultWindowProc((ATL.zo*)edit, uMsg, wParam, lParam);
        ibr((ATL.CWindow*)((nint)edit + 76), 1);
        return 1;
    }

    internal static unsafe int NumberEditOnDeltaPos(WTLControls.NumberEditors.CNumberEditCtrl* edit, int idCtrl, tagNMHDR* pnmh, int* handled)
    {
        // The int at offset 16 of the notification is negated before stepping, so a value of 1
        // there steps the editor by -1.
        jxc(edit, -*(int*)((nint)pnmh + 16), false);
        return 0;
    }

    internal static unsafe void NumberEditResetSelection(WTLControls.NumberEditors.CNumberEditCtrl* edit)
    {
        // Selecting all (0 to -1) and then none (-1 to 0) leaves the caret with no selection; 0
        // for bNoScroll also sends the extra scroll message each time.
        EditSelectAll((WTL.zx*)((nint)edit + 4), 0);
        EditSelectNone((WTL.zx*)((nint)edit + 4), 0);
    }

    internal static unsafe ATL.zm* WindowImplInit(ATL.zm* window)
    {
        kda((ATL.zo*)window);
        return window;
    }

    internal static unsafe int QuantityCalcGetMultiplier(WTLControls.NumberEditors.CQuantityCalc* calc)
    {
        // Only when the int at offset 264 equals 2 is the multiplier 100; every other value gives
        // 1.
        return 2 == *(int*)((nint)calc + 264) ? 100 : 1;
    }

    internal static unsafe int QuantityCalcOnRedraw(WTLControls.NumberEditors.CQuantityCalc* calc, uint uMsg, uint wParam, int lParam, int* handled)
    {
        // Both child windows, at offsets 172 and 76, are given 1 before the default procedure
        // handles the message.
        ibr((ATL.CWindow*)((nint)calc + 168 + 4), 1);
        ibr((ATL.CWindow*)((nint)calc + 76), 1);
        return DefaultWindowProc((ATL.zo*)calc, uMsg, wParam, lParam);
    }

    internal static unsafe int QuantityCalcOnEnable(WTLControls.NumberEditors.CQuantityCalc* calc, uint uMsg, uint wParam, int lParam, int* handled)
    {
        // The default procedure handles the message first; jxz then gets wParam folded to 0 or 1,
        // while the window at offset 76 gets wParam unchanged.
        int result = DefaultWindowProc((ATL.zo*)calc, uMsg, wParam, lParam);
        jxz(calc, wParam != 0u ? 1 : 0);
        jrp((ATL.CWindow*)((nint)calc + 76), (int)wParam);
        return result;
    }

    internal static void InitSecondFraction()
    {
        // dgu holds one second as a fraction of a day, 1/86400 of 1.0.
        dgu = 1d / 86400d;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsValidDays(int aDays)
    {
        // Day 0 is accepted, and otherwise only days 2 through 65380; day 1 and negative days are
        // rejected.
        return aDays == 0 || (aDays >= 2 && aDays <= 65380);
    }

    internal static tsDateTime.EDayOfWeek GetDayOfWeek(int aDays)
    {
        return kpc(aDays);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DaysToDate(int aDays, tsDateTime.TDate* aDate, int* aDaysFromJan1)
    {
        return kpd(aDays, aDate, aDaysFromJan1);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DateToDays(tsDateTime.TDate* aDate, int* aDays)
    {
        return kpe(aDate, aDays);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLeapYear(int aYear)
    {
        // A year divisible by 4 is a leap year unless divisible by 100 but not 400: 2000 is, 1900
        // is not, 2024 is.
        return aYear % 4 == 0 && (aYear % 100 != 0 || aYear % 400 == 0);
    }

    internal static unsafe double TicksToDays(tsDateTime.SDateTime* dateTime, long* value)
    {
        // Ticks run 10000000 per second, so 864000000000 is one day; subtracting the base count
        // gives fractional days, e.g. base plus 1.5 days of ticks gives 1.5.
        return (double)(*value - 599264352000000000L) / 864000000000d;
    }

    internal static unsafe long TruncateToSeconds(tsDateTime.SDateTime* dateTime)
    {
        // Integer division then multiplication drops the sub-second ticks, so 10000000 * 5 +
        // 1234567 becomes 50000000.
        return *(long*)dateTime / 10000000L * 10000000L;
    }

    internal static unsafe long TimeOfDayTicks(tsDateTime.SDateTime* dateTime, long* from)
    {
        // The base count is a whole number of days (693593 * 864000000000), so taking the raw
        // count modulo one day gives the time of day without subtracting the base.
        return *from % 864000000000L;
    }

    internal static unsafe int TicksGetDays(tsDateTime.SDateTime* dateTime)
    {
        // Integer division truncates, so a count of base plus 2.75 days gives day 2.
        return (int)((*(long*)dateTime - 599264352000000000L) / 864000000000L);
    }

    internal static unsafe void TicksSetDays(tsDateTime.SDateTime* dateTime, int aValue)
    {
        *(long*)dateTime = aValue * 864000000000L + 599264352000000000L + TimeOfDayTicks(dateTime, (long*)dateTime);
    }

    internal static unsafe int TicksGetSeconds(tsDateTime.SDateTime* dateTime)
    {
        // Seconds since midnight; 12:00:30.5 gives 43230, with the half second dropped.
        return (int)(TimeOfDayTicks(dateTime, (long*)dateTime) / 10000000L);
    }

    internal static unsafe void TicksSetSeconds(tsDateTime.SDateTime* dateTime, int aValue)
    {
        // Rounds the count down to the start of its day; the new seconds replace the old time of
        // day and any sub-second ticks are lost.
        long dayStart = *(long*)dateTime / 864000000000L * 864000000000L;
        *(long*)dateTime = dayStart + aValue * 10000000L;
    }

    internal static unsafe tsDateTime.SDateTime* SetSubSecond(tsDateTime.SDateTime* dateTime, int aValue, long TicksPer)
    {
        *(long*)dateTime = TruncateToSeconds(dateTime) + aValue * TicksPer;
        return dateTime;
    }

    internal static unsafe tsDateTime.SDateTime* SetMillisecond(tsDateTime.SDateTime* dateTime, int aMilisecond)
    {
        // 10000 ticks make one millisecond, so 250 sets 2500000 ticks past the whole second.
        return SetSubSecond(dateTime, aMilisecond, 10000L);
    }

    internal static unsafe tsDateTime.SDateTime* AssignTime(tsDateTime.SDateTime* dateTime, int* aTime)
    {
        // Replaces the time of day and clears sub-second ticks while keeping the date.
        TicksSetSeconds(dateTime, *aTime);
        return dateTime;
    }

    internal static unsafe tsDateTime.SDateTime* AssignDate(tsDateTime.SDateTime* dateTime, int* aDate)
    {
        // Replaces the date while keeping the time of day, sub-seconds included.
        TicksSetDays(dateTime, *aDate);
        return dateTime;
    }

    internal static unsafe tsDateTime.SDateTime* DateTimeCreate(tsDateTime.SDateTime* dateTime, int aDate, int aTime)
    {
        *(long*)dateTime = 599266080000000000L;
        TicksSetDays(dateTime, aDate);
        TicksSetSeconds(dateTime, aTime);
        return dateTime;
    }

    internal static unsafe tsDateTime.SDateTime* DateTimeCreate(tsDateTime.SDateTime* dateTime, _SYSTEMTIME* aDate)
    {
        *(long*)dateTime = 599266080000000000L;
        // Starts from the same day-2 midnight count before jza fills it from the SYSTEMTIME.
        jza(dateTime, aDate);
        return dateTime;
    }

    internal static unsafe double DateTimeToDays(tsDateTime.SDateTime* dateTime)
    {
        return TicksToDays(dateTime, (long*)dateTime);
    }

    internal static unsafe tsDateTime.SDateTime* DateTimeSetMax(tsDateTime.SDateTime* dateTime)
    {
        // Day 65380 is the last day IsValidDays accepts and 86399 the last second of a day, giving
        // the latest representable moment at whole-second resolution.
        DateTimeCreate(dateTime, 65380, 86399);
        return dateTime;
    }

    internal static unsafe int DateTimeGetDate(tsDateTime.SDateTime* dateTime)
    {
        return TicksGetDays(dateTime);
    }

    internal static unsafe int DateTimeGetTime(tsDateTime.SDateTime* dateTime)
    {
        return TicksGetSeconds(dateTime);
    }

    internal static unsafe int DateTimeGetMillisecond(tsDateTime.SDateTime* dateTime)
    {
        // The ticks within the current second are divided by 10000, so 1234567 sub-second ticks
        // give 123 ms.
        long subSecond = *(long*)dateTime % 10000000L;
        return (int)(subSecond / 10000L);
    }

    internal static unsafe int CalendarSubclassWindow(WTLControls.CActualCalendar* calendar, HWND__* hWnd)
    {
        // The timer is started only after kpj has subclassed the window, and kpj's result is
        // returned unchanged.
        int result = kpj((ATL.zq*)calendar, hWnd);
        CalendarStartTimer(calendar);
        return result;
    }

    internal static unsafe int CalendarOnDestroy(WTLControls.CActualCalendar* calendar, uint uMsg, uint wParam, int lParam, int* handled)
    {
        CalendarStopTimer(calendar);
        return 0;
    }

    internal static unsafe void CalendarUpdate(WTLControls.CActualCalendar* calendar)
    {
    }

    internal static unsafe void CalendarStartTimer(WTLControls.CActualCalendar* calendar)
    {
        // Timer 1751 fires every 60000 ms, once a minute, until the destroy handler kills it.
        jpo((ATL.CWindow*)((nint)calendar + 4), 1751u, 60000u, 0);
    }

    internal static unsafe void CalendarStopTimer(WTLControls.CActualCalendar* calendar)
    {
        jqu((ATL.CWindow*)((nint)calendar + 4), 1751u);
    }

    internal static unsafe ATL.zp* CalendarImplInit(ATL.zp* window)
    {
        kdw((ATL.zq*)window);
        return window;
    }

    internal static unsafe int GTDCalendarSubclassWindow(WTLControls.CGTDCalendar* calendar, HWND__* hWnd)
    {
        // The base subclassing (including its timer) runs first, then jzv is applied to the same
        // calendar.
        int result = CalendarSubclassWindow((WTLControls.CActualCalendar*)calendar, hWnd);
        jzv(calendar);
        return result;
    }

    internal static unsafe void GTDCalendarUpdate(WTLControls.CGTDCalendar* calendar)
    {
        jzv(calendar);
    }

    internal static unsafe int BuyButtonSubclassWindow(WTLControls.CButtonSTForBuyAction* button, HWND__* hWnd, int bIsDefault)
    {
        // Colors and style are set before jss subclasses the button, so the first paint after
        // subclassing already uses them.
        BuyButtonSetColors(button, bIsDefault);
        return jss((CButtonST*)button, hWnd);
    }

    internal static unsafe void BuyButtonSetColors(WTLControls.CButtonSTForBuyAction* button, int bIsDefault)
    {
        WTLControls.CColorPairs* colors = kwn((CButtonST*)button);
        // Both background colors are set in the color pairs that kwn returns for this button.
        kwm(colors, WTLControls.eColorType.BkIn, 15847616u);
        kwm(colors, WTLControls.eColorType.BkOut, 13349024u);
        // The default button gets style 37, which is the base style 5 plus bit 32.
        ButtonSetStyle((CButtonST*)button, bIsDefault != 0 ? 37u : 5u);
    }

    internal static unsafe int SellButtonSubclassWindow(WTLControls.CButtonSTForSellAction* button, HWND__* hWnd, int bIsDefault)
    {
        // Same order as the buy button: colors and style before jss subclasses.
        SellButtonSetColors(button, bIsDefault);
        return jss((CButtonST*)button, hWnd);
    }

    internal static unsafe void SellButtonSetColors(WTLControls.CButtonSTForSellAction* button, int bIsDefault)
    {
        WTLControls.CColorPairs* colors = kwn((CButtonST*)button);
        kwm(colors, WTLControls.eColorType.BkIn, 12961265u);
        kwm(colors, WTLControls.eColorType.BkOut, 8487383u);
        // As with the buy button, bit 32 is added to style 5 only for the default button.
        ButtonSetStyle((CButtonST*)button, bIsDefault != 0 ? 37u : 5u);
    }

    internal static unsafe void OrderDlgOnFormatChanged(ForexBoard.COrderConfirmationDlg* dialog, int _id, WTLControls.NumberEditors.INumberEditorHost.eFormats _NewFormat)
    {
    }

    internal static unsafe void OrderDlgOnTextChanged(ForexBoard.COrderConfirmationDlg* dialog, int id, _bstr_t* text)
    {
    }

    internal static unsafe CMCPropDSDllCaller* DllCallerInit(CMCPropDSDllCaller* caller)
    {
        *(int*)caller = 0;
        return caller;
    }

    internal static unsafe void FunctionClear(ATL.aki* function)
    {
        keh((ATL.akm*)function);
    }

    internal static unsafe int DialogWrapEnsureDialog(CMCPropertyDialogWrap* wrap)
    {
        // The dialog interface pointer lives 4 bytes into the wrapper, after the int DllCallerInit
        // zeroes.
        ITS_MCPropDS.IMCPropertyDialog** dialog = (ITS_MCPropDS.IMCPropertyDialog**)((nint)wrap + 4);
        // Created lazily: kag is called only while the pointer is null, and later calls return 0
        // without touching it.
        if (*dialog == null)
        {
            return kag(wrap, dialog);
        }
        return 0;
    }

    internal static unsafe CMCPropertyDialogWrap* DialogWrapInit(CMCPropertyDialogWrap* wrap)
    {
        // Both the caller's int at offset 0 and the dialog pointer at offset 4 are zeroed, which
        // the lazy check in DialogWrapEnsureDialog depends on.
        DllCallerInit((CMCPropDSDllCaller*)wrap);
        *(int*)((nint)wrap + 4) = 0;
        return wrap;
    }

    internal static unsafe int DialogWrapShow(CMCPropertyDialogWrap* wrap, HWND__* hwndParent)
    {
        return DialogWrapShow(wrap, hwndParent);
    }

    internal static unsafe ATL.zt* DialogImplInit(ATL.zt* dialog)
    {
        ivb((ATL.vj*)dialog);
        return dialog;
    }

    internal static unsafe int OrderDlgOnLayoutMessage(ForexBoard.COrderConfirmationDlg* dialog, uint uMsg, uint wParam, int lParam, int* handled)
    {
        // The layout object sits 36 bytes into the dialog and receives wParam.
        kbx((ForexBoard.COrderConfirmationDlg.CCtrlsLayout*)((nint)dialog + 36), wParam);
        return 0;
    }

    internal static unsafe int OrderDlgOnCloseCmd(ForexBoard.COrderConfirmationDlg* dialog, ushort notifyCode, ushort wID, HWND__* control, int* handled)
    {
        kec((ATL.zt*)dialog, wID);
        return 0;
    }

    internal static unsafe int OrderDlgOnCommand(ForexBoard.COrderConfirmationDlg* dialog, ushort notifyCode, ushort wID, HWND__* control, int* handled)
    {
        switch (wID)
        {
            // Command 218 runs kbi and then re-applies the layout for the order type kbn reports;
            // command 221 only runs kbr; other ids do nothing.
            case 218:
                kbi(dialog);
                OrderDlgUpdateLayout(dialog);
                break;
            case 221:
                kbr(dialog);
                break;
        }
        return 0;
    }

    internal static unsafe void WStringDestroy(std.akj* str)
    {
        ken((std.ake*)str);
    }

    internal static unsafe void StringDestroy(std.akk* str)
    {
        ker((std.akf*)str);
    }

    internal static unsafe void OrderDlgUpdateLayout(ForexBoard.COrderConfirmationDlg* dialog)
    {
        // kbn's order type goes to LayoutSetOrderType, which compares it with the type stored in
        // the layout.
        LayoutSetOrderType((ForexBoard.COrderConfirmationDlg.CCtrlsLayout*)((nint)dialog + 36), kbn(dialog));
    }

    internal static unsafe void OrderDlgOnDataChanged(ForexBoard.COrderConfirmationDlg* dialog, int _id, double* _NewData)
    {
        // The incoming pointer is treated as 32 bytes into the dialog object, so 32 is subtracted
        // to reach the dialog start.
        kbi((ForexBoard.COrderConfirmationDlg*)((nint)dialog - 32));
    }

    internal static unsafe void LayoutSetOrderType(ForexBoard.COrderConfirmationDlg.CCtrlsLayout* layout, ITS_TradingPluginAPI.MTPA_OrdrCtgry newOrderType)
    {
        // The previously applied order type is stored 44 bytes into the layout and updated at the
        // end of this method.
        ITS_TradingPluginAPI.MTPA_OrdrCtgry* currentOrderType = (ITS_TradingPluginAPI.MTPA_OrdrCtgry*)((nint)layout + 44);
        // Staying on StopLimit first shows all four price controls, then the branch below also
        // applies Limit and kby(true).
        if (newOrderType == ITS_TradingPluginAPI.MTPA_OrdrCtgry.MTPA_OC_StopLimit && *currentOrderType == ITS_TradingPluginAPI.MTPA_OrdrCtgry.MTPA_OC_StopLimit)
        {
            LayoutShowPriceControls(layout, ITS_TradingPluginAPI.MTPA_OrdrCtgry.MTPA_OC_StopLimit);
        }
        // Entering StopLimit from another type applies Limit controls and kby(true); leaving
        // StopLimit applies Limit controls and kby(false) whatever the new type is, so a switch
        // from StopLimit to Market leaves the Limit set shown.
        if (newOrderType == ITS_TradingPluginAPI.MTPA_OrdrCtgry.MTPA_OC_StopLimit)
        {
            LayoutShowPriceControls(layout, ITS_TradingPluginAPI.MTPA_OrdrCtgry.MTPA_OC_Limit);
            kby(layout, true);
        }
        else if (*currentOrderType == ITS_TradingPluginAPI.MTPA_OrdrCtgry.MTPA_OC_StopLimit)
        {
            LayoutShowPriceControls(layout, ITS_TradingPluginAPI.MTPA_OrdrCtgry.MTPA_OC_Limit);
            kby(layout, false);
        }
        else
        {
            LayoutShowPriceControls(layout, newOrderType);
        }
        *currentOrderType = newOrderType;
    }

    internal static unsafe void LayoutShowPriceControls(ForexBoard.COrderConfirmationDlg.CCtrlsLayout* layout, ITS_TradingPluginAPI.MTPA_OrdrCtgry newOrderType)
    {
        // Each known type sets all four ids: Market hides all, Limit shows 225 and 220, Stop shows
        // 224 and 219, StopLimit shows all; any other type changes nothing.
        switch (newOrderType)
        {
            case ITS_TradingPluginAPI.MTPA_OrdrCtgry.MTPA_OC_Market:
                kbz(layout, 224u, 0);
                kbz(layout, 219u, 0);
                kbz(layout, 225u, 0);
                kbz(layout, 220u, 0);
                break;
            case ITS_TradingPluginAPI.MTPA_OrdrCtgry.MTPA_OC_Limit:
                kbz(layout, 224u, 0);
                kbz(layout, 219u, 0);
                kbz(layout, 225u, 1);
                kbz(layout, 220u, 1);
                break;
            case ITS_TradingPluginAPI.MTPA_OrdrCtgry.MTPA_OC_Stop:
                kbz(layout, 224u, 1);
                kbz(layout, 219u, 1);
                kbz(layout, 225u, 0);
                kbz(layout, 220u, 0);
                break;
            case ITS_TradingPluginAPI.MTPA_OrdrCtgry.MTPA_OC_StopLimit:
                kbz(layout, 224u, 1);
                kbz(layout, 219u, 1);
                kbz(layout, 225u, 1);
                kbz(layout, 220u, 1);
                break;
        }
    }

    internal static unsafe int StringReplace(ATL.jc* str, char* pszOld, char* pszNew)
    {
        int sourceLength = kvy(pszOld);
        // An empty pattern returns 0 at once; otherwise the search below would resume at found + 0
        // and never advance.
        if (sourceLength == 0)
        {
            return 0;
        }
        int replacementLength = kvy(pszNew);
        int count = 0;
        char* start = eji((ATL.jb*)str);
        char* end = start + ejh((ATL.jb*)str);
        // First pass only counts; after each run of matches it steps past the next terminator, so
        // text after embedded nulls up to the stored length is counted too.
        while (start < end)
        {
            char* found;
            while ((found = hub(start, pszOld)) != null)
            {
                count++;
                start = found + sourceLength;
            }
            start += kvy(start) + 1;
        }
        if (count > 0)
        {
            int oldLength = ejh((ATL.jb*)str);
            // Each match changes the length by the size difference: three matches of a 1-char
            // pattern replaced by 3 chars add 6.
            int newLength = oldLength + (replacementLength - sourceLength) * count;
            // The buffer is requested at the larger of old and new length so the tail can be
            // shifted right in place when the text grows.
            char* buffer = ejr((ATL.jb*)str, newLength > oldLength ? newLength : oldLength);
            char* current = buffer;
            char* bufferEnd = buffer + oldLength;
            while (current < bufferEnd)
            {
                char* target;
                while ((target = lnu(current, pszOld)) != null)
                {
                    // balance is the count of characters after the match; the tail moves first,
                    // then the replacement is copied, with sizes doubled because each char is 2
                    // bytes.
                    int balance = oldLength - ((int)(target - buffer) + sourceLength);
                    jpq(target + replacementLength, (uint)(balance * 2), target + sourceLength, (uint)(balance * 2));
                    hqn(target, (uint)(replacementLength * 2), pszNew, (uint)(replacementLength * 2));
                    current = target + replacementLength;
                    // Example: replacing X with YY in aXb gives balance 1, the tail b moves to
                    // index 3, YY lands at 1, and the terminator goes at index 4, yielding aYYb.
                    target[replacementLength + balance] = '\0';
                    oldLength += replacementLength - sourceLength;
                }
                current += kvy(current) + 1;
            }
            // The final length is committed once after all replacements, and the count of matches
            // is returned.
            ejw((ATL.jb*)str, newLength);
        }
        return count;
    }

    internal static unsafe int StringFindOneOf(ATL.jc* str, char* pszCharSet)
    {
        // kvx's match pointer minus the buffer start gives the zero-based index; no match gives
        // -1.
        char* match = kvx(eji((ATL.jb*)str), pszCharSet);
        if (match == null)
        {
            return -1;
        }
        return (int)(match - eji((ATL.jb*)str));
    }

    internal static unsafe ATL.jc* StringTrim(ATL.jc* str, char* pszTargets)
    {
        // Trims the right end first, then the left, on the same object, which is also returned.
        return StringTrimLeft(StringTrimRight(str, pszTargets), pszTargets);
    }

    internal static unsafe ATL.jc* StringTrimRight(ATL.jc* str, char* pszTargets)
    {
        if (pszTargets == null || *pszTargets == '\0')
        {
            return str;
        }
        char* current = eji((ATL.jb*)str);
        char* last = null;
        // last marks the start of the current run of target characters and resets on any other
        // character, so at the end it points at the trailing run only.
        while (*current != '\0')
        {
            if (jpk(pszTargets, *current) != null)
            {
                if (last == null)
                {
                    last = current;
                }
            }
            else
            {
                last = null;
            }
            current = kvw(current);
        }
        if (last != null)
        {
            // For ab followed by two spaces with a space target, last is at index 2, so the string
            // is cut to length 2.
            kfg((ATL.jb*)str, (int)(last - eji((ATL.jb*)str)));
        }
        return str;
    }

    internal static unsafe ATL.jc* StringTrimLeft(ATL.jc* str, char* pszTargets)
    {
        if (pszTargets == null || *pszTargets == '\0')
        {
            return str;
        }
        char* current = eji((ATL.jb*)str);
        // Skips leading characters found in pszTargets; if every character is a target, current
        // stops on the terminator.
        while (*current != '\0' && jpk(pszTargets, *current) != null)
        {
            current = kvw(current);
        }
        if (current != eji((ATL.jb*)str))
        {
            int first = (int)(current - eji((ATL.jb*)str));
            char* buffer = ejr((ATL.jb*)str, ejh((ATL.jb*)str));
            current = buffer + first;
            int newLength = ejh((ATL.jb*)str) - first;
            // The remaining characters plus the terminator move to the front; for two spaces then
            // ab, first is 2, newLength is 2 and 3 chars (6 bytes) are copied.
            jpq(buffer, (uint)((ejh((ATL.jb*)str) + 1) * 2), current, (uint)((newLength + 1) * 2));
            ejw((ATL.jb*)str, newLength);
        }
        return str;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringEquals(ATL.jc* str1, ATL.jc* str2)
    {
        // Both overloads treat a kff result of 0 as equal.
        return kff(str1, ekg((ATL.jb*)str2)) == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringEquals(ATL.jc* str1, char* psz2)
    {
        return kff(str1, psz2) == 0;
    }

    internal static unsafe void EditGetSel(WTL.zx* edit, int* nStartChar, int* nEndChar)
    {
        // The output pointers are passed as message parameters cast to 32-bit values, so the
        // control writes the start and end through them.
        SendMessage(*(HWND__**)edit, 176u, (uint)nStartChar, (int)nEndChar);
    }

    internal static unsafe void EditSetMargins(WTL.zx* edit, uint nLeft, uint nRight)
    {
        // Left margin goes in the low 16 bits and right in the high 16 bits: left 4 and right 8
        // pack to 0x00080004.
        SendMessage(*(HWND__**)edit, 211u, 3u, (ushort)(nLeft & 65535u) | (ushort)(nRight & 65535u) << 16);
    }

    internal static unsafe void EditSetLimitText(WTL.zx* edit, uint nMax)
    {
        SendMessage(*(HWND__**)edit, 197u, nMax, 0);
    }

    internal static unsafe void EditSetSel(WTL.zx* edit, int nStartChar, int nEndChar, int bNoScroll)
    {
        // When bNoScroll is 0, a second message with no arguments follows the selection change.
        SendMessage(*(HWND__**)edit, 177u, (uint)nStartChar, nEndChar);
        if (bNoScroll == 0)
        {
            SendMessage(*(HWND__**)edit, 183u, 0u, 0);
        }
    }

    internal static unsafe void EditSelectAll(WTL.zx* edit, int bNoScroll)
    {
        // Start 0 with end -1 selects all the text.
        EditSetSel(edit, 0, -1, bNoScroll);
    }

    internal static unsafe void EditSelectNone(WTL.zx* edit, int bNoScroll)
    {
        // Start -1 with end 0 removes the selection.
        EditSetSel(edit, -1, 0, bNoScroll);
    }

    internal static unsafe int EditHideBalloonTip(WTL.zx* edit)
    {
        return SendMessage(*(HWND__**)edit, 5380u, 0u, 0);
    }

    internal static unsafe uint ComboGetItemData(WTL.ahe* combo, int nIndex)
    {
        // The index goes in wParam; the result is returned as unsigned.
        return (uint)SendMessage(*(HWND__**)combo, 336u, (uint)nIndex, 0);
    }

    internal static unsafe int ComboSetItemData(WTL.ahe* combo, int nIndex, uint dwItemData)
    {
        return SendMessage(*(HWND__**)combo, 337u, (uint)nIndex, (int)dwItemData);
    }

    internal static unsafe std.yt.const_iterator* ContainerEnd(std.yt* container, std.yt.const_iterator* result)
    {
        // The iterator is built from the int 24 bytes into the container together with the
        // container itself.
        hex(result, *(int*)((nint)container + 24), container);
        return result;
    }

    internal static unsafe std.aaf* IteratorDeref(std.yt.iterator* iterator)
    {
        return kft(iterator);
    }

    internal static unsafe std.aaf* ConstIteratorDeref(std.yt.const_iterator* iterator)
    {
        return kfv(iterator);
    }

    internal static unsafe int DefaultWindowProc(ATL.zo* window)
    {
        // The message being dispatched is kept 24 bytes into the window object; with none, 0 is
        // returned and no procedure is called.
        ATL._ATL_MSG* msg = *(ATL._ATL_MSG**)((nint)window + 24);
        int result = 0;
        if (msg != null)
        {
            // The message id, wParam and lParam are read from offsets 4, 8 and 12 of that message.
            result = DefaultWindowProc(window, (uint)*(int*)((nint)msg + 4), (uint)*(int*)((nint)msg + 8), *(int*)((nint)msg + 12));
        }
        return result;
    }

    internal static unsafe int DefaultWindowProc(ATL.zo* window, uint uMsg, uint wParam, int lParam)
    {
        // CallWindowProcW receives the procedure stored at offset 32 and the handle at offset 4,
        // so the message reaches the procedure saved for this window.
        return CallWindowProcW(*(int*)((nint)window + 32), *(HWND__**)((nint)window + 4), uMsg, wParam, lParam);
    }

    internal static unsafe void WindowOnFinalMessage(ATL.zo* window, HWND__* hWnd)
    {
    }

    internal static unsafe WTL.aah* WindowAttach(WTL.aah* dialog, HWND__* hWnd)
    {
        guw((ATL.CWindow*)dialog, hWnd);
        return dialog;
    }

    internal static unsafe boost.zn* SharedPtrInit(boost.zn* pointer)
    {
        *(CPriceToString**)pointer = null;
        gvx((boost.detail.shared_count*)((nint)pointer + 4));
        return pointer;
    }

    internal static unsafe CPriceToString* SharedPtrGet(boost.zn* pointer)
    {
        return *(CPriceToString**)pointer;
    }

    internal static unsafe uint TreeListGetExtendedStyle(WTL.aai* tree)
    {
        return *(uint*)((nint)tree + 36);
    }

    internal static unsafe uint TreeListSetExtendedStyle(WTL.aai* tree, uint dwExtendedStyle, uint dwMask)
    {
        uint* style = (uint*)((nint)tree + 36);
        uint oldStyle = *style;
        // A zero mask replaces the whole style; otherwise only masked bits change: old 1010, new
        // 0101, mask 0011 give 1001, and the old value 1010 is returned.
        if (dwMask == 0u)
        {
            *style = dwExtendedStyle;
        }
        else
        {
            *style = *style & ~dwMask | dwExtendedStyle & dwMask;
        }
        return oldStyle;
    }

    internal static unsafe void TreeListSetColor(WTL.aai* tree, uint clr)
    {
        *(int*)((nint)tree + 80) = (int)clr;
    }

    internal static unsafe void ButtonSetImageIndexes(WTL.aaj* images, int nNormal, int nPushed, int nFocusOrHover, int nDisabled)
    {
        // -1 for any index leaves that image slot unchanged, so one state can be updated on its
        // own.
        if (nNormal != -1)
        {
            *(int*)((nint)images + 44) = nNormal;
        }
        if (nPushed != -1)
        {
            *(int*)((nint)images + 48) = nPushed;
        }
        if (nFocusOrHover != -1)
        {
            *(int*)((nint)images + 52) = nFocusOrHover;
        }
        if (nDisabled != -1)
        {
            *(int*)((nint)images + 56) = nDisabled;
        }
    }

    internal static unsafe aal* ComPtrInit(aal* pointer)
    {
        *(ITS_MCDlg.IQtyCalculatorWnd**)pointer = null;
        return pointer;
    }

    internal static unsafe void ComPtrRelease(aal* pointer)
    {
        kgy(pointer);
    }

    internal static unsafe ITS_MCDlg.IQtyCalculatorWnd* ComPtrGet(aal* pointer)
    {
        // An empty pointer raises a COM error before the return, so callers never receive null
        // from here.
        if (*(ITS_MCDlg.IQtyCalculatorWnd**)pointer == null)
        {
            _com_issue_error(-2147467261);
        }
        return *(ITS_MCDlg.IQtyCalculatorWnd**)pointer;
    }

    internal static unsafe void CalendarOnFinalMessage(ATL.zq* window, HWND__* hWnd)
    {
    }

    internal static unsafe int DateTimePickerSetRange(WTL.aan* picker, uint dwFlags, _SYSTEMTIME* lpSysTimeArray)
    {
        // Message 4100 is DTM_SETRANGE. lpSysTimeArray holds a minimum and a maximum, as chosen by
        // dwFlags.
        return SendMessage(*(HWND__**)picker, 4100u, dwFlags, (int)lpSysTimeArray);
    }

    internal static unsafe uint DateTimePickerGetSystemTime(WTL.aan* picker, _SYSTEMTIME* lpSysTime)
    {
        return (uint)SendMessage(*(HWND__**)picker, 4097u, 0u, (int)lpSysTime);
    }
}
