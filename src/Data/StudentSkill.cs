namespace HeadMaster.Data
{
    /// <summary>
    /// A student's skill; None is a student with no skill yet, the others are the skill ids 1 to 3.
    /// </summary>
    public enum StudentSkill
    {
        None,
        RoundA,
        RoundB,
        RoundC
    }

    /// <summary>
    /// When a score was made.
    /// </summary>
    public enum ScoreType
    {
        EndTerm
    }
}
