/// <summary>
/// What WeaponEquipListManager.SetData lists: the mode, the kind ("W", "S", "M"; empty for
/// any) and ability kind to keep, and the pieces the mode works on.
/// </summary>
public class WeaponEquipListInfo
{
	public Mode mode;
	public string type;
	public string abilityType;
	public bool disableMaxLevel;
	public ArmamentListManager.Option option;
	public Armament baseArm;
	public Armament selectedArm;

	public WeaponEquipListInfo(Mode mode, string type, string abilityType, bool disableMaxLevel = false,
		ArmamentListManager.Option option = null, Armament baseArm = null, Armament selectedArm = null)
	{
		this.mode = mode;
		this.type = type;
		this.abilityType = abilityType;
		this.disableMaxLevel = disableMaxLevel;
		this.option = option;
		this.baseArm = baseArm;
		this.selectedArm = selectedArm;
	}
}
