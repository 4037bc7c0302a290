public class Headquarters : Building
{
}
