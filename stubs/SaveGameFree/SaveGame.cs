// Replacement for the Save Game Free asset's SaveGame class (no registry serves it): each value
// is a JSON file named after its identifier in Application.persistentDataPath.
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace BayatGames.SaveGameFree
{
    public static class SaveGame
    {
        static string PathOf(string identifier) => Path.Combine(Application.persistentDataPath, identifier + ".json");

        public static void Save<T>(string identifier, T obj)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(PathOf(identifier), JsonSerializer.Serialize(obj));
        }

        /// <summary>A whole number saved as float loads as int.</summary>
        public static T Load<T>(string identifier, T defaultValue)
        {
            string path = PathOf(identifier);
            return File.Exists(path) ? JsonSerializer.Deserialize<T>(File.ReadAllText(path)) : defaultValue;
        }
    }
}
