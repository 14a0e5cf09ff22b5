using System.Collections.Generic;

public partial class PlayerDatabase
{
	public double_evrac playerRebirthToken = 0;
	public int rebirthCounter = 0;
	public List<Guardian> ArrayGuardian = new List<Guardian>();

	/// <summary>
	/// Effect number of the owned guardian of that kind at its level, 0 when not owned.
	/// </summary>
	public float getGuardianNumberAccumulative(Guardian.EnumGuardianType what)
	{
		foreach(Guardian g in ArrayGuardian)
		{
			if(g.guardianType == what)
				return g.getGuardianNumber(g.level);
		}
		return 0;
	}

	/// <summary>
	/// 5 x (owned + 1)^2 tokens: 5 for the first guardian, 20 for the second, 605 for the last.
	/// </summary>
	public double_evrac getCostSummonGuardian()
	{
		int next = ArrayGuardian.Count + 1;
		double_evrac temp = 5 * next * next;
		return temp;
	}
}
