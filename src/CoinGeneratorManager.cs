/*
 * Pools coin objects the same way as cables, reusing any pooled entry whose ItsInUse is false or
 * else cloning a prefab loaded once from Resources. It then puts each coin 10 units above the
 * given transform.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoinGeneratorManager {

	private const string PATH_KARMA_COIN = "Coin";
	private static CoinGeneratorManager instance;	
	public Karma karma;
	List<Karma> karmaList;

	public static CoinGeneratorManager Instance{ 
		get{ 
			if (instance==null){
				instance=new CoinGeneratorManager();
			}
			return instance;
		}
	}

	public Karma InstantiateCoin(Transform cableSeed){
		Karma karma=FindKarmaCoinFromCache();
		if (karma==null){
			karma = GameObject.Instantiate(this.GetKarmaCoinPrefab());
			// Adding works only because FindKarmaCoinFromCache created the list on its first call.
			karmaList.Add(karma);
		}
		if (karma!=null){
			// Only y is offset, while x and z are copied from the seed.
			karma.transform.position = new Vector3(cableSeed.transform.position.x,cableSeed.transform.position.y+10,cableSeed.transform.position.z);
		}

		return karma;
	}

	public Karma FindKarmaCoinFromCache(){
		Karma karma = null;
		if(karmaList==null){
			karmaList = new List<Karma> ();
		}
		foreach (Karma item in karmaList) {
			if (item!=null&&item.ItsInUse==false){
				karma = item;
				break;
			}
		}

		return karma;
	}

	public Karma GetKarmaCoinPrefab(){
		if (this.karma==null){
			karma = Resources.Load<Karma> (PATH_KARMA_COIN);
		}
		return karma;
	}
}
