public class PauseScreen : VolumeScreen
{
}
