// Tests of the tile rules the table jobs rest on (HuPaiRule, MaJiang, CountPointsHelper, MJCreater).
// Notation: 1w..9w = 17..25 (万), 1t..9t = 33..41 (条), 1b..9b = 49..57 (筒),
// E S W N = 65..68, C F P = 81 82 83; "111w" is three 1w. Melds: "p:222t,c:234t,a:1w1w1t1b,m:5555b".
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("GlobalState")]
public class RulesTests
{
    /// <summary>
    /// One shared rule object serves every case, while T and Melds build the tiles anew for each
    /// call.
    /// </summary>
    static readonly HuPaiRule Rule = HuPaiRule.Default;

    /// <summary>
    /// xUnit builds a new instance for each case, so both global flags are cleared before every
    /// case runs.
    /// </summary>
    public RulesTests()
    {
        GlobalClass.isMMD = false;
        GlobalClass.isduanxian = false;
    }

    /// <summary>
    /// Parses the notation above. A token's last letter picks the suit base (w 16, t 32, b 48), and
    /// each digit before it adds its rank, so "567b" gives 53 54 55. A token with no suit letter is
    /// read letter by letter as winds from 65 or dragons from 81, so "EEE" gives three 65s.
    /// </summary>
    static List<MaJiang> T(string s)
    {
        var list = new List<MaJiang>();
        foreach (string tok in s.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries))
        {
            char last = tok[tok.Length - 1];
            int suit = last == 'w' ? 16 : last == 't' ? 32 : last == 'b' ? 48 : 0;
            foreach (char c in suit == 0 ? tok : tok.Substring(0, tok.Length - 1))
                list.Add(new MaJiang(suit != 0 ? suit + (c - '0') : "ESWN".IndexOf(c) >= 0 ? 65 + "ESWN".IndexOf(c) : 81 + "CFP".IndexOf(c)));
        }
        return list;
    }

    /// <summary>
    /// Each comma item is a kind letter, a colon and its tiles. A space is put after every suit
    /// letter, so "a:1w1w1t1b" parses to four tiles flagged AnGang and "p:222t" to three 34s
    /// flagged Peng.
    /// </summary>
    static List<MaJiang> Melds(string s)
    {
        var list = new List<MaJiang>();
        foreach (string meld in s.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
            foreach (MaJiang t in T(meld.Substring(2).Replace("w", "w ").Replace("t", "t ").Replace("b", "b ")))
            {
                MaJiang m = t;
                m.Peng = meld[0] == 'p'; m.Chi = meld[0] == 'c'; m.AnGang = meld[0] == 'a'; m.MingGang = meld[0] == 'm';
                list.Add(m);
            }
        return list;
    }

    static int[] Ints(List<MaJiang> l) { return l.Select(m => m.ToInt()).ToArray(); }

    // Main.GameMessages.cs checks every win through PiaoTingHu; type -1 is the plain IsHuPai.
    [Theory]
    [InlineData("111w 234t 567b 789w 5t", "", "5t", true)]   // three suits, a triplet kept whole
    [InlineData("111w 234t 567t 789w 5t", "", "5t", false)]  // exactly two numbered suits
    [InlineData("111w 234w 678w 999w 5w", "", "5w", true)]   // 清一色
    [InlineData("111w 234w 567w EEE C", "", "C", true)]      // 混一色
    [InlineData("234w 234t 555b 678b 3w", "", "3w", false)]  // no 1/9 and no honour set
    [InlineData("123w 234t 567b 789w C", "", "C", true)]     // a 中发白 pair stands in for the triplet
    [InlineData("123w 234t 567b 789w E", "", "E", false)]    // a wind pair does not
    [InlineData("111w 2w 456t 789b 345b", "", "3w", false)]  // the hand's triplet must stay whole
    [InlineData("123w 456t 789b 5b", "p:222t", "5b", true)]  // a Peng meld is the triplet
    [InlineData("123w 456t 789b 5b", "c:234t", "5b", false)] // a Chi meld is not
    [InlineData("11w 22w 33t 44t 55b 66b 9b", "", "9b", true)]   // 七小对
    [InlineData("1111w 22w 33t 44t 55b 9b", "", "9b", true)]     // a four is two of the seven pairs
    [InlineData("22w 33w 44t 55t 66b 77b 8b", "", "8b", false)]  // 七小对 needs a 1/9 or honour
    [InlineData("111w 234t 567b 789w", "", "5t", false)]     // 13 tiles in all
    public void Win_check_applies_the_local_rules(string hand, string melds, string tile, bool wins)
    {
        // The hand holds 13 tiles and the winning tile is passed apart, so the last row, with only
        // 12, cannot win.
        Assert.Equal(wins, Rule.PiaoTingHu(T(hand), Melds(melds), T(tile)[0], -1));
    }

    [Fact]
    public void Ready_hints_list_the_discards_that_leave_a_ready_hand()
    {
        // The hand and the drawn 9b make 14 tiles, and the drawn tile may itself be a listed
        // discard. A 12-tile hand yields none. KaiMenTingPai takes no drawn tile: its 11 tiles and
        // the three-tile Peng make 14.
        Assert.Equal(Ints(T("2t 5t 9b")), Ints(Rule.TingPai(T("111w 234t 567b 789w 5t"), T("9b")[0])));
        Assert.Empty(Rule.TingPai(T("111w 234t 567b 789w"), T("9b")[0]));
        Assert.Equal(Ints(T("5b 9w")), Ints(Rule.KaiMenTingPai(T("123w 456t 789b 5b 9w"), Melds("p:222t"))));
    }

    // The win hints after a declared ready (HuPaiTiShi, TingPaiAfterTip) filter the waits by type:
    // 0 清一色, 1 混一色, 2 飘, 3 清一色飘, 4 混一色飘.
    [Theory]
    [InlineData("111w 333w EEE CCC 5w", -1, "4w 5w")]
    [InlineData("111w 333w EEE CCC 5w", 0, "")]
    [InlineData("111w 333w EEE CCC 5w", 1, "4w 5w")]
    [InlineData("111w 333w EEE CCC 5w", 2, "5w")]
    [InlineData("111w 333w EEE CCC 5w", 4, "5w")]
    [InlineData("111w 234w 678w 999w 5w", 0, "123456789w")]
    [InlineData("111w 234w 678w 999w 5w", 3, "")]
    [InlineData("111w 333w 555w 999w 7w", 3, "7w")]
    public void Win_hints_follow_the_declared_ready_type(string hand, int type, string waits)
    {
        // 111w 333w EEE CCC 5w waits on 4w or 5w, but 4w wins only as 33w plus a 345w run. So the
        // 飘 types 2 and 4 keep just 5w, and type 0 keeps nothing because the hand holds honours.
        // The all-万 hand with 234w and 678w waits on every 万 as 清一色 yet has no 飘 wait.
        Assert.Equal(Ints(T(waits)), Ints(Rule.HuTiShiList(T(hand), new List<MaJiang>(), type)));
    }

    [Theory]
    [InlineData("111w 234w 678w 999w 5w 3t", "3t", 0)]
    [InlineData("111w 234w 678w EEE 5w 3t", "3t", 1)]
    [InlineData("111w 333t 555b 999w 7b 2t", "2t", 2)]
    [InlineData("111w 333w 555w 999w 7w 3t", "3t", 3)]
    [InlineData("111w 333w EEE CCC 5w 9t", "9t", 4)]
    [InlineData("111w 234t 567b 789w 5t 9b", "9b", -1)]
    public void Special_ready_kind_is_taken_from_the_hand_after_the_discard(string hand, string discard, int kind)
    {
        // The hand is the 14 tiles before the discard. For example, 111w 333t 555b 999w 7b without
        // 2t is all triplets over several suits, which gives kind 2.
        Assert.Equal(kind, Rule.PiaoTingKind(T(hand), new List<MaJiang>(), T(discard)[0]));
    }

    [Fact]
    public void Special_ready_is_offered_only_for_all_triplet_or_one_suit_hands()
    {
        // Either 7b or 2t may go, each leaving four triplets and one single, while a Chi meld
        // rules the hand out.
        Assert.Equal(Ints(T("7b 2t")), Ints(Rule.PiaoTing(T("111w 333t 555b 999w 7b 2t"), new List<MaJiang>())));
        Assert.False(Rule.IsPiaoTing(T("333t 555b 999w 77b"), Melds("c:123w")));
    }

    // 1111w 2222w 3333w must be read as 111 222 333 + a 123 run, so it is no 飘 hand.
    [Fact]
    public void Piao_hand_cannot_hold_a_four()
    {
        Assert.False(Rule.PiaoTingHu(T("1111w 2222w 3333w 9w"), new List<MaJiang>(), T("9w")[0], 2));
    }

    [Fact]
    public void Claims_on_a_discard()
    {
        // Results come as a pair of tiles for each possible run, here 5w4w, 4w2w and 2w1w for
        // 345w, 234w and 123w. The 3t is of another suit, and honours give no pairs.
        Assert.Equal(Ints(T("5w 4w 4w 2w 2w 1w")), Ints(Rule.ChiPai(T("1w 2w 4w 5w 6w 3t"), T("3w")[0])));
        Assert.Empty(Rule.ChiPai(T("S W 1w"), T("E")[0]));
        Assert.True(Rule.PengPai(T("5b 5b 1w"), T("5b")[0]));
        Assert.False(Rule.PengPai(T("5b 1w"), T("5b")[0]));
        // A hand tile matching a Peng meld is offered. A Chi meld such as 789t gives nothing, even
        // against the 7t.
        Assert.Equal(Ints(T("7t")), Ints(Rule.JianGang(Melds("p:777t"), T("7t 1w"))));
        Assert.Empty(Rule.JianGang(T("7t")[0], Melds("c:789t")));
    }

    // Main.ClaimOffers.cs asks GangPai with type 1, which also offers the 风 and 中发白 kongs on a discard.
    [Theory]
    [InlineData("5b 5b 5b 1w", "5b", 0, "5b 5b 5b")]
    [InlineData("F P C 1w", "C", 1, "F P C")]
    [InlineData("F F P 1w", "C", 1, "F P F")]
    [InlineData("F P 1w", "C", 1, "")]
    [InlineData("S W N 1w", "E", 1, "S W N")]
    [InlineData("S W N 1w", "E", 0, "")]
    public void Kong_on_a_discard(string hand, string discard, int type, string kong)
    {
        // Type 0 needs three of the discard. Type 1 also takes the two other dragons or the three
        // other winds from the hand, even when one dragon is doubled, as in F F P with C.
        Assert.Equal(Ints(T(kong)), Ints(Rule.GangPai(T(hand), T(discard)[0], type)));
    }

    [Theory]
    [InlineData("5b 5b 5b 5b 1w", "5b 5b 5b 5b")]
    [InlineData("E S W N 1w", "E S W N")]
    [InlineData("C C F F P", "C C F P C F F P")]
    [InlineData("1w 1w 1t 1b 5b", "1w 1w 1t 1b")]
    public void Concealed_kongs_in_hand(string hand, string kongs)
    {
        // From C C F F P two dragon kongs come out, C C F P and C F F P, each using all three
        // dragons plus one doubled.
        Assert.Equal(Ints(T(kongs)), Ints(Rule.ShouPaiAnGang(T(hand))));
        GlobalClass.isMMD = false;
    }

    [Theory]
    [InlineData("5b 5b 5b 1w", "5b", "5b 5b 5b 5b")]
    [InlineData("F P C 1w", "C", "C C F P")]
    [InlineData("F F P 1w", "C", "F F P C")]
    [InlineData("S W N 1w", "E", "S W N E")]
    [InlineData("5b 5b 1w", "5b", "")]
    public void Kong_with_the_last_drawn_tile(string hand, string drawn, string kong)
    {
        // The same grouping counts the drawn tile, and a pair plus the drawn tile is no kong.
        Assert.Equal(Ints(T(kong)), Ints(Rule.HaiDiAnGang(T(hand), T(drawn)[0])));
    }

    [Fact]
    public void Run_finder_lists_run_starts_per_suit_and_splits_the_melds()
    {
        // Run starts are listed per suit of the first list: 3456w holds runs from 3w and 4w, and
        // 555b holds none. The second list's suited tiles are split by suit, and E lands in none
        // of them.
        var helper = new CountPointsHelper(T("3w 4w 5w 6w 7t 8t 9t 5b 5b 5b"), T("E 1w 2t 3b"));
        Assert.Equal(Ints(T("3w 4w")), Ints(helper.wanShunziList));
        Assert.Equal(Ints(T("7t")), Ints(helper.tiaoShunziList));
        Assert.Empty(helper.tongShunziList);
        Assert.Equal(Ints(T("1w")), Ints(helper.wanList));
        Assert.Equal(Ints(T("2t")), Ints(helper.tiaoList));
        Assert.Equal(Ints(T("3b")), Ints(helper.tongList));
    }

    [Fact]
    public void Tiles_sort_by_suit_then_rank_and_match_whatever_their_flags()
    {
        var hand = T("E 9b 1w C 5t");
        // Sorting follows the tile numbers: 1w 17, 5t 37, 9b 57, E 65, C 81.
        hand.Sort();
        Assert.Equal(Ints(T("1w 5t 9b E C")), Ints(hand));
        // 0x25 is 37, the 5t, and with Peng set it still removes the plain 5t.
        MaJiang claimed = new MaJiang(0x25) { Peng = true };
        Assert.True(T("5t").Remove(claimed));
    }

    [Fact]
    public void Tile_face_is_drawn_from_the_suit_rank_textures()
    {
        var go = new GameObject("mj");
        go.AddComponent<MeshRenderer>();
        // The object is inactive before the call, so the later check shows Draw leaves its
        // activation as it was.
        go.active = false;
        var face = new Texture2D(2, 2);
        var normal = new Texture2D(2, 2);
        // Textures are keyed by suit base and rank, with "_n" added for the normal map, so 0x25
        // looks up "32_5" and "32_5_n".
        var textures = new Dictionary<string, Texture> { { "32_5", face }, { "32_5_n", normal } };
        MJCreater.Draw(new List<GameObject> { go }, new List<MaJiang> { new MaJiang(0x25) }, textures);
        Material mat = go.GetComponent<MeshRenderer>().material;
        Assert.Same(face, mat.GetTexture("_MjTex"));
        Assert.Same(normal, mat.GetTexture("_BumpMap"));
        Assert.False(go.active);
        // Two tiles for one object throws, and Assert.Throws requires exactly System.Exception.
        Assert.Throws<System.Exception>(() => MJCreater.Draw(new List<GameObject> { go }, T("1w 2w"), textures));
        Object.Destroy(go);
    }
}
