using UnityEngine;
namespace Welvavex.Logic.Stage
{
	public class StageBattle : StageBase
	{
		protected StageBattle(int id) : base(id) { }
		private static StageBattle instance;
		public static StageBattle GetInstance() { if (instance == null) instance = new StageBattle(4); return instance; }
	}
}
