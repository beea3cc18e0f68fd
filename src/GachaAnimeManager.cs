/*
 * Sets the visuals of the gacha animation: the shrine sprite and clip for a mode, the fang icon
 * for a rarity, and delayed light balls. Rarities 1 to 6 are grouped in pairs into three tiers.
 * The same pairing picks the fang sprite and the light ball clip.
 */
using UnityEngine;
using System.Collections;

public class GachaAnimeManager : MonoBehaviour
{
	public UISprite spriteGetFang;
	public UISprite spriteHokora;

	private int gachaMode;

	public GameObject		objectLight;
	public Animation 		animeGacha;

	public GameObject		objectLastOne;

	public void SetMode (int mode)
	{
		this.gachaMode = mode;

		var atlas = this.spriteHokora.atlas;
		// Looked up before the switch for every mode, but changed only for modes 1 and 3 to 5.
		UISprite hokoraPremium = spriteHokora.transform.parent.FindChild("HokoraPremium").gameObject.GetComponent<UISprite>();

		switch (gachaMode) {
        case 0:
        case 2:
            this.spriteHokora.spriteName = "shrine_normal";

            if (this.animeGacha != null)
                this.animeGacha.Play("AnimationGacha10");

            break;
		case 1:
			this.spriteHokora.spriteName = "shrine_premium";

			if (this.animeGacha != null)
				this.animeGacha.Play("AnimationGacha10Premium");

			hokoraPremium.atlas = atlas;
			hokoraPremium.spriteName = "shrine_premium";
			break;
        // Friend modes change only the premium shrine sprite. They play no clip and leave
        // spriteHokora as it is. Modes outside 0 to 5 just store the mode.
        case 3:
        case 4:
        case 5:
            hokoraPremium.atlas = atlas;
            hokoraPremium.spriteName = "shrine_friend";
            break;
		}
	}

	public void SetFang (MonsterFang fang)
	{
		switch (fang.Rarity) {
		case 1:
		case 2:
			this.spriteGetFang.spriteName = "fang_1";
			break;
		case 3:
		case 4:
			this.spriteGetFang.spriteName = "fang_2";
			break;
		case 5:
		case 6:
			this.spriteGetFang.spriteName = "fang_3";
			break;
		}
	}

	public void SetLightBall (float wait, MonsterFang fang)
	{
		StartCoroutine(makeLightBall(wait, fang));
	}

	private IEnumerator makeLightBall (float wait, MonsterFang fang)
	{
		yield return new WaitForSeconds(wait);
		GameObject go = Instantiate(objectLight) as GameObject;
		go.transform.parent = this.gameObject.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		go.SetActive(true);
		if (null == fang) {
			go.GetComponent<Animation>().Play("AnimationGacha10Spehre2");
		}
		else {
			// Maps rarity pairs to clip suffixes: 1 and 2 give 1, 3 and 4 give 2, 5 and 6 give 3.
			// A null fang uses suffix 2.
			go.GetComponent<Animation>().Play("AnimationGacha10Spehre" + (((fang.Rarity - 1) / 2) + 1));
		}
	}
}
