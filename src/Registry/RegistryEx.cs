using System;
using System.Collections.Generic;
using System.Linq;
using MediaWiki.Common;
using Microsoft.Win32;

namespace MediaWiki.MediaWikiConverter.Utilities.Registry
{
    /// <summary>
    /// Utility object / methods for working with the System's registry
    /// </summary>
    public static class RegistryEx
    {
        /// <summary>
        /// HKEY_CLASSES_ROOT
        /// </summary>
        public static readonly RegistryKeyEx ClassesRoot = new RegistryKeyEx(RegistryHive.ClassesRoot, "HKEY_CLASSES_ROOT");

        /// <summary>
        /// HKEY_CURRENT_CONFIG
        /// </summary>
        public static readonly RegistryKeyEx CurrentConfig = new RegistryKeyEx(RegistryHive.CurrentConfig, "HKEY_CURRENT_CONFIG");

        /// <summary>
        /// HKEY_CURRENT_USER
        /// </summary>
        public static readonly RegistryKeyEx CurrentUser = new RegistryKeyEx(RegistryHive.CurrentUser, "HKEY_CURRENT_USER");

        /// <summary>
        /// HKEY_DYN_DATA
        /// </summary>
        public static readonly RegistryKeyEx DynData = new RegistryKeyEx(RegistryHive.DynData, "HKEY_DYN_DATA");

        /// <summary>
        /// HKEY_LOCAL_MACHINE
        /// </summary>
        public static readonly RegistryKeyEx LocalMachine = new RegistryKeyEx(RegistryHive.LocalMachine, "HKEY_LOCAL_MACHINE");

        /// <summary>
        /// HKEY_PERFORMANCE_DATA
        /// </summary>
        public static readonly RegistryKeyEx PerformanceData = new RegistryKeyEx(RegistryHive.PerformanceData, "HKEY_PERFORMANCE_DATA");

        /// <summary>
        /// HKEY_USERS
        /// </summary>
        public static readonly RegistryKeyEx Users = new RegistryKeyEx(RegistryHive.Users, "HKEY_USERS");

        /// <summary>
        /// Candidates for the first segment of a key path. Matching is by exact Name, so
        /// "HKEY_CURRENT_USER" matches and "HKCU" or "hkey_current_user" does not.
        /// </summary>
        private static readonly IList<RegistryKeyEx> RootKeys = new List<RegistryKeyEx> { ClassesRoot, CurrentConfig, CurrentUser, DynData, LocalMachine, PerformanceData, Users };

        /// <summary>
        /// Walks a path such as "HKEY_CURRENT_USER\Software\App" from its root, one segment at a
        /// time. With createMissingKeys false, it returns null at the first segment that does not
        /// exist.
        /// </summary>
        private static RegistryKeyEx GetRegistryKey(string keyName, bool createMissingKeys)
        {
            // An empty name passes this check. It splits to a single empty segment, which matches
            // no root and fails below.
            if (keyName == null)
                throw new ArgumentException("Not a valid registry key name", "keyName");

            var keys = keyName.Split('\\');

            var currentKey = RootKeys.SingleOrDefault(r => r.Name == keys[0]);

            if (currentKey == null)
                throw new ArgumentException("Key name '{0}' does not start with a valid registry root".FormatWith(keyName), "keyName");

            for (var i = 1; i < keys.Length; i++)
            {
                // Subkeys are opened writable only when setting, so that reading needs no write access.
                var newKey = currentKey.OpenSubKey(keys[i], createMissingKeys);

                if (newKey == null)
                {
                    if (!createMissingKeys)
                        return null;

                    // Each missing segment is created in turn, so a deep path gets all of its
                    // intermediate keys.
                    newKey = currentKey.CreateSubKey(keys[i]);
                }

                currentKey = newKey;
            }

            return currentKey;
        }

        /// <summary>
        /// Sets the specified value.  Default ValueKind type is <see cref="RegistryValueKind.Unknown"/>
        /// </summary>
        /// <param name="keyName">Name of the key.</param>
        /// <param name="valueName">Name of the value.</param>
        /// <param name="value">The value.</param>
        public static void SetValue(string keyName, string valueName, object value)
        {
            // Unknown lets the registry choose the value kind from the runtime type of value.
            SetValue(keyName, valueName, value, RegistryValueKind.Unknown);
        }

        /// <summary>
        /// Sets the specified value.
        /// </summary>
        /// <param name="keyName">Name of the key.</param>
        /// <param name="valueName">Name of the value.</param>
        /// <param name="value">The value.</param>
        /// <param name="valueKind">Kind of the value.</param>
        public static void SetValue(string keyName, string valueName, object value, RegistryValueKind valueKind)
        {
            var key = GetRegistryKey(keyName, true);

            if (valueName.Length > 255)
                throw new ArgumentException("Value name '{0}' is larger than 255 characters".FormatWith(valueName), "valueName");

            if (key == null)
                throw new ArgumentException("Can't locate key '{0}'".FormatWith(keyName), "keyName");

            key.SetValue(valueName, value, valueKind);
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="keyName">Name of the key.</param>
        /// <param name="valueName">Name of the value.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        public static object GetValue(string keyName, string valueName, object defaultValue)
        {
            // Reading never creates keys. A missing key gives defaultValue, the same as a missing
            // value.
            var key = GetRegistryKey(keyName, false);

            if (key == null)
                return defaultValue;

            return key.GetValue(valueName, defaultValue);
        }
    }
}
