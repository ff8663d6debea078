using UnityEngine;

/// <summary>
/// Marks a vehicle prefab as a prop.
/// </summary>
public class ItemProp : MonoBehaviour
{
}
