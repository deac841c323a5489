/// <summary>
/// Characters fall into two numbered groups, 1–10 and 11–15, with None as 0.
/// </summary>
public enum CharacterId
{
    None = 0,
    Berta = 1,
    Brock = 2, 
    Pam = 3, 
    Parker = 4, 
    Paul = 5, 
    Pedro = 6,
    Petra = 7, 
    Pina = 8,
    Polly = 9, 
    Tim = 10,

    Gustav = 11,
    Guy = 12,
    Garry = 13, 
    Gisela = 14, 
    Gerd = 15,

}
