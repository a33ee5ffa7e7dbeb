using SharpUnit;
using UnityEngine;

namespace Zallelia.Mynos.Tests 
{
	/// <summary>
	/// A basic test case for testing our game.
	/// </summary>
	public class MynosTestCase : TestCase
	{
		/// <summary>
		/// The GameObject of the game.
		/// </summary>
		protected GameObject GameObject { get; private set; }
		
		/// <summary>
		/// The game.
		/// </summary>
		protected MynosGame Game { get; private set; }
		
		/// <summary>
		/// Prepare the test case.
		/// </summary>
		public override void SetUp() 
		{
			// Each test gets a new game object and MynosGame, so systems and listeners do not
			// carry over between tests.
			base.SetUp();
			GameObject = new GameObject("Game");
			Game = GameObject.AddComponent<MynosGame>();
		}
		
		/// <summary>
		/// Clean up the test case.
		/// </summary>
		public override void TearDown() 
		{
			base.TearDown();
			// DestroyImmediate is used because a plain Destroy is deferred to the end of the
			// frame, and the next test's SetUp runs before then.
			GameObject.DestroyImmediate(GameObject);
		}
	}
}
