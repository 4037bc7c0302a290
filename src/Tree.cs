public class Tree : Flora
{
}
