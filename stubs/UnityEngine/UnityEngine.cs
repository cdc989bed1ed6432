// Stand-in for the Unity engine, which is not rebuilt here: only the members that the game's
// scripts and the example host call, enough for the scripts to run outside the engine.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A named object holding components; it is on or off.
    /// </summary>
    public class GameObject
    {
        public string name;

        private bool _active = true;
        private List<Component> _components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
        }

        public bool activeSelf
        {
            get { return this._active; }
        }

        public void SetActive(bool value)
        {
            this._active = value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in this._components)
            {
                if (component is T)
                {
                    return (T)component;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            this._components.Add(component);
            return component;
        }
    }

    /// <summary>
    /// A part attached to one GameObject.
    /// </summary>
    public class Component
    {
        public GameObject gameObject { get; internal set; }
    }

    /// <summary>
    /// A component with script code; the host calls its Start and Update.
    /// </summary>
    public class MonoBehaviour : Component
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>
    /// A list of calls made together by Invoke.
    /// </summary>
    public class UnityEvent
    {
        private UnityAction _calls;

        public void AddListener(UnityAction call)
        {
            this._calls += call;
        }

        public void RemoveAllListeners()
        {
            this._calls = null;
        }

        public void Invoke()
        {
            if (this._calls != null)
            {
                this._calls();
            }
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// A text shown on screen.
    /// </summary>
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    /// <summary>
    /// A button; a click invokes onClick.
    /// </summary>
    public class Button : MonoBehaviour
    {
        public UnityEngine.Events.UnityEvent onClick = new UnityEngine.Events.UnityEvent();
    }
}
