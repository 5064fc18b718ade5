[System.Serializable]
public struct PlayerData
{
    public int matchPoints;

    public float musicVolume;
    public float soundVolume;

    public CountryData[] countryData;
    public CountryData currentCountryData;

    //It returns the name of a file i.e. PlayerData.dat
    public string FileName
    {
        get { return GetType().Name + ".dat"; }
    }
}
