/*
 * Writes screenshots to PNG files and deletes them in response to events, announcing each finished
 * capture or deletion with its own event. A name without a directory separator is placed under
 * ScreenshotPath, and ".png" is appended when missing. Capture is asynchronous: TakeScreenshot
 * starts Unity's capture and a coroutine that polls every frame until the file exists, then queues
 * ScreenshotTaken. Savegame events can also trigger a capture or deletion next to the savegame
 * file, controlled by two flags.
 */
using System;
using System.Collections;
using System.IO;
using Zallelia.Mynos;
using Zallelia.Mynos.EventData;
using UnityEngine;

// Screenshot manager to take screenshot
internal class ScreenshotSystem : MynosSystem {
	/// <summary>
	/// Neither flag has a setter here, so saving never captures and deleting a savegame always
	/// deletes its PNG.
	/// </summary>
	private bool autoTakeOnGamesave = false;
	private bool autoDeleteOnDeleteGamesave = true;

	public static string ScreenshotPath
	{
		get {
			// Ends with a slash so bare file names can be appended directly.
			return Application.persistentDataPath + "/Screenshots/";
		}
	}
	
	public override void InitSystem(IGame game)
	{
		base.InitSystem(game);
		
		if (!Directory.Exists(ScreenshotPath))
		{
			Directory.CreateDirectory(ScreenshotPath);
		}

		Game.EventManager.RegisterListener(MynosActionType.TakeScreenshot, OnTakeScreenshot);
		Game.EventManager.RegisterListener(MynosActionType.TakeScreenshotByDate, OnTakeScreenshotByDate);
		Game.EventManager.RegisterListener(MynosActionType.DeleteScreenshot, OnDeleteScreenshot);
		Game.EventManager.RegisterListener(MynosEventType.GameSaved, OnGameSaved);
		Game.EventManager.RegisterListener(MynosEventType.SavegameDeleted, OnSavegameDeleted);
	}

	private void OnTakeScreenshot(MynosEvent e)
	{
		string filepath = (string) e.EventData;
		// "shot1" becomes ScreenshotPath + "shot1.png", while "dir/shot1" keeps its directory and
		// becomes "dir/shot1.png".
		if(!filepath.Contains("/") && !filepath.Contains("\\"))
		{
			filepath = ScreenshotPath + filepath;
		}
		if(!filepath.EndsWith(".png"))
		{
			filepath = filepath + ".png";
		}
		TakeScreenshot(filepath);
	}

	private void OnTakeScreenshotByDate(MynosEvent e)
	{
		DateTime now = DateTime.Now;
		// Each field is zero-padded, so 9:05:03.007 yields the time part "09-05-03-007". Names are
		// unique only to the millisecond.
		var fileName = String.Format("Screenshot--{0}-{1:D2}-{2:D2}--{3:D2}-{4:D2}-{5:D2}-{6:D3}.png", now.Year, now.Month, now.Day, 
		                       now.Hour, now.Minute, now.Second, now.Millisecond);
		TakeScreenshot(ScreenshotPath + fileName);
	}

	
	private void OnDeleteScreenshot(MynosEvent e)
	{
		var filepath = (string) e.EventData;
		DeleteScreenshot(filepath);
	}

	private void OnGameSaved(MynosEvent e)
	{
		if(autoTakeOnGamesave)
		{
			var savegamepath = (string)e.EventData;
			// Stored under the savegame folder with the savegame name plus ".png", not under
			// ScreenshotPath.
			savegamepath = SavegameSystem.PathToSavegames + savegamepath + ".png";
			TakeScreenshot (savegamepath);
		}
	}

	private void OnSavegameDeleted(MynosEvent e)
	{
		if(autoDeleteOnDeleteGamesave)
		{
			var savegamepath = (string) e.EventData;
			// Mirrors OnGameSaved: the ".xml" savegame name maps to the PNG written beside it.
			savegamepath = savegamepath.Replace(".xml", ".png");
			savegamepath = SavegameSystem.PathToSavegames + savegamepath;
			DeleteScreenshot(savegamepath);
		}
	}
	
	private void TakeScreenshot(string filepath)
	{
		FileInfo info = new FileInfo(filepath);
		if (!Directory.Exists(info.DirectoryName))
		{
			Directory.CreateDirectory(info.DirectoryName);
		}
		Application.CaptureScreenshot(filepath);
		// Capture is not written synchronously, so completion is detected by polling in a
		// coroutine.
		StartCoroutine(CheckForTakenScreenshot(filepath));
	}
		
	private IEnumerator CheckForTakenScreenshot(string filepath)
	{
		// A file that already exists at this path passes the check on the first step. A file that
		// never appears keeps the coroutine polling every frame.
		while(!File.Exists(filepath))
			yield return null;
		
		Game.EventManager.QueueEvent(MynosEventType.ScreenshotTaken, filepath,"ScreenshotSystem.TakeScreenshot");
	}
	
	private void DeleteScreenshot(string filepath)
	{
		// Uses the same name normalisation as OnTakeScreenshot. A missing file only logs a
		// warning, and ScreenshotDeleted is queued only once the file is really gone.
		if(!filepath.Contains("/") && !filepath.Contains("\\"))
		{
			filepath = ScreenshotPath + filepath;
		}
		if(!filepath.EndsWith(".png"))
		{
			filepath = filepath + ".png";
		}
		
		if(!File.Exists(filepath))
		{
			Debug.LogWarning("The file you are trying to delete does not exist: " + filepath);
			return;
		}
		
		File.Delete(filepath);
		if (!File.Exists(filepath))
		{
			Game.EventManager.QueueEvent(MynosEventType.ScreenshotDeleted, filepath,"ScreenshotSystem.DeleteScreenshot");
		}
		else
		{
			Debug.LogWarning("Not able to delete screenshot: " + filepath);	
		}
	}

}
