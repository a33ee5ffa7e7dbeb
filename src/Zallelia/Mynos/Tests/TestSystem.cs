namespace Zallelia.Mynos.Tests 
{
	/// <summary>
	/// Represents a test system.
	/// </summary>
	public class TestSystem : MynosSystem
	{
		/// <summary>
		/// Count for updates.
		/// </summary>
		private int updatecount;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Zallelia.Mynos.Tests.TestSystem"/> class.
		/// </summary>
		public TestSystem() 
		{
		}
		
		/// <summary>
		/// Gets or sets the update count.
		/// </summary>
		/// <value>
		/// The update count.
		/// </value>
		public int UpdateCount
		{
			get { return updatecount; }
			set { updatecount = value; }
		}
		
		/// <summary>
		/// Updates the system using the specified deltatime.
		/// </summary>
		/// <param name='dt'>
		/// Deltatime.
		/// </param>
		public override void UpdateSystem(float dt) 
		{
			// This goes up by one per UpdateSystem call, which lets GameTest tell whether the game
			// updated its systems.
			UpdateCount++;
		}
	}
}
