/*
 * Converts packed colors between an RGB form and a packed hue, lightness and saturation form. It
 * also wraps GDI objects, COM pointer slots, SAFEARRAYs, tree iterators and trading-profile
 * fields, all reached through raw pointers and fixed byte offsets. Colors travel as uint with one
 * channel per byte: changergbluminance runs rgb2hlsp, shifts the lightness and saturation bytes,
 * and rebuilds the color through hls2rgbp, which calls hlsumration once per channel. Each Destroy
 * overload makes one call, either to another Destroy through a cast or to a helper. The tree
 * helpers for yt, yu and yx read the head node pointer at offset 24, and nodes keep their links at
 * offsets 0, 4 and 8.
 */
using System;
using System.Collections.Generic;
internal partial class Module1
{
    /// <summary>
    /// Returns hue in the low byte, lightness in the middle byte and saturation in the high byte,
    /// each scaled to 0..255; the input's low, middle and high bytes act as red, green and blue in
    /// the hue formula. Example: 0x0000FF gives max 255, min 0, lightness 0.5, saturation 1 and hue
    /// 360, and packs to 0xFF7FFF because 0.5*255 truncates to 127.
    /// </summary>
    internal static uint rgb2hlsp( uint rgb)
    {
        byte v = default;
        byte h = default;
        float delta = default;
        float @sum = default;
        float b = default;
        float l = default;
        float s = default;
        float r = default;
        float g = default;
        float bl = default;
        uint hls = default;

        byte i = default;
        byte j = default;
        byte k = default;

        byte m = default;
        byte n = default;
        byte q = default;



        // The nested blocks below put the smallest channel into h (through i, j and k) and the
        // largest into v (through n, m and q); each compares the middle and high bytes first, then
        // the low byte against that result.
        if (((byte)((rgb & 0xFF00) >> 8)) < ((byte)((rgb & 0xFF0000) >> 16)))
        {
            i = ((byte)((rgb & 0xFF00) >> 8));
        }
        else
        {
            i = ((byte)((rgb & 0xFF0000) >> 16));
        }
        if (((byte)(rgb & 0xFF)) < i)
        {
            k = ((byte)(rgb & 0xFF));
        }
        else
        {
            if (((byte)((rgb & 0xFF00) >> 8)) < ((byte)((rgb & 0xFF0000) >> 16)))
            {
                j = ((byte)((rgb & 0xFF00) >> 8));
            }
            else
            {
                j = ((byte)((rgb & 0xFF0000) >> 16));
            }
            k = j;
        }
        h = k;
        if (((byte)((rgb & 0xFF00) >> 8)) > ((byte)((rgb & 0xFF0000) >> 16)))
        {
            n = ((byte)((rgb & 0xFF00) >> 8));
        }
        else
        {
            n = ((byte)((rgb & 0xFF0000) >> 16));
        }
        if (((byte)(rgb & 0xFF)) > n)
        {
            q = ((byte)(rgb & 0xFF));
        }
        else
        {
            if (((byte)((rgb & 0xFF00) >> 8)) > ((byte)((rgb & 0xFF0000) >> 16)))
            {
                m = ((byte)((rgb & 0xFF00) >> 8));
            }
            else
            {
                m = ((byte)((rgb & 0xFF0000) >> 16));
            }
            q = m;
        }
        v = q;
        // delta is the channel spread and sum is twice the average, so l = sum/510 lies in 0..1;
        // for grey input (v == h) delta is zero, and s and g stay 0, so no division by delta
        // happens.
        delta = (float)((float)(v) - (float)(h));
        sum = (float)((float)(v) + (float)(h));
        l = (float)((float)(sum) / 510.0);
        s = (float)(0.0);
        g = (float)(0.0);
        if (!(v == h))
        {
            // Each ratio is (max − channel)/delta in 0..1 and is zero for the channel that is the
            // maximum; r comes from the low byte, b from the middle byte and bl from the high
            // byte.
            r = (float)((float)((float)(v - (byte)(rgb & 0xFF))) / (float)(delta));
            b = (float)((float)((float)(v - (byte)((rgb & 0xFF00) >> 8))) / (float)(delta));
            bl = (float)((float)((float)(v - (byte)((rgb & 0xFF0000) >> 16))) / (float)(delta));
            // Saturation divides the spread by sum for dark colors and by 510 − sum for light
            // ones, which keeps it within 0..1; at l exactly 0.5 both divisors equal 255.
            if (l <= 0.5)
            {
                s = (float)((float)(delta) / (float)(sum));
            }
            else
            {
                s = (float)((float)(delta) / (float)(510.0 - sum));
            }
            // The three tests are not exclusive: when channels tie for the maximum, the later test
            // overwrites g, so the high byte wins over the middle byte and the middle byte over
            // the low byte.
            if ((byte)(rgb & 0xFF) == v)
            {
                g = (float)(60.0 * (6.0 + bl - b));
            }
            if ((byte)((rgb & 0xFF00) >> 8) == v)
            {
                g = (float)(60.0 * (2.0 + r - bl));
            }
            if ((byte)((rgb & 0xFF0000) >> 16) == v)
            {
                g = (float)(60.0 * (4.0 + b - r));
            }
            // When the low byte is the maximum, the formula gives 300..420, so values above 360
            // drop by one turn; exactly 360 is kept and packs to hue byte 255, while 0 packs to 0.
            if (g > 360.0)
            {
                g = (float)(g - 360.0);
            }
        }
        // Each float is scaled by 255, truncated by the uint cast and masked to one byte; hue is
        // first mapped from degrees by *255/360.
        hls = (uint)(((uint)((g * 255.0) / 360.0)) & 0xFF) | ((((uint)(l * 255.0))) & 0xFF) << 8 | ((((uint)(s * 255.0))) & 0xFF) << 16;
        return hls;
    }

    /// <summary>
    /// Returns one channel byte for hue rh in degrees by moving between levels rm1 and rm2. The
    /// value rises from rm1 to rm2 over 0..60, holds rm2 until 180, falls back over 180..240 and
    /// stays rm1 from 240 up. Example: rh 480 wraps to 120 and yields rm2.
    /// </summary>
    internal static byte hlsumration( float rm1,  float rm2,  float rh)
    {
        // Only one turn is added or removed, which covers the −120..480 range that hls2rgbp
        // passes; exactly 360 is left unchanged and lands in the rm1 segment.
        if (rh > 360.0)
        {
            rh = (float)(rh - 360.0);
        }
        else
        {
            if (rh < 0.0)
            {
                rh = (float)(rh + 360.0);
            }
        }
        if (rh < 60.0)
        {
            rm1 = (float)(rm1 + (rm2 - rm1) * rh / 60.0);
        }
        else
        {
            if (rh < 180.0)
            {
                rm1 = rm2;
            }
            else
            {
                if (rh < 240.0)
                {
                    rm1 = (float)(rm1 + (rm2 - rm1) * (240.0 - rh) / 60.0);
                }
            }
        }
        // The level is scaled to 0..255 and truncated, so 0.996 becomes 254.
        byte hls_val = (byte)(((uint)(rm1 * 255.0)) & 0xFF);
        return hls_val;
    }

    /// <summary>
    /// Unpacks hue to degrees and lightness and saturation to 0..1, then builds each channel with
    /// hlsumration. The hue is shifted by +120 for the low byte, by 0 for the middle byte and by
    /// −120 for the high byte.
    /// </summary>
    internal static uint hls2rgbp( uint hls)
    {
        float h = default;
        float m1 = default;
        float m2 = default;
        float l = default;
        float s = default;
        uint rgb = default;

        h = (float)((float)(((float)((byte)(hls & 0xFF)) * 360)) / 255.0);
        l = (float)((float)((float)((byte)((hls & 0xFF00) >> 8))) / 255.0);
        s = (float)((float)((float)((byte)((hls & 0xFF0000) >> 16))) / 255.0);
        // With zero saturation, every channel takes the raw lightness byte, giving grey without
        // any interpolation.
        if (s == 0.0)
        {
            rgb = (uint)(((hls & 0xFF00) >> 8)) | ((uint)(((hls & 0xFF00) >> 8)) << 8) | ((uint)(((hls & 0xFF00) >> 8)) << 16);
        }
        else
        {
            // m2 is the upper level and m1 = 2l − m2 the lower one, so their average is the
            // lightness. Example: 0xFF7FFF gives l ≈ 0.498, s = 1, m2 ≈ 0.996 and m1 = 0; hue 360
            // yields 254 for the low byte and 0 for the others, so a round trip can lose one step
            // to truncation.
            if (l <= 0.5)
            {
                m2 = (float)(l + l * s);
            }
            else
            {
                m2 = (float)(l + s - l * s);
            }
            m1 = (float)((float)(2.0 * l) - m2);
            rgb = ((uint)(hlsumration(m1, m2, (float)(h + 120.0)))) | ((uint)(hlsumration(m1, m2, h)) << 8) | ((uint)(hlsumration(m1, m2, (float)(h - 120.0)))) << 16;
        }
        return rgb;
    }

    /// <summary>
    /// Adjusts lightness and saturation in the packed HLS form and converts back, passing the hue
    /// byte through. A positive percent moves the byte toward 255 by that share of the remaining
    /// gap, a negative one scales it to (100 + percent)%, and zero leaves it alone. Example:
    /// lightness 100 with +50 becomes 100 + 155*50/100 = 177, and with −50 becomes 50.
    /// </summary>
    internal static uint changergbluminance( uint rgb,  int percent_L,  int percent_S)
    {
        uint hls = default;
        byte l = default;
        byte s = default;
        byte h = default;

        hls = rgb2hlsp(rgb);
        h = (byte)(hls & 0xFF);
        l = (byte)((hls & 0xFF00) >> 8);
        s = (byte)((hls & 0xFF0000) >> 16);
        if (percent_L > 0)
        {
            // Integer division truncates each step; percents within −100..100 keep the result in
            // 0..255, while larger magnitudes wrap through the byte casts.
            l = (byte)(l + (byte)((((255 - l)) * percent_L) / 100));
        }
        else
        {
            {
                if (percent_L < 0)
                {
                    l = (byte)((l * ((percent_L + 100))) / 100);
                }
            }
        }
        if (percent_S > 0)
        {
            s = (byte)(s + (byte)((((255 - s)) * percent_S) / 100));
        }
        else
        {
            {
                if (percent_S < 0)
                {
                    s = (byte)((s * ((percent_S + 100))) / 100);
                }
            }
        }
        // Because both conversions truncate, even zero percents can shift a channel by one step,
        // as in the 0xFF to 0xFE round trip traced above.
        return hls2rgbp((uint)(h | ((uint)(l) << 8) | ((uint)(s) << 16)));
    }

    /// <summary>
    /// Changes the wrapper's pen color while it stays selected in the DC held at offset 4. The
    /// object stored at offset 8 is selected back first, which takes the wrapper's own object out
    /// of the DC before gxe and gxd work on it; gxd also gets the int at offset 12.
    /// </summary>
    internal static unsafe void SetPenColor( OD.CPenDC* a, uint crColor)
    {
        SelectObject(*(HDC__**)((nint)a + 4), *(void**)((nint)a + 8));
        gxe((WTL.wh*)a);
        // SelectObject returns the object it replaces, and that return is stored at offset 8 so
        // the next call can select it back.
        gxd((WTL.wh*)a, 0, *(int*)((nint)a + 12), crColor);
        *(void**)((nint)a + 8) = SelectObject(*(HDC__**)((nint)a + 4), (void*)gxc((WTL.wh*)a));
    }

    /// <summary>
    /// Uses the same swap as SetPenColor, but for a brush. uint.MaxValue selects a stock object
    /// through gxh, and any other value builds a colored brush through gxj. The object displaced by
    /// the final SelectObject is kept at offset 8.
    /// </summary>
    internal static unsafe void SetBrushColor( OD.CBrushDC* a, uint crColor)
    {
        SelectObject(*(HDC__**)((nint)a + 4), *(void**)((nint)a + 8));
        gxk((WTL.wi*)a);
        if (crColor == uint.MaxValue)
            gxh((WTL.wi*)a, (HBRUSH__*)GetStockObject(5));
        else
            gxj((WTL.wi*)a, crColor);
        *(void**)((nint)a + 8) = SelectObject(*(HDC__**)((nint)a + 4), (void*)gxi((WTL.wi*)a));
    }

    internal static unsafe HBRUSH__* GetBrush( OD.CBrushDC* a)
    {
        return *(HBRUSH__**)a;
    }

    internal static unsafe void Destroy( WTL.CAppModule* a)
    {
        gum((ATL.CComModule*)a);
    }

    /// <summary>
    /// GetObject fills the caller's struct from the handle in the wrapper's first field and returns
    /// the number of bytes written, or 0 on failure. The fixed count passed is the buffer size, so
    /// pLogFont must hold at least that many bytes; GetLogPen and GetLogBrush below follow the same
    /// rule.
    /// </summary>
    internal static unsafe int GetLogFont( WTL.wo* a, tagLOGFONTW* pLogFont)
    {
        return GetObject(*(void**)a, 92, (void*)pLogFont);
    }

    /// <summary>
    /// Uses the DC from the wrapper's first field and returns ExcludeClipRect's region-type result.
    /// </summary>
    internal static unsafe int DCExcludeClipRect( WTL.ao* a, int x1,  int y1,  int x2,  int y2)
    {
        return ExcludeClipRect(*(HDC__**)a, x1, y1, x2, y2);
    }

    internal static unsafe int GetLogPen( WTL.wh* a, tagLOGPEN* pLogPen)
    {
        return GetObject(*(void**)a, 16, (void*)pLogPen);
    }

    internal static unsafe int GetLogBrush( WTL.wi* a, tagLOGBRUSH* pLogBrush)
    {
        return GetObject(*(void**)a, 12, (void*)pLogBrush);
    }

    /// <summary>
    /// ehx runs on the held pointer while it is still present; the slot is then cleared, so a
    /// callee writing through the returned address stores into an empty slot.
    /// </summary>
    internal static unsafe ITS_MCStg.IMCContext** ReleaseAndGetAddress( cg* a)
    {
        ehx(a);
        *(void**)a = null;
        return (ITS_MCStg.IMCContext**)a;
    }

    /// <summary>
    /// Nulls the first pointer field and returns a so the call can be chained.
    /// </summary>
    internal static unsafe ci* InitNull( ci* a)
    {
        *(void**)a = null;
        return a;
    }

    /// <summary>
    /// Returns 1 only when the ints at offsets 0, 4 and 8 are all nonzero, otherwise 0; the
    /// &amp;&amp; chain stops at the first zero.
    /// </summary>
    internal static unsafe int AreAllSet( nq* a)
    {
        int result;
        if (*(int*)((nint)a + 8) != 0 && *(int*)((nint)a + 4) != 0 && *(int*)a != 0)
            result = 1;
        else
            result = 0;
        return result;
    }

    /// <summary>
    /// The archive's pointer type picks the overload at compile time, so load archives reach ghj
    /// and save archives reach ghk through SerializeRectImpl.
    /// </summary>
    internal static unsafe void SerializeRect( tagRECT* _obj, mcstg_helpers.CMCStgLoadArhive* _arch)
    {
        SerializeRectImpl(_obj, _arch);
    }

    internal static unsafe void SerializeRect( tagRECT* _obj, mcstg_helpers.CMCStgSaveArhive* _arch)
    {
        SerializeRectImpl(_obj, _arch);
    }

    internal static unsafe void SerializeRectImpl( tagRECT* _obj, mcstg_helpers.CMCStgLoadArhive* _arch)
    {
        ghj(_arch, _obj);
    }

    internal static unsafe void SerializeRectImpl( tagRECT* _obj, mcstg_helpers.CMCStgSaveArhive* _arch)
    {
        ghk(_arch, _obj);
    }

    internal static unsafe void Destroy( std.zk* a)
    {
        hcm((std.yt*)a);
    }

    internal static unsafe void Destroy( std.zl* a)
    {
        hcp((std.yu*)a);
    }

    internal static unsafe void Destroy( ATL.zm* a)
    {
        Destroy((ATL.zo*)a);
    }

    /// <summary>
    /// The shared count sits 4 bytes into the object, after its first field.
    /// </summary>
    internal static unsafe void Destroy( boost.zn* a)
    {
        ibq((boost.detail.shared_count*)((nint)a + 4));
    }

    internal static unsafe void Destroy( ATL.zo* a)
    {
        Destroy((ATL.aag*)a);
    }

    internal static unsafe void Destroy( WTLControls.NumberEditors.CNaturalNumbersEditorCtrl* a)
    {
        gzy((WTLControls.NumberEditors.CNumberEditCtrl*)a);
    }

    internal static unsafe void Destroy( WTL.CButtonEx* a)
    {
        Destroy((WTL.aai*)a);
    }

    /// <summary>
    /// One second is 1/86400 of a day, about 1.157e-5, so multiplying a count of seconds by bwc
    /// gives days.
    /// </summary>
    internal static void InitOneSecondInDays()
    {
        bwc = 1.0 / 86400.0;
    }

    internal static unsafe void Destroy( ATL.zp* a)
    {
        Destroy((ATL.zq*)a);
    }

    internal static unsafe void Destroy( WTLControls.CActualCalendar* a)
    {
        Destroy((ATL.zp*)a);
    }

    internal static unsafe void Destroy( ATL.zq* a)
    {
        Destroy((ATL.aam*)a);
    }

    internal static unsafe void Destroy( std.zr* a)
    {
        hcz((std.yx*)a);
    }

    /// <summary>
    /// Writes fields at fixed offsets: the action derived from Type at 0, Qty at 12, and 1 at
    /// offsets 4, 8 and 48. The int, double and long slots at 16 through 40 and the double at 56
    /// are set to zero.
    /// </summary>
    internal static unsafe void InitOrderPlacer( ForexBoard.COrderPlacer* a, int Qty,  ForexBoard.eFXOrderType Type)
    {
        *(ITS_TradingPluginAPI.MTPA_OrdrActn*)a = GetOrderAction(a, Type);
        *(int*)((nint)a + 4) = 1;
        *(int*)((nint)a + 8) = 1;
        *(int*)((nint)a + 12) = Qty;
        *(double*)((nint)a + 16) = 0.0;
        *(double*)((nint)a + 24) = 0.0;
        *(int*)((nint)a + 32) = 0;
        *(int*)((nint)a + 36) = 0;
        *(long*)((nint)a + 40) = 0L;
        *(int*)((nint)a + 48) = 1;
        *(double*)((nint)a + 56) = 0.0;
    }

    /// <summary>
    /// Maps only buy and sell; any other Type falls through the switch and returns the enum's
    /// default zero value.
    /// </summary>
    internal static unsafe ITS_TradingPluginAPI.MTPA_OrdrActn GetOrderAction( ForexBoard.COrderPlacer* a,  ForexBoard.eFXOrderType Type)
    {
        ITS_TradingPluginAPI.MTPA_OrdrActn result = default;
        switch ( Type )
        {
        case ForexBoard.eFXOrderType.FXOT_BUY:
            result = ITS_TradingPluginAPI.MTPA_OrdrActn.MTPA_OA_BUY;
            break;
        case ForexBoard.eFXOrderType.FXOT_SELL:
            result = ITS_TradingPluginAPI.MTPA_OrdrActn.MTPA_OA_SELL;
            break;
        }
        return result;
    }

    internal static unsafe void Destroy( ATL.zt* a)
    {
        hqq((ATL.vj*)a);
    }

    internal static unsafe void Destroy( ForexBoard.COrderConfirmationDlg.CCtrlsLayout* a)
    {
        Destroy((std.zu*)((nint)a + 12));
    }

    internal static unsafe void Destroy( WTLControls.CGTDCalendar* a)
    {
        Destroy((WTLControls.CActualCalendar*)a);
    }

    internal static unsafe void Destroy( WTLControls.CButtonSTForBuyAction* a)
    {
        hys((CButtonST*)a);
    }

    internal static unsafe void Destroy( WTLControls.CButtonSTForSellAction* a)
    {
        hys((CButtonST*)a);
    }

    internal static unsafe void Destroy( std.zu* a)
    {
        hcw((std.zc*)a);
    }

    /// <summary>
    /// Returns the address of the member at offset 28 rather than a pointer loaded from it;
    /// GetProfileList and GetFilteredProfileList use the same address as a CTradingProfiles.
    /// </summary>
    internal static unsafe ForexBoard.IProfiles* GetProfiles( ForexBoard.CFXTTrading* a)
    {
        return (ForexBoard.IProfiles*)((nint)a + 28);
    }

    /// <summary>
    /// Compares at most the first 10 characters of what enn yields for each argument,
    /// case-insensitively. Strings that agree in those 10 characters are not less, so "abcdefghij1"
    /// and "ABCDEFGHIJ0" order as equal.
    /// </summary>
    internal static unsafe bool IsLessIgnoreCase( _bstr_t* elem1, _bstr_t* elem2)
    {
        return strnicmp(enn(elem1), enn(elem2), 10u) < 0;
    }

    internal static unsafe int GetProfileList( ForexBoard.CFXTTrading* a, tagVARIANT* List)
    {
        return ihh((ForexBoard.CTradingProfiles*)((nint)a + 28), List);
    }

    /// <summary>
    /// Passes the _bstr_t at offset 88 to ihi together with the profile member and the output list.
    /// </summary>
    internal static unsafe int GetFilteredProfileList( ForexBoard.CFXTTrading* a, tagVARIANT* List)
    {
        return ihi((ForexBoard.CTradingProfiles*)((nint)a + 28), (_bstr_t*)((nint)a + 88), List);
    }

    /// <summary>
    /// The name accessors address fields relative to a − 4, so this field is at a + 80. A null
    /// pValue returns the fixed failure code without writing anything; otherwise ehm fills *pValue
    /// and 0 is returned.
    /// </summary>
    internal static unsafe int GetProfileName( ForexBoard.CFXTTrading* a, char** pValue)
    {
        if ( pValue == null )
            return -2147467261;
        *pValue = ehm((_bstr_t*)((nint)a - 4 + 84), true);
        return 0;
    }

    /// <summary>
    /// Stores Value into the field GetProfileName reads. Only a nonzero NeedSetProfile then calls
    /// hbs on a − 4, and the result is 0 either way.
    /// </summary>
    internal static unsafe int SetProfileName( ForexBoard.CFXTTrading* a, char* Value, int NeedSetProfile)
    {
        edf((_bstr_t*)((nint)a - 4 + 84), Value);
        if ( NeedSetProfile != 0 )
            hbs((ForexBoard.CFXTTrading*)((nint)a - 4));
        return 0;
    }

    /// <summary>
    /// Same pattern as GetProfileName, with the field at a + 84.
    /// </summary>
    internal static unsafe int GetFilterName( ForexBoard.CFXTTrading* a, char** pValue)
    {
        if ( pValue == null )
            return -2147467261;
        *pValue = ehm((_bstr_t*)((nint)a - 4 + 88), true);
        return 0;
    }

    /// <summary>
    /// Same pattern, with the field at a + 88, which SetOptionName writes.
    /// </summary>
    internal static unsafe int GetOptionName( ForexBoard.CFXTTrading* a, char** pValue)
    {
        if ( pValue == null )
            return -2147467261;
        *pValue = ehm((_bstr_t*)((nint)a - 4 + 92), true);
        return 0;
    }

    internal static unsafe int SetOptionName( ForexBoard.CFXTTrading* a, char* Value)
    {
        edf((_bstr_t*)((nint)a - 4 + 92), Value);
        return 0;
    }

    internal static unsafe ATL.vl* InitNull( ATL.vl* a)
    {
        *(void**)a = null;
        return a;
    }

    /// <summary>
    /// Forwards to DestroySafeArray, which keeps the pointer if unlocking or destroying fails.
    /// </summary>
    internal static unsafe void Destroy( ATL.vl* a)
    {
        DestroySafeArray(a);
    }

    internal static unsafe tagSAFEARRAY* GetSafeArray( ATL.vl* a)
    {
        return *(tagSAFEARRAY**)a;
    }

    internal static unsafe void Destroy( zy* a)
    {
        hei(a);
    }

    internal static unsafe ITS_TradingCenter.ITC_TradingProfile* GetTradingProfile( zy* a)
    {
        return *(ITS_TradingCenter.ITC_TradingProfile**)a;
    }

    /// <summary>
    /// A null pointer goes to _com_issue_error, which raises a COM error instead of returning, so a
    /// value returned here is never null; the other GetChecked overloads do the same.
    /// </summary>
    internal static unsafe ITS_TradingCenter.ITC_TradingProfile* GetChecked( zy* a)
    {
        if ( *(void**)a == null )
            _com_issue_error(-2147467261);
        return *(ITS_TradingCenter.ITC_TradingProfile**)a;
    }

    /// <summary>
    /// The vector is empty when gnk returns zero.
    /// </summary>
    internal static unsafe bool IsEmpty( std.ti* a)
    {
        return gnk(a) == 0u;
    }

    internal static unsafe zw* InitNull( zw* a)
    {
        *(void**)a = null;
        return a;
    }

    /// <summary>
    /// cp's raw pointer is copied into a before hek runs, so hek acts on the object both slots now
    /// hold; Destroy and ReleaseAndGetAddress call hej instead.
    /// </summary>
    internal static unsafe zw* InitCopy( zw* a,  zw* cp)
    {
        *(void**)a = *(void**)cp;
        hek(a);
        return a;
    }

    internal static unsafe void Destroy( zw* a)
    {
        hej(a);
    }

    /// <summary>
    /// hej runs on the held pointer before the slot is nulled for the callee to fill.
    /// </summary>
    internal static unsafe ITS_TradingCenter.ITC_TradingProfileS** ReleaseAndGetAddress( zw* a)
    {
        hej(a);
        *(void**)a = null;
        return (ITS_TradingCenter.ITC_TradingProfileS**)a;
    }

    /// <summary>
    /// Same copy pattern as the zw overload, with hem after copying and hel in Destroy.
    /// </summary>
    internal static unsafe zv* InitCopy( zv* a,  zv* cp)
    {
        *(void**)a = *(void**)cp;
        hem(a);
        return a;
    }

    internal static unsafe void Destroy( zv* a)
    {
        hel(a);
    }

    internal static unsafe ITS_TradingCenter.ITradingCenter* GetChecked( aab* a)
    {
        if ( *(void**)a == null )
            _com_issue_error(-2147467261);
        return *(ITS_TradingCenter.ITradingCenter**)a;
    }

    internal static unsafe ITS_TradingCenter.ITC_TradingInfoContext* GetChecked( aac* a)
    {
        if ( *(void**)a == null )
            _com_issue_error(-2147467261);
        return *(ITS_TradingCenter.ITC_TradingInfoContext**)a;
    }

    /// <summary>
    /// Begin starts at the leftmost node, read from the head node's left link; End below uses the
    /// head node at offset 24 itself.
    /// </summary>
    internal static unsafe std.yt.iterator* Begin( std.yt* a,  std.yt.iterator* b)
    {
        InitIterator(b, *LeftMost(a), a);
        return b;
    }

    internal static unsafe std.yt.iterator* End( std.yt* a,  std.yt.iterator* b)
    {
        InitIterator(b, *(std.abb._Node**)((nint)a + 24), a);
        return b;
    }

    /// <summary>
    /// Inverts Equal, so an invalid iterator pair triggers _invalid_parameter_noinfo here as well.
    /// </summary>
    internal static unsafe bool NotEqual( std.yt.const_iterator* a,  std.yt.const_iterator* _Right)
    {
        return !Equal(a, _Right);
    }

    internal static unsafe void Destroy( ATL.aag* a)
    {
        hyk((ATL.CWndProcThunk*)((nint)a + 8));
    }

    internal static unsafe void Destroy( WTL.aai* a)
    {
        hct((WTL.aaj*)a);
    }

    internal static unsafe void Destroy( ATL.aam* a)
    {
        hyk((ATL.CWndProcThunk*)((nint)a + 8));
    }

    /// <summary>
    /// Reads the element count kept at offset 28, the same slot that ClearTree zeroes for yt.
    /// </summary>
    internal static unsafe uint Size( std.yx* a)
    {
        return *(uint*)((nint)a + 28);
    }

    internal static unsafe zs* InitNull( zs* a)
    {
        *(void**)a = null;
        return a;
    }

    /// <summary>
    /// Same copy pattern as the zw overload, with hfm after copying and hfl in Destroy and
    /// ReleaseAndGetAddress.
    /// </summary>
    internal static unsafe zs* InitCopy( zs* a,  zs* cp)
    {
        *(void**)a = *(void**)cp;
        hfm(a);
        return a;
    }

    internal static unsafe void Destroy( zs* a)
    {
        hfl(a);
    }

    internal static unsafe ITS_TradingCenter.ITC_ATMTrading** ReleaseAndGetAddress( zs* a)
    {
        hfl(a);
        *(void**)a = null;
        return (ITS_TradingCenter.ITC_ATMTrading**)a;
    }

    internal static unsafe ITS_TradingCenter.ITC_ATMTrading* GetChecked( zs* a)
    {
        if ( *(void**)a == null )
            _com_issue_error(-2147467261);
        return *(ITS_TradingCenter.ITC_ATMTrading**)a;
    }

    internal static unsafe aao* InitNull( aao* a)
    {
        *(void**)a = null;
        return a;
    }

    internal static unsafe void Destroy( aao* a)
    {
        hfn(a);
    }

    internal static unsafe ITS_TradingCenter.ITC_ManualTradingInfo** ReleaseAndGetAddress( aao* a)
    {
        hfn(a);
        *(void**)a = null;
        return (ITS_TradingCenter.ITC_ManualTradingInfo**)a;
    }

    internal static unsafe void Destroy( aap* a)
    {
        hfo(a);
    }

    internal static unsafe ITS_TradingCenter.ITC_ManualTrading* GetChecked( aap* a)
    {
        if ( *(void**)a == null )
            _com_issue_error(-2147467261);
        return *(ITS_TradingCenter.ITC_ManualTrading**)a;
    }

    internal static unsafe std.ti* AsVector( boost.foreach_detail_.aaq* a)
    {
        return (std.ti*)a;
    }

    /// <summary>
    /// Reports empty when the int at offset 24 is zero.
    /// </summary>
    internal static unsafe bool IsEmpty( std.mm* a)
    {
        return *(int*)((nint)a + 24) == 0;
    }

    /// <summary>
    /// The chains end at helpers: aar→aax→abb→abf reaches hes, aat→aay→abc→abg reaches hev,
    /// aau→aaz→abd→abh reaches hfb, and aaw→aba→abe→abi reaches hfi.
    /// </summary>
    internal static unsafe void Destroy( std.aar* a)
    {
        Destroy((std.aax*)a);
    }

    internal static unsafe void Destroy( std.aas* a)
    {
        liq((std.hv*)((nint)a + 4));
    }

    internal static unsafe void Destroy( std.aat* a)
    {
        Destroy((std.aay*)a);
    }

    internal static unsafe void Destroy( ATL.aak* a)
    {
        hym((ATL.vh*)a);
    }

    internal static unsafe void Destroy( std.aau* a)
    {
        Destroy((std.aaz*)a);
    }

    internal static unsafe void Destroy( std.aav* a)
    {
        // The _bstr_t sits at offset 4, after the key that InitPair writes at offset 0.
        fay((_bstr_t*)((nint)a + 4));
    }

    internal static unsafe void Destroy( std.aaw* a)
    {
        Destroy((std.aba*)a);
    }

    internal static unsafe void Destroy( std.aax* a)
    {
        Destroy((std.abb*)a);
    }

    internal static unsafe void Destroy( std.aay* a)
    {
        Destroy((std.abc*)a);
    }

    internal static unsafe void Destroy( std.aaz* a)
    {
        Destroy((std.abd*)a);
    }

    internal static unsafe void Destroy( std.aba* a)
    {
        Destroy((std.abe*)a);
    }

    internal static unsafe void Destroy( std.abb* a)
    {
        Destroy((std.abf*)a);
    }

    internal static unsafe void Destroy( std.abc* a)
    {
        Destroy((std.abg*)a);
    }

    internal static unsafe void Destroy( std.abd* a)
    {
        Destroy((std.abh*)a);
    }

    internal static unsafe void Destroy( std.abe* a)
    {
        Destroy((std.abi*)a);
    }

    internal static unsafe void Destroy( std.abf* a)
    {
        hes((std.abm*)a);
    }

    internal static unsafe void Destroy( std.abg* a)
    {
        hev((std.abo*)a);
    }

    internal static unsafe void Destroy( std.abh* a)
    {
        hfb((std.abp*)a);
    }

    internal static unsafe void Destroy( std.abi* a)
    {
        hfi((std.abr*)a);
    }

    /// <summary>
    /// Returns 0 for a null array without calling anything. Otherwise it unlocks first, destroys
    /// only if unlocking returned a non-negative HRESULT, and nulls the stored pointer only after a
    /// successful destroy; any failure leaves the pointer set and returns the failing code.
    /// </summary>
    internal static unsafe int DestroySafeArray( ATL.vl* a)
    {
        int result = 0;
        if ( *(tagSAFEARRAY**)a != null )
        {
            result = UnlockSafeArray(a);
            if ( result >= 0 )
            {
                result = SafeArrayDestroy(*(tagSAFEARRAY**)a);
                if ( result >= 0 )
                    *(tagSAFEARRAY**)a = null;
            }
        }
        return result;
    }

    internal static unsafe _GUID* GetInterfaceId()
    {
        return hga();
    }

    /// <summary>
    /// The head node's left link holds the leftmost element, and RightMost reads its right link in
    /// the same way.
    /// </summary>
    internal static unsafe std.abb._Node** LeftMost( std.yt* a)
    {
        return LeftNode(*(std.abb._Node**)((nint)a + 24));
    }

    internal static unsafe std.yu.iterator* End( std.yu* a,  std.yu.iterator* b)
    {
        hht(b, *(std.abc._Node**)((nint)a + 24), a);
        return b;
    }

    internal static unsafe std.yt.iterator* InitIterator( std.yt.iterator* a,  std.abb._Node* _Pnode,  std.yt* _Plist)
    {
        InitConstIterator((std.yt.const_iterator*)a, _Pnode, _Plist);
        return a;
    }

    /// <summary>
    /// The node is stored at offset 4 before the null-list check. A null _Plist triggers
    /// _invalid_parameter_noinfo, and ezj then ties the iterator to the list.
    /// </summary>
    internal static unsafe std.yt.const_iterator* InitConstIterator( std.yt.const_iterator* a,  std.abb._Node* _Pnode,  std.yt* _Plist)
    {
        InitIteratorBase((std.abt*)a);
        *(std.abb._Node**)((nint)a + 4) = _Pnode;
        if ( _Plist == null )
            _invalid_parameter_noinfo();
        ezj((std._Iterator_base_aux*)a, (std._Container_base_aux*)_Plist);
        return a;
    }

    /// <summary>
    /// Both iterators must pass eyz and eyc, or _invalid_parameter_noinfo is called; they are then
    /// equal when they hold the same node pointer at offset 4. The yu and yx overloads below repeat
    /// this check.
    /// </summary>
    internal static unsafe bool Equal( std.yt.const_iterator* a,  std.yt.const_iterator* _Right)
    {
        if ( !eyz((std._Iterator_base_aux*)a) || !eyc((std._Iterator_base_aux*)a, (std._Iterator_base_aux*)_Right) )
        {
            _invalid_parameter_noinfo();
        }
        return *(void**)((nint)a + 4) == *(void**)((nint)_Right + 4);
    }

    internal static unsafe std.abb._Node* GetNode( std.yt.const_iterator* a)
    {
        return *(std.abb._Node**)((nint)a + 4);
    }

    internal static unsafe appearance_settings.eAppearanceSettings* GetKey( std.abe._Node* _Pnode)
    {
        return hhq(hhi(_Pnode));
    }

    internal static unsafe std.yx.iterator* End( std.yx* a,  std.yx.iterator* b)
    {
        hhv(b, *(std.abe._Node**)((nint)a + 24), a);
        return b;
    }

    /// <summary>
    /// hhn locates the node for _Keyval and hhv wraps it in b; End uses hhv on the head node in the
    /// same way.
    /// </summary>
    internal static unsafe std.yx.iterator* Find( std.yx* a,  std.yx.iterator* b,  appearance_settings.eAppearanceSettings* _Keyval)
    {
        hhv(b, hhn(a, _Keyval), a);
        return b;
    }

    internal static unsafe std.abq* Construct( std.abq* a)
    {
        return a;
    }

    /// <summary>
    /// Orders keys by their enum values alone; a plays no part.
    /// </summary>
    internal static unsafe bool IsLess( std.zi* a,  appearance_settings.eAppearanceSettings* _Left,  appearance_settings.eAppearanceSettings* _Right)
    {
        return *_Left < *_Right;
    }

    /// <summary>
    /// Checks the iterator with eyz, then requires its element pointer at offset 4 to lie below the
    /// pointer at offset 16 of what ewu returns. A pointer at or past that bound calls
    /// _invalid_parameter_noinfo before the element is returned.
    /// </summary>
    internal static unsafe _bstr_t* CheckedDereference( std.th* a)
    {
        if ( !eyz((std._Iterator_base_aux*)a) )
            _invalid_parameter_noinfo();
        if ( *(_bstr_t**)((nint)a + 4) >= *(_bstr_t**)((nint)ewu((std._Iterator_base_aux*)a) + 16) )
            _invalid_parameter_noinfo();
        return *(_bstr_t**)((nint)a + 4);
    }

    internal static unsafe bool Equal( std.yu.const_iterator* a,  std.yu.const_iterator* _Right)
    {
        if ( !eyz((std._Iterator_base_aux*)a) || !eyc((std._Iterator_base_aux*)a, (std._Iterator_base_aux*)_Right) )
        {
            _invalid_parameter_noinfo();
        }
        return *(void**)((nint)a + 4) == *(void**)((nint)_Right + 4);
    }

    internal static unsafe std.abc._Node* GetNode( std.yu.const_iterator* a)
    {
        return *(std.abc._Node**)((nint)a + 4);
    }

    internal static unsafe std.aav* Dereference( std.yx.iterator* a)
    {
        return hhx((std.yx.const_iterator*)a);
    }

    internal static unsafe bool Equal( std.yx.const_iterator* a,  std.yx.const_iterator* _Right)
    {
        if ( !eyz((std._Iterator_base_aux*)a) || !eyc((std._Iterator_base_aux*)a, (std._Iterator_base_aux*)_Right) )
        {
            _invalid_parameter_noinfo();
        }
        return *(void**)((nint)a + 4) == *(void**)((nint)_Right + 4);
    }

    internal static unsafe std.abe._Node* GetNode( std.yx.const_iterator* a)
    {
        return *(std.abe._Node**)((nint)a + 4);
    }

    /// <summary>
    /// Copies the key by value to offset 0, then eop sets the _bstr_t at offset 4 from _Val2.
    /// </summary>
    internal static unsafe std.aav* InitPair( std.aav* a,  appearance_settings.eAppearanceSettings* _Val1,  _bstr_t* _Val2)
    {
        *(appearance_settings.eAppearanceSettings*)a = *_Val1;
        eop((_bstr_t*)((nint)a + 4), _Val2);
        return a;
    }

    internal static unsafe std.abt* InitIteratorBase( std.abt* a)
    {
        InitIteratorBase((std.abu*)a);
        return a;
    }

    internal static unsafe std.abu* InitIteratorBase( std.abu* a)
    {
        ezg((std._Iterator_base_aux*)a);
        return a;
    }

    internal static unsafe int UnlockSafeArray( ATL.vl* a)
    {
        return SafeArrayUnlock(*(tagSAFEARRAY**)a);
    }

    /// <summary>
    /// The nil flag is a byte at offset 65 in abb nodes and at offset 45 in abc nodes; the returned
    /// pointer lets callers read or set it.
    /// </summary>
    internal static unsafe sbyte* IsNil( std.abb._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 65);
    }

    /// <summary>
    /// Node links are left at offset 0, parent at 4 and right at 8, and abc nodes use the same
    /// offsets.
    /// </summary>
    internal static unsafe std.abb._Node** LeftNode( std.abb._Node* _Pnode)
    {
        return (std.abb._Node**)_Pnode;
    }

    internal static unsafe std.abb._Node** ParentNode( std.abb._Node* _Pnode)
    {
        return (std.abb._Node**)((nint)_Pnode + 4);
    }

    internal static unsafe std.abb._Node** RightNode( std.abb._Node* _Pnode)
    {
        return (std.abb._Node**)((nint)_Pnode + 8);
    }

    /// <summary>
    /// hif runs on the node that hij yields; that slot and the leftmost and rightmost links then
    /// point back to the head, and the count becomes 0. Afterwards LeftMost returns the head, so
    /// Begin and End build iterators on the same node.
    /// </summary>
    internal static unsafe void ClearTree( std.yt* a)
    {
        hif(a, *hij(a));
        *hij(a) = *(std.abb._Node**)((nint)a + 24);
        *(uint*)((nint)a + 28) = 0;
        *LeftMost(a) = *(std.abb._Node**)((nint)a + 24);
        *RightMost(a) = *(std.abb._Node**)((nint)a + 24);
    }

    internal static unsafe std.abb._Node** RightMost( std.yt* a)
    {
        return RightNode(*(std.abb._Node**)((nint)a + 24));
    }

    /// <summary>
    /// Returns a unchanged without reading b; Construct above also just returns a.
    /// </summary>
    internal static unsafe std.abk* Assign( std.abk* a,  std.abk* b)
    {
        return a;
    }

    /// <summary>
    /// Frees the node with delete; count does not change what is freed.
    /// </summary>
    internal static unsafe void Deallocate( std.abw* a,  std.abb._Node* _Ptr,  uint count)
    {
        delete((void*)_Ptr);
    }

    internal static unsafe void DestroyElement( std.abx* a,  std.abb._Node** _Ptr)
    {
        hmc(_Ptr);
    }

    internal static unsafe sbyte* IsNil( std.abc._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 45);
    }

    internal static unsafe std.abc._Node** LeftNode( std.abc._Node* _Pnode)
    {
        return (std.abc._Node**)_Pnode;
    }

    internal static unsafe std.abc._Node** ParentNode( std.abc._Node* _Pnode)
    {
        return (std.abc._Node**)((nint)_Pnode + 4);
    }

    internal static unsafe std.abc._Node** RightNode( std.abc._Node* _Pnode)
    {
        return (std.abc._Node**)((nint)_Pnode + 8);
    }

    /// <summary>
    /// Builds the yu begin iterator with hht from the node hip yields, matching End above, which
    /// passes the head at offset 24.
    /// </summary>
    internal static unsafe std.yu.iterator* Begin( std.yu* a,  std.yu.iterator* b)
    {
        hht(b, *hip(a), a);
        return b;
    }

    internal static unsafe std.abc._Node** RightMost( std.yu* a)
    {
        return RightNode(*(std.abc._Node**)((nint)a + 24));
    }

    internal static unsafe std.abn* Assign( std.abn* a,  std.abn* b)
    {
        return a;
    }

    internal static unsafe void Deallocate( std.abz* a,  std.abc._Node* _Ptr,  uint count)
    {
        delete((void*)_Ptr);
    }

    internal static unsafe void DestroyElement( std.aca* a,  std.abc._Node** _Ptr)
    {
        hmd(_Ptr);
    }

    /// <summary>
    /// Only runs hit on the iterator; no node or list is set here.
    /// </summary>
    internal static unsafe std.yt.const_iterator* InitConstIterator( std.yt.const_iterator* a)
    {
        hit(a);
        return a;
    }
}
