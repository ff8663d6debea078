/*
 * When the toggle turns on, plays the selection sound and broadcasts SelectVehicle with this
 * icon's vehicle name.
 */
using UnityEngine;

public class VehicleIcon : MonoBehaviour
{
	public string vehicle;
	public void VehicleSelected()
	{
		if(UIToggle.current.value)
		{
			Messenger<UIAudio.Audio>.Broadcast("UI_Audio",UIAudio.Audio.GenericSelection, MessengerMode.DONT_REQUIRE_LISTENER);
			Messenger<string>.Broadcast("SelectVehicle", vehicle, MessengerMode.DONT_REQUIRE_LISTENER);
		}
	}
}
