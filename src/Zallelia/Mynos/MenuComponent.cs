using UnityEngine;

namespace Zallelia.Mynos
{
	/// <summary>
	/// The menu on the menu entity, which MenuSystem opens on one of its pages: the main page, the
	/// load/save page or the options page. Closing hides it and resumes play.
	/// </summary>
	public class MenuComponent : MonoBehaviour
	{
		/// <summary>
		/// The page shown: "Main", "LoadSave" or "Options"; null while closed.
		/// </summary>
		public string Page { get; private set; }

		/// <summary>
		/// Shows the main page.
		/// </summary>
		public void Open()
		{
			Page = "Main";
		}

		/// <summary>
		/// Shows the load/save page.
		/// </summary>
		public void OpenLoadSave()
		{
			Page = "LoadSave";
		}

		/// <summary>
		/// Shows the options page.
		/// </summary>
		public void OpenOptions()
		{
			Page = "Options";
		}

		/// <summary>
		/// Hides the menu and resumes play.
		/// </summary>
		public void Close()
		{
			Page = null;
			gameObject.SetActive(false);
			MynosGame game = (MynosGame)FindObjectOfType(typeof(MynosGame));
			game.EventManager.QueueEvent(MynosActionType.PauseGame, false, "MenuComponent.Close");
		}
	}
}
