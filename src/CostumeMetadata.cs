/// <summary>
/// Plain record of a costume's id and unlock requirement, read from costumes.csv.
/// </summary>
public class CostumeMetadata
{
	public int Id;
	public int UnlockRequirement;
}
