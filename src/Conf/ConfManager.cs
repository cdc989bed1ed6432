/*
 * Holds the game's configuration tables, read by Json.NET from Conf/conf.json the first time
 * Instance is used and kept for the rest of the run; JSON object keys such as "1" become the int
 * keys of the level and id tables.
 */
using System;
using System.IO;
using System.Collections.Generic;

using Newtonsoft.Json;

namespace HeadMaster.Conf
{
    /// <summary>
    /// The game's tables, loaded once from Conf/conf.json in the program's folder.
    /// </summary>
    public class ConfManager
    {
        private static ConfManager _instance;

        public Dictionary<string, PopupMsg> PopupMsgs;
        public Dictionary<string, int> SchoolParams;
        public Dictionary<int, StudentLevel> StudentLevels;
        public Dictionary<int, TeacherLevel> TeacherLevels;
        public Dictionary<int, EmotionEinfo> EmotionEinfos;
        public Dictionary<int, List<EmotionEcalc>> EmotionEcalcs;
        public Dictionary<int, StudentSkinfo> StudentSkinfos;

        private System.Random _random = new System.Random();

        public static ConfManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    string path = Path.Combine(AppContext.BaseDirectory, "Conf", "conf.json");
                    _instance = JsonConvert.DeserializeObject<ConfManager>(File.ReadAllText(path));
                }
                return _instance;
            }
        }

        /// <summary>
        /// A random int from min up to max, max excluded.
        /// </summary>
        public int Random(int min, int max)
        {
            // System.Random.Next excludes max, so Random(0, 100) yields 0 to 99; equal bounds
            // return min, and min above max throws.
            return this._random.Next(min, max);
        }
    }
}
