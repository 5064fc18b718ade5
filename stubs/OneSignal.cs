// Stand-in for the OneSignal push-notification SDK: the init builder only records what the
// game initialised it with, for a test to read back.
using System.Collections.Generic;

public static class OneSignal
{
    public static string AppId { get; private set; }
    public static string GoogleProjectNumber { get; private set; }
    public static Dictionary<string, bool> InitSettings { get; private set; }
    public static bool IsInitialised { get; private set; }

    public static UnityBuilder StartInit(string appId, string googleProjectNumber)
    {
        return new UnityBuilder(appId, googleProjectNumber);
    }

    public class UnityBuilder
    {
        private readonly string m_AppId;
        private readonly string m_GoogleProjectNumber;
        private Dictionary<string, bool> m_Settings;

        internal UnityBuilder(string appId, string googleProjectNumber)
        {
            m_AppId = appId;
            m_GoogleProjectNumber = googleProjectNumber;
        }

        public UnityBuilder Settings(Dictionary<string, bool> settings)
        {
            m_Settings = settings;
            return this;
        }

        public void EndInit()
        {
            AppId = m_AppId;
            GoogleProjectNumber = m_GoogleProjectNumber;
            InitSettings = m_Settings;
            IsInitialised = true;
        }
    }
}

public class OSNotificationOpenedResult
{
}
