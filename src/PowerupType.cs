/// <summary>
/// Powerup kinds; AddItem keeps a count per name, such as item_LASER.
/// </summary>
public enum PowerupType
{
	EGGBOMB,
	LASER,
	RAY
}
