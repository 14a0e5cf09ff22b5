/// <summary>
/// The enemy now fought: its name (a text key) and HP.
/// </summary>
public class Monster
{
	public string 		nama;
	public double_evrac HP;
	public double_evrac MaxHP;
	public bool 		isBoss 			= false;
	public bool 		isTreasureChest = false;

	public Monster(string _nama, double_evrac _HP)
	{
		nama 	= _nama;
		HP 		= _HP;
		MaxHP 	= _HP;
	}
}
