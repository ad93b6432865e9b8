/*
 * Converts symbol info to and from text of the form name|category|exchange|currency, with
 * categories and currencies written as enum names. asStruct marks every field unsupported except
 * big point value, min move and price scale.
 */
using System;
using ATPluginInterfaceInterop;

namespace PaperTrading.Plugin
{
    public class SymbolInfo
    {
        public static MTPA_MCSymbolInfo2 asStruct(string SymbolName)
        {
            // The text must split into at least four pipe-separated tokens. Fewer tokens throw
            // IndexOutOfRangeException, and an unknown category or currency name makes Enum.Parse
            // throw ArgumentException.
            var tokens = SymbolName.Split(Utils.DELIMETER);
            MTPA_MCSymbolInfo2 info = new MTPA_MCSymbolInfo2();
            info.SymbolName = tokens[0];
            info.SymbolCategory = (MTPA_MCSymbolCategories)Enum.Parse(typeof(MTPA_MCSymbolCategories), tokens[1]);
            info.SymbolExchange = tokens[2];
            info.SymbolCurrency = (MTPA_MCSymbolCurrency)Enum.Parse(typeof(MTPA_MCSymbolCurrency), tokens[3]);
            // The three excluded fields are reported as supported, but asStruct leaves them at
            // their default values.
            info.UnsupportedFields = MTPA_SymbolFields.MTPA_SMF_ALL_FIELDS & ~(MTPA_SymbolFields.MTPA_SMF_BIG_POINT_VALUE | MTPA_SymbolFields.MTPA_SMF_MIN_MOVE | MTPA_SymbolFields.MTPA_SMF_PRICE_SCALE);

            return info;
        }
        public static string asString(MTPA_MCSymbolInfo2 SymbolInfo)
        {
            // Category and currency are written as enum names, so asStruct can parse them back;
            // the same delimiter is used both ways.
            string res = SymbolInfo.SymbolName;
            res += Utils.DELIMETER;
            res += SymbolInfo.SymbolCategory.ToString();
            res += Utils.DELIMETER;
            res += SymbolInfo.SymbolExchange;
            res += Utils.DELIMETER;
            res += SymbolInfo.SymbolCurrency;
            return res;
        }
    }
}
