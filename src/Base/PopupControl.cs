using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace HeadMaster.Base
{
    public enum PopupButton
    {
        Left,
        Middle,
        Right
    }

    /// <summary>
    /// The popup panel: a title, a content and three buttons, each with its label Text on the
    /// button's GameObject.
    /// </summary>
    public class PopupControl : MonoBehaviour
    {
        public Text _title;
        public Text _content;
        public Button[] _buttons = new Button[3];

        /// <summary>
        /// Turns the panel on with every button off; the handler turns on the ones it sets.
        /// </summary>
        public void Show()
        {
            this.gameObject.SetActive(true);
            foreach (Button button in this._buttons)
            {
                button.gameObject.SetActive(false);
            }
        }

        public void Hide()
        {
            this.gameObject.SetActive(false);
        }

        public void SetTitle(string title)
        {
            this._title.text = title;
        }

        public void SetContent(string content)
        {
            this._content.text = content;
        }

        public void SetButton(PopupButton which, string label, UnityAction action)
        {
            Button button = this._buttons[(int)which];
            button.gameObject.SetActive(true);
            button.gameObject.GetComponent<Text>().text = label;
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(action);
        }
    }
}
