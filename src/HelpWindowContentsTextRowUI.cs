/*
 * A pooled row that holds a single help text label.
 */
using TMPro;
using MiroRix;

public class HelpWindowContentsTextRowUI : AssetPoolItem
{
    public TextMeshProUGUI contentLbl;
}
