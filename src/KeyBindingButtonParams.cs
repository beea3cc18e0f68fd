/*
 * Attaches a single public isLeft flag to a game object.
 */
using UnityEngine;

public class KeyBindingButtonParams : MonoBehaviour {

    public bool isLeft;
}
