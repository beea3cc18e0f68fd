/*
 * Switches the gacha explanation between emerald and ticket icons and labels, based on how many of
 * item 1001 the user holds. Start polls each frame until the UserData singleton exists and reports
 * ready, then runs the check. DisablePremiumTicket forces the emerald versions regardless of the
 * count.
 */
using UnityEngine;
using System.Collections;
using RenriRia.CS;


public class PremiumGachaManager : MonoBehaviour {

	private const int premium_ticket_id = 1001;

	public GameObject spriteEmerald;
	public GameObject spriteTicket;
	public GameObject labelEmerald;
	public GameObject labelTicket;

	// Use this for initialization
	IEnumerator Start () {
		while (Singleton<UserData>.Instance == null || (Singleton<UserData>.Instance.IsReady == false))
		{
			// Yielding 0 waits one frame before checking again.
			yield return 0;
		}
		CheckPremiumTicket ();
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// プレミアムチケットの所持状況に合わせて、説明で使用するアイコンを切り替える
	/// </summary>
	public void CheckPremiumTicket(){
		UserData.StackItem premium_ticket = Singleton<UserData>.Instance.FindStackItemById (premium_ticket_id);
		// For example, a count of 3 shows "3" and enables the ticket sprite and label while hiding
		// the emerald ones, and a count of 0 does the reverse. Any of the four fields left null is
		// skipped.
		transform.FindChild ("Sprite(Frame)/Label(Num)").gameObject.GetComponent<UILabel> ().text = string.Empty + premium_ticket.Num;
		bool enable = (premium_ticket.Num > 0);
		if (spriteEmerald != null) {
			spriteEmerald.SetActive (!enable);
		}
		if (spriteTicket != null) {
			spriteTicket.SetActive (enable);
		}
		if (labelEmerald != null) {
			labelEmerald.SetActive (!enable);
		}
		if (labelTicket != null) {
			labelTicket.SetActive (enable);
		}
	}

	public void DisablePremiumTicket(){
		bool enable = false;
		if (spriteEmerald != null) {
			spriteEmerald.SetActive (!enable);
		}
		if (spriteTicket != null) {
			spriteTicket.SetActive (enable);
		}
		if (labelEmerald != null) {
			labelEmerald.SetActive (!enable);
		}
		if (labelTicket != null) {
			labelTicket.SetActive (enable);
		}
	}
}
