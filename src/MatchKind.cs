/*
 * Holds one match rank reward entry. rankid is cast to byte unchecked, so 256 becomes 0, and the
 * reward fields start at zero with empty strings.
 */
using UnityEngine;
public class MatchKind
{
	public MatchKind(int rankid,int gameid)
	{
		rankOrder = (byte)rankid;
        GameId = gameid;
		giftMoney = 0;
		giftPrize = 0;
        giftVirtualMoney = 0;
        MatchName = string.Empty;
        prizeRemark = string.Empty;
	}

    public string MatchName;
	public byte rankOrder;
	public int giftMoney;
	public int giftPrize;
    public int giftVirtualMoney;
    public string prizeRemark;
    public int GameId;
}
