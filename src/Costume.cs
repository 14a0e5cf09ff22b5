/// <summary>
/// An outfit for the hero; a new Costume is the maid dress. nama and desc are text keys; the
/// hero's sprites are hero/heroSpriteName_idle_1 and so on.
/// </summary>
[System.Serializable]
public class Costume
{
	public enum		enumCostumeName
	{
		Default		,
		BlueJacket	,
	}
	public string 	nama				= "Maid Dress";
	public string 	desc				= "MaidDressDesc";
	public string 	SpriteName			= "costume/maid_dress";
	public string 	heroSpriteName		= "maid";

	public void ctr(enumCostumeName name)
	{
		if(name == Costume.enumCostumeName.BlueJacket){
			nama = "Blue Jacket";
			desc = "BlueJacketDesc";
			SpriteName = "costume/blue_jacket";
			heroSpriteName = "maid_bluejacket";
		}
	}
}
