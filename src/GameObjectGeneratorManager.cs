/*
 * Pools Karma objects per Resources path behind a lazily created singleton. InstantiateGameObject
 * first asks FindKarmaFromCache for an idle instance of that path, and only if none is found
 * clones the prefab from GetKarmaPrefab and records the clone in that path's pool list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game object generator manager.
/// </summary>
public class GameObjectGeneratorManager{

	public const string PATH_KARMA_ROCKET="EnemyRocket";
	public const string PATH_FRIEND_ROCKET="FriendRocket";
	public const string PATH_POSTE="ElectricityPost";
	public const string PATH_BIRD="BirdContainer";
	public const string PATH_OWL="OwlContainer";
	public const string PATH_FISH="FishContainer";
	public const string PATH_MOUSTACHE="MoustacheCoinEnemyContainer";
	public const string PATH_DRACO="DragonContainer";

	public const string PATH_UI_MULTIPLIER="UI/MultiplierShadow";

	public Karma karma;

	private static GameObjectGeneratorManager instance;
	/// <summary>
	/// Every instance created for a path, in creation order; nothing removes entries, so reuse
	/// relies on an instance reporting ItsInUse as false again.
	/// </summary>
	private Dictionary<string, List<Karma>> karmaMap=new Dictionary<string, List<Karma>>();
	/// <summary>
	/// Loaded prefab per path, so Resources.Load runs at most once for each path.
	/// </summary>
	private Dictionary<string, Karma> cachedPrefabs=new Dictionary<string, Karma>();
	public static GameObjectGeneratorManager Instance {
		get{
			if (instance == null) {
				instance = new GameObjectGeneratorManager ();
			}
			return instance;
		}
	}
		
	public Karma InstantiateGameObject(string path){
		return InstantiateGameObject (path, null, Vector3.zero);
	}
	public Karma InstantiateGameObject(string path, Transform cableSeed, Vector3 offSet){
		Karma resultObject = FindKarmaFromCache (path);
		if (resultObject == null) {
			// Only new clones are added to the pool; a reused instance is already listed.
			resultObject = GameObject.Instantiate(GetKarmaPrefab(path));

			List<Karma> list=null;
			if (karmaMap.ContainsKey (path)) {
				list = karmaMap [path];
			} else {
				list = new List<Karma> ();
				karmaMap [path] = list;
			}
			list.Add (resultObject);
		}
		if ((resultObject != null)&&(cableSeed!=null)) {
			// Positions at seed plus offset, e.g. seed (2,5,0) with offset (1,-1,0) gives (3,4,0);
			// without a seed, a reused object keeps its last position.
			resultObject.transform.position = new Vector3 (cableSeed.transform.position.x + offSet.x, cableSeed.transform.position.y + offSet.y, cableSeed.transform.position.z + offSet.z);
		}
		return resultObject;
	}
	public Karma FindKarmaFromCache(string path){
		List<Karma> list = null;
		if (karmaMap.ContainsKey (path)) {
			list = karmaMap [path];
		}
		Karma result = null;
		if (list == null) {
			list = new List<Karma> ();
			karmaMap [path] = list;
		}else {
			// Returns the first non-null entry not in use; null entries are skipped but stay in
			// the list.
			foreach(Karma k in list){
				if ((k != null) && (!k.ItsInUse)) {
					result = k;
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Gets the in game object prefab.
	/// </summary>
	/// <returns>The in game object prefab.</returns>
	/// <param name="path">Path.</param>
	public Karma GetKarmaPrefab(string path){
		Karma resultKarma=null;
		if (cachedPrefabs.ContainsKey (path)) {
			resultKarma = cachedPrefabs [path];
		} else {
			resultKarma = Resources.Load<Karma> (path);
			cachedPrefabs [path] = resultKarma;
		}
		return resultKarma;
	}
}
