public class SaveGame
{
}
