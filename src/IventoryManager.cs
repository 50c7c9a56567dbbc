/*
 * Declares marker attributes for inspector drawing and an empty MonoBehaviour; only
 * MyRangeAttribute carries data.
 */
using UnityEngine;

public class EnumFlags : PropertyAttribute
{
}

public class InspectorToDecimal : PropertyAttribute
{
}

public class MyDictionary : MonoBehaviour
{
}

public class MyRangeAttribute : PropertyAttribute
{
    float min_f;
    float max_f;
    int min_i;
    int max_i;

    /// <summary>
    /// Each constructor fills only one pair of limits. When built from floats, the int limits stay
    /// 0; when built from ints, the float limits stay 0.
    /// </summary>
    public MyRangeAttribute(int arg_min, int arg_max)
    {
        min_i = arg_min;
        max_i = arg_max;
    }

    public MyRangeAttribute(float arg_min, float arg_max)
    {
        min_f = arg_min;
        max_f = arg_max;
    }

    public float MinF
    {
        get { return min_f; }
    }

    public float MaxF
    {
        get { return max_f; }
    }

    public int MinI
    {
        get { return min_i; }
    }

    public int MaxI
    {
        get { return max_i; }
    }
}
