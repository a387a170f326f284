/*
 * Looks up registry keys and values, and walks the device enumeration tree to map serial port
 * names to display names. The Is...Key probes open a subkey in one hive and report whether it
 * exists. FindSubKey chains them to pick the first hive that holds a Wow6432Node path.
 * MineRegistryForPortName recurses from a start path under HKEY_LOCAL_MACHINE and fills a
 * caller-supplied map with entries for FTDI devices whose PortName is in the given list. The probe
 * and value methods rethrow failures as a plain Exception that carries only the message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace Firmware_Loader
{
    internal class RegistryHelper
    {
        /// <summary>
        /// The path is relative to HKEY_USERS. OpenSubKey yields null when the key is absent, which
        /// becomes false.
        /// </summary>
        internal bool SubKeyExist(string subkey)
        {
            RegistryKey key;
            try
            {
                key = Registry.Users.OpenSubKey(subkey);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return key != null;
        }

        internal string GetSubKeyValue(string subkey, string valueName)
        {
            RegistryKey registryKey = Registry.Users.OpenSubKey(subkey);
            // If the key is absent, registryKey is null, and the overload below then fails inside
            // its try and rethrows.
            return GetSubKeyValue(registryKey, valueName);
        }

        internal string GetSubKeyValue(RegistryKey key, string valueName)
        {
            try
            {
                // A missing value makes GetValue return null, which Convert.ToString turns into an
                // empty string. Other value types go through their own ToString.
                return Convert.ToString(key.GetValue(valueName));
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        internal RegistryKey FindSubKey(string subkeyName)
        {
            RegistryKey subKey = null;

            if (!string.IsNullOrEmpty(subkeyName))
            {
                // The name is always placed under Software\Wow6432Node. For example, Vendor\Tool
                // becomes Software\Wow6432Node\Vendor\Tool.
                subkeyName = @"Software\Wow6432Node\" + subkeyName;
                // Hives are tried in a fixed order and the first that holds the path wins. Each
                // hive is opened once to probe and again to return the key. The result is null for
                // an empty name or when no hive has the path.
                if (IsClassesRootKey(subkeyName))
                    subKey = Registry.ClassesRoot.OpenSubKey(subkeyName);

                else if (IsCurrentUserKey(subkeyName))
                    subKey = Registry.CurrentUser.OpenSubKey(subkeyName);

                else if (IsLocalMaschineKey(subkeyName))
                    subKey = Registry.LocalMachine.OpenSubKey(subkeyName);

                else if (IsUsersKey(@".Default\" + subkeyName))
                    subKey = Registry.Users.OpenSubKey(@".Default\" + subkeyName);

                else if (IsCurrentConfigKey(subkeyName))
                    subKey = Registry.CurrentConfig.OpenSubKey(subkeyName);
            }

            return subKey;
        }

        private bool IsUsersKey(string subkey)
        {
            RegistryKey key;
            try
            {
                key = Registry.Users.OpenSubKey(subkey);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return key != null;

        }

        private bool IsCurrentUserKey(string subkey)
        {
            RegistryKey key;
            try
            {
                key = Registry.CurrentUser.OpenSubKey(subkey);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return key != null;
        }

        private bool IsCurrentConfigKey(string subkey)
        {
            RegistryKey key;
            try
            {
                key = Registry.CurrentConfig.OpenSubKey(subkey);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return key != null;

        }

        private bool IsLocalMaschineKey(string subkey)
        {
            RegistryKey key;
            try
            {
                key = Registry.LocalMachine.OpenSubKey(subkey);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return key != null;
        }

        private bool IsClassesRootKey(string subkey)
        {
            RegistryKey key;
            try
            {
                key = Registry.ClassesRoot.OpenSubKey(subkey);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return key != null;
        }

        internal static void MineRegistryForPortName(string startKeyPath, Dictionary<string, string> targetMap, string[] portsToMap)
        {
            // Walks under HKEY_LOCAL_MACHINE. Exceptions for one key are caught at the bottom, so
            // a failure drops only that branch and the caller's loop moves on to the next sibling.
            using (RegistryKey hiveKey = Registry.LocalMachine)
            {
                try
                {
                    using (RegistryKey key = hiveKey.OpenSubKey(startKeyPath))
                    {
                        if (key != null)
                        {
                            string[] subKeys = key.GetSubKeyNames();

                            // This key has children so we'll recurse them
                            // Key names are case-insensitive (Mono's registry hands them back in lower case).
                            if (subKeys.Contains("Device Parameters", StringComparer.OrdinalIgnoreCase) && startKeyPath != @"SYSTEM\CurrentControlSet\Enum")
                            {
                                // A key with a Device Parameters child is treated as a device and
                                // is not descended into. The Enum root itself is excluded. The
                                // PortName check uses LINQ Contains, which is an ordinal,
                                // case-sensitive match against portsToMap.
                                object portNameObj = Registry.GetValue("HKEY_LOCAL_MACHINE\\" + startKeyPath + "\\Device Parameters", "PortName", null);

                                /* Skip the entire key if we don't find the PortName value, or the port number isn't in the list of mapped ports */
                                if (portNameObj == null || !portsToMap.Contains(portNameObj.ToString()))
                                    return;

                                /* Next, we'll find the Friendly Name for this device */
                                object friendlyNameObj = Registry.GetValue("HKEY_LOCAL_MACHINE\\" + startKeyPath, "FriendlyName", null);
                                // The Mfg value holds the manufacturer text used for the FTDI
                                // filter below.
                                object classGuidObj = Registry.GetValue("HKEY_LOCAL_MACHINE\\" + startKeyPath, "Mfg", null);
                                // A device without a FriendlyName gets N/A, and the port name is
                                // then appended, giving for example N/A (COM4).
                                string friendlyName = "N/A";
                                if (friendlyNameObj != null)
                                    friendlyName = friendlyNameObj.ToString();

                                /* When retrieving the COM port name for the Arduino Leonardo, it doesn't include the COM port number, so we'll add it if needed */
                                if (!friendlyName.Contains(portNameObj.ToString()))
                                    friendlyName = String.Format("{0} ({1})", friendlyName, portNameObj);

                                /* Filtering for FTDI Port */
                                string classGuid = classGuidObj as string;
                                // Only manufacturers whose text contains FTDI (case-sensitive) are
                                // added, and each one overwrites any earlier entry for the same
                                // port. A missing Mfg leaves classGuid null, and the exception
                                // this raises here is caught below, which skips the device.
                                if(classGuid.Contains("FTDI"))
                                {
                                    /* Add to the output map */
                                    targetMap[portNameObj.ToString()] = friendlyName;
                                }
                            }
                            else
                                foreach (var subKey in subKeys)
                                {
                                    // Recurse
                                    MineRegistryForPortName(startKeyPath + "\\" + subKey, targetMap, portsToMap);
                                }
                        }
                    }
                }
                catch (Exception)
                {
                    // The error is logged and swallowed, so one unreadable key does not end the
                    // whole enumeration.
                    Console.WriteLine("Error accessing key '{0}'.. Skipping..", startKeyPath);
                }
            }
        }
    }
}
