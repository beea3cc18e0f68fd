/*
 * Shows a world map with markers for its areas and animates zooming. Setup loads the map prefab
 * asynchronously. Until the prefab arrives, Display and ZoomIn only store their arguments in
 * lastDisplay, areas, lastSkip and lastArea, and the load callback replays them. Display rebuilds
 * every marker, while DisplayNewArea adds markers only for areas not shown yet. Each area's
 * WorldmapData JSON holds an index into WorldmapMapData.Areas. ZoomIn and ZoomOut work out a
 * target position and scale against a 1920×1080 display, and AnimZoom tweens to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Newtonsoft.Json;
using DG.Tweening;
using Master;
using UniRx;

public class WorldmapMap : MonoBehaviour
{
	public GameObject WorldmapPointBase;

	WorldmapData Worldmap;
	WorldmapMapData WorldmapMapData;
	List<WorldmapMapPOI> Points = new List<WorldmapMapPOI>();
	AreaData CurrentTarget;
	Vector3 targetPosition;
	Vector3 targetScale;
	Sequence currentAnim;
	int lastDisplay = -1;
	AreaData lastArea;
	List<AreaData> areas;
	bool lastSkip = false;

	public void Setup(string prefabId)
	{
		ResourceCache.LoadAndRefCount<GameObject>(prefabId, gameObject).Subscribe(asset =>
		{
			var instantiated = Instantiate(asset, Vector3.zero, Quaternion.identity) as GameObject;
			instantiated.transform.parent = this.transform;
			instantiated.transform.localPosition = Vector3.zero;
			instantiated.transform.localScale = Vector3.one;
			instantiated.SetActive(true);

			WorldmapMapData = instantiated.GetComponent<WorldmapMapData>();

			// Replays the last Display request that arrived before the prefab had loaded.
			Display(lastDisplay, areas, lastSkip);

			if (lastArea != null)
			{
				ZoomIn(lastArea, true);
				lastArea = null;
			}
		});
	}

	public void Display(int worldmapId, List<AreaData> listAreas, bool skip = false)
	{
		// Old markers are destroyed even when the map is not loaded yet, so a later replay starts
		// from an empty list.
		foreach (var oldpoi in Points)
		{
			UnityEngine.Object.Destroy(oldpoi.gameObject);
		}
		Points.Clear();

		lastDisplay = worldmapId;
		lastSkip = skip;
		areas = listAreas;

		if (WorldmapMapData == null || areas == null)
		{
			return;
		}

		// An empty area list fades every cloud in to full opacity over 0.5 seconds.
		if (areas.Count == 0)
		{ //初ワールドマップ表示の場合
			foreach (var data in WorldmapMapData.Areas)
			{
				var AreaData = data;
				if (AreaData.Cloud == null) continue;

				DOTween.To(() => AreaData.Cloud.alpha, x => AreaData.Cloud.alpha = x, 1, 0.5f);
			}
		}

		Worldmap = StageDataManager.Instance.worldmapList.FirstOrDefault(x => x.Id == worldmapId);

		ZoomOut();
		// When skip is set, the transform snaps to the target at once, in addition to the
		// zero-length tween.
		if (skip)
		{
			transform.localPosition = targetPosition;
			transform.localScale = targetScale; 
		}
		UpdateAreaPosition();
	}

	void UpdateAreaPosition()
	{
		int i = 0;

		foreach (AreaData area in areas)
		{
			if (string.IsNullOrEmpty(area.WorldmapData)) continue;

			var pos = JsonConvert.DeserializeObject<MapData>(area.WorldmapData);
			var areaPos = WorldmapMapData.Areas[pos.index];

			var point = Instantiate(WorldmapPointBase);
			point.transform.parent = WorldmapPointBase.transform.parent;
			point.transform.localPosition = areaPos.Position.localPosition;
			point.transform.localScale = Vector3.one;
			point.name = "WorldmapPOI_" + area.AreaNo;
			point.SetActive(true);

			var poi = point.GetComponent<WorldmapMapPOI>();
			poi.Setup(this, area);
			Points.Add(poi);

			// Each shown area's cloud is set opaque and then faded out, which reveals the marker.
			if (areaPos.Cloud != null)
			{
				areaPos.Cloud.alpha = 1;

				DOTween.To(
						   () => areaPos.Cloud.alpha, 
						   x => areaPos.Cloud.alpha = x, 
						   0.0f, 
						   1.5f + i * (areas.Count >= 10 ? 0.1f : 0.2f)
						  );
			}
		}
	}

	public void DisplayNewArea(int worldmapId, List<AreaData> listAreas, bool skip = false)
	{
		lastDisplay = worldmapId;
		lastSkip = skip;
		areas = listAreas;

		if (WorldmapMapData == null || areas == null)
		{
			return;
		}

		if (Worldmap == null || Worldmap.Id != worldmapId)
		{
			Worldmap = StageDataManager.Instance.worldmapList.FirstOrDefault(x => x.Id == worldmapId);
			ZoomOut();
		}

		if (skip)
		{
			transform.localPosition = targetPosition;
			transform.localScale = targetScale;
		}
		ShowNewAreaPosition();
	}

	void ShowNewAreaPosition()
	{
		foreach (AreaData area in areas)
		{
			if (string.IsNullOrEmpty(area.WorldmapData)) continue;
			// Areas that already have a marker are skipped, so only newly unlocked areas are
			// added.
			var existed = Points.Any(x => x.Area.Id == area.Id);
			if (existed) continue;

			var pos = JsonConvert.DeserializeObject<MapData>(area.WorldmapData);
			var areaPos = WorldmapMapData.Areas[pos.index];

			var point = Instantiate(WorldmapPointBase);
			point.transform.parent = WorldmapPointBase.transform.parent;
			point.transform.localPosition = areaPos.Position.localPosition;
			point.transform.localScale = Vector3.one;
			point.name = "WorldmapPOI_" + area.AreaNo;
			point.SetActive(true);

			var poi = point.GetComponent<WorldmapMapPOI>();
			poi.Setup(this, area, true);
			Points.Add(poi);

			if (areaPos.Cloud != null)
			{
				areaPos.Cloud.alpha = 1;

				// Waits one second, highlights the new marker, then fades the cloud out while
				// doubling its scale, both over 0.8 seconds.
				var tweener = DOTween.Sequence();
				tweener.AppendInterval(1.0f);
				tweener.AppendCallback(() => {
					poi.Highlight();
				});
				tweener.Append(
							   DOTween.To(
										  () => areaPos.Cloud.alpha, 
										  x => areaPos.Cloud.alpha = x, 
										  0.0f, 
										  0.8f
										 )
							  );
				tweener.Join(areaPos.Cloud.transform.DOScale(2.0f, 0.8f));
			}
		}
	}

	public void ZoomIn(AreaData area, bool skip = false)
	{
		// Compares by reference, so zooming to the area already in focus does nothing. Before the
		// map loads, only the area is stored for Setup to apply.
		if (area == CurrentTarget) return;
		if (string.IsNullOrEmpty(area.WorldmapData)) return;
		if (WorldmapMapData == null)
		{
			lastArea = area;
			return;
		}

		var pos = JsonConvert.DeserializeObject<MapData>(area.WorldmapData);
		var areaPos = WorldmapMapData.Areas[pos.index];

		var zoomLevel = 1.4f;
		var displayW = 1920.0f;
		var displayH = 1080.0f;
		// The larger ratio makes the map cover the whole display. Example: a 1920×1080 map gives
		// baseScale 1; an area at (400, 500) gives adjX 280 and adjY 350. The clamps are 384 and
		// 216, so adjY is cut to 216, and the target becomes (-280, -756) at scale 1.4.
		var baseScale = Math.Max(displayW / Worldmap.Width, displayH / Worldmap.Height);

		var adjX = areaPos.Position.localPosition.x / Worldmap.Width * displayW / 2.0f / baseScale * zoomLevel;
		var adjY = areaPos.Position.localPosition.y / Worldmap.Height * displayH / 2.0f / baseScale * zoomLevel;

		var maxAdjX = Mathf.Abs((displayW * zoomLevel - displayW) / 2.0f);
		var maxAdjY = Mathf.Abs((displayH * zoomLevel - displayH) / 2.0f);

		adjX = Mathf.Clamp(adjX, -maxAdjX, maxAdjX);
		adjY = Mathf.Clamp(adjY, -maxAdjY, maxAdjY);
		// The clamp keeps the zoomed map edge from moving inside the display.
		targetPosition = new Vector3(-adjX, -540.0f - adjY, 0);
		targetScale = new Vector3(baseScale * zoomLevel, baseScale * zoomLevel, 1);

		AnimZoom(targetPosition, targetScale, skip);

		CurrentTarget = area;
		FocusCurrentTarget();
	}

	public void ZoomOut(bool skip = false)
	{
		// -540 is half of the 1080 display height, the same vertical base that ZoomIn uses.
		targetPosition = new Vector3(0, -540.0f, 0);

		var baseScale = Math.Max(1920.0f / Worldmap.Width, 1080.0f / Worldmap.Height);
		targetScale = new Vector3(baseScale, baseScale, 1);

		AnimZoom(targetPosition, targetScale, skip);

		CurrentTarget = null;
		FocusCurrentTarget();
	}

	Sequence AnimZoom(Vector3 targetPosition, Vector3 targetScale, bool skip = false)
	{
		// Stops any running zoom so that only one tween drives the transform.
		if (currentAnim != null)
		{
			currentAnim.Kill();
		}

		var animation = DOTween.Sequence();
		// Move and scale run together over one second, or take zero time when skip is set.
		animation.Append(transform.DOLocalMove(targetPosition, skip ? 0 : 1).SetEase(Ease.InOutCubic));
		animation.Join(transform.DOScale(targetScale, skip ? 0 : 1).SetEase(Ease.InOutCubic));
		currentAnim = animation;

		return animation;
	}

	void FocusCurrentTarget()
	{
		// After ZoomOut, CurrentTarget is null, so every marker with an area is blurred.
		foreach (var poi in Points)
		{
			if (poi.Area == CurrentTarget)
			{
				poi.onFocus();
			}
			else
			{
				poi.onBlur();
			}
		}
	}
}
