public class Train
{
	public enum ControlState
	{
	}

	public enum FulfillmentType
	{
	}
}
