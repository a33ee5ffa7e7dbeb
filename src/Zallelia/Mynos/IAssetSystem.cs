using UnityEngine;

namespace Zallelia.Mynos
{
	/// <summary>
	/// The game's asset system, which the systems ask for their textures and sounds by name.
	/// </summary>
	public interface IAssetSystem
	{
		/// <summary>
		/// The asset with the name, or null when no loaded asset has it.
		/// </summary>
		Object LoadAssetByName(string name);
		
		/// <summary>
		/// Lets go of an asset that is no longer used.
		/// </summary>
		void FreeAsset(Object asset);
	}
}
