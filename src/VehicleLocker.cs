/*
 * Swaps a model's renderers between their original materials and flat gray Diffuse materials, made
 * in Awake, to show a locked state that SetLocked tints. Awake must run first, because both
 * methods read the arrays it fills. Mesh renderers whose name contains "shadow", in any case, use
 * their own first material when locked.
 */
using System;
using UnityEngine;

public class VehicleLocker : MonoBehaviour
{
	/// <summary>
	/// The arrays are parallel: index i of each refers to renderers[i] or skinnedRenderers[i].
	/// </summary>
	Material[][] unlockedMaterials;
	Material[] lockedMaterials;
	MeshRenderer[] renderers;

	Material[] unlockedSkinnedMaterials;
	Material[] lockedSkinnedMaterials;
	SkinnedMeshRenderer[] skinnedRenderers;

	/// <summary>
	/// Materials are captured once here; SetUnlocked restores every slot of them.
	/// </summary>
	void Awake()
	{
		renderers = gameObject.GetComponentsInChildren<MeshRenderer>();
		unlockedMaterials = new Material[renderers.Length][];
		lockedMaterials = new Material[renderers.Length];
		for(int i = 0; i < renderers.Length; ++i)
		{
			unlockedMaterials[i] = renderers[i].sharedMaterials;
			if(!renderers[i].name.ToLower().Contains("shadow"))
			{
				// Non-shadow parts get a fresh gray Diffuse material; shadow parts reuse their
				// first shared material, which SetLocked copies into all of their slots.
				lockedMaterials[i] = new Material(Shader.Find("Diffuse"));
				lockedMaterials[i].color = Color.gray;
			}
			else
			{
				lockedMaterials[i] = renderers[i].sharedMaterial;
			}
		}

		skinnedRenderers = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
		unlockedSkinnedMaterials = new Material[skinnedRenderers.Length];
		lockedSkinnedMaterials = new Material[skinnedRenderers.Length];
		for(int i = 0; i < skinnedRenderers.Length; ++i)
		{
			// Skinned renderers keep only their first material and are never treated as shadows.
			unlockedSkinnedMaterials[i] = skinnedRenderers[i].sharedMaterial;
			lockedSkinnedMaterials[i] = new Material(Shader.Find("Diffuse"));
			lockedSkinnedMaterials[i].color = Color.gray;
		}
	}

	public void SetLocked(Color color)
	{
		for(int i = 0; i < renderers.Length; ++i)
		{
			// Renderers destroyed since Awake compare equal to null and are skipped.
			if(!renderers[i])
			{
				continue;
			}
			// Each renderer owns its own locked material, so tinting one leaves the others
			// unchanged. A shadow's is its real shared material, which is left untinted.
			if(!renderers[i].name.ToLower().Contains("shadow"))
			{
				lockedMaterials[i].color = color;
			}
			// Every slot gets the same locked material, which keeps the mesh's slot count.
			Material[] mats = renderers[i].sharedMaterials;
			for( int j = 0; j < mats.Length; ++j)
			{
				mats[j] = lockedMaterials[i];
			}
			renderers[i].sharedMaterials = mats;
		}
		for(int i = 0; i < skinnedRenderers.Length; ++i)
		{
			if(!skinnedRenderers[i])
			{
				continue;
			}
			lockedSkinnedMaterials[i].color = color;
			skinnedRenderers[i].sharedMaterial = lockedSkinnedMaterials[i];
		}
	}

	public void SetUnlocked()
	{
		for(int i = 0; i < renderers.Length; ++i)
		{
			if(!renderers[i])
			{
				continue;
			}
			// Restores the arrays captured in Awake; the gray materials are kept for the next
			// SetLocked.
			renderers[i].sharedMaterials = unlockedMaterials[i];
		}
		for(int i = 0; i < skinnedRenderers.Length; ++i)
		{
			if(!skinnedRenderers[i])
			{
				continue;
			}
			skinnedRenderers[i].sharedMaterial = unlockedSkinnedMaterials[i];
		}
	}
}
