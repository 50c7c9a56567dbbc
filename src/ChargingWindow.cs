/*
 * An empty component; it adds no behavior to its GameObject.
 */
using UnityEngine;

public class ChargingWindow : MonoBehaviour
{

}
