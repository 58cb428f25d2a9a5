// Stand-in for Mad Level Manager: the level configuration (registered by the example), loading a
// level by name, and each level's locked, completed and named flags kept in PlayerPrefs.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MadLevelManager
{
    public static class MadLevel
    {
        public enum Type { Level }

        /// <summary>The levels in order, each with its group; the first starts unlocked.</summary>
        public static List<(string name, string group)> configuration = new List<(string name, string group)>();
        public static string currentLevelName;

        static IEnumerable<string> Names(string group) => configuration.Where(l => group == null || l.group == group).Select(l => l.name);

        /// <summary>
        /// The type argument is ignored in this stub, and Type has only Level; in Mad Level
        /// Manager, which also has other level types, only names of the requested type are
        /// returned.
        /// </summary>
        public static string[] GetAllLevelNames(Type type, string group) => Names(group).ToArray();
        public static string FindLastUnlockedLevelName(string group = null) => Names(group).LastOrDefault(n => !MadLevelProfile.IsLocked(n));
        public static string FindLastCompletedLevelName(string group) => Names(group).LastOrDefault(MadLevelProfile.IsCompleted);

        public static string GetNextLevelName()
        {
            string group = configuration.Find(l => l.name == currentLevelName).group;
            return Names(group).SkipWhile(n => n != currentLevelName).Skip(1).FirstOrDefault();
        }

        public static void LoadLevelByName(string name)
        {
            currentLevelName = name;
            Engine.LoadScene(name);
        }

        public static AsyncOperation LoadLevelByNameAsync(string name)
        {
            currentLevelName = name;
            return Engine.LoadScene(name, false, true);
        }
    }

    public static class MadLevelProfile
    {
        static string Key(string level, string property) => "MadLevel." + level + "." + property;

        public static bool GetLevelBoolean(string level, string property) => PlayerPrefs.GetString(Key(level, property)) == "True";
        public static void SetLevelBoolean(string level, string property, bool value) => PlayerPrefs.SetString(Key(level, property), value.ToString());

        public static bool IsLocked(string level) => PlayerPrefs.GetString(Key(level, "locked"), (level != MadLevel.configuration[0].name).ToString()) == "True";
        public static void SetLocked(string level, bool locked) => SetLevelBoolean(level, "locked", locked);
        public static bool IsCompleted(string level) => GetLevelBoolean(level, "completed");
        public static void SetCompleted(string level, bool completed) => SetLevelBoolean(level, "completed", completed);
    }
}
