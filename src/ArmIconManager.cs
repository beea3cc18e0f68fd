using Master;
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
	/// "arm_icon_{画像番号4桁}"。ArmId 0 と知らない ArmId は "arm_icon_0000"
	/// </summary>
	public SpriteInfo GetSpriteInfo(int armId) {
		ArmamentTemplate template;
		int imageId = 0;
		if (armId != 0 && ArmamentTemplate.Dict != null && ArmamentTemplate.Dict.TryGetValue(armId, out template)) {
			imageId = template.ImageId;
		}
		var info = new SpriteInfo();
		info.IconSprite = string.Format("arm_icon_{0:D4}", imageId);
		info.IconAtlas = FangIconManager.instance.GetAtlas(info.IconSprite);
		return info;
	}
}
