// A stand-in for NGUI's UIToggle, holding only what src/ calls: the toggle whose callback is
// running (current) and whether it is checked (value).
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;
	public bool value;
}
