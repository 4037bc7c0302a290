public class AI2LogicData
{
}
