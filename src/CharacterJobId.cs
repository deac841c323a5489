/// <summary>
/// Job roles are numbered 1 to 3, with None as 0 for no job.
/// </summary>
public enum CharacterJobId
{
    None = 0,
    Doctor = 1,
    Nurse = 2,
    Surgeon = 3,
}
