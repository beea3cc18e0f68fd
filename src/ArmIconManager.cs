using UnityEngine;

/// <summary>
/// Tells the icon (sprite and its atlas) of a weapon or shield by its ArmId; ArmId 0 is the
/// empty slot's icon.
/// </summary>
public class ArmIconManager : MonoImortalSingleton<ArmIconManager> {

	public class SpriteInfo {
		public UIAtlas IconAtlas;
		public string IconSprite;
	}

	/// <summary>
	/// "arm{ArmId, four digits}": the present box reads the ArmId back from it. ArmId 0 gives "arm0000".
	/// </summary>
	public SpriteInfo GetSpriteInfo(int armId) {
		var info = new SpriteInfo();
		info.IconSprite = string.Format("arm{0:D4}", armId);
		info.IconAtlas = FangIconManager.instance.GetAtlas(info.IconSprite);
		return info;
	}
}
