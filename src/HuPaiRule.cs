/*
 * Decides mahjong hand outcomes over lists of MaJiang tiles: whether a hand plus one tile wins,
 * which discards leave a waiting hand, which tiles allow a chow, pung or kong, and a stricter
 * "piao ting" wait. IsHuPai is the core: it filters by tile count, pairs and suit mix, accepts
 * seven pairs, then packs tiles into a 38-slot count array with SetMJData and lets the recursive
 * CheckHu split it into triplets and runs. The waiting, hint and piao methods call IsHuPai or
 * IsPiaoTing once per candidate code from the same 34-code loop. Shared state lives in the Default
 * singleton and in GlobalClass flags: SuiteKinds reads and clears isduanxian and reads isMMD,
 * which ShouPaiAnGang can set, so results depend on earlier calls. Several helpers sort the list
 * they are given in place.
 */
using System.Collections.Generic ;
using UnityEngine ;
using System;
using System.Linq ;

/// <summary> 
/// 胡牌检测规则
/// 
/// Suite：统称一种花色牌，万、筒子、条子和自牌
/// 
/// 基本规则：碰碰胡
/// </summary>
public class HuPaiRule {
	
	/// <summary>
	/// Holds the single shared instance; volatile so a thread reading it outside the lock sees a
	/// fully built object once another thread has assigned it.
	/// </summary>
	private static volatile HuPaiRule _default;
	private static object lockObj = new object();
	
	public static HuPaiRule Default
	{
		get
		{ 
			// The outer check skips the lock once the instance exists; the inner check, under
			// lockObj, stops two threads that both saw null from each creating one.
			if(_default == null)
			{
				lock (lockObj)
				{
					if(_default == null)
					{
						_default = new HuPaiRule();
					}
				}
			}
			return _default;
		}
	}
	
	///<summary>
	///mj一个牌的mingGang
	///</summary>
	private static List<MaJiang> CountMingGang(List<MaJiang> lanpai){
		// Keeps each tile flagged MingGang once, with duplicates found through Contains, i.e. by
		// Equals; lanpai must not be null.
		List<MaJiang> mingGangList = new List<MaJiang>();
		foreach(MaJiang mj in lanpai){
			if(!mj.MingGang){
				continue;
			}
			if(mingGangList.Contains(mj)){
				continue;
			}
			mingGangList.Add(mj);
		}
		return mingGangList;
	}
	
	/// <summary>
	/// Same scan as CountMingGang but for the AnGang flag, so equal flagged tiles contribute a
	/// single entry.
	/// </summary>
	private static List<MaJiang> CountAnGang(List<MaJiang> lanpai){
		List<MaJiang> anGangList = new List<MaJiang>();
		foreach(MaJiang mj in lanpai){
			if(!mj.AnGang){
				continue;
			}
			if(anGangList.Contains(mj)){
				continue;
			}
			anGangList.Add(mj);
		}
		
		return anGangList;
	}
	
	/// <summary>
	/// 判断当前玩家能否胡牌
	/// 
	/// （spList + 1） 个 mj
	/// </summary> 
	public bool IsHuPai (List<MaJiang> spList, List<MaJiang> lpList, MaJiang mj) 
	{
		//当前拥有的玩家手牌不能小于或者等于0     
		if ((null == spList) || (0 >= spList.Count)) 
		{
			// An empty or null hand is rejected before the drawn tile is added, so a lone drawn
			// tile never wins.
			return false;
		}    

		//给当前玩家手牌添加一个抓取的牌（要求返回的为（14+1n）张牌）
		List<MaJiang> allShouPaiList = new List<MaJiang>();
		// The drawn tile goes first; later helpers sort this combined copy, so spList itself is
		// not reordered here.
		allShouPaiList.Add(mj);
		allShouPaiList.AddRange(spList);
		
		// Only totals of 2, 5, 8, 11 or 14, or 15 and more, pass; for example 13 hand tiles plus
		// the draw give 14 and continue, while 12 plus the draw give 13 and fail.
		switch (allShouPaiList.Count) 
		{
			case 1:
			case 3:
			case 4:
			case 6:
			case 7:
			case 9:
			case 10:
			case 12:
			case 13:
				return false;
		}      
		
		// lpList must be non-null, since both gang counts and the peng scan iterate it.
		List<MaJiang> mingGangList  = CountMingGang (lpList);
		List<MaJiang> anGangList  = CountAnGang (lpList);

		// FindShouPaiKanZi and FindDuiZi sort allShouPaiList in place, so from here on it is
		// ascending and duiZi lists each paired code once in ascending order.
		List<MaJiang> keZi = FindShouPaiKanZi (allShouPaiList);
		List<MaJiang> pengPai = FindLanPaiKanZi (lpList);
		List<MaJiang> duiZi = FindDuiZi (allShouPaiList);

		// isYaoJiu checks hand and melds for any of the six end codes of the suited ranges;
		// isZiPaiKeZi is true when any pair or peng tile has a code above 64.
		bool isYaoJiu = IsContainYaoJiu (allShouPaiList, lpList);
		bool isZiPaiKeZi = ZiPaiDuiZiOrPengPai (duiZi, pengPai);

		if (0 >= duiZi.Count) 
		{
			return false;
		}         
		
		// Returns false when SuiteKinds reports -1 and the hand plus melds lack a tile from any
		// one of suites 16, 32 and 48; SuiteKinds may also read and clear global flags here.
		if (-1 == this.SuiteKinds (allShouPaiList, lpList) 
			&& !IsContainThreeSuite (allShouPaiList, lpList)) 
		{
			return false;
		}
		
		//七小对
		if (IsQiXiaoDui (allShouPaiList, isYaoJiu, isZiPaiKeZi)) 
		{
			return true;
		}
		
		// isPengPengHu can only become true when the player has no peng or gang melds and the hand
		// holds at least one triplet.
		bool isPengPengHu = false;
		if (0 == pengPai.Count && 0 == mingGangList.Count && 0 == anGangList.Count) 
		{
			if (0 >= keZi.Count) 
			{
				// With no triplet in hand, a pair with code above 80 must exist: the loop breaks
				// on the first such pair, and reaching the last pair without one fails the whole
				// check. Since duiZi is ascending, such pairs sit at its end.
				for (int i = 0; i < duiZi.Count; i++) 
				{
					MaJiang tempZi = duiZi [i];

					if (80 < tempZi.ToInt ()) 
					{
						break;
					}
					if (duiZi.Count - 1 == i) 
					{
						return false;
					}                
				}

			} 
			else 
			{
				// With a triplet present, isPengPengHu ends true only when every pair has a code
				// of 80 or less; any higher pair breaks out with it false.
				for (int i = 0; i < (duiZi.Count); i++) 
				{
					MaJiang tempZi = duiZi [i];
					if (80 < tempZi.ToInt ()) 
					{
						isPengPengHu = false;
						break;
					}
					if (duiZi.Count - 1 == i) 
					{
						isPengPengHu = true;
					}
				}
			}
		}
		

		// This branch runs only when there is no end code of a suited range, no pair or peng above
		// code 64, and no gang above code 64.
		if (!isYaoJiu && !isZiPaiKeZi && !IsZiPaiGang (mingGangList, anGangList)) 
		{
			//判断是否为平胡
			List<MaJiang> mjListTest = new List<MaJiang> (allShouPaiList);

			// The drawn tile must have code 65 or more and must pair with a second copy; both are
			// removed before the rest is decomposed.
			if (mj.ToInt () < 65) 
			{
				return false;
			}

			// List.Remove drops only the first Equals match, so these two calls take exactly one
			// pair of mj.
			mjListTest.Remove (mj);
		
			if (mjListTest.Contains (mj)) 
			{
				mjListTest.Remove (mj);
			} 
			else 
			{
				return false;
			}

			if (0 == mjListTest.Count)
			{
				return true;
			}            

			// The rest must split completely into triplets and runs with no further pair; an empty
			// remainder was already accepted above.
			short[] mjCount = SetMJData (mjListTest);

			if (this.CheckHu (mjCount)) 
			{
				return true;
			}
		} 
		else if (isPengPengHu) 
		{
			// Each triplet is removed in turn and the rest tested with IsPingHu, which picks its
			// own pair; the triplet is then put back so the next attempt starts from the full
			// hand.
			foreach (MaJiang mjDuiZi in keZi) 
			{
				allShouPaiList.Remove(mjDuiZi);
				allShouPaiList.Remove(mjDuiZi);
				allShouPaiList.Remove(mjDuiZi);

				if (this.IsPingHu(allShouPaiList) == true) 
				{
					return true;
				}

				allShouPaiList.Add(mjDuiZi);
				allShouPaiList.Add(mjDuiZi);
				allShouPaiList.Add(mjDuiZi);
			}
		
		} 
		else if (IsPingHu (allShouPaiList) == true) 
		{
			// Default path: one pair plus melds, tried through IsPingHu.
			return true;
		}        

		return false;   
	}

	/// <summary>
	/// 听牌检测：打出哪些牌后可以听牌
	/// </summary>
	public List<MaJiang> TingPai (List<MaJiang> spList, MaJiang mj)
	{
		List<MaJiang> tingList = new List<MaJiang> ();
		// Only a 13-tile hand qualifies; with mj added it becomes 14, and each distinct tile is
		// tried as the discard.
		if (spList.Count != 13)
		{
			return tingList;
		}

		List<MaJiang> allList = new List<MaJiang> ();
		List<MaJiang> tempList = new List<MaJiang> ();
		allList.AddRange (spList);
		allList.Add (mj);
		tempList.AddRange (allList);

		foreach (MaJiang element in allList)
		{
			// Equal tiles already accepted are skipped, so each code appears at most once in the
			// result.
			if (tingList.Contains (element))
			{
				continue;
			}

			// Remove takes out one copy and Add appends it back, so tempList keeps the same tiles
			// between iterations though their order changes.
			tempList.Remove (element);
			if (IsTingPai (tempList))
			{
				tingList.Add (element);
			}
			tempList.Add (element);
		}

		return tingList;
	}

	/// <summary>
	/// 是否听牌（没有拦牌）
	/// </summary>
	public bool IsTingPai (List<MaJiang> spList)
	{
		// The hand is tested with an empty meld list, so the meld checks inside IsHuPai see no
		// peng or gang.
		List<MaJiang> shouPaiList = new List<MaJiang> (spList);
		List<MaJiang> lanPaiList = new List<MaJiang> ();

		// Walks the 34 codes 17–25, 33–41, 49–57, 65–68 and 81–83. After 25 the jump sets i to 32
		// and the increment makes it 33; likewise 41 leads to 49 and 57 to 65, and after 68 the
		// jump plus increment reaches 81.
		for (int i = 17; i < 84; i++)
		{
			MaJiang mj = new MaJiang (i);

			if (IsHuPai (shouPaiList, lanPaiList, mj))
			{
				return true;
			}
			if (i == 25 || i == 41 || i == 57)
			{
				i += 7;
			}
			if (i == 68)
			{
				i += 12;
			}
		}
		return false;
	}

	/// <summary>
	/// 是否听牌
	/// </summary>
	public bool IsTingPai (List<MaJiang> spList, List<MaJiang> lanPai)
	{
		List<MaJiang> shouPaiList = new List<MaJiang> (spList);

		// Same candidate walk as the one-argument overload, but IsHuPai also sees lanPai, so peng
		// and gang melds affect the result.
		for (int i = 17; i < 84; i++)
		{
			MaJiang mj = new MaJiang (i);

			if (IsHuPai (shouPaiList, lanPai, mj))
			{
				return true;
			}
			if (i == 25 || i == 41 || i == 57)
			{
				i += 7;
			}
			if (i == 68)
			{
				i += 12;
			}
		}
		return false;
	}

	/// <summary>
	/// 飘听检测：打出哪些牌后可以飘听
	/// </summary>
	public List<MaJiang> PiaoTing (List<MaJiang> spList, List<MaJiang> lanPai)
	{
		List<MaJiang> piaoList = new List<MaJiang> ();
		List<MaJiang> allList = new List<MaJiang> ();
		List<MaJiang> tempList = new List<MaJiang> ();
		allList.AddRange (spList);
		tempList.AddRange (allList);

		// For each distinct hand tile, the tile is taken out, the winning codes for the rest are
		// found with IsPiao, and the tile counts as a discard when any winning code passes the
		// test below.
		foreach (MaJiang element in allList)
		{
			if (piaoList.Contains (element))
			{
				continue;
			}

			tempList.Remove (element);
			List<MaJiang> huList = IsPiao (tempList, lanPai);
			for (int i = 0; i < huList.Count; i++)
			{
				int kinds = SuiteKinds (tempList, lanPai);
				List<MaJiang> testList = new List<MaJiang> (tempList);
				testList.Add (huList [i]);

				// A discard qualifies when SuiteKinds gives 0 or 1 for the remaining tiles plus
				// melds, or when adding the winning code yields a piao ting shape.
				if (kinds == 0 || kinds == 1 || IsPiaoTing (testList, lanPai))
				{
					piaoList.Add (element);
					break;
				}
			}
			tempList.Add (element);
		}

		return piaoList;
	}

	/// <summary>
	/// 飘听种类
	/// 0:一种花色 1:两种花色 2:三种花色飘听 3:一种花色飘听 4:两种花色飘听 -1:都不是
	/// </summary>
	public int PiaoTingKind (List<MaJiang> spList, List<MaJiang> lanPai, MaJiang outmj)
	{
		List<MaJiang> lanPaiList = new List<MaJiang> (lanPai);
		List<MaJiang> shouPaiList = new List<MaJiang> (spList);
		// Only the first Equals copy of outmj is removed; if the hand holds none, the hand is
		// classified as it is.
		shouPaiList.Remove (outmj);

		int kinds = SuiteKinds (shouPaiList, lanPaiList);
		List<MaJiang> huList = IsPiao (shouPaiList, lanPaiList);
		bool isPiaoTing = false;

		// isPiaoTing becomes true as soon as any winning code completes the remaining hand into a
		// piao ting shape.
		for (int i = 0; i < huList.Count; i++)
		{
			List<MaJiang> testList = new List<MaJiang> (shouPaiList);
			testList.Add (huList [i]);
			isPiaoTing = IsPiaoTing (testList, lanPaiList);
			if (isPiaoTing)
			{
				break;
			}
		}

		// Combinations not listed, such as kinds -1 without piao ting, fall through to -1.
		if (kinds == 0 && !isPiaoTing)
		{
			return 0;
		}
		if (kinds == 1 && !isPiaoTing)
		{
			return 1;
		}
		if (kinds == -1 && isPiaoTing)
		{
			return 2;
		}
		if (kinds == 0 && isPiaoTing)
		{
			return 3;
		}
		if (kinds == 1 && isPiaoTing)
		{
			return 4;
		}
		return -1;
	}

	/// <summary>
	/// 能胡的牌的列表
	/// </summary>
	public List<MaJiang> IsPiao (List<MaJiang> spList, List<MaJiang> lanPai)
	{
		// Collects every candidate code that IsHuPai accepts with the given melds, in ascending
		// code order.
		List<MaJiang> shouPaiList = new List<MaJiang> (spList);
		List<MaJiang> huList = new List<MaJiang> ();

		for (int i = 17; i < 84; i++)
		{
			MaJiang mj = new MaJiang (i);

			if (IsHuPai (shouPaiList, lanPai, mj))
			{
				huList.Add (mj);
			}
			if (i == 25 || i == 41 || i == 57)
			{
				i += 7;
			}
			if (i == 68)
			{
				i += 12;
			}
		}
		return huList;
	}

	/// <summary>
	/// 按飘听种类判断能否胡牌
	/// </summary>
	public bool PiaoTingHu (List<MaJiang> spList, List<MaJiang> lpList, MaJiang mj, int piaoTingType)
	{
		// -1 means no piao restriction and goes straight to the plain win check.
		if (piaoTingType == -1)
		{
			return IsHuPai (spList, lpList, mj);
		}

		// The restrictions are checked on the hand including the new tile, while the final IsHuPai
		// adds mj to spList itself.
		List<MaJiang> allList = new List<MaJiang> (spList);
		allList.Add (mj);

		switch (piaoTingType)
		{
			case 0:
				if (SuiteKinds (allList, lpList) != 0)
				{
					return false;
				}
				break;
			case 1:
				if (SuiteKinds (allList, lpList) != 1)
				{
					return false;
				}
				break;
			case 2:
				if (!IsPiaoTing (allList, lpList))
				{
					return false;
				}
				break;
			case 3:
				if (SuiteKinds (allList, lpList) != 0 || !IsPiaoTing (allList, lpList))
				{
					return false;
				}
				break;
			case 4:
				if (SuiteKinds (allList, lpList) != 1 || !IsPiaoTing (allList, lpList))
				{
					return false;
				}
				break;
		}

		// Types outside 0–4 skip every restriction and reach this plain win check.
		return IsHuPai (spList, lpList, mj);
	}

	/// <summary>
	/// 飘听后的暗杠检测
	/// </summary>
	public bool PiaoTingAnGang (List<MaJiang> spList, List<MaJiang> lpList, int piaoTingType)
	{
		// Here the restrictions apply to the current hand without an extra tile; type -1 and
		// unknown types skip them.
		List<MaJiang> shouPaiList = new List<MaJiang> (spList);

		switch (piaoTingType)
		{
			case 0:
				if (SuiteKinds (shouPaiList, lpList) != 0)
				{
					return false;
				}
				break;
			case 1:
				if (SuiteKinds (shouPaiList, lpList) != 1)
				{
					return false;
				}
				break;
			case 2:
				if (!PiaoTingAnGangHelp (shouPaiList, lpList))
				{
					return false;
				}
				break;
			case 3:
				if (SuiteKinds (shouPaiList, lpList) != 0 || !PiaoTingAnGangHelp (shouPaiList, lpList))
				{
					return false;
				}
				break;
			case 4:
				if (SuiteKinds (shouPaiList, lpList) != 1 || !PiaoTingAnGangHelp (shouPaiList, lpList))
				{
					return false;
				}
				break;
		}

		// After the restriction, the hand must still be waiting on some code with its melds.
		return IsTingPai (spList, lpList);
	}

	private bool PiaoTingAnGangHelp (List<MaJiang> spList, List<MaJiang> lanPai)
	{
		List<MaJiang> testList = new List<MaJiang> ();
		testList.AddRange (spList);

		for (int i = 17; i < 84; i++)
		{
			MaJiang mj = new MaJiang (i);
			// Each candidate code is appended, tested with IsPiaoTing, then removed; Remove drops
			// the first Equals copy, which may be an original tile, leaving the same codes.
			testList.Add (mj);

			if (IsPiaoTing (testList, lanPai))
			{
				return true;
			}
			testList.Remove (mj);

			if (i == 25 || i == 41 || i == 57)
			{
				i += 7;
			}
			if (i == 68)
			{
				i += 12;
			}
		}
		return false;
	}

	/// <summary>
	/// 胡牌提示：按听牌种类列出能胡的牌
	/// </summary>
	public List<MaJiang> HuTiShiList (List<MaJiang> spList, List<MaJiang> lanPai, int tingPaiType)
	{
		// Lists the candidate codes that PiaoTingHu accepts for the given type, so type -1 yields
		// the plain list of winning tiles.
		List<MaJiang> huList = new List<MaJiang> ();
		List<MaJiang> shouPaiList = new List<MaJiang> (spList);

		for (int i = 17; i < 84; i++)
		{
			MaJiang mj = new MaJiang (i);

			if (PiaoTingHu (shouPaiList, lanPai, mj, tingPaiType))
			{
				huList.Add (mj);
			}
			if (i == 25 || i == 41 || i == 57)
			{
				i += 7;
			}
			if (i == 68)
			{
				i += 12;
			}
		}
		return huList;
	}

	/// <summary>
	/// 开门听牌：打出哪些牌后可以听牌
	/// </summary>
	public List<MaJiang> KaiMenTingPai (List<MaJiang> spList, List<MaJiang> lanList)
	{
		// Unlike TingPai there is no tile-count check and no extra drawn tile; melds are passed on
		// to IsTingPai.
		List<MaJiang> tingList = new List<MaJiang> ();
		List<MaJiang> allList = new List<MaJiang> ();
		List<MaJiang> tempList = new List<MaJiang> ();
		allList.AddRange (spList);
		tempList.AddRange (allList);

		foreach (MaJiang element in allList)
		{
			if (tingList.Contains (element))
			{
				continue;
			}

			tempList.Remove (element);
			if (IsTingPai (tempList, lanList))
			{
				tingList.Add (element);
			}
			tempList.Add (element);
		}

		return tingList;
	}
	
	private bool IsPingHu (List<MaJiang> mjlist) 
	{           
		List<MaJiang> Duizi = FindDuiZi (mjlist);
		
		if (0 >= Duizi.Count) 
		{
			return false;
		}
        
		// Each distinct pair is tried as the eyes: two copies are removed from a fresh copy and
		// the rest must split into triplets and runs.
		for (int i = 0; i < Duizi.Count; i++) 
		{
			List<MaJiang> temp = new List<MaJiang> ();

			temp.AddRange (mjlist);
			// Each code in Duizi came from mjlist with at least two copies, so both FindIndex
			// calls find a match.
			temp.RemoveAt (temp.FindIndex (item => item.Equals (Duizi [i])));
			temp.RemoveAt (temp.FindIndex (item => item.Equals (Duizi [i])));

            if (0 == temp.Count) 
			{
                return true;
            }         

			short[] mjCount = this.SetMJData (temp);
            
			if (this.CheckHu (mjCount)) 
			{
				return true;
			}
		}

		return false;
	}
	
	///<summary>
	///同色对子数量，用来判断七小对
	///</summary>
	private int FindDuiZiCounts(List<MaJiang> mjlist){
		// Counts non-overlapping adjacent equal pairs after sorting the caller's list; four equal
		// tiles count as two, so seven pairs in 14 tiles give 7.
		if(mjlist.Count < 2){
			return 0;	
		}
		
		int count = 0;
		mjlist.Sort();
		for(int i=0;i<mjlist.Count;i+=1){
			if(i >= mjlist.Count){
				break;	
			}
			if(i+1 >= mjlist.Count){
				break;
			}
			// On a match the extra step plus the loop increment skips the matched second tile, so
			// three equal tiles count as one pair.
			if(mjlist[i].Equals(mjlist[i+1])){
				count++;
				i+=1;
			}
		}
		
		return count;
	}
	
	///<summary>
	///数对
	///</summary>
	private List<MaJiang> FindDuiZi(List<MaJiang> mjlist){
		// Same scan as FindDuiZiCounts but records each paired code once; triplets and quads also
		// appear once.
		List<MaJiang> res = new List<MaJiang>();
		if(mjlist.Count < 2){
			return res;
		}
		
		mjlist.Sort();
		for(int i=0;i<mjlist.Count;i+=1){
			if(i >= mjlist.Count){
				break;	
			}
			if(i+1 >= mjlist.Count){
				break;
			}
			if(mjlist[i].Equals(mjlist[i+1])){
				if(!res.Contains(mjlist[i])){
					res.Add(mjlist[i]);					
				}
				i+=1;
			}
		}
		
		return res;
	}
	
	///<summary>
	///是否是同一种花色
	///</summary>
	private bool IsTheSameSuite(List<MaJiang> mjlist){
		// Compares each tile with the next; an empty or one-tile list returns true.
		for(int i=0;i<mjlist.Count-1;i++){
			MaJiang mj = mjlist[i];
			
			if(mj.Suite == mjlist[i+1].Suite){
				continue;
			}
			
			return false;
		}
		
		return true;
	}
	
	///<summary>
	///手上自牌数量
	///</summary>
	private int ZiPaiCount(List<MaJiang> mjlist){
		int count = 0;
		
		List<MaJiang> dongfengMj = new List<MaJiang>();
		// Counts tiles whose suite is 64 or 80.
		dongfengMj = mjlist.FindAll(item=>item.Suite == 64);
		
		List<MaJiang> jianpaiMj = new List<MaJiang>();
		jianpaiMj = mjlist.FindAll(item=>item.Suite == 80);
		
		count = dongfengMj.Count + jianpaiMj.Count;
		return count;
	}
	
	///<summary>
	///判断平胡
	///</summary>
	private bool CheckHu(short[] mjCount) {
		// Backtracking over slots 1–37: at each slot it first tries removing a triplet and
		// recursing, then a run of three consecutive slots, undoing the change when the recursion
		// fails. The array is changed in place and stays altered on success.
		for(int i=1;i<38;++i)
		{
			if (mjCount[i] >= 3) 
			{
				mjCount[i] -= 3;
				if (!CheckHu(mjCount))
				{
					mjCount[i] += 3;
				}
				else 
				{
					return true;
				}
			}
			
			// Runs start only below slot 30, and SetMJData never fills slots 10, 20 or 30, so a
			// run cannot cross from one suited range into the next or reach the high codes.
			if (i< 30 && mjCount[i]>0 && mjCount[i+1]>0 && mjCount[i+2]>0)
			{
				--mjCount[i];
				--mjCount[i+1];
				--mjCount[i+2];
				
				if (!CheckHu(mjCount))
				{
					++mjCount[i];
					++mjCount[i+1];
					++mjCount[i+2];
				}
				else 
				{
					return true;
				}
			}
		}
		
		// Complete only when no slot is left over; an all-zero array, such as from an empty list,
		// returns true.
		for(int i=1;i<38;++i)
		{
			if (mjCount[i] != 0){
				return false;
			}
		}
		
		return true;
	}
	
	///<summary>
	///给牌组设置下标和数据
	///</summary>
	private short[] SetMJData(List<MaJiang> mjlist){
		// Slot 0 stays unused. Codes 17–25 map to slots 1–9, 33–41 to 11–19, 49–57 to 21–29, 65–68
		// to 31–34, and any other code to code minus 46, so 81–83 land in 35–37. Inputs must come
		// from these ranges for the slot to stay within 0–37.
		short[] mjCount = new short[38];
		
		foreach(MaJiang mj in mjlist){
			int mjNum = mj.ToInt();
			if (mjNum>16 && mjNum<26){
				++mjCount[mjNum-16];
			}else if (mjNum>32 && mjNum<42){
				++mjCount[mjNum-22];
			}else if (mjNum>48 && mjNum<58){
				++mjCount[mjNum-28];
			}else if (mjNum>64 && mjNum<69){
				++mjCount[mjNum-34];
			}else {
				++mjCount[mjNum-46];
			}			
		}
		
		return mjCount;
	}
	
	///<summary>
	///是否为七小对
	///</summary>
	public bool IsQiXiaoDui(List<MaJiang> mjlist,bool isYaoJiu,bool isZiPaiKeZi){
		// Needs exactly 14 tiles, an end code or a pair or peng above code 64, and seven pairs by
		// FindDuiZiCounts, where a quad counts as two.
		if(mjlist.Count != 14){
			return false;	
		}
		
		//七小对的牌要有幺九或者字牌
		if(!isYaoJiu && !isZiPaiKeZi){
			return false;
		}
		
		if(FindDuiZiCounts(mjlist) == 7){
			return true;
		}
		
		return false;
	}
	
	///<summary>
	///花色种类 -1:3种花色 1:2种花色 0:1种花色
	///</summary>
	private int SuiteKinds(List<MaJiang> shoupai,List<MaJiang> lanpai){
		// Works on copies, so the caller's lists keep their order.
		List<MaJiang> shoupaiList = new List<MaJiang>(shoupai);
		List<MaJiang> lanpaiList = new List<MaJiang>(lanpai);
		List<MaJiang> mingGangList  = new List<MaJiang>();
		
		// When isduanxian is set, runs ShouPaiAnGang on the meld copy, which can set
		// GlobalClass.isMMD, then clears the flag so only the first call after it is set does
		// this.
		if(GlobalClass.isduanxian){
			UnityEngine.Debug.Log("===SuiteKinds IsReconnect==========="+"GlobalClass.IsReconnect======="+GlobalClass.IsReconnect);
			 HuPaiRule.Default.ShouPaiAnGang(lanpaiList);
			 GlobalClass.isduanxian = false;
		}
		

		// With isMMD set, every meld tile with code 17, 33 or 49 is dropped before counting suits;
		// mingGangList may hold duplicates and each Remove drops one copy, so all of them go.
		if(lanpaiList.Count > 0 && GlobalClass.isMMD){
			for(int i = 0; i < lanpaiList.Count; i++){
				if(lanpaiList[i].ToInt() ==17 )
				{
					mingGangList.Add(lanpaiList[i]);
					
				}
				if(lanpaiList[i].ToInt() ==33 )
				{
					mingGangList.Add(lanpaiList[i]);	
				}
				if(lanpaiList[i].ToInt() ==49 )
				{
					mingGangList.Add(lanpaiList[i]);	
				}
			}
			
			foreach(MaJiang mj in mingGangList){
				if(lanpaiList.Contains(mj)){
					lanpaiList.Remove(mj);
				}
			}
		}
		
		shoupaiList.AddRange(lanpaiList);
		
		// The combined list must hold at least one tile, since the first tile seeds the
		// comparison.
		MaJiang mj1 = shoupaiList[0];
		MaJiang mj2 = mj1;
		
		int count = 0;
		// mj1 is the first suite seen and mj2 the latest new one; suites 64 and 80 count as one
		// group. Each tile of a further group increments count, and a third group returns -1.
		foreach(MaJiang mj3 in shoupaiList){
			if(mj3.Suite == mj1.Suite || mj3.Suite == mj2.Suite){
				continue;
			}else{
				if(mj3.Suite != mj1.Suite){
					if(mj1.Suite == 64 && mj3.Suite == 80){
						continue;
					}
					
					if(mj1.Suite == 80 && mj3.Suite == 64){
						continue;
					}
				}
				
				if(mj3.Suite != mj2.Suite){
					if(mj2.Suite == 64 && mj3.Suite == 80){
						continue;
					}
					
					if(mj2.Suite == 80 && mj3.Suite == 64){
						continue;
					}
				}
				
				mj2 = mj3;
				count++;
				
				if(count >= 2){
					return -1;
				}
			}
		}
		
		// A single group gives 0, except that with isMMD set and both tiles below code 64 it gives
		// 1.
		if(count == 0){
			if(GlobalClass.isMMD && mj1.ToInt() < 64 && mj2.ToInt() < 64){
				return 1;
			}
			return 0;
		}
		
		// Two groups give 1 only when one lies below code 64 and the other above; two suited
		// groups, for example suites 16 and 32, fall through to -1.
		if(count == 1){
			if((mj1.ToInt() > 64 && mj2.ToInt() < 64 ) || (mj1.ToInt() <64 && mj2.ToInt() > 64)){
				return 1;
			}
		}
		
		return -1;
	}
	
	///<summary>
	///是否含有万筒条
	///</summary>
	private bool IsContainThreeSuite(List<MaJiang> shoupai,List<MaJiang> lanpai){
		// Needs a tile of each of suites 16, 48 and 32; each loop returns false on reaching the
		// last tile without a match, and an empty list skips all three loops and returns true.
		List<MaJiang> allList = new List<MaJiang>(shoupai);
		allList.AddRange(lanpai);
		
		int i,j,k;
		for(i = 0;i < allList.Count;i++){
			MaJiang mj = allList[i];
			if(mj.Suite == 16){
				break;
			}
			if(i == allList.Count - 1)
			{
				return false;
			}
		}
		
		for(j = 0;j < allList.Count;j++){
			MaJiang mj = allList[j];
			if(mj.Suite == 48){
				break;
			}
			if(j == allList.Count - 1)
			{
				return false;
			}
		}
		
		for(k = 0;k < allList.Count;k++){
			if(allList[k].Suite == 32){
				break;
			}
			if(k == allList.Count - 1)
			{
				return false;
			}
		}
		
		return true;
	}
	
	///<summary>
	///是否为幺九牌
	///</summary>
	private bool IsContainYaoJiu(List<MaJiang> shoupai,List<MaJiang> lanpai){
		List<MaJiang> allList = new List<MaJiang>(shoupai);
		allList.AddRange(lanpai);
		
		// Codes 17, 25, 33, 41, 49 and 57 are the first and last codes of the three suited ranges
		// used by SetMJData.
		if(allList.Contains(new MaJiang(17)) ||
			allList.Contains(new MaJiang(25)) ||
			allList.Contains(new MaJiang(33)) ||
			allList.Contains(new MaJiang(41)) ||
			allList.Contains(new MaJiang(49)) ||
			allList.Contains(new MaJiang(57))){
			return true;
		}
		
		return false;
	}
	
	///<summary>
	///寻找手牌中刻字
	///</summary>
	private List<MaJiang> FindKanZi(List<MaJiang> shoupai,List<MaJiang> lanpai){
		// Sorts shoupai in place and records each code with three equal adjacent tiles once; from
		// the melds it adds every Peng-flagged tile, once per code.
		List<MaJiang> res = new List<MaJiang>();
		
		shoupai.Sort();
		if(shoupai.Count >= 3){
			for(int i=0;i<shoupai.Count;i+=1){
				if(i + 2 >= shoupai.Count){
					break;	
				}
				
				MaJiang mj = shoupai[i];
				// In sorted order, equality at i, i+1 and i+2 means three copies; the skip moves
				// past them, so a quad is recorded once.
				if(mj.Equals(shoupai[i+2])){
					if(shoupai[i+1].Equals(shoupai[i+2])){
						if(!res.Contains(shoupai[i])){
						    res.Add(shoupai[i]);
					    }
					
					    i+=2;
						continue;
					}					
				}
			}	
		}
		
		foreach(MaJiang mj in lanpai){
			if(mj.Peng && !res.Contains(mj)){
				res.Add(mj);
			}
		}
		
		return res;
	}
	
	///<summary>
	///寻找手牌中刻字
	///</summary>
	private List<MaJiang> FindShouPaiKanZi(List<MaJiang> shoupai){
		List<MaJiang> lanpaiList = new List<MaJiang>();
		return FindKanZi(shoupai,lanpaiList);
	}
	
	private List<MaJiang> FindLanPaiKanZi(List<MaJiang> lanpai){
		List<MaJiang> shoupaiList = new List<MaJiang>();
		return FindKanZi(shoupaiList,lanpai);
	}
	
	
	
	///<summary>
	///字牌对子或者碰牌
	///</summary>
	private static bool ZiPaiDuiZiOrPengPai(List<MaJiang> duiZi,List<MaJiang> pengPai){
		foreach(MaJiang dz in duiZi){
			if(dz.ToInt() > 64){
				return true;
			}
		}
		
		foreach(MaJiang peng in pengPai){
			if(peng.ToInt() > 64){
				return true;
			}
		}
		
		return false;
	}
	
	///<summary>
	///字牌杠 
	///</summary>
	private bool IsZiPaiGang(List<MaJiang> mingGang,List<MaJiang> anGang){
        foreach(MaJiang mj in mingGang){
            if(mj.ToInt() > 64){
                return true;
            }
        }

        foreach(MaJiang mj in anGang){
            if(mj.ToInt() > 64){
                return true;
            }
        }
		
		return false;
	}
	
	/// <summary>
	/// 功能：吃牌检测
	/// 如果当前玩家能吃，那么就把 其 吃掉的牌 的集合返回
	/// </summary> 
	/// <returns> 
	/// 能吃的牌 的列表
	/// </returns> 
	public List<MaJiang> ChiPai (List<MaJiang> spList,MaJiang mj) 
	{       
		List<MaJiang> backMjList = new List <MaJiang> ();
		List<MaJiang> mjList = new List <MaJiang> ();
		mjList.AddRange (spList);
		
		List<MaJiang> otherMJList = new List <MaJiang> ();
		
		// Tiles of suites 64, 80 and 96 cannot be chowed, so the result is empty.
		if (mj.Suite == 64 || mj.Suite == 96 || mj.Suite == 80) 
		{
			return backMjList;
		}
		
		foreach (MaJiang element in mjList) {
			if (element.Suite != mj.Suite) {
				otherMJList.Add (element);
			}
		}

		// mjList keeps only tiles of mj's suite, so the Num comparisons stay within one suit.
		foreach (MaJiang element in otherMJList) {
			mjList.Remove (element);
		}

		//先寻找+2的牌，再去找+1，随后是-1，最后是-2
		List<MaJiang> temp2MJList = new List <MaJiang> ();
		List<MaJiang> temp1MJList = new List <MaJiang> ();
		List<MaJiang> tempMJList = new List <MaJiang> ();
		List<MaJiang> tempMJList2 = new List <MaJiang> ();

		// temp2MJList gathers tiles with Num of mj plus 2, temp1MJList plus 1, tempMJList minus 1
		// and tempMJList2 minus 2.
		foreach (MaJiang element in mjList) 
		{
			if (element.Num - 2 == mj.Num) 
			{
				temp2MJList.Add (element);
			} 
			else if (element.Num - 1 == mj.Num) 
			{
				temp1MJList.Add (element);
			} 
			else if (element.Num + 1 == mj.Num) 
			{
				tempMJList.Add (element);
			} 
			else if (element.Num + 2 == mj.Num) 
			{
				tempMJList2.Add (element);
			}
		}

		// The result is a flat list read two at a time, each pair plus mj forming a run. With 3,
		// 4, 6 and 7 in hand and 5 offered, all three options appear: 7 and 6, 6 and 4, 4 and 3,
		// six tiles in all.
		if (0 < temp2MJList.Count && 0 < temp1MJList.Count) 
		{
			backMjList.Add (temp2MJList [0]);
			backMjList.Add (temp1MJList [0]);
		}

		if (0 < temp1MJList.Count && 0 < tempMJList.Count) 
		{
			backMjList.Add (temp1MJList [0]);
			backMjList.Add (tempMJList [0]);
		}

		if (0 < tempMJList.Count && 0 < tempMJList2.Count) 
		{
			backMjList.Add (tempMJList [0]);
			backMjList.Add (tempMJList2 [0]);
		}

		return backMjList;
	}

	/// <summary>
	/// 功能：碰牌检测
	/// 判断当前玩家能否碰这张牌
	/// </summary> 
	/// <returns> 
	/// 能碰返回true 不能碰返回fasle
	/// </returns> 
	public bool PengPai (List<MaJiang> spList,MaJiang mj) 
	{
		List<MaJiang> mjList = new List <MaJiang> ();

		foreach (MaJiang element in spList) 
		{
			if (true == element.Equals (mj)) 
			{
				mjList.Add(element);
			}
		} 

		if (2 <= mjList.Count) 
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// 功能：杠牌检测
	/// </summary> 
	/// <returns> 
	/// 能杠返回 能杠的牌list
	/// </returns> 
	public List<MaJiang> GangPai (List<MaJiang> spList,MaJiang mj, int type) 
	{
		List<MaJiang> backMjList = new List <MaJiang> ();
		List<MaJiang> mjList = new List <MaJiang> ();
		List<MaJiang> zi3MjList = new List <MaJiang> ();
		List<MaJiang> jianpaiMjList = new List <MaJiang> ();     
		
		int jian1 = 0;
		int jian2 = 0;
		int jian3 = 0;

		foreach (MaJiang element in spList) 
		{
			// Tiles with mj's code are gathered; three of them plus mj make a kong.
			if (element.ToInt()  == mj.ToInt()) 
			{
				mjList.Add (element);
			}
			
			// With type 1 and a suite-80 mj, up to two copies of each of codes 81, 82 and 83 are
			// gathered.
			if (type == 1 && mj.Suite == 80) 
			{
				if (element.ToInt() == 81) 
				{
					if (element.ToInt()  == mj.ToInt() && jian1 < 1) 
					{
						jianpaiMjList.Add (element);
						jian1++;
					}
					else if(jian1 < 2)
					{
						jianpaiMjList.Add (element);
						jian1++;
					}
				} 
				else if (element.ToInt() == 82) 
				{
					if (element.ToInt()  == mj.ToInt() && jian2 < 1) 
					{
						jianpaiMjList.Add (element);
						jian2++;
					}
					else if(jian2 < 2)
					{
						jianpaiMjList.Add (element);
						jian2++;
					}
				} 
				else if (element.ToInt () == 83) 
				{
					if (element.ToInt()  == mj.ToInt() && jian3 < 1) 
					{
						jianpaiMjList.Add (element);
						jian3++;
					}
					else if(jian3 < 2)
					{
						jianpaiMjList.Add (element);
						jian3++;
					}
				}
			} 
			else if (type == 1 && mj.Suite == 64 && element.Suite == 64) 
			{
				// With type 1 and a suite-64 mj, each other suite-64 code is gathered once; three
				// of them plus mj make a group of four.
				if (!zi3MjList.Contains(element) && element.ToInt()  != mj.ToInt())
					zi3MjList.Add (element);
			}
		}
		
		if (mjList.Count >= 3) 
		{
			backMjList.AddRange(mjList);
		}
		
		if (zi3MjList.Count >= 3) 
		{
			backMjList.AddRange(zi3MjList);
		}
		
		if (jianpaiMjList.Count >= 3) 
		{
			MaJiang zhong = new MaJiang(81);
			MaJiang fa = new MaJiang(82);
			MaJiang bai = new MaJiang(83);
			
			List <MaJiang> temp = new List<MaJiang>(jianpaiMjList);
			temp.Add(mj);
			
			// All of codes 81–83 must be present once mj is included.
			if(temp.Contains(zhong) && temp.Contains(fa) && temp.Contains(bai))
			{
				// One copy of each of the other two codes moves into temp2, and every remaining
				// gathered tile is offered with temp2 as a three-tile group that with mj makes
				// four.
				List <MaJiang> temp2 = new List<MaJiang>();
				if (mj.ToInt() == 81) 
				{
					jianpaiMjList.Remove(fa);
					jianpaiMjList.Remove(bai);
					
					temp2.Add(fa);
					temp2.Add(bai);
				}
				else if(mj.ToInt() == 82)
				{
					jianpaiMjList.Remove(zhong);
					jianpaiMjList.Remove(bai);
					
					temp2.Add(zhong);
					temp2.Add(bai);
				}
				else if(mj.ToInt() == 83)
				{
					jianpaiMjList.Remove(zhong);
					jianpaiMjList.Remove(fa);
					
					temp2.Add(zhong);
					temp2.Add(fa);
				}	
                // Example: hand 81, 82, 83, 82 and mj 81 leave jianpaiMjList as 81, 82 and temp2
                // as 82, 83, giving groups 82, 83, 81 and 82, 83, 82.
                foreach (MaJiang mjmj in jianpaiMjList){
                    backMjList.AddRange(temp2);
                    backMjList.Add(mjmj);
                }
			}
		}
		
		return backMjList;
	}

	/// <summary>
	/// 剑牌杠检测
	/// </summary> 
	public List<MaJiang> JianGang (List<MaJiang> lpList, List <MaJiang> shouPai) 
	{
		// Returns, once each, the hand tiles equal to a Peng-flagged meld tile.
		List<MaJiang> canGang = new List <MaJiang> ();

		List<MaJiang> pengList = new List <MaJiang> ();
		foreach (MaJiang element in lpList) 
		{
			if (true == element.Peng && !pengList.Contains (element)) 
			{
				pengList.Add (element);
			}
		} 
		
		foreach (MaJiang shouPaiMj in shouPai) 
		{
			if (pengList.Contains (shouPaiMj) && !canGang.Contains(shouPaiMj)) 
			{
				canGang.Add(shouPaiMj);
			}
		}

		return canGang;
	}

	/// <summary>
	/// 剑牌杠检测（玩家碰或者弃牌，其他玩家检测，不能杠自己牌）
	/// </summary> 
	public List<MaJiang> JianGang (MaJiang zhuaPai, List <MaJiang> lpList) 
	{
		// Single-tile variant: zhuaPai is returned when it equals a Peng-flagged meld tile.
		List<MaJiang> canGang = new List <MaJiang> ();

		List<MaJiang> pengList = new List <MaJiang> ();
		foreach (MaJiang element in lpList) 
		{
			if (true == element.Peng && !pengList.Contains (element)) 
			{
				pengList.Add (element);
			}
		} 

		if (pengList.Contains(zhuaPai)) 
		{
			canGang.Add(zhuaPai);
		}

		return canGang;
	}

	/// <summary>
	/// 手牌暗杠检测
	/// </summary> 
	public List<MaJiang> ShouPaiAnGang (List <MaJiang> shouPai) 
	{
		List<MaJiang> canGang = new List <MaJiang> ();

		
		// Sorts the caller's list in place.
		shouPai.Sort ();
		//普通牌的暗杠
		for(int i=0;i<shouPai.Count;i+=1){
			// Four equal adjacent tiles are added as a group of four; the skip plus the loop
			// increment resumes at the fourth copy.
			if(i + 3 >= shouPai.Count){
				break;	
			}
			
			MaJiang mj = shouPai[i];
			if(mj.Equals(shouPai[i+1])){
				MaJiang mj2 = shouPai[i];
				
				if(mj2.Equals(shouPai[i+2])){
					if(shouPai[i].Equals(shouPai[i+3])){
						canGang.Add(shouPai[i]);
						canGang.Add(shouPai[i]);
						canGang.Add(shouPai[i]);
						canGang.Add(shouPai[i]);
						i+=2;
					}	
				}
			}
		}
		
		//字牌的暗杠
		MaJiang dong = new MaJiang(65);
		MaJiang xi = new MaJiang(66);
		MaJiang nan = new MaJiang(67);
		MaJiang bei = new MaJiang(68);

		MaJiang zhong = new MaJiang(81);
		MaJiang fa = new MaJiang(82);
		MaJiang bai = new MaJiang(83);

        MaJiang yitong = new MaJiang(49);
        MaJiang yitiao = new MaJiang(33);
        MaJiang yiwan = new MaJiang(17);
		
		if(shouPai.Contains(dong) && 
			shouPai.Contains(nan) && 
			shouPai.Contains(xi) && 
			shouPai.Contains(bei)){
			
			// All four codes 65–68 in hand give one group of four.
			canGang.Add(dong);
			canGang.Add(xi);
			canGang.Add(nan);
			canGang.Add(bei);
		}
		
		// Among suite-80 tiles, four or more with all of 81, 82 and 83 present give a group for
		// each code held twice, so several groups can be added.
		List<MaJiang> jianpaiList = shouPai.FindAll(item=>item.Suite == 80);
		if(jianpaiList.Count >= 4 && jianpaiList.Contains(zhong) && jianpaiList.Contains(fa) && jianpaiList.Contains(bai)){
			if(jianpaiList.FindAll(item=>item.Equals(zhong)).Count >= 2){
				canGang.Add(zhong);
				canGang.Add(zhong);
				canGang.Add(fa);
				canGang.Add(bai);
			}
			
			if(jianpaiList.FindAll(item=>item.Equals(fa)).Count >= 2){
				canGang.Add(zhong);
				canGang.Add(fa);
				canGang.Add(fa);
				canGang.Add(bai);
			}
			
			if(jianpaiList.FindAll(item=>item.Equals(bai)).Count >= 2){
				canGang.Add(zhong);
				canGang.Add(fa);
				canGang.Add(bai);
				canGang.Add(bai);
			}
		}
        //免摸得的一色杠和幺九杠
		List<MaJiang> yaojiuList = shouPai;
		
		// yaojiuList is the same list as shouPai. Holding 17, 33 and 49 with one of them twice
		// adds a group with that code doubled, and each such group sets GlobalClass.isMMD, which
		// SuiteKinds later reads.
		if(yaojiuList.Count >=4 && yaojiuList.Contains(yitiao)&& yaojiuList.Contains(yitong)&& yaojiuList.Contains(yiwan)){
			if(yaojiuList.FindAll(item=>item.Equals(yitiao)).Count >= 2){
				canGang.Add(yitiao);
				canGang.Add(yitiao);
				canGang.Add(yitong);
				canGang.Add(yiwan);
                GlobalClass.isMMD = true;
			}
			if(yaojiuList.FindAll(item=>item.Equals(yitong)).Count >= 2){
				canGang.Add(yitong);
				canGang.Add(yitong);
				canGang.Add(yitiao);
				canGang.Add(yiwan);
                GlobalClass.isMMD = true;
			}
			if(yaojiuList.FindAll(item=>item.Equals(yiwan)).Count >= 2){
				canGang.Add(yiwan);
				canGang.Add(yiwan);
				canGang.Add(yitiao);
				canGang.Add(yitong);
                GlobalClass.isMMD = true;
			}
		}
		return canGang;
	}

	/// <summary>
	/// 飘听判断  
	/// 检测听牌是否为 飘听：除去对子和四张后，所有顺子都必须能被未吃的刻子拆开
	/// </summary> 
	public bool IsPiaoTing (List<MaJiang> shouPai,List<MaJiang> lanPai) 
	{
		// Works on a copy; RemovePair then takes out the first pair in sorted order and RemoveFour
		// the first quad.
		List<MaJiang> shouPaiList = new List<MaJiang> (shouPai);
		//先除去对子，再去除4个的牌
		RemovePair (shouPaiList);
		RemoveFour (shouPaiList); 

		List<MaJiang> shouPaiList2 = new List<MaJiang> (shouPaiList);
		short[] shouPaiArr = SetMJData (shouPaiList2);
		
		// The remaining tiles must split fully into triplets and runs; CheckHu works on the array
		// from SetMJData, so shouPaiList2 is unchanged.
		if(!CheckHu(shouPaiArr))
		{
			return false;
		}
		
		// The helper receives the copy after the pair and quad removal together with the melds;
		// its run lists drive the checks below.
		CountPointsHelper helper = new CountPointsHelper (shouPaiList,lanPai);
		List<MaJiang> keZi = FindShouPaiKanZi (shouPaiList2);
		List<MaJiang> duiZi = FindDuiZi (shouPaiList2);
		
		// Exactly six distinct pair codes left after the first pair was removed return false.
		if (6 == duiZi.Count) 
		{
			return false;
		}             
		
		//判断手牌中是否含有吃的牌，如果有则不是飘听的牌型
		foreach (MaJiang mj in lanPai) 
		{
			// Any meld flagged Chi rules out piao ting.
			if (true == mj.Chi) 
			{
				return false;
			}
		}

		//寻找没有碰过的刻字，所有 顺子 必须被这些牌 吃掉
		List<MaJiang> keZiList = new List<MaJiang> ();
		foreach (MaJiang element in keZi) 
		{
			if (false == element.Chi) 
			{
				keZiList.Add (element);
			}
		}
		
		// Every run the helper reports must be covered by triplets of its code and the next two
		// codes, so those tiles can also be read as three triplets; the other two run lists follow
		// the same rule.
		foreach (MaJiang element in helper.wanShunziList) 
		{
			if (false == keZiList.Contains(element) 
				|| false == keZiList.Contains(new MaJiang(element.ToInt () + 1)) 
				|| false == keZiList.Contains(new MaJiang(element.ToInt () + 2)) ) 
			{
				return false;
			}
		}
		
		foreach (MaJiang element in helper.tongShunziList) 
		{
			if (false == keZiList.Contains(element) 
				|| false == keZiList.Contains(new MaJiang(element.ToInt () + 1)) 
				|| false == keZiList.Contains(new MaJiang(element.ToInt () + 2)) ) 
			{
				return false;
			}
		}
		
		foreach (MaJiang element in helper.tiaoShunziList) 
		{
			if (false == keZiList.Contains(element) 
				|| false == keZiList.Contains(new MaJiang(element.ToInt () + 1)) 
				|| false == keZiList.Contains(new MaJiang(element.ToInt () + 2)) ) 
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// 从手牌中去除对子
	/// </summary>
	public void RemovePair (List<MaJiang> shouPai)
	{
		// Alias of shouPai, so the caller's list is sorted and shrunk.
		List<MaJiang> shouPaiList = shouPai;
		int samecount = 0;
		int tempmj = 0;
		int pairmj=0;
		//去掉对子
		shouPaiList.Sort ();
		// Tracks the current code and its run length in sorted order; a run ending at exactly two,
		// including one at the list's end, sets pairmj and stops. Example: 17, 17, 17, 18, 18, 20
		// skips the triplet and removes both 18s.
		for (int i=0; i<shouPaiList.Count; ++i) 
		{
			MaJiang mj = shouPaiList [i];

			if (mj.ToInt () == tempmj) 
			{
				++samecount;

				if (i == shouPaiList.Count - 1 && 2 == samecount) 
				{
					pairmj = tempmj;
					break;
				}
			}
			else 
			{
				if (2 == samecount) 
				{
					pairmj = tempmj;
					break;
				}
				else
				{
					samecount = 1;
					tempmj = shouPaiList[i].ToInt();
				}
			}
		}
		
		// pairmj stays 0 when no run of exactly two exists, and nothing is removed.
		if (pairmj > 0) 
		{
			MaJiang tmj = new MaJiang (pairmj);
			shouPaiList.Remove (tmj);
			shouPaiList.Remove (tmj);
		}
	}

	/// <summary>
	/// 去掉手牌中的四个
	/// </summary>
	public void RemoveFour (List<MaJiang> shouPai)
	{
		int pairmj=0;
		
		// Fewer than 4 tiles cannot hold four equal codes.
		if (shouPai.Count < 4) 
		{
			return;
		}
		
		// The caller's list is sorted in place.
		shouPai.Sort ();
		for (int i=0; i<shouPai.Count; ++i) 
		{
			// Stops when fewer than four tiles remain from index i.
			if(i + 3 >= shouPai.Count){
				return;	
			}
			
			MaJiang mj = shouPai[i];
			if(mj.ToInt() == shouPai[i+1].ToInt()){
				MaJiang mj2 = shouPai[i];
				
				if(mj2.ToInt() == shouPai[i+2].ToInt()){
						MaJiang mj3 = shouPai[i];
						
						if(mj3.ToInt() == shouPai[i+3].ToInt()){
								pairmj = shouPai[i].ToInt();
								break;
						}	
					}
			}
		}

		// Four removals by Equals on a fresh tile with the quad's code take out the whole quad.
		if (pairmj > 0) 
		{
			MaJiang tmj = new MaJiang (pairmj);

			shouPai.Remove (tmj);
			shouPai.Remove (tmj);
			shouPai.Remove (tmj);
			shouPai.Remove (tmj);
		}
	}
	/// <summary>
	/// 海底捞月-暗杠
	/// 
	/// 摸上来的牌和手牌组成的杠
	/// shouPai -- 手牌
	/// </summary> 
	/// mj -- 当前摸上来的牌
	public List<MaJiang> HaiDiAnGang (List<MaJiang> shouPai, MaJiang mj)
	{
		List<MaJiang> backMjList = new List <MaJiang> ();
		
		List<MaJiang> temp = new List<MaJiang> (shouPai);
		
		//检测普通牌
		//摸的牌和手牌里的某张牌组成的杠
		if (temp.FindAll(item=>item.Equals(mj)).Count==3) 
		{
				// Three copies in hand plus the drawn tile make a kong, returned as four copies of
				// mj.
				backMjList.Add(mj);
				backMjList.Add(mj);
				backMjList.Add(mj);
				backMjList.Add(mj);
				return backMjList;
		}	

        //杠字牌的逻辑 判断是否可以杠摸上来的字牌
		if(mj.Suite == 80){
			// The other two of codes 81–83 come from wrapping modulo 3; for mj 83 they are
			// (83+1-81)%3+81 = 81 and (83+2-81)%3+81 = 82.
			MaJiang linju1 = new MaJiang((mj.ToInt()+1 - 81) % 3 + 81);
			MaJiang linju2 = new MaJiang((mj.ToInt()+2 - 81) % 3 + 81);
			if(shouPai.Contains(linju1) && shouPai.Contains(linju2)){
				// If mj is already in hand, the group is mj twice plus the other two codes.
				if(shouPai.Contains(mj)){
					backMjList.Add(mj);
					backMjList.Add(mj);
					backMjList.Add(linju1);
					backMjList.Add(linju2);
					return backMjList;
				}
				
				List<MaJiang> tempList1 = shouPai.FindAll(item=>item.Suite == 80);
                // Otherwise one of the other two codes must be held twice to fill four tiles.
                if(tempList1.Count >= 3){
                    if(tempList1.FindAll(item=>item.Equals(linju1)).Count >= 2){                        
                        backMjList.Add(linju1);
                        backMjList.Add(linju1);
                        backMjList.Add(linju2);
                        backMjList.Add(mj);
						return backMjList;
                    }
					
					if(tempList1.FindAll(item=>item.Equals(linju2)).Count >= 2){
						backMjList.Add(linju1);
                        backMjList.Add(linju2);
                        backMjList.Add(linju2);
                        backMjList.Add(mj);
						return backMjList;
					}
				}
			}
        }
		else if(mj.Suite == 64)
		{
			// For a suite-64 tile the other three of codes 65–68 come from wrapping modulo 4; for
			// 67 they are 68, 65 and 66, and all three must be in hand.
			MaJiang mj2 = new MaJiang((mj.ToInt()+1 - 65) % 4 + 65);
			MaJiang mj3 = new MaJiang((mj.ToInt()+2 - 65) % 4 + 65);
			MaJiang mj4 = new MaJiang((mj.ToInt()+3 - 65) % 4 + 65);
			if(shouPai.Contains(mj2) && shouPai.Contains(mj3) && shouPai.Contains(mj4)){
					backMjList.Add(mj2);
					backMjList.Add(mj3);
					backMjList.Add(mj4);
					backMjList.Add(mj);
					return backMjList;
				}
		}
		
		return backMjList;
	}


    /// <summary>
    /// 听牌暗杠检测
    /// </summary> 
    public bool TingPaiAnGang(List<MaJiang> shouPai, List<MaJiang> AnGangList)
    {

        // Same 34-code walk as IsTingPai, passing AnGangList as the melds to IsHuPai through the
        // Default instance.
        for (int i = 17; i < 84; i++)
        {
            MaJiang mj = new MaJiang(i);

            if (HuPaiRule.Default.IsHuPai(shouPai, AnGangList, mj))
            {
               return true;
            }
            if (i == 25 || i == 41 || i == 57)
            {
                i += 7;
            }
            if (i == 68)
            {
                i += 12;
            }
        }
        return false;
    }
}
