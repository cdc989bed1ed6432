using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;
using Xunit;

using HeadMaster.Base;
using HeadMaster.Data;
using HeadMaster.Example;

// One test changes ConfManager's shared tables, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HeadMaster.Tests
{
    /// <summary>
    /// The example's scene and a real EventManager over a school that a test builds, joined as
    /// GameControl joins them; clicks the topmost panel's buttons as a player would.
    /// </summary>
    internal class Game
    {
        public Scene _scene = new Scene();
        public SchoolInfo _school = new SchoolInfo();
        public EventManager _manager = new EventManager();

        private List<Button> _buttons = new List<Button>();

        public Game()
        {
            this._scene._score_panel.GetComponent<ScoreControl>()._school_info = this._school;
            this._school.TimeManager.CurrentYear = 2026;
        }

        public void Raise(string name, Hashtable args)
        {
            EventInfo info = this._manager.AllocEvent();
            info._name = name;
            foreach (DictionaryEntry entry in args)
            {
                info._args[entry.Key] = entry.Value;
            }
            this._manager.AppendEvent(info);
        }

        /// <summary>
        /// Opens the next event and returns the topmost panel's text, or null when none is on.
        /// </summary>
        public string Next()
        {
            this._manager.Update();
            return this._scene.Top(this._buttons);
        }

        /// <summary>
        /// Clicks the topmost panel's visible button n (from 1) and returns what is on top then.
        /// </summary>
        public string Click(int n)
        {
            this._scene.Top(this._buttons);
            this._buttons[n - 1].onClick.Invoke();
            return this._scene.Top(this._buttons);
        }
    }
}
