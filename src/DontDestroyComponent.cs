using UnityEngine;

/// <summary>
/// Keeps its game object alive through level loads.
/// </summary>
public class DontDestroyComponent : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}
