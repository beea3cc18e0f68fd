using UnityEngine;

/// <summary>
/// Holds only the label references; no code here sets their text.
/// </summary>
public class LevelUpDialog : MonoBehaviour
{
	public UILabel	beforeLevel;
	public UILabel	afterLevel;
	public UILabel	stamina;
	public UILabel	cost;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
