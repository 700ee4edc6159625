/*
 * Keeps the object 200 units above the map position MapButton last stored.
 */
using UnityEngine;

public class MapRoboto : MonoBehaviour 
{
	public void Update()
	{
		transform.position = new Vector3(MapButton.currentMapPosition.x, MapButton.currentMapPosition.y + 200, MapButton.currentMapPosition.z);
	}
}
