/*
 * Fills a skill dialog for one equipped fang slot: name, description, charge turns and level, plus
 * a choice between a use container and an info container. The info container shows either a
 * silence message or the remaining cooldown. The method also builds the skill's targeting scope
 * from the player's position and facing, stores the skill element in GameManager, and returns the
 * scope path to the caller. The popup action button is hidden while the dialog is enabled, and
 * OnDeactive clears the scope grid and shows the button again.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RogueLib;
using RogueLib.PLAYER;
using RenriRia.CS;
using UnityEngine;

public class ActiveSkillDialogManager : MonoBehaviour
{
	public UILabel labelSkillName;

	public UILabel labelSkillDescrpt;

	public UILabel labelSkillTurn;

	public UILabel labelSkillLevel;

	public GameObject containerUse;

	public GameObject containerInfo;

	public GameObject objPopupActionButton;

	private void OnEnable()
	{
		objPopupActionButton.SetActive(value: false);
	}

	public void OnDeactive()
	{
		MonoSingleton<GuideGridManager>.Instance.ClearSkillScopeGrid();
		objPopupActionButton.SetActive(value: true);
	}

	/// <summary>
	/// The grid is cleared and the popup button restored before the dialog deactivates itself.
	/// </summary>
	public void OnClose()
	{
		OnDeactive();
		closeDialog();
	}

	/// <summary>
	/// OnHidden plays the position tween forward and OnShow plays it in reverse, which slides the
	/// dialog out and back.
	/// </summary>
	public void OnHidden()
	{
		base.gameObject.GetComponent<TweenPosition>().PlayForward();
	}

	public void OnShow()
	{
		base.gameObject.GetComponent<TweenPosition>().PlayReverse();
	}

	private void closeDialog()
	{
		SoundManager.PlaySE("cancel");
		base.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// fang_no is 1-based, so slot 1 reads equippedFangs[0]; the method returns null when the slot
	/// holds no fang or the fang has no skill.
	/// </summary>
	public List<POINT> SetMonsterSkill(int fang_no)
	{
		FANG[] equippedFangs = PlayerManager.Instance.playerClass.equippedFangs;
		MonsterFang fang = equippedFangs[fang_no - 1].fang;
		// Any positive silenceRateCount counts as silenced.
		bool silenced = PlayerManager.Instance.playerClass.silenceRateCount > 0;
		if (fang != null)
		{
			// When Skill is null the name falls back to an empty string.
			labelSkillName.text = fang.Skill != null ? fang.Skill.Name : string.Empty;
			// A bursted fang shows the burst description, and the parameters below follow the same
			// choice.
			if (equippedFangs[fang_no - 1].bursted)
			{
				labelSkillDescrpt.text = fang.Skill.BurstDesc;
			}
			else
			{
				labelSkillDescrpt.text = fang.Skill.Desc;
			}
			// Prefixing string.Empty turns the numeric turn count and level into label text.
			labelSkillTurn.text = string.Empty + fang.Skill.GetTurn(fang.SkillLevel);
			labelSkillLevel.text = string.Empty + fang.SkillLevel;
		}
		else
		{
			labelSkillName.text = string.Empty;
			labelSkillDescrpt.text = string.Empty;
			labelSkillTurn.text = string.Empty;
			labelSkillLevel.text = string.Empty;
		}
		// When the slot holds no fang with a skill, neither container is changed and both keep
		// their previous active state.
		if (equippedFangs[fang_no - 1] != null && fang != null && equippedFangs[fang_no - 1].fang.Skill != null)
		{
			if (equippedFangs[fang_no - 1].skillReady)
			{
				// A ready skill is blocked while silenced: the use container is hidden and the
				// info label shows the cannot-use text.
				if (silenced)
				{
					containerUse.SetActive(value: false);
					containerInfo.transform.FindChild("Label(RestTurn)").gameObject.GetComponent<UILabel>().text = StringManager.T("System:CANNOT_USE_SKILL");
					containerInfo.SetActive(value: true);
				}
				else
				{
					containerUse.SetActive(value: true);
					containerInfo.SetActive(value: false);
				}
			}
			else
			{
				containerUse.SetActive(value: false);
				// A skill that is not ready shows its remaining charge from skillCooldown.
				containerInfo.transform.FindChild("Label(RestTurn)").gameObject.GetComponent<UILabel>().text = StringManager.T("System:CHARGE_REST", equippedFangs[fang_no - 1].skillCooldown);
				containerInfo.SetActive(value: true);
			}
		}
		if (fang != null && fang.Skill != null)
		{
			string text = fang.Skill.Param;
			if (equippedFangs[fang_no - 1].bursted)
			{
				text = fang.Skill.BurstParam;
			}
			// The JSON parameters in text are parsed into a JObject, which is used to build the
			// Special and its target scope.
			JObject opt = JsonConvert.DeserializeObject<JObject>(text);
			Special special = SpecialUtil.CreateSpecialFromSkillJson(opt, MapManager.Instance, SpecialScope.TargetType.ENEMY, fang, AttackType.SKILL);
			PlayerClass playerClass = PlayerManager.Instance.playerClass;
			// FindTargets uses the player's current position and direction, and it fills the
			// Scope.Path returned below.
			special.Scope.FindTargets(playerClass.position, playerClass.direction);
			// The configuration flag sets where the element comes from: the fang's
			// GetSkillElement, or else the scope's "element" parameter, which defaults to "NONE".
			if(Configure.GetBool("DF-5034"))
            {
				MonoSingleton<GameManager>.instance.useSkillElement = fang.GetSkillElement(null, special);
			}
			else
            {
				MonoSingleton<GameManager>.instance.useSkillElement = opt != null ? special.Scope.param.GetOrDefault("element", "NONE") : "NONE";
			}
			
			return special.Scope.Path;
		}
		return null;
	}
}
