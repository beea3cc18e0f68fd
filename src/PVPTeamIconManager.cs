using UnityEngine;

public class PVPTeamIconManager : MonoBehaviour {
	public UIProgressBar hpbar;
	public UISprite teamIcon;
	public GameObject objAura;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Currently has no effect; team_no is ignored.
	/// </summary>
	public void SetTeam(int team_no)
	{
	}

	public void SetHPGaugeRate(float rate)
	{
		// rate is the bar's normalised value, assumed 0 to 1.
		this.hpbar.value = rate;
	}

	public void SetAura(bool is_active)
	{
		this.objAura.SetActive (is_active);
	}
}
