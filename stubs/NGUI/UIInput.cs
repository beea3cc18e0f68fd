// Stand-in for NGUI's UIInput: a text field whose value the player (or the host) types.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public string value = "";
}
