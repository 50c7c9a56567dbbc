/*
 * A component holding a speed value and a shaking flag, with no methods.
 */
using UnityEngine;

public class ShakeEffet : MonoBehaviour
{

    float speed;
    bool isShaking;
}
