// Stand-in for the tk2d toolkit's tk2dCamera and tk2dButton: only what src/ and the start program use.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
    public int nativeResolutionWidth;
    public int nativeResolutionHeight;
}

public class tk2dButton : MonoBehaviour
{
    public delegate void ButtonHandlerDelegate(tk2dButton source);

    public event ButtonHandlerDelegate ButtonUpEvent;

    /// <summary>
    /// The host's press and release of the button.
    /// </summary>
    public void Press()
    {
        if (ButtonUpEvent != null)
            ButtonUpEvent(this);
    }
}
