/*
 * Trigger on the map: a type, commands, an active flag, a point and the target ids, which can also
 * be read and set as one comma-separated string.
 */
using System;

namespace RogueLib.MAP.TRIGGEREVENT
{
	public class TriggerEvent
	{
		public int[] targetId = new int[0];

		public TYPE triggerType;

		public string command = string.Empty;

		public string goalCommand = string.Empty;

		public byte isActiveBit;

		public POINT point = new POINT();

		/// <summary>
		/// Round trip between array and text: {3, 7} reads as "3,7", and setting "3,7" gives {3,
		/// 7}.
		/// </summary>
		public string TargetId
		{
			get
			{
				if (targetId == null || targetId.Length == 0)
				{
					return string.Empty;
				}
				string[] text = Array.ConvertAll<int, string>(targetId, delegate(int value)
				{
					return value.ToString();
				});
				return string.Join(",", text);
			}
			set
			{
				// Only the empty string clears the list. A null value throws on Split, and a piece
				// that is not a number, such as the empty one in "3,,7", makes int.Parse throw.
				if (value == string.Empty)
				{
					targetId = new int[0];
				}
				else
				{
					targetId = Array.ConvertAll<string, int>(value.Split(','), (string v) => int.Parse(v));
				}
			}
		}

		/// <summary>
		/// Linear scan that stops at the first match; an empty array gives false.
		/// </summary>
		public bool FindTargetId(int targetId)
		{
			for (int i = 0; i < this.targetId.Length; i++)
			{
				if (this.targetId[i] == targetId)
				{
					return true;
				}
			}
			return false;
		}
	}
}
