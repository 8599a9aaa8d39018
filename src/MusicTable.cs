/*
 * Builds a fixed music progression of seven `MusicNode`s once, in the static constructor, on first
 * use of the class.
 */
using System.Collections.Generic;

public static class MusicTable
{
    public static List<MusicNode> Nodes;

    static MusicTable()
    {
        // Each `index` equals the node's list position. The loop nodes carry `transitionScore`s of
        // 80, 160, 240 and 320, and the advancing nodes carry 0.
        List<MusicNode> nodes = new List<MusicNode>();
        nodes.Add(new MusicNode
        {
            name = "A1-loop",
            index = 0,
            transitionScore = 80,
            transitionName = "A2-advancing"
        });
        
        nodes.Add(new MusicNode{name = "A2-advancing", index= 1, transitionScore = 0, transitionName = "B1-loop"});
        nodes.Add(new MusicNode{name = "B1-loop", index= 2, transitionScore = 160, transitionName = "C1-loop"});
        nodes.Add(new MusicNode{name = "C1-loop", index= 3, transitionScore = 240, transitionName = "C2-advancing"});
        nodes.Add(new MusicNode{name = "C2-advancing", index= 4, transitionScore = 0, transitionName = "D1-loop"});
        nodes.Add(new MusicNode{name = "D1-loop", index= 5, transitionScore = 320, transitionName = "D2-advancing"});
        // `D2-advancing` leads back to `B1-loop`, so after the first pass the chain cycles through
        // B, C and D and never returns to A.
        nodes.Add(new MusicNode{name = "D2-advancing", index= 6, transitionScore = 0, transitionName = "B1-loop"});

        Nodes = nodes;
    }
};
