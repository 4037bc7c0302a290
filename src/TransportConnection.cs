public class TransportConnection
{
}
