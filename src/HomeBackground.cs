/*
 * Builds the home screen backdrop. It loads the house prefab and an optional widget into the main
 * background panel. The widget name comes from the timetable, falling back to configuration. While
 * a widget loads, HomeManager's loading flag stays true. Appear clears the flag once the widget is
 * placed, or at once when no widget is named. A widget name containing "night" in any case also
 * switches the shop and summon scenery to night mode.
 */
using UnityEngine;
using System.Linq;
using Master;
using System;
using UniRx;

public class HomeBackground : MonoBehaviour
{
	public HomeManager Home;
	public GameObject DefaultBackground;
	public HomePanelManager PanelManager;
	public HomeHoverLabel HomeHover;
	public HillManager HillManager;
	public HomeShopManager ShopManager;
	public GachaAnimatedFangManager SummonManager;

	void Awake()
	{
		LoadHouse();

		string home_widget_name = RenriRia.CS.Singleton<UserData>.Instance.GetTimeTableContent<string>("HomeWidget", Configure.Get<string>("Home.HomeWidget", string.Empty));
		if (!string.IsNullOrEmpty(home_widget_name))
		{
			Debug.Log("Load HomeWidget:" + home_widget_name);
			Home.is_loading_background = true;
			ResourceCache.Create<GameObject>(home_widget_name).Subscribe(instance =>
			{
				// Assigning parent directly keeps the world transform, so local position and scale
				// are reset right after to sit the widget at the panel origin.
				instance.transform.parent = MonoSingleton<HomeManager>.instance.panelMainBG.transform;
				instance.transform.localPosition = Vector3.zero;
				instance.transform.localScale = Vector3.one;
				instance.gameObject.SetActive(true);
				DefaultBackground.SetActive(false);
				Appear();

				if (home_widget_name.ToLower().Contains("night"))
				{
					ShopManager.SetNightMode();
					SummonManager.SetNightMode();
				}
			});
			// Returning here skips the immediate Appear, leaving the loading flag set until the
			// async load callback runs.
			return;
		}
		Appear();
	}
	
	void LoadHouse()
	{
		var house = ResourceCache.Create<GameObject>("House");
		house.Subscribe(h =>
		{
			// Passing false keeps the prefab's local transform under the new parent before the
			// fixed position below is applied.
			h.transform.SetParent(MonoSingleton<HomeManager>.instance.panelMainBG.transform, false);
			MonoSingleton<HomeManager>.instance.houseManager = h.GetComponent<HouseManager>();
			h.transform.localPosition = new Vector3(449f, 159f, 0f);
			// Registers the house button with the hover label so it shows the localized
			// "Home_Equipments" tooltip.
			HomeHover.Add("Home_Equipments", h.GetComponent<UIButton>()); 

			MonoSingleton<HomeManager>.instance.houseManager.SetNowHouse();			
		});
	}

	private void Appear()
	{		
		Home.is_loading_background = false;
	}
}
