/*
 * Holds a public list of menu GameObjects and has no behavior of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuCtr : MonoBehaviour
{
    public List<GameObject> menus;
}
