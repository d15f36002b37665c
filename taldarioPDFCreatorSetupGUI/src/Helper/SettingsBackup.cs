/*
 * Backs up and restores taldario registry settings around the install. StoreSettings reads the
 * current user's key and the .DEFAULT key under HKEY_USERS into in-memory Data objects, and
 * RestoreSettings writes those same objects back. The two calls must run in that order on one
 * instance, because the data lives only in the _settings list. A failure for one key is ignored
 * and does not affect the other.
 */
using Microsoft.Win32;
using taldario.DataStorage;
using taldario.DataStorage.Storage;
using System;
using System.Collections.Generic;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public class SettingsBackup : ISettingsBackup
    {
        /// <summary>
        /// Each entry pairs a Data holder with a hive and subkey. StoreData fills the holder, and
        /// RestoreData writes it back to the same place.
        /// </summary>
        private readonly List<Tuple<Data, RegistryHive, string>> _settings = new List<Tuple<Data, RegistryHive, string>>
        {
            new Tuple<Data, RegistryHive, string>(Data.CreateDataStorage(), RegistryHive.CurrentUser, @"SOFTWARE\taldario"),
            new Tuple<Data, RegistryHive, string>(Data.CreateDataStorage(), RegistryHive.Users, @".DEFAULT\Software\taldario"),
        };

        public void StoreSettings()
        {
            foreach (var setting in _settings)
                StoreData(setting.Item1, setting.Item2, setting.Item3);
        }

        public void RestoreSettings()
        {
            foreach (var setting in _settings)
                RestoreData(setting.Item1, setting.Item2, setting.Item3);
        }

        private void StoreData(Data data, RegistryHive registryHive, string key)
        {
            try
            {
                var registryStorage = new RegistryStorage(registryHive, key, false);
                registryStorage.ReadData(data);
            }
            catch
            {
                // if this fails do nothing, this is optional
            }
        }

        private void RestoreData(Data data, RegistryHive registryHive, string key)
        {
            try
            {
                var registryStorage = new RegistryStorage(registryHive, key, false);
                registryStorage.WriteData(data);
            }
            catch
            {
                // if this fails do nothing, this is optional
            }
        }
    }
}
