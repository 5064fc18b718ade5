public class OneMoreChance : FadeScreen
{
}
