/// <summary>
/// The kinds of brick that ObjBlast knows
/// </summary>
public enum BLAST_OBJECT_TYPE
{
	BRICK,
	BRICK_RED
}
