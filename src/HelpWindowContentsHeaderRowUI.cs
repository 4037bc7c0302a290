/*
 * A pooled row that holds a single help header label.
 */
using MiroRix;
using TMPro;

public class HelpWindowContentsHeaderRowUI : AssetPoolItem
{
    public TextMeshProUGUI contentLbl;
}
