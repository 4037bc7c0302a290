/// <summary>
/// Declares the ChangeBuildingPrioritisationUserCommand class, which has no members of its own.
/// </summary>
public class ChangeBuildingPrioritisationUserCommand
{
}
