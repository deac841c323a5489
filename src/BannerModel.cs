using UnityEngine;

using LitJson;

public class BannerModel
{
    public int bannerAt;
    public int homeScreenVisits;

    public bool showBanner;
    public int bannerIndex;

    #region Persistency

    // This key must stay the same once set to allow the App to be updated
    // to new versions with the same player prefs
    private string KEY = "BANNER";

    /// <summary>
    /// With no saved key the fields keep their defaults of zero and false.
    /// </summary>
    public void Load()
    {
        string encodedModel = null;

        //Load from Playerprefs
        if (PlayerPrefs.HasKey(KEY))
        {
            Debug.LogFormat("[BannerModel::Load] Loading data for key = {0}", KEY);
            encodedModel = PlayerPrefs.GetString(KEY);
			ParseData(encodedModel);
        }

    }

    public void Save()
    {
        Debug.LogFormat("[BannerModel::Save] Saving data with key = {0}", KEY);

        PlayerPrefs.SetString(KEY, EncodeModelToString());
        PlayerPrefs.Save();
    }

    private string EncodeModelToString()
    {
        return JsonMapper.ToJson(this);
    }

    /// <summary>
    /// Parse incomming data string.
    /// </summary>
    /// <param name="data">Data.</param>
    private void ParseData(string data)
    {
        // Fields are copied one by one because the parsed object cannot replace this instance.
        BannerModel banner = JsonMapper.ToObject<BannerModel>(data);
        this.bannerAt = banner.bannerAt; 
        this.homeScreenVisits = banner.homeScreenVisits; 
        this.showBanner = banner.showBanner; 
        this.bannerIndex = banner.bannerIndex; 
    }

    #endregion
}
