/*
 * Stores values under a per-user registry key as Base64 text of their BinaryFormatter
 * serialization and reads them back. Each value is written as a string, and loading reverses the
 * encoding and casts to the requested type. A missing or empty value yields the caller's default.
 * The overloads without a key use the product's root key.
 */
using System;
using Microsoft.Win32;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using ProductPathInfo;

namespace PortfolioCommon
{
    public static class RegistryUtils
    {
        /// <summary>
        /// Resolves to Software\&lt;company&gt;\&lt;product&gt;\MCPortfolio under
        /// HKEY_CURRENT_USER.
        /// </summary>
        public static readonly string SubKeyPath = String.Format("Software\\{0}\\{1}\\MCPortfolio", ProductPathInfo.ProductPathInfo.CompanyName, ProductPathInfo.ProductPathInfo.ProductName);

        static RegistryKey HCU_Key
        {
            // Each access opens the key, creating it if absent, and returns a new RegistryKey
            // object.
            get{ return Registry.CurrentUser.CreateSubKey(SubKeyPath);}
        }

        public static RegistryKey SubKey(string _path)
        {
            return HCU_Key.CreateSubKey(_path);
        }

        static string Save(Object _obj)
        {
            // Going to use a memory stream here, 
            // but would work just as well for disk. 
            MemoryStream _MemStream = new MemoryStream();

            // Create a binary formatter, then serialize the 
            // object to the memory stream. 
            BinaryFormatter _BinForm = new BinaryFormatter();
            _BinForm.Serialize(_MemStream, _obj);
            // GetBuffer returns the whole internal buffer, which can extend past the written
            // bytes. Deserialize stops at the end of the object graph, so the trailing bytes are
            // not read back.
            return Convert.ToBase64String(_MemStream.GetBuffer());
        }

        static object Load(string _data)
        {
            MemoryStream _MemStream = new MemoryStream(Convert.FromBase64String(_data));
            BinaryFormatter _BinForm = new BinaryFormatter();
            return _BinForm.Deserialize(_MemStream);
        }

        public static void SaveParam<T>(string key_name, T _obj)
        {
            SaveParam<T>(HCU_Key, key_name, _obj);
        }

        public static T LoadParam<T>(string key_name,T default_val)
        {
         return LoadParam<T>(HCU_Key,key_name,default_val);   
        }

        public static void SaveParam<T>(RegistryKey _key, string key_name, T _obj)
        {
            _key.SetValue(key_name, Save(_obj));
        }

        public static T LoadParam<T>(RegistryKey _key,string key_name, T default_val)
        {
            // A missing value falls back to String.Empty, so both a missing and an empty value
            // return default_val.
            string val = _key.GetValue(key_name,String.Empty).ToString();
            if (String.IsNullOrEmpty(val))
                return default_val;
            // Throws InvalidCastException if the stored object is not a T.
            return (T)Load(val);
        }
    }
}
