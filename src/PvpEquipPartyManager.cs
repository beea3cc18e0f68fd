/*
 * Shows one party's five fangs and their combined stats, read from UserData.Instance.Pvp by
 * partyNo. The parent sets partyNo, the setter marks the view dirty, and Update keeps calling
 * Redraw until one completes. Slot clicks are forwarded as {partyNo, slot} through onFangClick.
 */
using UnityEngine;
using System;
using UniRx;

public class PvpEquipPartyManager : MonoBehaviour
{
	public EquipFangPlate[] fangPlates;
	public FangButtonManager[] fangButtons;
	public UILabel partyNoLabel;
	public UILabel costLabel;
	public UILabel braveLabel;
	public UILabel attackLabel;
	public UILabel hpLabel;
	public UILabel defenseLabel;

	int _partyNo = -1;
	Subject<int[]> onFangClickObserver = new Subject<int[]>();
	bool dirty = true;

	#region Properties
	// 親によってセットされる。
	public IObservable<int[]> onFangClick {get{return onFangClickObserver.AsObservable();}}
	public int partyNo
	{
		get{return this._partyNo;}
		set{
			this.dirty = true;
			if(this._partyNo != value)
			{
				this.dirty = true;
				this._partyNo = value;
			}
		}
	}
	#endregion

	void Update()
	{
		if(this.dirty)
		{
			Redraw();
		}
	}

	/// <summary>
	/// Until a party number is assigned (-1 at start), it returns with dirty still set, so it
	/// retries every frame. Party 0 is labelled "No.1".
	/// </summary>
	void Redraw()
	{
		// まだ配置されてないならいったん見送る
		if(this.partyNo < 0) return;

		var pvp = UserData.Instance.Pvp;
		var fangs = pvp.GetParty(this.partyNo);

		for(var i = 0; i < 5; i++)
		{
			this.fangButtons[i].fang = fangs[i];
			this.fangPlates[i].fang = fangs[i];
		}

		var partyInfo = DfangUtil.CalcFangTotalParam(fangs);
		hpLabel.text      = "" +partyInfo.Hp;
		attackLabel.text  = "" +partyInfo.Attack;
		defenseLabel.text = "" +partyInfo.Defense;
		braveLabel.text   = "" +partyInfo.Brave;
		costLabel.text    = "" +partyInfo.Cost;
		partyNoLabel.text = "No." + (this.partyNo + 1);

		this.dirty = false;
	}



	public void OnFangClick()
	{

		// ちゃんとfangをとる事ができる
		var no = UIButton.current.GetComponent<FangButtonManager>().index;
		// UIButton.current is the button being clicked, and its FangButtonManager index is the
		// slot number.
		this.onFangClickObserver.OnNext(new int[]{ this.partyNo, no });
	}
}
