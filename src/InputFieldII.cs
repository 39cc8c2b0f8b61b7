using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// An InputField that also offers its value-changed event under the older name onValueChange
/// (onEndEdit is the InputField's own).
/// </summary>
public class InputFieldII : InputField
{
    public UnityEvent<string> onValueChange
    {
        get { return onValueChanged; }
    }
}
