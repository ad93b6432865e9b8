/*
 * Wraps Win32 GDI, GDI+ flat-API and ATL/WTL handle plumbing behind small static helpers that
 * operate on raw struct pointers at fixed byte offsets, and adds the drawing code that a custom
 * button renderer builds on. Most wrappers read a native handle from offset 0 of a wrapper struct
 * and forward it to one API call. The GDI+ helpers route every returned status through hvx, hvb or
 * hvn, which record a nonzero status inside the wrapper so a later caller can inspect it.
 * Handle-owning wrappers follow one pattern: attach stores a handle, detach nulls it, and the
 * delete helpers clear the slot only when the API reports success.
 */
using System.Runtime.InteropServices;
using Microsoft.VisualC;

internal partial class Module1
{
    /// <summary>
    /// Builds a rounded-rectangle outline in path from rect, read as four ints (left, top, right,
    /// bottom), with corner radius bRadius. Straight edges go clockwise from the top edge, each
    /// followed by a corner call. Each corner call gets a bounding square of side 2*radius, a start
    /// angle and a 90-degree sweep. htp is called before any segment and hts after the last, so
    /// this order must be kept.
    /// </summary>
    internal static unsafe void htt(tagRECT* rect, byte bRadius, Gdiplus.GraphicsPath* path)
    {
        var r = (int*)rect;
        var num = (int)bRadius;
        // Clamps the radius to a third of the rectangle height so opposite corners cannot overlap.
        // Example: height 30 and bRadius 15 give num 10, so each corner square is 20x20.
        if (num > (r[3] - r[1]) / 3)
        {
            num = (r[3] - r[1]) / 3;
        }

        htp(path);

        htq(path, r[0] + num, r[1], r[2] - num, r[1]);

        // A zero radius skips every corner call, leaving four straight segments that meet at the
        // corners.
        if (num > 0)
        {
            htr(path, r[2] - num * 2, r[1], num * 2, num * 2, 270f, 90f);
        }

        htq(path, r[2], r[1] + num, r[2], r[3] - num);

        if (num > 0)
        {
            htr(path, r[2] - num * 2, r[3] - num * 2, num * 2, num * 2, 0f, 90f);
        }

        htq(path, r[2] - num, r[3], r[0] + num, r[3]);

        if (num > 0)
        {
            htr(path, r[0], r[3] - num * 2, num * 2, num * 2, 90f, 90f);
        }

        htq(path, r[0], r[3] - num, r[0], r[1] + num);

        if (num > 0)
        {
            htr(path, r[0], r[1], num * 2, num * 2, 180f, 90f);
        }

        hts(path);
    }

    internal static unsafe Gdiplus.Status htu(Gdiplus.Graphics* a, Gdiplus.SmoothingMode smoothingMode)
    {
        // Reads the native graphics handle from offset 0 of the Graphics wrapper; hvx stores any
        // failure status at offset 4.
        Gdiplus.Status result = hvx(a, GdipSetSmoothingMode(*(Gdiplus.GpGraphics**)a, smoothingMode));
        return result;
    }
    internal static unsafe Gdiplus.Status htv(Gdiplus.Graphics* a, Gdiplus.Brush* brush, Gdiplus.GraphicsPath* path)
    {
        // The native brush handle sits at offset 4 of the Brush wrapper, the same slot hvq writes.
        Gdiplus.Status result = hvx(a, GdipFillPath(*(Gdiplus.GpGraphics**)a, *(Gdiplus.GpBrush**)((byte*)brush + 4), *(Gdiplus.GpPath**)path));
        return result;
    }

    /// <summary>
    /// Draws a small three-line triangle near the right edge of rcDraw, with a two-pixel vertical
    /// separator to its left, using two one-pixel pens. uState bit 2 switches to a second set of
    /// colours and draws an offset highlight copy under the triangle. Bit 4, when bit 2 is clear,
    /// pushes the drawing down one pixel. The separator's x coordinate is written into the renderer
    /// at offset 4.
    /// </summary>
    internal static unsafe void htx(WTLControls.CButtonSTRendererEx* a, HDC__* hDC, tagRECT* rcDraw, void* hTheme, uint uState, uint eStyleEx)
    {
        var rc = (int*)rcDraw;

        var flag = 0U != (uState & 2U);

        // flag2 can only be true when flag is false, so the one-pixel offset is never applied
        // together with the highlight copy.
        var flag2 = !flag && 0U != (uState & 4U);

        // Both bits 2 and 8 of eStyleEx must be set; either one alone selects the other
        // orientation.
        var flag3 = (eStyleEx & 10U) == 10U;

        // SaveDC here and RestoreDC near the end put the DC's original pen back, so both pens are
        // no longer selected when they are deleted.
        var num = SaveDC(hDC);

        uint num2;
        if (flag)
        {
            num2 = GetSysColor(17);
        }
        else
        {
            num2 = GetSysColor(8);
        }

        var num3 = num2;
        var sysColor = GetSysColor(20);
        var num4 = CreatePen(0, 1, num3);
        var num5 = CreatePen(0, 1, sysColor);
        SelectObject(hDC, (void*)num4);

        int num6;
        if (flag3)
        {
            num6 = 3;
        }
        else
        {
            num6 = 5;
        }

        // The triangle box is 3 wide by 5 tall in one orientation and 5 wide by 3 tall in the
        // other. num7 is its left x, placed 4 pixels plus its width inside the right edge.
        // Example: right 100 with width 5 gives x 91.
        var num7 = rc[2] - 4 - num6;
        int num8;
        if (flag3)
        {
            num8 = 5;
        }
        else
        {
            num8 = 3;
        }

        // Centres the triangle vertically. Example: top 0, height 20, box height 3 gives y = 0 +
        // 17/2 = 8.
        var num9 = rc[1] + (rc[3] - rc[1] - num8) / 2;
        int num10;
        if (flag2)
        {
            num10 = 1;
        }
        else
        {
            num10 = 0;
        }

        num9 += num10;

        if (flag3)
        {
            // The highlight copy is drawn one pixel right and down with the second pen. The
            // coordinates are then moved back and the previous pen reselected, so the main
            // triangle is drawn over it.
            if (flag)
            {
                num7 += 1;
                num9 += 1;
                var d = SelectObject(hDC, (void*)num5);
                for (var i = 0; i < 3; i++)
                {
                    MoveToEx(hDC, num7 + i, num9 + i, null);
                    LineTo(hDC, num7 + i, num9 - i + 5);
                }

                num7 -= 1;
                num9 -= 1;
                SelectObject(hDC, d);
            }

            // Column k runs from y+k to y-k+5, shrinking by two each step, which narrows the
            // triangle toward one point on the right.
            for (var k = 0; k < 3; k++)
            {
                MoveToEx(hDC, num7 + k, num9 + k, null);
                LineTo(hDC, num7 + k, num9 - k + 5);
            }
        }
        else
        {
            if (flag)
            {
                num7 += 1;
                num9 += 1;
                var d2 = SelectObject(hDC, (void*)num5);
                for (var j = 0; j < 3; j++)
                {
                    MoveToEx(hDC, num7 + j, num9 + j, null);
                    LineTo(hDC, num7 - j + 5, num9 + j);
                }

                num7 -= 1;
                num9 -= 1;
                SelectObject(hDC, d2);
            }

            // Row l runs from x+l to x-l+5, shrinking by two each step, which narrows the triangle
            // downward. Starting at x 91 the rows span 91..96, 92..95 and 93..94.
            for (var l = 0; l < 3; l++)
            {
                MoveToEx(hDC, num7 + l, num9 + l, null);
                LineTo(hDC, num7 - l + 5, num9 + l);
            }
        }

        SelectObject(hDC, (void*)num4);
        // The separator sits 3 pixels left of the triangle box and spans from 4 pixels below the
        // top to 4 pixels above the bottom. Both ends move down one pixel when flag2 is set.
        num7 -= 3;
        int num12;
        if (flag2)
        {
            num12 = 1;
        }
        else
        {
            num12 = 0;
        }

        var num13 = rc[1] + 4 + num12;
        int num14;
        if (flag2)
        {
            num14 = 1;
        }
        else
        {
            num14 = 0;
        }

        var num15 = rc[3] - 4 + num14;
        MoveToEx(hDC, num7, num13, null);
        LineTo(hDC, num7, num15);
        *(int*)((byte*)a + 4) = num7;
        num7 += 1;
        SelectObject(hDC, (void*)num5);
        MoveToEx(hDC, num7, num13, null);
        LineTo(hDC, num7, num15);
        RestoreDC(hDC, num);

        if (num4 != null)
        {
            DeleteObject((void*)num4);
        }

        if (num5 != null)
        {
            DeleteObject((void*)num5);
        }
    }

    internal static unsafe HFONT__* htz(ATL.CWindow* a)
    {
        // Returns the window's current font handle via SendMessage with message 49 and zero
        // parameters.
        var result = (HFONT__*)SendMessage(*(HWND__**)a, 49u, 0U, 0);
        return result;
    }
    /// <summary>
    /// Stores hDC in the wrapper. The previously held DC is deleted only when it differs from the
    /// new one, because deleting it when both are equal would destroy the handle being kept.
    /// </summary>
    internal static unsafe void hua(WTL.vp* a, HDC__* hDC)
    {
        if (*(HDC__**)a != null && *(HDC__**)a != hDC)
        {
            DeleteDC(*(HDC__**)a);
        }

        *(HDC__**)a = hDC;
    }
    internal static unsafe char* hub(char* pszBlock, char* pszMatch)
    {
        var charptr = wcsstr(pszBlock, pszMatch);
        return charptr;
    }
    /// <summary>
    /// Finds pszSub in the string held by a, starting at character index iStart, and returns the
    /// match's index from the start of the buffer. It returns -1 when pszSub is null, iStart is out
    /// of range or nothing matches.
    /// </summary>
    internal static unsafe int huc(ATL.jc* a, char* pszSub, int iStart)
    {
        int result;
        if (pszSub == null)
        {
            result = -1;
        }
        else
        {
            var num = ejh((ATL.jb*)a);
            // iStart equal to the length is accepted; the search then begins at the string's end.
            if (iStart < 0 || iStart > num)
            {
                result = -1;
            }
            else
            {
                // Characters are two bytes, so the start is offset by iStart*2. The byte distance
                // of the match is halved back into a character index. Example: "abcabc", sub "c",
                // iStart 3 finds the match at index 5.
                var charptr = hub((char*)((byte*)eji((ATL.jb*)a) + iStart * 2), pszSub);
                var num2 = (charptr != null) ? (byte*)charptr - (byte*)eji((ATL.jb*)a) >> 1 : -1L;
                result = (int)num2;
            }
        }

        return result;
    }
    internal static unsafe uint hud(WTL.vp* a, uint crColor)
    {
        var result = SetTextColor(*(HDC__**)a, crColor);
        return result;
    }
    internal static unsafe int hue(WTL.vp* a, int nBkMode)
    {
        var result = SetBkMode(*(HDC__**)a, nBkMode);
        return result;
    }
    internal static unsafe int huf(WTL.vp* a)
    {
        var result = SaveDC(*(HDC__**)a);
        return result;
    }
    /// <summary>
    /// Initialises a font wrapper with a zero handle at offset 0 and dwOptions at offset 4, then
    /// calls gwd. The value gwd returns is discarded and the wrapper itself is returned.
    /// </summary>
    internal static unsafe CustomDraw.CFont* hug(CustomDraw.CFont* a, char* pFontFamily, uint dwOptions, int lParam)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = (int)dwOptions;
        var result = gwd(a, pFontFamily, dwOptions, lParam);

        return a;
    }
    internal static unsafe HFONT__* huh(WTL.vp* a, HFONT__* hFont)
    {
        var result = (HFONT__*)SelectObject(*(HDC__**)a, (void*)hFont);
        return result;
    }
    internal static unsafe CustomDraw.CFont* hug(CustomDraw.CFont* a, uint dwOptions)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = (int)dwOptions;
        var result = gwd(a, null, dwOptions, 0);

        return a;
    }
    internal static unsafe void hui(CustomDraw.CFont* a)
    {
        gwg(a);
    }
    internal static unsafe int huj(WTL.ao* a)
    {
        var result = SaveDC(*(HDC__**)a);
        return result;
    }
    internal static unsafe HFONT__* huk(WTL.ao* a, HFONT__* hFont)
    {
        var result = (HFONT__*)SelectObject(*(HDC__**)a, (void*)hFont);
        return result;
    }
    /// <summary>
    /// Measures pText in hFont and writes the size to sz, which is zeroed first so every failure
    /// path leaves 0x0. A null hDC means the screen DC from GetDC(null) is used, and that DC is
    /// released on each return path. The result is a negative (failure) HRESULT value for a null
    /// DC, font or text, 1 for empty text, 0 on success, or the converted last error.
    /// </summary>
    internal static unsafe int hul(HDC__* hDC, HFONT__* hFont, char* pText, tagSIZE* sz)
    {
        *(int*)((byte*)sz + 4) = 0;
        *(int*)sz = 0;

        HDC__* hdc2;

        bool flag = hDC == null;
        if (flag)
        {
            hdc2 = GetDC(null);
        }
        else
        {
            hdc2 = hDC;
        }

        var a = hdc2;
        int result;

        if (a == null || hFont == null || pText == null)
        {
            if (flag && a != null)
            {
                ReleaseDC(null, a);
            }

            result = -2147024809;
        }
        else
        {
            var num = (int)wcslen(pText);
            if (1 > num)
            {
                if (flag)
                {
                    ReleaseDC(null, a);
                }

                result = 1;
            }
            else
            {
                var num2 = 0;

                // The font is selected between SaveDC and RestoreDC, so the caller's DC keeps its
                // original font.
                var num3 = SaveDC(a);
                SelectObject(a, (void*)hFont);
                if (GetTextExtentPoint32W(a, pText, num, sz) == 0)
                {
                    num2 = HRESULT_FROM_WIN32(GetLastError());
                }

                RestoreDC(a, num3);
                if (flag)
                {
                    ReleaseDC(null, a);
                    a = null;
                }

                result = num2;
            }
        }

        return result;
    }
    internal static unsafe int hum(WTL.ao* a, int nSavedDC)
    {
        var result = RestoreDC(*(HDC__**)a, nSavedDC);
        return result;
    }
    internal static unsafe int huo(WTL.vp* a, int nSavedDC)
    {
        var result = RestoreDC(*(HDC__**)a, nSavedDC);
        return result;
    }
    internal static unsafe void huq(WTLControls.CButtonSTRendererEx* a, HDC__* hDC, HFONT__* hFont, tagRECT* rcDraw, char* pText, uint uState, uint clrText)
    {
        hup(a, hDC, hFont, rcDraw, pText, uState, clrText, 0);
    }
    /// <summary>
    /// Maps bits of the state byte at offset 60 to one flag. Bit 4 gives 2, otherwise bit 2 gives
    /// 4, otherwise bit 3 gives 8, otherwise 0. The order sets priority: byte 0x14, with bits 4 and
    /// 2 set, yields 2 only.
    /// </summary>
    internal static unsafe uint hur(CButtonST* a)
    {
        var num = 0U;
        num = 0U;
        if (((byte)(*((byte*)a + 60) >> 4) & 1) != 0)
        {
            num = 2U;
        }
        else if (((byte)(*((byte*)a + 60) >> 2) & 1) != 0)
        {
            num |= 4U;
        }
        else if (((byte)(*((byte*)a + 60) >> 3) & 1) != 0)
        {
            num |= 8U;
        }

        var result = num;

        return result;
    }
    /// <summary>
    /// When eStyleEx bit 2 is set, moves the area's right edge in by 10 pixels, leaving room on the
    /// right; otherwise the rectangle is unchanged.
    /// </summary>
    internal static unsafe void hus(WTLControls.CButtonSTRendererEx* a, tagRECT* rcArea, uint eStyleEx)
    {
        var flag2 = 0U != (eStyleEx & 2U);

        if (!flag2)
        {
            return;
        }

        ((int*)rcArea)[2] -= 10;
    }
    /// <summary>
    /// True when any bit of mask b is also set in the int at offset 708 of the button.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hut(CButtonST* a, uint b)
    {
        bool result;
        if (0 != ((int)b & *(int*)((byte*)a + 708)))
        {
            result = true;
        }
        else
        {
            result = false;
        }

        return result;
    }
    internal static unsafe Gdiplus.Status huv(Gdiplus.Pen* a, float width)
    {
        Gdiplus.Status result = hvb(a, GdipSetPenWidth(*(Gdiplus.GpPen**)a, width));
        return result;
    }
    internal static unsafe void hux(CButtonST* a, tagDRAWITEMSTRUCT* lpDIS)
    {
        // The button's renderer is embedded at byte offset 680 of CButtonST; hvf uses the same
        // offset.
        huw((CButtonSTRenderer*)((byte*)a + 680), lpDIS);
    }
    /// <summary>
    /// Sets the colour to alpha 255 with zero red, green and blue, which in hvg's packing is
    /// 0xFF000000.
    /// </summary>
    internal static unsafe Gdiplus.Color* hta(Gdiplus.Color* a)
    {
        *(int*)a = -16777216;
        return a;
    }
    /// <summary>
    /// Converts a GDI colour, red in the low byte, into GDI+ ARGB with full alpha. Example:
    /// 0x00332211 has red 0x11, green 0x22 and blue 0x33, giving 0xFF112233.
    /// </summary>
    internal static unsafe void huy(Gdiplus.Color* a, uint rgb)
    {
        *(int*)a = (int)hvg(byte.MaxValue, (byte)(rgb & byte.MaxValue), (byte)((rgb & 65280U) >> 8), (byte)((rgb & 16711680U) >> 16));
    }
    /// <summary>
    /// Offset 0 is zeroed before creating the pen, so the native pen slot stays null if creation
    /// fails. The creation status is kept at offset 4.
    /// </summary>
    internal static unsafe Gdiplus.Pen* huz(Gdiplus.Pen* a, Gdiplus.Color* color, float width)
    {
        var unit = (Gdiplus.Unit)0;
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = (int)GdipCreatePen1(hvj(color), width, unit, (Gdiplus.GpPen**)a);
        return a;
    }
    internal static unsafe void hva(Gdiplus.Pen* a)
    {
        GdipDeletePen(*(Gdiplus.GpPen**)a);
    }
    /// <summary>
    /// Records a nonzero status at offset 4 of the pen wrapper and returns status unchanged; a zero
    /// status leaves the stored value alone.
    /// </summary>
    internal static unsafe Gdiplus.Status hvb(Gdiplus.Pen* a, Gdiplus.Status status)
    {
        Gdiplus.Status result;
        if ((int)status != 0)
        {
            *(int*)((byte*)a + 4) = (int)status;
            result = status;
        }
        else
        {
            result = status;
        }

        return result;
    }
    internal static unsafe Gdiplus.Status hvc(Gdiplus.Pen* a, Gdiplus.DashStyle dashStyle)
    {
        Gdiplus.Status result = hvb(a, GdipSetPenDashStyle(*(Gdiplus.GpPen**)a, dashStyle));
        return result;
    }
    internal static unsafe Gdiplus.Status hvd(Gdiplus.Graphics* a, Gdiplus.Pen* pen, int x, int y, int width, int height)
    {
        Gdiplus.Status result = hvx(a, GdipDrawRectangleI(*(Gdiplus.GpGraphics**)a, *(Gdiplus.GpPen**)pen, x, y, width, height));
        return result;
    }
    internal static unsafe void hvf(CButtonST* a, tagDRAWITEMSTRUCT* lpDIS)
    {
        hve((CButtonSTRenderer*)((byte*)a + 680), lpDIS);
    }
    /// <summary>
    /// Packs the channels as ARGB, alpha in the top byte. Example: a 255, r 1, g 2, b 3 gives
    /// 0xFF010203.
    /// </summary>
    internal static uint hvg(byte a, byte r, byte g, byte b)
    {
        var result = (uint)b | ((uint)g << 8) | ((uint)r << 16) | ((uint)a << 24);
        return result;
    }
    internal static unsafe Gdiplus.Color* hta(Gdiplus.Color* c, byte a, byte r, byte g, byte b)
    {
        *(int*)c = (int)hvg(a, r, g, b);
        return c;
    }
    internal static unsafe uint hvj(Gdiplus.Color* a)
    {
        uint result = (uint)(*(int*)a);
        return result;
    }
    internal static unsafe void hvl(void* in_pVoid)
    {
        GdipFree(in_pVoid);
    }
    /// <summary>
    /// Same status-recording rule as hvb, but brushes keep their last status at offset 8 because
    /// offset 4 holds the native brush.
    /// </summary>
    internal static unsafe Gdiplus.Status hvn(Gdiplus.Brush* a, Gdiplus.Status status)
    {
        Gdiplus.Status result;
        if ((int)status != 0)
        {
            *(int*)((byte*)a + 8) = (int)status;
            result = status;
        }
        else
        {
            result = status;
        }

        return result;
    }
    internal static unsafe void* hvo(uint in_size)
    {
        var voidPtr = GdipAlloc(in_size);
        return voidPtr;
    }
    internal static unsafe void hvp(void* in_pVoid)
    {
        GdipFree(in_pVoid);
    }
    internal static unsafe void hvq(Gdiplus.Brush* a, Gdiplus.GpBrush* nativeBrush)
    {
        *(Gdiplus.GpBrush**)((byte*)a + 4) = nativeBrush;
    }
    internal static unsafe void hvt(Gdiplus.SolidBrush* a)
    {
        hvs((Gdiplus.Brush*)a);
    }
    internal static unsafe void hvu(Gdiplus.Graphics* a, Gdiplus.GpGraphics* graphics)
    {
        *(Gdiplus.GpGraphics**)a = graphics;
    }
    internal static unsafe void hvw(Gdiplus.Graphics* a)
    {
        GdipDeleteGraphics(*(Gdiplus.GpGraphics**)a);
    }
    /// <summary>
    /// Graphics wrappers keep the native handle at offset 0 and the last nonzero status at offset
    /// 4; a success never clears an earlier error.
    /// </summary>
    internal static unsafe Gdiplus.Status hvx(Gdiplus.Graphics* a, Gdiplus.Status status)
    {
        Gdiplus.Status result;
        if ((int)status != 0)
        {
            *(int*)((byte*)a + 4) = (int)status;
            result = status;
        }
        else
        {
            result = status;
        }

        return result;
    }
    internal static unsafe Gdiplus.Status hvy(Gdiplus.Graphics* a, Gdiplus.Brush* brush, int x, int y, int width, int height)
    {
        Gdiplus.Status result = hvx(a, GdipFillRectangleI(*(Gdiplus.GpGraphics**)a, *(Gdiplus.GpBrush**)((byte*)brush + 4), x, y, width, height));
        return result;
    }
    internal static unsafe WTL.vn* hwa(WTL.vn* a, HPEN__* hPen)
    {
        *(HPEN__**)a = hPen;
        return a;
    }
    /// <summary>
    /// Deletes the held pen and clears the slot only when DeleteObject succeeds, so a failed delete
    /// leaves the handle in place. There is no null check before the call.
    /// </summary>
    internal static unsafe int hwb(WTL.vn* a)
    {
        var num = DeleteObject(*(void**)a);

        if (num != 0)
        {
            *(void**)a = null;
        }

        var result = num;

        return result;
    }
    internal static unsafe void hwc(WTL.vn* a)
    {
    }
    internal static unsafe ATL.CWindow* hwd(ATL.CWindow* a, ATL.CWindow* b)
    {
        guw(b, GetParent(*(HWND__**)a));
        var cwindow = b;

        return cwindow;
    }
    internal static unsafe int hwg(ATL.CWindow* a, tagRECT* lpRect)
    {
        var result = GetWindowRect(*(HWND__**)a, lpRect);
        return result;
    }
    /// <summary>
    /// A RECT is two POINTs, so both corners are converted in place. The second, at byte offset 8,
    /// is converted only if the first succeeds, and a failure returns 0.
    /// </summary>
    internal static unsafe int hrd(ATL.CWindow* a, tagRECT* lpRect)
    {
        var num = ScreenToClient(*(HWND__**)a, (tagPOINT*)lpRect);
        int result;
        if (num == 0)
        {
            result = 0;
        }
        else
        {
            result = ScreenToClient(*(HWND__**)a, (tagPOINT*)((byte*)lpRect + 8));
        }

        return result;
    }
    internal static unsafe int hwi(WTL.ao* a, tagRECT* lpRect, HBRUSH__* hBrush)
    {
        var result = FrameRect(*(HDC__**)a, lpRect, hBrush);
        return result;
    }
    internal static unsafe void hwj(WTL.vn* a, HPEN__* hPen)
    {
        *(HPEN__**)a = hPen;
    }
    internal static unsafe WTL.vn* hwk(WTL.vn* a, HPEN__* hPen)
    {
        hwj(a, hPen);
        var vn = a;

        return vn;
    }
    internal static unsafe int hwl(WTL.ao* a, int x, int y, tagPOINT* lpPoint)
    {
        var result = MoveToEx(*(HDC__**)a, x, y, lpPoint);
        return result;
    }
    internal static unsafe int hwm(WTL.ao* a, int x, int y)
    {
        var result = LineTo(*(HDC__**)a, x, y);
        return result;
    }
    internal static unsafe HPEN__* hwn(WTL.ao* a, HPEN__* hPen)
    {
        var result = (HPEN__*)SelectObject(*(HDC__**)a, (void*)hPen);
        return result;
    }

    internal static unsafe HPEN__* hwo(WTL.vn* a)
    {
        var result = *(HPEN__**)a;
        return result;
    }
    internal static unsafe WTL.CRect* gvd(WTL.CRect* a, tagRECT* srcRect)
    {
        CopyRect((tagRECT*)a, srcRect);
        return a;
    }
    internal static unsafe WTL.CSize* hwq(WTL.CSize* a, int initCX, int initCY)
    {
        *(int*)a = initCX;
        *(int*)((byte*)a + 4) = initCY;
        return a;
    }
    /// <summary>
    /// Writes width (right - left) and height (bottom - top) of the rect into b and returns b.
    /// </summary>
    internal static unsafe WTL.CSize* hwr(WTL.CRect* a, WTL.CSize* b)
    {
        hwq(b, ((int*)a)[2] - ((int*)a)[0], ((int*)a)[3] - ((int*)a)[1]);
        var csize = b;

        return csize;
    }
    /// <summary>
    /// Returns the rect reinterpreted as its first two ints, the top-left point, without copying.
    /// </summary>
    internal static unsafe WTL.CPoint* hws(WTL.CRect* a)
    {
        var cpoint = (WTL.CPoint*)a;
        return cpoint;
    }
    internal static unsafe void hwu(WTL.CRect* a, tagRECT* srcRect)
    {
        CopyRect((tagRECT*)a, srcRect);
    }
    /// <summary>
    /// Reads the alignment as the int at offset 44 of the button.
    /// </summary>
    internal static unsafe CButtonST.Alignment hwv(CButtonST* a)
    {
        var result = (CButtonST.Alignment)(*(int*)((byte*)a + 44));

        return result;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hww(CButtonST* a)
    {
        bool result = ((*((byte*)a + 60) >> 6) & 1) != 0;
        return result;
    }
    internal static unsafe void hwz(CButtonSTRenderer* a, int nIndex)
    {
        *(int*)((byte*)a + 4) = nIndex;
    }
    /// <summary>
    /// Loads the DLL by name, passes the module to the handle-taking overload, and frees the
    /// library after that call. A failed load returns elx's result instead.
    /// </summary>
    internal static unsafe int hxc(char* lpstrDllName, _DLLVERSIONINFO* pDllVersionInfo)
    {
        var hinstance = LoadLibraryW(lpstrDllName);
        int result;

        if (hinstance == null)
        {
            result = elx();
        }
        else
        {
            var num = hxc(hinstance, pDllVersionInfo);
            FreeLibrary(hinstance);
            result = num;
        }

        return result;
    }
    internal static unsafe HDC__* hxf(WTL.vp* a, HDC__* hDC)
    {
        *(HDC__**)a = CreateCompatibleDC(hDC);
        var result = *(HDC__**)a;

        return result;
    }
    internal static unsafe WTL.vq* hxg(WTL.vq* a, HBITMAP__* hBitmap)
    {
        gxq(a, hBitmap);
        var vq = a;
        return vq;
    }
    internal static unsafe int hxh(WTL.vp* a, int x, int y, int nWidth, int nHeight, uint dwRop)
    {
        var result = PatBlt(*(HDC__**)a, x, y, nWidth, nHeight, dwRop);
        return result;
    }
    internal static unsafe HBITMAP__* hxi(WTL.vq* a, HDC__* hDC, int nWidth, int nHeight)
    {
        *(HBITMAP__**)a = CreateCompatibleBitmap(hDC, nWidth, nHeight);
        var result = *(HBITMAP__**)a;

        return result;
    }
    internal static unsafe HBITMAP__* hxj(WTL.vq* a, int nWidth, int nHeight, uint nPlanes, uint nBitsPerPixel, void* lpBits)
    {
        *(HBITMAP__**)a = CreateBitmap(nWidth, nHeight, nPlanes, nBitsPerPixel, lpBits);
        var result = *(HBITMAP__**)a;

        return result;
    }
    internal static unsafe uint hxk(WTL.vp* a, uint crColor)
    {
        var result = SetBkColor(*(HDC__**)a, crColor);
        return result;
    }
    internal static unsafe int hxl(WTL.vp* a, int x, int y, int nWidth, int nHeight, HDC__* hSrcDC, int xSrc, int ySrc, uint dwRop)
    {
        var result = BitBlt(*(HDC__**)a, x, y, nWidth, nHeight, hSrcDC, xSrc, ySrc, dwRop);
        return result;
    }
    internal static unsafe int hxm(WTL.ao* a, int x, int y, int nWidth, int nHeight, HDC__* hSrcDC, int xSrc, int ySrc, uint dwRop)
    {
        var result = BitBlt(*(HDC__**)a, x, y, nWidth, nHeight, hSrcDC, xSrc, ySrc, dwRop);
        return result;
    }
    internal static unsafe HBRUSH__* hxn(WTL.ao* a, HBRUSH__* hBrush)
    {
        var result = (HBRUSH__*)SelectObject(*(HDC__**)a, (void*)hBrush);
        return result;
    }
    internal static unsafe HBITMAP__* hxo(WTL.ao* a, HBITMAP__* hBitmap)
    {
        var result = (HBITMAP__*)SelectObject(*(HDC__**)a, (void*)hBitmap);
        return result;
    }
    /// <summary>
    /// Returns 0 for an empty wrapper. Otherwise the handle is cleared only when DeleteDC succeeds.
    /// </summary>
    internal static unsafe int hxp(WTL.ao* a)
    {
        int result;

        if (*(HDC__**)a == null)
        {
            result = 0;
        }
        else
        {
            var num = DeleteDC(*(HDC__**)a);
            if (num != 0)
            {
                *(HDC__**)a = null;
            }

            result = num;
        }

        return result;
    }
    /// <summary>
    /// Returns at once for a null lpDIS. An index of -1 keeps the renderer's current index at
    /// offset 4, and bAnimate is stored at offset 12. Bit 4 of the int at offset 16 of the
    /// draw-item struct picks hxr when set and hxa when clear.
    /// </summary>
    internal static unsafe void hxs(CButtonSTRenderer* a, tagDRAWITEMSTRUCT* lpDIS, int iIndex, [MarshalAs(UnmanagedType.U1)] bool bAnimate)
    {
        if (lpDIS == null)
        {
            return;
        }

        if (iIndex != -1)
        {
            hwz(a, iIndex);
        }

        *(bool*)((byte*)a + 12) = bAnimate;
        var flag = 0 != (*(int*)((byte*)lpDIS + 16) & 4);

        if (!flag)
        {
            hxa(a, lpDIS);
            return;
        }

        hxr(a, lpDIS);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hxt(ATL.jb* a)
    {
        bool result;
        if (ejh(a) == 0)
        {
            result = true;
        }
        else
        {
            result = false;
        }

        return result;
    }
    internal static unsafe int hxu(WTL.ao* a, int nBkMode)
    {
        var result = SetBkMode(*(HDC__**)a, nBkMode);
        return result;
    }
    internal static unsafe void hxv(WTL.CRect* a, int x, int y)
    {
        OffsetRect((tagRECT*)a, x, y);
    }
    internal static unsafe uint hxw(WTL.ao* a, uint crColor)
    {
        var result = SetTextColor(*(HDC__**)a, crColor);
        return result;
    }
    internal static unsafe uint hxx(WTL.ao* a, uint crColor)
    {
        var result = SetBkColor(*(HDC__**)a, crColor);
        return result;
    }
    internal static unsafe int DrawText(HDC__* hdc, char* lpchText, int cchText, tagRECT* lprc, uint format)
    {
        var result = DrawTextW(hdc, lpchText, cchText, lprc, format);
        return result;
    }
    internal static unsafe int hxy(WTL.ao* a, char* lpstrText, int cchText, tagRECT* lpRect, uint uFormat)
    {
        var result = DrawText(*(HDC__**)a, lpstrText, cchText, lpRect, uFormat);
        return result;
    }
    /// <summary>
    /// True when bit 0 of the int at offset 40 of the button is set.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hxz(CButtonST* a)
    {
        bool result;
        if (0 != (*(int*)((byte*)a + 40) & 1))
        {
            result = true;
        }
        else
        {
            result = false;
        }

        return result;
    }
    /// <summary>
    /// Negates the amounts so the rectangle shrinks. Example: x 2 moves both left and right in by
    /// 2, narrowing it by 4.
    /// </summary>
    internal static unsafe void hya(WTL.CRect* a, int x, int y)
    {
        InflateRect((tagRECT*)a, -x, -y);
    }
    internal static unsafe void hyb(WTL.ao* a, tagRECT* lpRect)
    {
        DrawFocusRect(*(HDC__**)a, lpRect);
    }
    internal static unsafe void hyd(CButtonST* a, int bHandled)
    {
        *(int*)((byte*)a + 36) = bHandled;
    }
    internal static unsafe int hyf(CButtonST* a)
    {
        var result = *(int*)((byte*)a + 36);
        return result;
    }
    /// <summary>
    /// Saves the handled flag at offset 36 before calling hyg and restores it afterward. Any value
    /// hyg leaves there is therefore discarded, and the caller sees the flag as it was before the
    /// call.
    /// </summary>
    internal static unsafe int hyh(CButtonST* a, HWND__* hWnd, uint uMsg, uint wParam, int lParam, int* lResult, uint dwMsgMapID)
    {
        var handled = *(int*)((byte*)a + 36);
        var result = hyg(a, hWnd, uMsg, wParam, lParam, lResult, dwMsgMapID);
        *(int*)((byte*)a + 36) = handled;
        return result;
    }
    internal static unsafe void hyi(void* pThunk)
    {
        ljl(pThunk);
    }
    /// <summary>
    /// Frees the thunk memory only when the pointer is non-null; the pointer itself is not cleared.
    /// </summary>
    internal static unsafe void hyj(ATL.CDynamicStdCallThunk* a)
    {
        if (*(void**)a != null)
        {
            hyi(*(void**)a);
        }
    }
    /// <summary>
    /// Reaches the embedded thunk at offset 12 of the window-proc thunk; hyl reaches that thunk at
    /// offset 8 of its own struct.
    /// </summary>
    internal static unsafe void hyk(ATL.CWndProcThunk* a)
    {
        hyj((ATL.CDynamicStdCallThunk*)((byte*)a + 12L));
    }
    internal static unsafe void hyl(ATL.wj* a)
    {
        hyk((ATL.CWndProcThunk*)((byte*)a + 8L));
    }
    internal static unsafe void hym(ATL.vh* a)
    {
        hyl((ATL.wj*)a);
    }
    internal static unsafe void hyn(ATL.vg* a)
    {
        hym((ATL.vh*)a);
    }
    internal static unsafe HDC__* hyo(WTL.vp* a)
    {
        var result = *(HDC__**)a;
        return result;
    }
    internal static unsafe HBITMAP__* hyp(WTL.vp* a, HBITMAP__* hBitmap)
    {
        var result = (HBITMAP__*)SelectObject(*(HDC__**)a, (void*)hBitmap);
        return result;
    }
    internal static unsafe HBITMAP__* hyq(WTL.vo* a)
    {
        var result = *(HBITMAP__**)a;
        return result;
    }
    internal static unsafe int hyr(ATL.vh* a)
    {
        var result = DestroyWindow(*(HWND__**)((byte*)a + 4));
        return result;
    }


    /// <summary>
    /// Forwards the message to the window procedure stored at offset 32, using the window handle at
    /// offset 4.
    /// </summary>
    internal static unsafe int hro(ATL.vh* a, uint uMsg, uint wParam, int lParam)
    {
        var result = CallWindowProcW(*(void**)((byte*)a + 32), *(HWND__**)((byte*)a + 4), uMsg, wParam, lParam);
        return result;
    }
    /// <summary>
    /// Message value 515 is rewritten to 513 before forwarding, so hyu receives both as the same
    /// message. All other messages pass through unchanged.
    /// </summary>
    internal static unsafe int hyv(HWND__* hWnd, uint uMsg, uint wParam, int lParam)
    {
        if (uMsg == 515U)
        {
            uMsg = 513U;
        }

        var result = hyu(hWnd, uMsg, wParam, lParam);
        return result;
    }
    internal static unsafe void hyx(ATL.vh* a, HWND__* b)
    {
    }
    internal static unsafe void hyy(CButtonST* a, tagDRAWITEMSTRUCT* lpDIS)
    {
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hyz(CButtonST* a)
    {
        bool result = ((*((byte*)a + 60) >> 5) & 1) != 0;
        return result;
    }
    internal static unsafe HDC__* hzb(WTL.ao* a)
    {
        var result = *(HDC__**)a;
        return result;
    }
    internal static unsafe int hzc(WTL.ao* a, tagRECT* lpRect, HBRUSH__* hBrush)
    {
        var result = FillRect(*(HDC__**)a, lpRect, hBrush);
        return result;
    }
    /// <summary>
    /// Sets the background colour and makes an empty-text ExtTextOutW call over lpRect, then puts
    /// the previous colour back. A return of all ones from SetBkColor means it failed, and nothing
    /// is drawn.
    /// </summary>
    internal static unsafe void hze(WTL.ao* a, tagRECT* lpRect, uint clr)
    {
        var num = SetBkColor(*(HDC__**)a, clr);

        if (num != uint.MaxValue)
        {
            ExtTextOutW(*(HDC__**)a, 0, 0, 2U, lpRect, null, 0U, null);
            SetBkColor(*(HDC__**)a, num);
        }
    }
    /// <summary>
    /// Draws a one-pixel frame as four bands: the top row and left column in clrTopLeft, the right
    /// and bottom edges in clrBottomRight. Example: x 0, y 0, cx 10, cy 5 pass (0,0,9,1),
    /// (0,0,1,4), (10,0,-1,5) and (0,5,10,-1).
    /// </summary>
    internal static unsafe void hzf(WTL.ao* a, int x, int y, int cx, int cy, uint clrTopLeft, uint clrBottomRight)
    {
        hze(a, x, y, cx - 1, 1, clrTopLeft);
        hze(a, x, y, 1, cy - 1, clrTopLeft);
        hze(a, x + cx, y, -1, cy, clrBottomRight);
        hze(a, x, y + cy, cx, -1, clrBottomRight);
    }
    /// <summary>
    /// Converts the rect to origin and extent and frames it with the two colours.
    /// </summary>
    internal static unsafe void hzf(WTL.ao* a, tagRECT* lpRect, uint clrTopLeft, uint clrBottomRight)
    {
        var r = (int*)lpRect;
        hzf(a, r[0], r[1], r[2] - r[0], r[3] - r[1], clrTopLeft, clrBottomRight);
    }
    internal static unsafe WTL.vp* hzh(WTL.vp* a, HDC__* hDC)
    {
        *(HDC__**)a = hDC;
        return a;
    }
    /// <summary>
    /// Detaches the DC: returns the held handle and nulls the slot, so the wrapper no longer refers
    /// to it.
    /// </summary>
    internal static unsafe HDC__* hzi(WTL.vp* a)
    {
        HDC__* hdc2;

        var result = *(HDC__**)a;
        *(HDC__**)a = null;
        hdc2 = result;

        return hdc2;
    }
    /// <summary>
    /// Deletes the DC only when one is held, detaching it first so the slot is null afterward even
    /// though DeleteDC's result is ignored.
    /// </summary>
    internal static unsafe void hzj(WTL.vp* a)
    {
        if (*(HDC__**)a != null)
        {
            DeleteDC(hzi(a));
        }
    }
    internal static unsafe WTL.vo* hzk(WTL.vo* a, HBITMAP__* hBitmap)
    {
        *(HBITMAP__**)a = hBitmap;
        return a;
    }
    /// <summary>
    /// Same clear-on-success delete as hwb, applied to the bitmap handle.
    /// </summary>
    internal static unsafe int hzl(WTL.vo* a)
    {
        var num = DeleteObject(*(void**)a);

        if (num != 0)
        {
            *(void**)a = null;
        }

        var result = num;

        return result;
    }
    internal static unsafe void hzm(WTL.vo* a)
    {
    }
}
