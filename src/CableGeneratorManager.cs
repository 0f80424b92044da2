/*
 * Hands out cable objects from a lazily created pool, cloning a prefab loaded once from Resources
 * when no pooled entry has ItsInUse false. It then places each cable at its seed with a
 * score-driven random tilt and a random width.
 */
using System.Collections.Generic;
using UnityEngine;

public class CableGeneratorManager {

	private const string PATH_KARMA_CABLE="Cable";
	public Karma karmaCable;
	List<Karma> karmaCables;
	private static CableGeneratorManager instance;
	public int maxDegrees=50;
	public float scoreDivider=0.5f;
	public float minScaleX=0.1f;
	public float maxScaleX=2.5f;
	private float maxAltitude=20f;
	private float minAltitude=-10f;

	public static CableGeneratorManager Instance{ 
		get{ 
			if (instance==null){
				instance=new CableGeneratorManager();
			}
			return instance;
		}
	}

	public Karma InstantiateCable(CableSeed cableSeed){
		Karma karma=FindKarmaCableFromCache();
		if (karma==null){
			karma = GameObject.Instantiate(this.GetKarmaCablePrefab());
			// The list exists here because FindKarmaCableFromCache creates it on its first call,
			// and the new clone joins the pool for later reuse.
			karmaCables.Add(karma);
		}

		if (karma!=null){
			karma.transform.position = cableSeed.transform.position;
			var rot=this.CalculateRotation(cableSeed);
			karma.transform.rotation=Quaternion.Euler (0, 0, rot);
			var rndScaleX=Random.Range (minScaleX, maxScaleX);
			karma.transform.localScale = new Vector3(rndScaleX, 0.05f, 1f);
		}
			
		return karma;
	}

	public float CalculateRotation(CableSeed cableSeed){
		var score=ScoreManager.Instance.Score;
		// With score 40 and divider 0.5 the range is -80..80, and a draw of 70 becomes 20 after
		// the modulo, which keeps the sign.
		float deg=Random.Range (-score / scoreDivider, score / scoreDivider);
		deg %= maxDegrees;

		// Control de altitud max and min
		if (cableSeed.transform.position.y < minAltitude && deg < 0) {
			deg = -deg;
		} 
		else if(cableSeed.transform.position.y > maxAltitude && deg > 0){
			deg = -deg;
		}

		return deg;
	}

	public Karma FindKarmaCableFromCache(){
		Karma karma = null;
		if(karmaCables==null){
			karmaCables = new List<Karma> ();
		}
		foreach (Karma item in karmaCables) {
			if (item!=null&&item.ItsInUse==false){
				karma = item;
				break;
			}
		}
		return karma;
	}

	public Karma GetKarmaCablePrefab(){
		if (this.karmaCable==null){
			karmaCable = Resources.Load<Karma> (PATH_KARMA_CABLE);
		}
		return karmaCable;
	}


}
