using System;
using System.Collections.Generic;
/// <summary>
/// 计算积分助手，统计手牌中各花色的顺子以及牌面上各花色的牌
/// </summary>
public class CountPointsHelper
{
	/// <summary>
	/// Suit codes are 16, 32 and 48; any other Suite value counts as an honour tile.
	/// </summary>
	public List<MaJiang> wanShunziList ;
	//存储手里所有顺子的
	public List<MaJiang> tiaoShunziList ;
	public List<MaJiang> tongShunziList ;
	
	//存放排面上的牌
	public List<MaJiang> wanList  ;
	public List<MaJiang> tiaoList ;
	public List<MaJiang> tongList ;
	
	//存入排面上的非一类的东西
	public int ziPaiCount ;
	
	/**
	 * @param shoupai list of MaJiang that are on hand
	 * @param lanpai list of MaJiang that are on show
	 */
	public CountPointsHelper (List<MaJiang> shoupai, List<MaJiang> lanpai){
		wanList = new List<MaJiang>();
		tiaoList = new List<MaJiang>();
		tongList = new List<MaJiang>();
		//顺子list
		wanShunziList = new List<MaJiang>();
		tiaoShunziList = new List<MaJiang>();
		tongShunziList = new List<MaJiang>();
		
		//查找手里所有的顺子
		wanShunziList = findSuiteShuiziList(shoupai, 16);
		tiaoShunziList = findSuiteShuiziList(shoupai, 32);
		tongShunziList = findSuiteShuiziList(shoupai, 48);
		
		
		int ziCount = 0;
		// Iterates a copy, so the caller's list is never modified here.
		List<MaJiang> copyLanpai = new List<MaJiang>();
		copyLanpai.AddRange(lanpai);
		//排面上的非字牌的数量
		foreach(MaJiang majiang in copyLanpai){
			if(majiang.Suite == 16) {
				wanList.Add(majiang);
			}else if(majiang.Suite == 32) {
				tiaoList.Add(majiang);
			}else if(majiang.Suite == 48) {
				tongList.Add(majiang);
			}else{
				// Counted in a local and stored in ziPaiCount after the loop.
				ziCount++;
			}
		}
		ziPaiCount = ziCount;
	}
	
	/// <summary>
	/// 寻找符合顺子规则的
	/// </summary>
	/// <returns>
	/// 符合规则的顺子
	/// </returns>
	/// <param name='shoupai'>
	/// Shoupai.
	/// </param>
	/// <param name='suite'>
	/// Suite.
	/// </param>
	private List<MaJiang> findSuiteShuiziList(List<MaJiang> shoupai, int suite){
		// Returns each distinct tile that starts a run of three in the suit; e.g. 3,4,5,6 gives 3
		// and 4.
		List<MaJiang> resList = new List<MaJiang>();
		//计数
		List<MaJiang> suitList = new List<MaJiang>();
		//巡查手牌中某一花色的数量
		foreach(MaJiang majiang in shoupai){
			if(majiang.Suite == suite) {
				suitList.Add(majiang);
			}
		}
		//排序
		suitList.Sort();
		
		for (int i = 0; i < suitList.Count; i++) {
			// The last two tiles can never start a run of three, and fewer than three tiles
			// returns an empty list.
			if(i + 2 >= suitList.Count) {
				break;
			}
			MaJiang curMaJiang = suitList[i];
			// Contains uses MaJiang equality, so duplicate tiles add the run start only once, and
			// the list must be sorted for a tile to start a run.
			if(!resList.Contains(curMaJiang) 
			&& suitList.Contains(new MaJiang(curMaJiang.ToInt()+1)) 
			&& suitList.Contains(new MaJiang(curMaJiang.ToInt()+2))) {
				resList.Add(curMaJiang);
			}
		}
		resList.Sort();
		return resList;
	}
}
