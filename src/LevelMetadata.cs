/// <summary>
/// Plain record of a level's id and chapter, built in CritterEscape's static constructor.
/// </summary>
public class LevelMetadata
{
	public int LevelId;
	public int Chapter;
}
