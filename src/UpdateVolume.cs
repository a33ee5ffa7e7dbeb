/*
 * Finds the MynosGame on the GamePrefab object at start and holds a volumenAction name.
 */
using Zallelia.Mynos;
using UnityEngine;

public class UpdateVolume : MonoBehaviour
{
    private MynosGame game;
    private float oldValue;

    public string volumenAction;

    void Start()
    {
        game = GameObject.Find("GamePrefab").GetComponent<MynosGame>();
    }

    void Update()
    {
    }
}
