using System.Collections;
using Zallelia.Mynos.Collections;

namespace Zallelia.Mynos.Systems.Scene
{
	/// <summary>
	/// What happened in each visited scene: one SceneHistory per scene, by scene name, which the
	/// savegames write as XML.
	/// </summary>
	public class ActionHistory
	{
		public ActionHistory()
		{
		}
		
		/// <summary>
		/// The number of scenes with a history.
		/// </summary>
		public int SceneCount
		{
			get { return sceneHistories.GetCount(); }
		}
		
		/// <summary>
		/// The scene histories by scene name, as savegames store them.
		/// </summary>
		public SerializableDictionary<string, SceneHistory> SerializedActionHistory
		{
			get { return sceneHistories; }
			set { sceneHistories = value; }
		}
		
		/// <summary>
		/// Starts an empty history for the scene; a scene that has one keeps it.
		/// </summary>
		public void AddScene(string scene)
		{
			if(!sceneHistories.ContainsKey(scene))
				sceneHistories.Add(scene, new SceneHistory());
		}
		
		/// <summary>
		/// Whether the scene has a history, that is, was visited.
		/// </summary>
		public bool HasScene(string scene)
		{
			return sceneHistories.ContainsKey(scene);
		}
		
		/// <summary>
		/// Records the action in the scene's history; a scene without one records nothing.
		/// </summary>
		public void AddAction(string scene, MynosEvent e)
		{
			SceneHistory history;
			if(sceneHistories.TryGetValue(scene, out history))
				history.Add(e);
		}
		
		/// <summary>
		/// The scene's actions in replay order.
		/// </summary>
		public IEnumerable SceneActions(string scene)
		{
			return sceneHistories.GetValue(scene).SceneActions();
		}
		
		#region Member Variables
		private SerializableDictionary<string, SceneHistory> sceneHistories = new SerializableDictionary<string, SceneHistory>();
		#endregion
	}
}
