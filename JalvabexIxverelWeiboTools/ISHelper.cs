/*
 * Wraps the application's isolated-storage settings dictionary in static load, save and remove
 * helpers, all serialized through one shared lock. Loads fall back to the caller's default when
 * the key is absent or reading or casting fails, while save and remove swallow every exception.
 */
using System;
using System.IO.IsolatedStorage;
namespace Jalvabex.Ixverel.Weibo.Tools
{
    public class ISHelper
    {
        public static T LoadSetting<T>(string keyName, T defaultValue)
        {
            lock (_thisLock)
            {
                try
                {
                    if (IsolatedStorageSettings.ApplicationSettings.Contains(keyName))
                    {
                        // A stored value of another type makes this cast throw, which the catch
                        // below turns into the default.
                        return (T)IsolatedStorageSettings.ApplicationSettings[keyName];
                    }
                    else
                    {
                        return defaultValue;
                    }
                }
                catch (Exception)
                {
                    return defaultValue;
                }
            }
        }

        public static void SaveSetting(string keyName, object dataToSave)
        {
            lock (_thisLock)
            {
                try
                {
                    IsolatedStorageSettings.ApplicationSettings[keyName] = dataToSave;
                    // Writes the in-memory dictionary to storage; without this call the assignment
                    // above would stay in memory only.
                    IsolatedStorageSettings.ApplicationSettings.Save();
                }
                catch (Exception)
                {
                    //do nothing
                }
            }
        }

        public static void RemoveSetting(string keyName)
        {
            lock (_thisLock)
            {
                try
                {
                    // No Save follows here, so the removal is written to storage only by a later
                    // Save.
                    IsolatedStorageSettings.ApplicationSettings.Remove(keyName);
                }
                catch (Exception)
                {
                    //do nothing
                }
            }
        }

        /// <summary>
        /// Shared by all three helpers so reads never overlap a write or remove.
        /// </summary>
        private static object _thisLock = new object();
    }
}
