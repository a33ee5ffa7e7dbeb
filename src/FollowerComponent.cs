using UnityEngine;
using Zallelia.Mynos;
using Zallelia.Mynos.EventData;

/// <summary>
/// Makes an entity follow another one, its persecutee: it walks after it and stops a little
/// way from it. The Follow action (the follower's id, the persecutee's id) sets the persecutee.
/// </summary>
public class FollowerComponent : MonoBehaviour
{
	/// <summary>
	/// The distance the follower keeps from its persecutee.
	/// </summary>
	public float Distance = 1.5f;

	/// <summary>
	/// The follower's walking speed.
	/// </summary>
	public float Speed = 5f;

	private MynosGame game;

	/// <summary>
	/// The entity followed; null while the follower follows no one.
	/// </summary>
	public EntityComponent Persecutee { get; set; }

	/// <summary>
	/// The follower's entity id.
	/// </summary>
	public int EntityId
	{
		get { return GetComponent<EntityComponent>().EntityId; }
	}

	private void Start()
	{
		game = (MynosGame)FindObjectOfType(typeof(MynosGame));
		game.EventManager.RegisterListener(MynosActionType.Follow, OnFollow);
	}

	private void Update()
	{
		if (Persecutee == null)
		{
			return;
		}
		Vector3 direction = Persecutee.transform.position - transform.position;
		float step = System.Math.Min(Speed * Time.deltaTime, direction.magnitude - Distance);
		if (step > 0f)
		{
			transform.position += direction.normalized * step;
		}
	}

	private void OnFollow(MynosEvent e)
	{
		IntIntData data = (IntIntData)e.EventData;
		if (data.FirstInt == EntityId)
		{
			Persecutee = game.EntitySystem.GetEntity(data.SecondInt).GetComponent<EntityComponent>();
		}
	}
}
