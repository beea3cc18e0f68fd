/*
 * Per-stage state: dungeon and stage ids, random seed and counter, plus a teleport-ready flag that
 * starts true.
 */
namespace RogueLib.MAP.STAGE
{

	public class Data
	{
		public int dungeonId;
		public int stageId;
		public int seed;
		public int randomCounter;
		public bool isTeleportReadyFlag = true;

		public void Reset()
		{
			dungeonId = 0;
			stageId = 0;
			seed = 0;
			randomCounter = 0;
			isTeleportReadyFlag = true;
		}
	}

}
