/// <summary>
/// What draws an entity in the world; its transform is where the entity shows.
/// </summary>
public class EntityRender : BaseMonoBehaviour
{
}
