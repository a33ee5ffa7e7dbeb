using UnityEngine;
using Zallelia.Mynos;

/// <summary>
/// The game's menu; SceneSystem never saves the visibility of its objects as scene state.
/// </summary>
public class MenuMediator : MenuComponent
{
}
