/*
 * Adds the sprite, container and button references of a fang sell entry to MonsterButtonSimple.
 */
using UnityEngine;

[System.Serializable]
public class SellFang : MonsterButtonSimple {
  public UISprite monsterSprite;
  public UISprite selectedSprite;
  public UISprite backSprite;
  public GameObject plusLabelContainer;
  public GameObject addTxtContainer;

  public UIButton button;
}
