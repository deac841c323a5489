/// <summary>
/// Maps each known app id to an Android store link for that app, as an extension call on the enum.
/// </summary>
public static class AppIdUtils
{
    private const string IOS_URL_START = "itms-apps://itunes.apple.com/app/";
    private const string IOS_URL_END = "?mt=8&at=AFFILIATE_TOKEN&ct=cl_police";

    /// <summary>
    /// Returns a market-scheme link, which the Play Store app on Android opens, naming the app's
    /// package. Each case returns directly, so no case falls through to another.
    /// </summary>
    public static string AppStoreURL (this AppId appId)
    {
        switch (appId)
        {
            case AppId.LittleFireStation: 	    return "market://details?id=com.dortetro.firestation";
            case AppId.LittlePolicestation:     return "market://details?id=com.dortetro.littlepolicestation";
            case AppId.LittleBuilders: 		    return "market://details?id=com.dortetro.littlebuilders";
            case AppId.NightyNight: 	    	return "market://details?id=com.dortetro.nightynight";
            case AppId.AnimalDoctor: 	    	return "market://details?id=com.dortetro.animaldoctor";
            case AppId.Chomp: 	    	        return "market://details?id=air.com.dortetro.chomp";
            case AppId.Dinotrux:                return "market://details?id=com.dortetro.Dinotrux2";
            case AppId.DreamworksFriends: 	    return "market://details?id=com.dortetro.wakeup";
            case AppId.MovieCreator: 	    	return "market://details?id=com.dortetro.moviestudio";
            case AppId.NightyNightForrest: 	    return "market://details?id=com.dortetro.nightynight3";
            case AppId.LittleFoxMusicBox:       return "market://details?id=com.dortetro.littlefox";
            case AppId.NighyNightCircus: 	    return "market://details?id=com.qualevia.NightyNightCircus";
            case AppId.Orchard:                 return "market://details?id=com.fentedor.obstgarten";
            case AppId.Unicorn:                 return "market://details?id=com.fentedor.Unicorn";
            case AppId.PettingZoo: 	        return "market://details?id=air.dortetro.pettingzoo";
            case AppId.PonyStyleBox: 	        return "market://details?id=com.fenralia.PonyStyleBox";
            case AppId.RhinoHero:               return "market://details?id=com.dortetro.rhinohero";
        }

        // Any id without a case gets the developer page on the Play Store website instead of an
        // app page.
        return "https://play.google.com/store/apps/dev?id=DEVELOPER_ID";
    }
}
