/*
 * Fills a PvP event dialog's header, point and rank labels from a league ranking entry, then runs
 * the Lua hook Hooks.OnSetPvpEvent with the dialog object.
 */
using UnityEngine;

[SLua.CustomLuaClass]
public class DialogPvpEventsManager : MonoBehaviour
{
    public UILabel labelHeader;
    public UILabel labelMessage;
    public UILabel labelPoint;
    public UILabel labelRank;
    public UILabel labelRankName;
    public UILabel labelEventDate;
    public PvpLeagueRanking pvplr;

	void Start ()
    {
    }
	
	void Update ()
    {
    }

    public void SetEvent(PvpLeagueRanking eve)
    {
        pvplr = eve;
        labelHeader.text = eve.League.Name;
        labelPoint.text = StringManager.T("System:PVP_CURRENT_POINT", eve.Point);
        labelRank.text = StringManager.T("System:PVP_RANK", eve.Rank);

        // The message, rank name and date labels are not written here.
        ScriptMachine.Instance.ExecuteSafe("Hooks.OnSetPvpEvent", new object[]{ gameObject });
    }

    public void OnClose()
    {
        DialogManager.Close();
    }
}
