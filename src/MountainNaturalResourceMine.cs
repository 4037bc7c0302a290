public class MountainNaturalResourceMine
{
}
