using System.Linq;

namespace Master
{
    public partial class PresentCommand
    {
        /// <summary>The same contents as a PresentAction, which knows how to show them.</summary>
        PresentAction ToPresentAction()
        {
            return new PresentAction
            {
                Emerald = Emerald,
                Gold = Gold,
                Scale = Scale,
                StackItems = StackItemsList.Select(i => new PresentAction.StackItemInfo { Id = i.Id, Num = i.Num }).ToArray(),
                Cards = CardsList.Select(c => new PresentAction.FangInfo { CardId = c.CardId, Level = c.Level, Num = c.Num }).ToArray(),
                Arms = ArmsList.Select(a => new PresentAction.ArmamentInfo { ArmId = a.ArmId, Level = a.Level, Num = a.Num }).ToArray(),
            };
        }

        public PresentAction.DisplayInfo GetDisplayInfo()
        {
            return ToPresentAction().GetDisplayInfo();
        }

        /// <summary>The names of every content, one a line or separated by commas.</summary>
        public string ToDescriptionString(bool multiLine)
        {
            return string.Join(multiLine ? "\n" : ", ", ToPresentAction().GetDisplayInfoList().Select(i => i.itemName).ToArray());
        }
    }
}
