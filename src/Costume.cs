/// <summary>
/// An outfit for the hero. nama and desc are text keys; the hero's sprites are
/// hero/heroSpriteName_idle_1 and so on.
/// </summary>
[System.Serializable]
public class Costume
{
	public enum		enumCostumeName
	{
		Default		,
		BlueJacket	,
	}
	public enumCostumeName costumeName	= Costume.enumCostumeName.Default;
	public string 	nama				= "";
	public string 	desc				= "";
	public string 	SpriteName			= "";
	public string 	heroSpriteName		= "";

	public Costume()
	{

	}

	public Costume(enumCostumeName name)
	{
		ctr(name);
	}

	public void ctr(enumCostumeName name)
	{
		costumeName = name;
		if(name == Costume.enumCostumeName.BlueJacket){
			nama = "Blue Jacket";
			desc = "BlueJacketDesc";
			SpriteName = "costume/blue_jacket";
			heroSpriteName = "maid_bluejacket";
		}
		else{
			nama = "Maid Dress";
			desc = "MaidDressDesc";
			SpriteName = "costume/maid_dress";
			heroSpriteName = "maid";
		}
	}
}
