using RenriRia.CS;

/// <summary>
/// The user's own equipped fangs, kept while an event lends its fangs in their place.
/// </summary>
public class FangBackupData : Singleton<FangBackupData>
{
    private FangBackupData()
    {
    }

    public bool EquipBackuped;
    public MonsterFang[] EquipFangs = new MonsterFang[3];
}
