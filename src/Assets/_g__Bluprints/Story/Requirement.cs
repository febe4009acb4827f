/// <summary>
/// A condition on a pawn, met when its level is at least lv.
/// </summary>
[System.Serializable]
public class Requirement
{
    public int lv;

    public bool IsSatisfiedBy(PawnS _pawnS)
    {
        return _pawnS.lv >= lv;
    }
}
