/*
 * Declares plain data records for a match-based game, with no logic of their own: CountryData
 * nests a TeamData and a StadiumData array, TeamData nests player records, and StadiumData nests
 * Objective entries. The enums name screens, shots, dismissals, scenes, cameras, animations, fades
 * and fielding positions.
 */
using UnityEngine;
using UnityEngine.Events;
using System;

/// <summary>
/// Because this is a struct, reading an element out of a StadiumData array gives a copy, so a
/// change only persists if it is written back to the array slot.
/// </summary>
[System.Serializable]
public struct StadiumData
{
    public string stadiumName;
    public string stadiumId;
    public string stadiumLocation;
    public bool isUnlocked;
    public bool isLevelCleared;
    public int starsAchieved;
    public int opponentScore;
    public int opponentWickets;
    public float opponentOversCompleted;
    public int target;
    public int currentScore;
    public int currentWickets;
    public float currentOversCompleted;
    public int ballsRemaining;
    public string[] thisOver;
    /// <summary>
    /// Each entry pairs an ObjectiveType with an int, so one stadium can carry several objectives.
    /// </summary>
    public Objective[] objective;
    public int matchPointEarn;
}

[System.Serializable]
public struct CountryData
{
    public TeamType teamType;
    public TeamData teamData;
    /// <summary>
    /// Stadium records live inside each country, so stadium progress is kept per country rather
    /// than in one shared list.
    /// </summary>
    public StadiumData[] stadiumData;
    public int starsAchieved;
    public bool isUnlocked;
    public int matchPointsToUnlock;
}

/// <summary>
/// None is the zero value, so a default-initialised Objective reads as ObjectiveType.None.
/// </summary>
[System.Serializable]
public enum ObjectiveType
{
    None,
    Win,
    Six,
    Four
}


[System.Serializable]
public struct Objective
{
    public ObjectiveType objectiveType;
    public int value;
}

[System.Serializable]
public struct TeamData
{
    public string teamName;
    public int teamId;
    public TeamType team;
    public string teamAbbreviation;
    public string flagLocationPath;
    public string shieldLocationPath;
    public TeamPlayersData[] teamPlayersData;
}

[System.Serializable]
public struct TeamPlayersData
{
    public int playerId;
    public string playerName;
    public PlayerType playerType;
    public float strikeRate;
    public int currentScore;
    public int ballsFaced;
}

[System.Serializable]
public enum PlayerType
{
    Batsman,
    AllRounder,
    WicketKeeper,
    Bowler
}

/// <summary>
/// None comes first, so an unassigned ScreenType field holds None.
/// </summary>
[System.Serializable]
public enum ScreenType
{
    None,
    Objective,
    PlayerSelection,
    Input,
    Pause,
    LevelClear,
    LevelFail,
    MatchTie,
    OneMoreChance,
    Home,
    Country,
    Stadium,
    SelectMatch,
    SelectTeam,
    Settings,
    Exit,
    UnlockCountry,
    LowMatchPoint,
}

[System.Serializable]
public enum ShotType
{
    StraighToTheFielder,
    Four,
    Six
}

[System.Serializable]
public enum OutType
{
    Catch,
    Bowled
}

[System.Serializable]
public enum SceneType
{
    None,
    Menu,
    Tutorial,
    Game
}

/// <summary>
/// NotDetermined is the zero value, so an unassigned field of this type reads as NotDetermined.
/// </summary>
public enum OSNotificationPermission
{
    NotDetermined,
    Denied,
    Authorized
}

namespace SolveDor.Ad
{
    /// <summary>
    /// Code outside this namespace has to name it as SolveDor.Ad.GameAd or import the namespace.
    /// </summary>
    [System.Serializable]
    public struct GameAd
    {
        public AdData[] Ads;

        [System.Serializable]
        public struct AdData
        {
            public string Name;
            public string BundleID;
            public string ImagePath;
        }
    }
}

[System.Serializable]
public enum CameraType
{
    Normal,
    ZoomBatsman
}

[System.Serializable]
public enum AnimationType
{
    None,
    Four,
    Six,
    Out
}

[System.Serializable]
public enum FadeType
{
    In,
    Out
}

/// <summary>
/// Members take implicit values 0 to 10 in declaration order, so inserting or reordering names
/// changes the number each one maps to.
/// </summary>
[System.Serializable]
public enum FielderType
{
    ThirdMan,
    DeepCover,
    LongOn,
    DeepSquareLeg,
    LongLeg,
    DeepMidWicket,
    Point,
    Cover,
    MidOff,
    MidWicket,
    SquareLeg
}
