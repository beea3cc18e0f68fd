/// <summary>
/// The answer of user/login_bonus: the sheets the login advanced and the day's extra bonuses.
/// </summary>
public class LoginBonusResult
{
	/// <summary>A sheet (a LoginSheet id, named "normal…", "beginner…", "premium…" or an event's) and the day reached.</summary>
	public class LoginSheetElement
	{
		public string SheetId;
		/// <summary>Today's day in the sheet, counted from 1 (NextSheet.Num is a zero-based index into its sheet).</summary>
		public int Num;
		/// <summary>Where the next login leads: the same sheet or the one after it.</summary>
		public LoginSheetElement NextSheet;
	}

	public class BonusElement
	{
		public string Name;
		public string BannerUrl;
		public string AtlasName;
		public Master.PresentAction Action;
	}

	public bool HasBonus;
	public LoginSheetElement[] LoginSheets;
	public BonusElement[] Bonuses;
}
