public class TrainSignalBlock
{
}
