// Stand-in for Unity UI's ScrollRect, InputField and Dropdown: their events and options as LuaHelper calls them.
// The host plays the user: it invokes onValueChanged/onEndEdit or sets text.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public UnityEvent<Vector2> onValueChanged { get; } = new UnityEvent<Vector2>();
    }

    public class InputField : UIBehaviour
    {
        string _text = "";
        public UnityEvent<string> onValueChanged { get; } = new UnityEvent<string>();
        public UnityEvent<string> onEndEdit { get; } = new UnityEvent<string>();

        // Setting a different text sends onValueChanged, as typing does.
        public string text
        {
            get { return _text; }
            set
            {
                if (_text == value) return;
                _text = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Dropdown : UIBehaviour
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }

        public List<OptionData> options { get; } = new List<OptionData>();

        public void AddOptions(List<string> options)
        {
            foreach (string s in options) this.options.Add(new OptionData(s));
        }
    }
}
