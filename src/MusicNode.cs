/// <summary>
/// Plain record holding a name and index, plus a transition score and name.
/// </summary>
public class MusicNode
{
    public string name;
    public int index;
    public int transitionScore;
    public string transitionName;
}
