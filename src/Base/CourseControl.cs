using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace HeadMaster.Base
{
    /// <summary>
    /// The course panel shown at a term's start; closing it calls back the handler that opened
    /// it.
    /// </summary>
    public class CourseControl : MonoBehaviour
    {
        public Button _close;

        private UnityAction _callback;

        public void Show(UnityAction callback)
        {
            this._callback = callback;
            this._close.onClick.RemoveAllListeners();
            this._close.onClick.AddListener(new UnityAction(Close));
            this.gameObject.SetActive(true);
        }

        protected void Close()
        {
            this.gameObject.SetActive(false);
            this._callback();
        }
    }
}
