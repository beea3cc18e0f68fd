using UnityEngine;

public class ItemSpriteManager : MonoBehaviour {
	public GameObject effect_a;
	public int x;
	public int y;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// 0 hides the effect and 1 shows it. A value of 2, or any other value, leaves it unchanged.
	/// </summary>
	public void SetEffect(int effect)
	{
		switch(effect)
		{
		case 0:
			effect_a.SetActive(false);
			break;

		case 1:
			effect_a.SetActive(true);
			break;
			//情報が必要な時がきたらここに追加。
		case 2:
			break;
		}

	}
}
