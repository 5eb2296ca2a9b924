using Microsoft.Win32;

namespace MediaWiki.MediaWikiConverter.Utilities.Registry
{
    /// <summary>
    /// Thin wrapper around a <see cref="RegistryKey"/>. A root key opens its hive on first use.
    /// </summary>
    public class RegistryKeyEx
    {
        #region - Private Member(s) -

        private readonly RegistryHive _hive;

        /// <summary>
        /// Null for a root key until its hive is first opened.
        /// </summary>
        private RegistryKey _key;
        #endregion

        #region - Constructor(s) -

        public RegistryKeyEx(RegistryHive hive, string name)
        {
            _hive = hive;
            Name = name;
        }

        private RegistryKeyEx(RegistryKey key)
        {
            _key = key;
            Name = key.Name;
        }
        #endregion

        #region - Public Method(s) -

        public string Name { get; private set; }

        /// <summary>
        /// Opens the subkey, or returns null when it does not exist.
        /// </summary>
        public RegistryKeyEx OpenSubKey(string name, bool writable)
        {
            var subKey = Key.OpenSubKey(name, writable);

            return subKey == null ? null : new RegistryKeyEx(subKey);
        }

        /// <summary>
        /// Opens the subkey for writing, creating it when it is missing.
        /// </summary>
        public RegistryKeyEx CreateSubKey(string name)
        {
            return new RegistryKeyEx(Key.CreateSubKey(name));
        }

        public void SetValue(string name, object value, RegistryValueKind valueKind)
        {
            // Mono refuses Unknown as a kind, so Unknown goes to the overload that takes the kind
            // from the runtime type of value.
            if (valueKind == RegistryValueKind.Unknown)
                Key.SetValue(name, value);
            else
                Key.SetValue(name, value, valueKind);
        }

        public object GetValue(string name, object defaultValue)
        {
            return Key.GetValue(name, defaultValue);
        }
        #endregion

        #region - Private Method(s) -

        private RegistryKey Key
        {
            get
            {
                if (_key == null)
                    _key = RegistryKey.OpenBaseKey(_hive, RegistryView.Default);

                return _key;
            }
        }
        #endregion
    }
}
