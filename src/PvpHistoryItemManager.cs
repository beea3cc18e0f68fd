/*
 * Fills one history row from a PvpHistory: opponent name, grade, date, first fang and a win or
 * lose icon. Setting item to a different object marks the row dirty, and LateUpdate redraws once
 * per change.
 */
using UnityEngine;
using UniRx;

public class PvpHistoryItemManager : MonoBehaviour
{
	public UILabel targetNameLabel;
	public UILabel targetRankLabel;
	public UILabel dateLabel;
	public UISprite resultSprite;
	public FangButtonManager targetFang;
	public UIButton replayButton;

	PvpHistory _item;
	bool dirty = true;

	#region Properties
	public PvpHistory item
	{
		get{ return this._item; }
		set{ 
			if(this.item != value)
			{
				this.dirty = true;
				this._item = value;
			}
		}
	}
	#endregion

	void LateUpdate()
	{
		Redraw();
	}

	void Redraw()
	{
		if(!dirty) return;
		dirty = false;

		if(this.item != null)
		{
			// The second user entry is shown as the opponent, and Winner 0 shows the win icon.
			var targetParty = this.item.Data.Users[1];
			targetNameLabel.text = targetParty.Name;
			targetRankLabel.text = targetParty.GradeClass.Name;
			dateLabel.text = DfangUtil.DateToHumanReadable(this.item.CreatedAt);

			targetFang.fang = targetParty.Fangs[0];
			resultSprite.spriteName = (this.item.Winner == 0) ? "pvp_icon_win" : "pvp_icon_lose";

			// The id in both names lets PvpHistoryManager.OnReplayClick parse it back, so
			// "ReplayButton:42" gives 42.
			this.name = "Item:" + this.item.Id;
			replayButton.name = "ReplayButton:" + this.item.Id;
		}
	}
}
