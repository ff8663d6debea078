/*
 * Tests two vehicle-menu components. VehicleIcon broadcasts a sound and the vehicle name through
 * the static Messenger when its toggle is checked. VehicleLocker swaps a vehicle's renderer
 * materials for a tinted locked look and later restores them.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class VehicleIconTests
{
	[Fact]
	public void CheckedIconBroadcastsTheSoundAndTheVehicle()
	{
		// Both channels write into one list, so the assertion checks which messages were sent and
		// in what order.
		List<object> heard = new List<object>();
		Messenger<UIAudio.Audio>.AddListener("UI_Audio", audio => heard.Add(audio));
		Messenger<string>.AddListener("SelectVehicle", vehicle => heard.Add(vehicle));
		GameObject icon = new GameObject("Icon");
		VehicleIcon vehicleIcon = icon.AddComponent<VehicleIcon>();
		vehicleIcon.vehicle = "CityTaxi";
		// VehicleSelected reads UIToggle.current, so it is set first. While the toggle is
		// unchecked nothing is broadcast. Once it is checked, the sound is sent before the name.
		UIToggle.current = icon.AddComponent<UIToggle>();

		vehicleIcon.VehicleSelected();
		Assert.Empty(heard);
		UIToggle.current.value = true;
		vehicleIcon.VehicleSelected();
		Assert.Equal(new object[] { UIAudio.Audio.GenericSelection, "CityTaxi" }, heard);
	}

	/// <summary>
	/// Parents the renderer's object under the vehicle so the locker finds it among the vehicle's
	/// children.
	/// </summary>
	static T AddChild<T>(GameObject parent, string name, params Material[] materials) where T : Renderer
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		T renderer = child.AddComponent<T>();
		renderer.sharedMaterials = materials;
		return renderer;
	}

	[Fact]
	public void LockedLookCoversEverySlotAndUnlockingRestoresIt()
	{
		// Four separate materials, so that the assertions can compare references rather than
		// appearance.
		Material paint = new Material(Shader.Find("Diffuse"));
		Material glass = new Material(Shader.Find("Diffuse"));
		Material shadow = new Material(Shader.Find("Diffuse"));
		Material skin = new Material(Shader.Find("Diffuse"));
		GameObject vehicle = new GameObject("CityTaxi");
		MeshRenderer body = AddChild<MeshRenderer>(vehicle, "body", paint, glass);
		MeshRenderer shade = AddChild<MeshRenderer>(vehicle, "Body_Shadow", shadow);
		SkinnedMeshRenderer driver = AddChild<SkinnedMeshRenderer>(vehicle, "driver", skin);
		VehicleLocker locker = vehicle.AddComponent<VehicleLocker>();

		Color red = new Color(1, 0, 0);
		// Locking tints every slot of the body red and keeps its two slots, leaves the Body_Shadow
		// child's material untouched and not red, and gives the skinned renderer a new red
		// material rather than recolouring the original.
		locker.SetLocked(red);
		Assert.Equal(2, body.sharedMaterials.Length);
		Assert.All(body.sharedMaterials, material => Assert.Equal(red, material.color));
		Assert.Same(shadow, shade.sharedMaterial);
		Assert.NotEqual(red, shadow.color);
		Assert.NotSame(skin, driver.sharedMaterial);
		Assert.Equal(red, driver.sharedMaterial.color);

		// Unlocking puts back the original material references, in their original slot order.
		locker.SetUnlocked();
		Assert.Equal(new[] { paint, glass }, body.sharedMaterials);
		Assert.Same(shadow, shade.sharedMaterial);
		Assert.Same(skin, driver.sharedMaterial);
	}
}
