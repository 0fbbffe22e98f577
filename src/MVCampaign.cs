/// <summary>
/// Serializable data holders for ad campaigns: one campaign with every field as a string, a wrapper
/// around an array of campaigns, a campaign paired with a URL, and a wrapper around an array of
/// MVTemplate.
/// </summary>
[System.Serializable]
public class MVCampaignArrayWrapper
{
    public MVCampaign[] objects;
}

[System.Serializable]
public class MVCampaign
{
    public string adId;
    public string packageName;
    public string appName;
    public string appDesc;
    public string appSize;
    public string iconUrl;
    public string imageUrl;
    public string adCall;
    public string type;
    public string timestamp;
    public string dataTemplate;
    public string index;
}

[System.Serializable]
public class MVCampaignTrack
{
    public MVCampaign campaign;
    public string url;
}

[System.Serializable]
public class MVTemplateWrapper
{
    public MVTemplate[] objects;
}
