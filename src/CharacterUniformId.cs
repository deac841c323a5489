/// <summary>
/// Uniform variants are numbered 1 to 3, with None as 0 for no uniform.
/// </summary>
public enum CharacterUniformId
{
    None = 0,
    Uniform1 = 1,
    Uniform2 = 2, 
    Uniform3 = 3,
}
