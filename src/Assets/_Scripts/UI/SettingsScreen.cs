public class SettingsScreen : VolumeScreen
{
}
