public class TutorialManager2
{
}
