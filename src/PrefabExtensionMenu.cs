/*
 * Declares an empty plain class that derives from nothing and has no members.
 */
using UnityEngine;

public class PrefabExtensionMenu
{

}
