/*
 * Shows the special ticket panel for the Premium or Event001 gacha. It adds one row per ticket the
 * user holds, each with a use button that draws with that ticket and a button that opens its
 * probability page. Each row's GameObject name stores the item id and lot kind, which the click
 * handlers read back from the clicked button's parent. If the user holds none of the listed
 * tickets, a dialog is shown whose close hides the panel through AltarManager.
 */
using UnityEngine;
using RenriRia.CS;
using System.Collections.Generic;
using System;

public class GachaTicketController : MonoBehaviour {
    public GameObject ItemPrefab;
	public GameObject itemContainer;
	public UIGrid grid;
	MapChipsIconManager iconManager;
    /// <summary>
    /// Set by NewButton when at least one row is created, and reset on each Open.
    /// </summary>
    bool hasTicket;
    GachaType mode;

    private AltarManager altarManager;

    void Start()
    {
        ItemPrefab.SetActive(false);
    }
	/// <summary>
	/// Rebuilds the panel from scratch: any type other than Premium or Event001 throws, old rows
	/// are destroyed last to first, the rows are recreated, and the grid is enabled only after they
	/// exist.
	/// </summary>
	public void Open(GachaType type, AltarManager altarManager){
        this.gameObject.SetActive(true);
        if(type != GachaType.Premium && type != GachaType.Event001)
        {
            throw new Exception("UnExpected Gacha Type" + type);
        }
        this.altarManager = altarManager;
        // Found by GameObject name on every Open; it supplies the atlases for the row icons.
        this.iconManager = GameObject.Find ("MapChipsIconManager").GetComponent<MapChipsIconManager> ();
		this.hasTicket = false;
        this.mode = type;

		for (var i = itemContainer.transform.childCount - 1; 0 <= i; i--) {
			var go = itemContainer.transform.GetChild (i).gameObject;
			UnityEngine.Object.DestroyImmediate (go);
		}
		this.SetUpButtons ();
         grid.enabled = true;
    }
    /// <summary>
    /// The order of the calls sets the order in which rows are added. Items 1002 and 1003 use lot
    /// kind "TICKETnnnn" in Premium mode but "PREMIUM_SP_TICKETnnnn" in Event001 mode, so the same
    /// ticket draws a different lot in each mode.
    /// </summary>
    void SetUpButtons(){

		if (mode == GachaType.Premium) {
			NewButton (1002,"TICKET1002");
			NewButton (1003,"TICKET1003");
			NewButton (1004,"TICKET1004");
			NewButton (1005,"TICKET1005");
			NewButton (1014,"TICKET1014");
			NewButton (1015,"TICKET1015");
			NewButton (1016,"TICKET1016");
			NewButton (1017,"TICKET1017");
			NewButton (1018,"TICKET1018");
			NewButton (1019,"TICKET1019");
			NewButton (1022,"TICKET1022");
			NewButton (1023,"TICKET1023");
			NewButton (1029,"TICKET1029");
			NewButton (1030,"TICKET1030");
			NewButton (1033,"TICKET1033");
			NewButton (1034,"TICKET1034");
			NewButton (1037,"TICKET1037");
			NewButton (1038,"TICKET1038");
			NewButton (1041,"TICKET1041");
			NewButton (1042,"TICKET1042");
			NewButton (1045,"TICKET1045");
			NewButton (1046,"TICKET1046");
			NewButton (1049,"TICKET1049");
			NewButton (1050,"TICKET1050");
			NewButton (1052,"TICKET1052");
			NewButton (1053,"TICKET1053");
			NewButton (1054,"TICKET1054");
			NewButton (1055,"TICKET1055");
			NewButton (1059,"TICKET1059");
			NewButton (1060,"TICKET1060");
			NewButton (1063,"TICKET1063");
			NewButton (1064,"TICKET1064");
			NewButton (1065,"TICKET1065");
			NewButton (1066,"TICKET1066");
            NewButton(1027, "TICKET1027");
            NewButton(1028, "TICKET1028");
            NewButton(1074, "TICKET1074");
            NewButton(1075, "TICKET1075");
            NewButton(1078, "TICKET1078");
            NewButton(1079, "TICKET1079");
            NewButton(1082, "TICKET1082");
            NewButton(1083, "TICKET1083");
            NewButton(1086, "TICKET1086");
            NewButton(1089, "TICKET1089");
            NewButton(1090, "TICKET1090");
            NewButton(1093, "TICKET1093");
            NewButton(1094, "TICKET1094");
            NewButton(1087, "TICKET1087");
            NewButton(1088, "TICKET1088");
            NewButton(1095, "TICKET1095");
            NewButton(1096, "TICKET1096");
            NewButton(1099, "TICKET1099");
            NewButton(1100, "TICKET1100");
            NewButton(1103, "TICKET1103");
            NewButton(1104, "TICKET1104");
            NewButton(1107, "TICKET1107");
            NewButton(1108, "TICKET1108");
            NewButton(1114, "TICKET1114");
            NewButton(1115, "TICKET1115");
            NewButton(1118, "TICKET1118");
            NewButton(1119, "TICKET1119");
            NewButton(1123, "TICKET1123");
            NewButton(1124, "TICKET1124");
            NewButton(1127, "TICKET1127");
            NewButton(1128, "TICKET1128");
            NewButton(1131, "TICKET1131");
            NewButton(1134, "TICKET1134");
            NewButton(1135, "TICKET1135");
            NewButton(1136, "TICKET1136");
            NewButton(1137, "TICKET1137");
            NewButton(1138, "TICKET1138");
            NewButton(1140, "TICKET1140");
            NewButton(1141, "TICKET1141");
            NewButton(1144, "TICKET1144");
            NewButton(1145, "TICKET1145");


		} else {
			NewButton (1002, "PREMIUM_SP_TICKET1002");
			NewButton (1003, "PREMIUM_SP_TICKET1003");
			NewButton (1031, "TICKET1031");
			NewButton (1032, "TICKET1032");
			NewButton (1035, "TICKET1035");
			NewButton (1036, "TICKET1036");
			NewButton (1039, "TICKET1039");
			NewButton (1040, "TICKET1040");
			NewButton (1043, "TICKET1043");
			NewButton (1044, "TICKET1044");
			NewButton (1047, "TICKET1047");
			NewButton (1048, "TICKET1048");
			NewButton (1051, "TICKET1051");
			NewButton (1057, "TICKET1057");
			NewButton (1058, "TICKET1058");
			NewButton (1061, "TICKET1061");
			NewButton (1062, "TICKET1062");
			NewButton (1072, "TICKET1072");
			NewButton (1073, "TICKET1073");
			NewButton (1076, "TICKET1076");
			NewButton (1077, "TICKET1077");
			NewButton (1080, "TICKET1080");
			NewButton (1081, "TICKET1081");
			NewButton (1084, "TICKET1084");
			NewButton (1085, "TICKET1085");
			NewButton (1087, "TICKET1087");
			NewButton (1088, "TICKET1088");
			NewButton (1091, "TICKET1091");
			NewButton (1092, "TICKET1092");
			NewButton (1097, "TICKET1097");
			NewButton (1098, "TICKET1098");
			NewButton (1101, "TICKET1101");
			NewButton (1102, "TICKET1102");
			NewButton (1116, "TICKET1116");
			NewButton (1117, "TICKET1117");
			NewButton (1120, "TICKET1120");
			NewButton (1121, "TICKET1121");
			NewButton (1125, "TICKET1125");
			NewButton (1126, "TICKET1126");
			NewButton (1129, "TICKET1129");
			NewButton (1130, "TICKET1130");
            NewButton(1132, "TICKET1132");
            NewButton(1133, "TICKET1133");
			NewButton (1142, "TICKET1142");
			NewButton (1143, "TICKET1143");

		}

		// Checked after every NewButton call, so it covers all listed items.
		if (!hasTicket) {
			CommonDialog.Instance.Open(StringManager.T("L173"),StringManager.T("L174"),delegate(int n2) {
				ClickCloseButton();
			},"DEFAULT_CLOSE");

		}
    }
	/// <summary>
	/// Adds a row only when the user holds a positive count of the item and its Type is "other";
	/// e.g. item 1002 with lot kind TICKET1002 becomes a row named "Item:1002:TICKET1002".
	/// </summary>
	void NewButton(int itemId,string lot_kind){
		var itemData = UserData.Instance.FindStackItemById(itemId);
		if (0 < itemData.Num && itemData.Type == "other") {
			hasTicket = true;
			var obj = (GameObject)Instantiate (ItemPrefab, itemContainer.transform, false);
			obj.SetActive (true);
			obj.name = "Item:" + itemId + ":"+lot_kind;
			obj.transform.FindChild ("ItemLabel").GetComponent<UILabel> ().text = itemData.Name;
			obj.transform.FindChild ("NumLabel").GetComponent<UILabel> ().text = "×" + itemData.Num;
			obj.transform.FindChild ("UseButton").GetComponent<UIButton> ().isEnabled = 0 < itemData.Num;
			var sprite = obj.transform.FindChild ("ItemSprite").GetComponent<UISprite> ();
			sprite.spriteName = "mc_stack_item" + itemId;
			// The atlas is looked up from the sprite name, e.g. "mc_stack_item1002".
			sprite.atlas = this.iconManager.GetAtlas (sprite.spriteName);
			// EventDelegate targets these methods by name, so renaming ButtonCLicked or
			// OpenGachaDetailPage breaks these buttons.
			obj.transform.FindChild ("UseButton").GetComponent<UIButton> ().onClick.Add (new EventDelegate (this,"ButtonCLicked"));
			obj.transform.FindChild ("ProbButton").GetComponent<UIButton> ().onClick.Add (new EventDelegate (this,"OpenGachaDetailPage"));
		}
	}
    /// <summary>
    /// Tells AltarManager to close its special ticket panel, then hides this panel.
    /// </summary>
    public void ClickCloseButton()
    {
        this.altarManager.CloseSpecialTicketPanel();
        this.gameObject.SetActive(false);
    }
	/// <summary>
	/// Reads the item id and lot kind from parts 1 and 2 of the row name, then asks for
	/// confirmation, and only dialog result 0 draws. The draw uses Num 1 and Mode 1 and passes
	/// altarManager.PlayAnimation to DrawGachaEx. The panel then hides itself directly rather than
	/// through ClickCloseButton, so the altar is not told to close its panel here.
	/// </summary>
	public void ButtonCLicked(){
		var split = UIButton.current.gameObject.transform.parent.name.Split(':');
		var itemId = int.Parse (split [1]);
		var lotKind = split [2];
		var itemData = UserData.Instance.FindStackItemById(itemId);
		CommonDialog.Instance.Open2 (StringManager.T("L175"), StringManager.T("L176",itemData.Name), delegate(int n2) {
			if (n2 != 0){
				return;
			}
			HomeManager.DrawGachaOption option = new HomeManager.DrawGachaOption ();
			option.Kind = lotKind;
			option.Num = 1;
			option.Mode = 1;
			MonoSingleton<HomeManager>.Instance.DrawGachaEx (option, altarManager.PlayAnimation);
			this.gameObject.SetActive(false);
		},"DEFAULT_YES","DEFAULT_NO",null);
	}
	/// <summary>
	/// Works the same way as GachaMainManager.OpenGachaDetailPage: the row's lot kind, the third
	/// part of its name, becomes the kind parameter of the probability page.
	/// </summary>
	public void OpenGachaDetailPage(){
		var name = UIButton.current.transform.parent.gameObject.name;
		var split = name.Split(':');
		Debug.Log ("name:"+name);
		if (split.Length >= 3) {
			Debug.Log ("id:"+split [2]);
			SoundManager.PlaySE ("button_on");
			var url = WebApiManager.BuildBackendUrl ("/info/lot_probability", new Dictionary<string,string>{ { "kind", split [2] } } );
			HomeManager.instance.OpenWebView(url, StringManager.T("System:PORTAL_INFORMATION"), StringManager.T("Fairy:OPEN_GACHA_PROBABILITIES"));
		}
	}
}
