/*
 * Dresses a set of Spine UI skeletons for one round. Each lookalike gets a distinct random skin
 * other than the wanted one. The lookalike at the wanted index is then given the wanted skin, and
 * both posters show it too. Clear hides the posters and every lookalike but re-activates the
 * posters' parents, which SetFail hides. Awake calls Clear, so everything stays hidden until SetUp
 * runs.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class CrooksSelection : MonoBehaviour 
{
    public SkinName skinName;
    
    public SkeletonGraphic poster;
    public SkeletonGraphic posterSuccess;
    public List<SkeletonGraphic> crooks;
    public int skinAmount = 6;

    void Awake()
    {
        Clear();
    }

    public void SetUp(int wantedSkin, int wantedIndex)
    {
        Debug.Log("setup");
        Clear();
        
        poster.gameObject.SetActive(true);
        posterSuccess.gameObject.SetActive(true);
        string wantedSkinName = skinName + "-" + wantedSkin;

        List<string> choosableSkins = new List<string>();
        // Builds the pool of skin names from 1 to skinAmount and drops the wanted one. For
        // example, skinAmount 6 and wanted skin 3 leave five candidates. Each draw removes its
        // skin from the pool, so crooks must number at most skinAmount - 1.
        for (int i = 1; i <= skinAmount; i++)
        {
            choosableSkins.Add(skinName + "-" + i);
        }

        choosableSkins.Remove(wantedSkinName);
        foreach (SkeletonGraphic crook in crooks)
        {
            int index = Random.Range(0, choosableSkins.Count);
            string currentSkinName = choosableSkins[index];
            crook.gameObject.SetActive(true);
            crook.Skeleton.SetSkin(currentSkinName);
            crook.Skeleton.SetToSetupPose();
            crook.Skeleton.flipX = RandomUtils.TrueOrFalse();
            choosableSkins.RemoveAt(index);
        }

        // Replaces the random skin at the wanted slot, so exactly one lookalike wears the wanted
        // skin. wantedIndex must be a valid index into crooks.
        crooks[wantedIndex].Initialize(false);
        crooks[wantedIndex].Skeleton.SetSkin(wantedSkinName);
        crooks[wantedIndex].Skeleton.SetToSetupPose();
        
        poster.Initialize(false);
        poster.Skeleton.SetSkin(wantedSkinName);
        poster.Skeleton.SetToSetupPose();
        
        posterSuccess.Initialize(false);
        posterSuccess.Skeleton.SetSkin(wantedSkinName);
        posterSuccess.Skeleton.SetToSetupPose();

    }

    public void SetFail()
    {
        poster.gameObject.transform.parent.gameObject.SetActive(false);
    }

    public void Clear()
    {
        poster.gameObject.transform.parent.gameObject.SetActive(true);
        poster.gameObject.SetActive(false);
        
        posterSuccess.gameObject.transform.parent.gameObject.SetActive(true);
        posterSuccess.gameObject.SetActive(false);

        foreach (SkeletonGraphic crook in crooks)
        {
            crook.gameObject.SetActive(false);
        }
    }
}
