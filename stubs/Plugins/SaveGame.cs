// Stand-in for the Save Game Free asset (BayatGames.SaveGameFree): each key is kept for real in a
// file of its own under Application.persistentDataPath. Not the asset's code.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace BayatGames.SaveGameFree
{
    public static class SaveGame
    {
        static string PathOf(string identifier)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            foreach (char c in Path.GetInvalidFileNameChars()) identifier = identifier.Replace(c, '_');
            return Path.Combine(Application.persistentDataPath, identifier + ".txt");
        }

        public static void Save<T>(string identifier, T obj) =>
            File.WriteAllText(PathOf(identifier), Convert.ToString(obj, CultureInfo.InvariantCulture));

        public static T Load<T>(string identifier, T defaultValue)
        {
            string path = PathOf(identifier);
            if (!File.Exists(path)) return defaultValue;
            try { return (T)Convert.ChangeType(File.ReadAllText(path), typeof(T), CultureInfo.InvariantCulture); }
            catch (FormatException) { return defaultValue; }
        }
    }
}
