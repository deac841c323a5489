/*
 * Gives the skin name for a job: the upper-cased name for the three listed jobs, otherwise
 * DEFAULT.
 */
using UnityEngine;

public static class CharacterJobExtensions
{
    public static string ToSkinString(this CharacterJobId myJob)
    {
        switch (myJob)
        {
            case CharacterJobId.Doctor: return "DOCTOR";
            case CharacterJobId.Nurse:  return "NURSE";
            case CharacterJobId.Surgeon:return "SURGEON";
        }

        return "DEFAULT";
    }
}
