using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists, for scenes that need them, the other scenes whose voice, effect and music bundles they
/// use too; AssetBundleSystem finds it on the game's object.
/// </summary>
public class AssetOverviewComponent : MonoBehaviour
{
	/// <summary>
	/// The scenes whose bundles a scene uses besides its own.
	/// </summary>
	public class SceneAssetDependency
	{
		public string Scene;
		public List<string> VoiceAssetScenes = new List<string>();
		public List<string> EffectAssetScenes = new List<string>();
		public List<string> MusicAssetScenes = new List<string>();
	}
	
	/// <summary>
	/// The dependencies, one per scene.
	/// </summary>
	public List<SceneAssetDependency> Dependencies = new List<SceneAssetDependency>();
	
	/// <summary>
	/// The dependency of the scene, or null when it has none.
	/// </summary>
	public SceneAssetDependency Get(string scene)
	{
		foreach (SceneAssetDependency dependency in Dependencies)
		{
			if (dependency.Scene == scene)
				return dependency;
		}
		return null;
	}
}
