/*
 * Holds the tag strings that the battle code assigns to and compares against cards, board pieces
 * and grid cubes. Unity only accepts tags already defined in the project, and several other
 * scripts compare against literals such as "FightCube" and "FightCardHero1" rather than these
 * constants, so changing a value here does not change those checks.
 */
using UnityEngine;

public class _13_Tags : MonoBehaviour {
	// Card Tags
	public const string 	MyCardHero1                 = "MyCardHero1"; 	//我的卡牌有獨立tag，因為可以點擊機器人內容
	public const string 	MyCardHero2                 = "MyCardHero2"; 	//我的卡牌有獨立tag，因為可以點擊機器人內容
	public const string 	MySpellCardHero1            = "MySpellCardHero1";
	public const string 	MySpellCardHero2            = "MySpellCardHero2";
	public const string 	FightCardHero1				= "FightCardHero1";		
	public const string 	FightCardHero2				= "FightCardHero2";
	public const string 	BoardController				= "BoardController";
	public const string 	FightCard					= "FightCard";

	// Cube Tags
	public const string 	FightCube					= "FightCube";
	public const string 	FightBlue					= "FightBlue";
	public const string 	FightRed                    = "FightRed";
    public const string 	Untagged                    = "Untagged";
	public const string 	AttackAreaHero1				= "AttackAreaHero1";
	public const string 	AttackAreaHero2				= "AttackAreaHero2";
	public const string 	MoveCube					= "MoveCube";	
	public const string 	TauntCube_Hero1				= "TauntCube_Hero1";
	public const string 	TauntCube_Hero2				= "TauntCube_Hero2";
	public const string 	AimCube						= "AimCube";	
	public const string 	AroundCube					= "AroundCube";				
}
