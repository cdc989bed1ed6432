// The engine's part, played in a console: builds the three panels as a scene would, calls
// GameControl's Start, then Update in a loop; whenever a panel is on it prints the topmost one
// and clicks the button whose number is read from standard input. It ends at end of input.
using System;
using System.Text;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using HeadMaster.Base;

namespace HeadMaster.Example
{
    /// <summary>
    /// The game's scene: the popup panel, and the course and score panels that lie over it.
    /// </summary>
    public class Scene
    {
        public GameObject _popup_panel;
        public GameObject _course_panel;
        public GameObject _score_panel;

        public Scene()
        {
            this._popup_panel = new GameObject("PopupPanel");
            PopupControl popup = this._popup_panel.AddComponent<PopupControl>();
            popup._title = NewText("Title", "");
            popup._content = NewText("Content", "");
            for (int i = 0; i < popup._buttons.Length; i++)
            {
                popup._buttons[i] = NewText("Button" + i, "").gameObject.AddComponent<Button>();
            }

            this._course_panel = new GameObject("CoursePanel");
            this._course_panel.AddComponent<CourseControl>()._close =
                NewText("Close", "关闭").gameObject.AddComponent<Button>();

            this._score_panel = new GameObject("ScorePanel");
            ScoreControl score = this._score_panel.AddComponent<ScoreControl>();
            score._content = NewText("Content", "");
            score._close = NewText("Close", "关闭").gameObject.AddComponent<Button>();

            this._popup_panel.SetActive(false);
            this._course_panel.SetActive(false);
            this._score_panel.SetActive(false);
        }

        /// <summary>
        /// The texts of the topmost panel that is on, and its visible buttons; null when none is on.
        /// </summary>
        public string Top(List<Button> buttons)
        {
            buttons.Clear();
            if (this._score_panel.activeSelf)
            {
                ScoreControl score = this._score_panel.GetComponent<ScoreControl>();
                buttons.Add(score._close);
                return "期末成绩\n" + score._content.text;
            }
            if (this._course_panel.activeSelf)
            {
                buttons.Add(this._course_panel.GetComponent<CourseControl>()._close);
                return "课程安排\n";
            }
            if (this._popup_panel.activeSelf)
            {
                PopupControl popup = this._popup_panel.GetComponent<PopupControl>();
                foreach (Button button in popup._buttons)
                {
                    if (button.gameObject.activeSelf)
                    {
                        buttons.Add(button);
                    }
                }
                return popup._title.text + "\n" + popup._content.text + "\n";
            }
            return null;
        }

        private static Text NewText(string name, string text)
        {
            Text component = new GameObject(name).AddComponent<Text>();
            component.text = text;
            return component;
        }
    }

    public static class Program
    {
        public static void Main()
        {
            Console.OutputEncoding = Encoding.UTF8;
            Scene scene = new Scene();
            GameControl control = new GameObject("GameControl").AddComponent<GameControl>();
            control._popup_panel = scene._popup_panel;
            control._course_panel = scene._course_panel;
            control._score_panel = scene._score_panel;
            control.Start();

            List<Button> buttons = new List<Button>();
            while (true)
            {
                control.Update();
                string text = scene.Top(buttons);
                if (text == null)
                {
                    continue;
                }
                Console.Write(text);
                for (int i = 0; i < buttons.Count; i++)
                {
                    Console.WriteLine("[{0}] {1}", i + 1, buttons[i].gameObject.GetComponent<Text>().text);
                }
                string line = Console.ReadLine();
                if (line == null)
                {
                    return;
                }
                int choice;
                if (int.TryParse(line, out choice) && choice >= 1 && choice <= buttons.Count)
                {
                    buttons[choice - 1].onClick.Invoke();
                }
            }
        }
    }
}
