using UnityEngine;

/// <summary>
/// Base of the scene-wide MonoBehaviours that exist once (the UI controller). It carries no state:
/// each subclass keeps its own static instance.
/// </summary>
public abstract class ISSingleton : MonoBehaviour
{
}
