using UnityEngine;

/// <summary>
/// Anything that can show itself as an icon under parent.
/// </summary>
public interface visible
{
    GameObject getIcon(Vector3 targetPosition, Transform parent);
}
