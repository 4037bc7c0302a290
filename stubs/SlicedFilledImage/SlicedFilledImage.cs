// Stand-in for SlicedFilledImage, a third-party Unity UI image that fills a sliced sprite: it keeps
// its fill amount (0 to 1); nothing is drawn.
using UnityEngine.UI;

public class SlicedFilledImage : Image
{
}
