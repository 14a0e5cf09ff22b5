/*
 * Shared static lookup values: integer audio indices and string keys for chips and bosses. These
 * are mutable statics, so any assignment changes them for every reader.
 */
using UnityEngine;

public class Ev : MonoBehaviour
{
	public static int	AudioItemThrowStart				 		= 0;
	public static int 	AudioItemThrowImpact 					= 1;
	public static int	AudioMeleeAttackSwing 					= 5;
	public static int	AudioMeleeAttackImpact 					= 6;
	public static int 	AudioBackgroundSound 					= 7;
	
	public static string	ChipDoubleJump						= "DoubleJump";
	public static string	ChipHealthUP						= "HealthUP";
	public static string	ChipStaminaUP						= "StaminaUP";
	
	public static string	BossAngebot							= "Angebot";
	public static string	BossTopole							= "Topole";
}
