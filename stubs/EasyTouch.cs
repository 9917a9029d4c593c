// Stand-in for the EasyTouch plug-in's widgets. Not the plug-in: only the member the scripts use.
// The widgets' own work (sending their message while enabled, moving the joystick's control
// object) is the host's part, done by the example or a test.
using UnityEngine;

public class EasyButton : MonoBehaviour
{
    public bool enable = true;
}

public class EasyJoystick : MonoBehaviour
{
    public bool enable = true;
}
