/*
 * Record for a deferred call: delay, function name, parameter text, map point and delete flag.
 */
namespace RogueLib.MAP.DELAYEVENT
{
	public class DelayEvent
	{
		public float delayTime;

		public bool deleteFlag;

		public string function = string.Empty;

		public string param = string.Empty;

		public POINT point = new POINT();
	}
}
