/*
 * Scrolls and spawns the child objects of a map background layer. LoadedInitialize copies settings
 * from the sibling parameter component and records the map position. Modification then sets
 * isInitialized, and LateUpdate does nothing before that. Each frame, children follow the map's
 * movement and wrap within a screen-sized area, and a countdown spawns waves of prefabs.
 */
using UnityEngine;

public class MapBGObjectSpawnObject : MapBGObjectBase
{
	UnityEngine.Object[]	spawnObjects;
	Vector2					scrollSpeed;
	Vector2					rangeFloor;

	Vector2		oldPosition;
	float		time = 0;
	/// <summary>
	/// Countdown to the next wave; starting at zero makes the first initialized LateUpdate spawn at
	/// once.
	/// </summary>
	float		deltaTime;
	int			count;
	bool		randomFlag;
	bool		isFirst = true;

	public override void LoadedInitialize()
	{
		deltaTime = 0;

		oldPosition = SingletonMonoBehaviour<MapChipManager>.Instance.LocalPosition;

		MapBGObject.MapBGObjectParamSpawnObject paramComponent = GetComponent<MapBGObject.MapBGObjectParamSpawnObject>();

		objectName		= paramComponent.objectName;
		isActiveFlag	= paramComponent.activeFunctionFlag;

		rangeFloor		= paramComponent.rangeFloor;
		time			= paramComponent.time;
		count			= paramComponent.count;
		randomFlag		= paramComponent.randomFlag;
		spawnObjects	= paramComponent.spawnObjects;
	}

	public override void Modification( bool onLoadFlag )
	{
		if( LoadIsActive() ) {
			isActiveFlag = LoadedIsActive;
		}
		isInitialized = true;
	}

	void LateUpdate()
	{
		if( !isInitialized ) {
			return;
		}

		Vector2 windowSize = new Vector2( Screen.width / 2f , Screen.height / 2f );

		// mapChipManagerのローカル位置
		Vector2 nowPosition = SingletonMonoBehaviour<MapChipManager>.Instance.LocalPosition;
		Vector2 moveDistance = nowPosition - oldPosition;

		if( ( moveDistance.x != 0 ) || ( moveDistance.y != 0 ) ) {
			// A zero rangeFloor component keeps children still on that axis instead of dividing by
			// zero.
			float moveX = ( rangeFloor.x == 0 ) ? 0 : ( moveDistance.x / rangeFloor.x );
			float moveY = ( rangeFloor.y == 0 ) ? 0 : ( moveDistance.y / rangeFloor.y );

			foreach( Transform tr in transform ) {
				Vector3 localPos = tr.localPosition;
				// Shifting by half the screen before Repeat and back after wraps into [-width/2,
				// width/2); with width 800, x 390 moved by 20 becomes -390.
				localPos.x = Mathf.Repeat( localPos.x + moveX + windowSize.x , Screen.width ) - windowSize.x;
				localPos.y = Mathf.Repeat( localPos.y + moveY + windowSize.y , Screen.height ) - windowSize.y;
				tr.localPosition = localPos;
			}

			oldPosition = nowPosition;
		}

		// With time at zero, only the first wave fires, because isFirst is cleared on that wave.
		if( ( time != 0 ) || isFirst ) {
			deltaTime -= Time.deltaTime;

			if( deltaTime <= 0 ) {
				isFirst = false;
				// Adding to the countdown instead of resetting it carries any frame overshoot into
				// the next interval.
				deltaTime += time;

				if( isActiveFlag && ( spawnObjects != null ) ) {
					for( int i = 0; i < count; ++i ) {
						int idx = Random.Range( 0, spawnObjects.Length );
						GameObject prefab = Instantiate( spawnObjects[ idx ] , Vector3.zero , Quaternion.identity ) as GameObject;
						if( prefab ) {
							prefab.transform.parent = transform;
							if( randomFlag ) {
								prefab.transform.localPosition = new Vector3( Random.Range( -windowSize.x , windowSize.x ) , Random.Range( -windowSize.y , windowSize.y ) );
							}
							else {
								prefab.transform.localPosition = Vector3.zero;
							}
							prefab.transform.localScale = Vector3.one;
							prefab.SetActive( true );
						}
					}
				}
			}
		}
	}
}
