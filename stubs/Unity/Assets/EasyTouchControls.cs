// Stand-in for Easy Touch Controls (ETCInput, ETCButton): the on-screen joystick axes, set by the host program.
using System.Collections.Generic;
using UnityEngine;

public static class ETCInput
{
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    public static float GetAxis(string axisName)
    {
        float value;
        return axes.TryGetValue(axisName, out value) ? value : 0;
    }

    public static void SetAxis(string axisName, float value)
    {
        axes[axisName] = value;
    }
}

public class ETCButton : MonoBehaviour
{
    public bool visible = true;
}
