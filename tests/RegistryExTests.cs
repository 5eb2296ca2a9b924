/*
 * Each test works under a new HKEY_CURRENT_USER\Software key with a GUID in its name, which
 * Dispose deletes with all its subkeys. KeyName gives the full name with the root spelled out, the
 * form the tests expect RegistryEx to accept.
 */
using System;
using MediaWiki.MediaWikiConverter.Utilities.Registry;
using Microsoft.Win32;
using Xunit;

namespace MediaWiki.MediaWikiConverter.Utilities.Tests
{
    /// <summary>
    /// Runs against the real registry (Mono's own on Linux), under one new key that is deleted at the end.
    /// </summary>
    public class RegistryExTests : IDisposable
    {
        /// <summary>
        /// "N" formats the GUID as 32 hex digits without hyphens.
        /// </summary>
        private readonly string _subKeyName = @"Software\RegistryExTests-" + Guid.NewGuid().ToString("N");

        private string KeyName
        {
            get { return @"HKEY_CURRENT_USER\" + _subKeyName; }
        }

        public void Dispose()
        {
            // false lets Dispose pass when a test never created the key.
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(_subKeyName, false);
        }

        [Fact]
        public void SetValue_CreatesMissingKeys_AndTheValuesReadBack()
        {
            var keyName = KeyName + @"\A\B";
            // Without a kind, an int goes in as a 32-bit value and reads back as int.
            RegistryEx.SetValue(keyName, "Count", 42);
            RegistryEx.SetValue(keyName, "Name", "text");
            // QWord stores the int 7 as 64 bits, so it reads back as long.
            RegistryEx.SetValue(keyName, "Big", 7, RegistryValueKind.QWord);

            Assert.Equal(42, Assert.IsType<int>(RegistryEx.GetValue(keyName, "Count", null)));
            Assert.Equal("text", RegistryEx.GetValue(keyName, "Name", null));
            Assert.Equal(7L, Assert.IsType<long>(RegistryEx.GetValue(keyName, "Big", null)));
        }

        [Fact]
        public void SetValue_RefusesAKeyNameWithoutAnExactRoot_AndAnOverlongValueName()
        {
            // An abbreviated root, a lower-case root and an empty name are each expected to throw.
            foreach (var keyName in new[] { @"HKCU\Software\X", @"hkey_current_user\Software\X", "" })
            {
                Assert.Throws<ArgumentException>(() => RegistryEx.SetValue(keyName, "V", 1));
            }

            Assert.Throws<ArgumentException>(() => RegistryEx.SetValue(KeyName, new string('v', 256), 1));
        }

        [Fact]
        public void GetValue_MissingValueOrKey_GivesTheDefault_AndMakesNoKey()
        {
            RegistryEx.SetValue(KeyName, "Present", "x");

            Assert.Equal("default", RegistryEx.GetValue(KeyName, "Missing", "default"));
            Assert.Equal("default", RegistryEx.GetValue(KeyName + @"\No\Such", "Present", "default"));
            // Reading under a missing key must not create any part of it.
            Assert.Null(Microsoft.Win32.Registry.CurrentUser.OpenSubKey(_subKeyName + @"\No"));
        }
    }
}
