/*
 * Holds an id and a judge flag in obscured fields; the public int and bool properties read and
 * write those fields.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Master
{
	public class JudgeData
	{
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}

		public bool isJudge
		{
			get { return _isJudge; }
			set { _isJudge = value; }
		}

		private ObscuredInt _id;
		private ObscuredBool _isJudge;

		public JudgeData() {}

		public JudgeData(int id, bool isJudge)
		{
			this.id = id;
			this.isJudge = isJudge;
		}
	}
}
