/*
 * Once per pass, when this seed enters the orthographic camera's horizontal view, asks
 * CableGeneratorManager for a cable and places a post if the height and scale fit. It then rolls
 * each pickup and enemy type against its own AnimationCurve. MustShow turns the score into a
 * chance, and each type spawns either once or `it` times, where `it` grows by one every
 * animationCurveDistance points. After the view has moved past, DisableUse clears the pass and
 * flags the parent's Karma as not in use.
 */
using UnityEngine;

public class CableSeed : MonoBehaviour {

	/// <summary>
	/// Bad rockets spawn only for seeds strictly above this y, and fish only for seeds strictly
	/// below MAX_Y_TO_SHOW_FISH.
	/// </summary>
	private const int MIN_Y_TO_SHOW_ROCKET = 4;
	private const int MAX_Y_TO_SHOW_FISH = -10;

	/// <summary>
	/// MustShow reads each curve at score / animationCurveDistance as a spawn chance: values above
	/// 1 always spawn, and values of 0 or less never do.
	/// </summary>
	public AnimationCurve coinCurve; 
	public AnimationCurve badRocketCurve;
	public AnimationCurve goodRocketCurve;
	public AnimationCurve birdCurve;
	public AnimationCurve owlCurve;
	public AnimationCurve fishCurve;
    public AnimationCurve moustacheCoinCurve;
    public AnimationCurve dracoCurve;

    private Karma karmaCable;
	private Karma karmaCoin;
	/// <summary>
	/// Set once a pass has spawned, so Update spawns nothing more until DisableUse clears it.
	/// </summary>
	private bool used = false;
	/// <summary>
	/// Fetched only while null, so later passes reuse and reposition the same post.
	/// </summary>
	private Karma karmaPoste;
	/// <summary>
	/// Score span that moves the curves forward by 1.0 and adds one copy to each multi-spawn type.
	/// For example, with 400, a score of 1000 reads the curves at 2.5 and spawns 3 copies.
	/// </summary>
	public float animationCurveDistance = 400;

    /// <summary>
    /// A post is shown only when the seed's y is inside this inclusive range and the cable's x
    /// scale is strictly above minScaleToShowPost.
    /// </summary>
    public float minPositionToShowPost = -60;
    public float maxPositionToShowPost = 50;

    public float minScaleToShowPost = 1;

	// Update is called once per frame
	public void Update () {
		// Camera.main is null when no camera is tagged MainCamera, and then the whole update is
		// skipped.
		if(Camera.main != null) {
			// Camera x minus half the view width (orthographicSize × aspect) gives the view's left
			// edge.
			float cameraLeftSide = Camera.main.transform.position.x - Camera.main.orthographicSize * Camera.main.aspect;

			// Release waits until the left edge has passed this seed's x plus its renderer width.
			if(used && cameraLeftSide > this.transform.position.x + this.GetComponent<Renderer>().bounds.size.x) {
				this.DisableUse();
			} else if(!used && cameraLeftSide < this.transform.position.x) {
				float cameraRightSide = Camera.main.transform.position.x + Camera.main.orthographicSize * Camera.main.aspect;
				
				if(cameraRightSide > this.transform.position.x - this.GetComponent<Renderer>().bounds.size.x) {
					
					karmaCable = CableGeneratorManager.Instance.InstantiateCable(this);
                    karmaCable.ItsInUse = true;
                    
                    if(karmaPoste == null) {
        				karmaPoste = GameObjectGeneratorManager.Instance.InstantiateGameObject(GameObjectGeneratorManager.PATH_POSTE, this.transform, Vector3.zero);
        				karmaPoste.ItsInUse = true;
                    }

                    // Se estiver dentro do y na qual os postes devem aparecer
                    if(this.transform.position.y >= minPositionToShowPost && this.transform.position.y <= maxPositionToShowPost) {
                        // Se estiver com tamanho grande
                        if(karmaCable.transform.localScale.x > minScaleToShowPost) {
                            karmaPoste.transform.position = this.transform.position;
                            karmaPoste.gameObject.SetActive(true);
                        }
                    }

                    // Score is truncated to int before both the curve lookup and the copy count;
                    // the count starts at 1 when the score is 0.
                    int score = (int)ScoreManager.Instance.Score;
					int it = (int)(1 + score / this.animationCurveDistance);

					// Each type rolls on its own, so one pass can spawn several types; coins,
					// moustache coins and dragons ignore the iteration count.
					this.ShowCoin(this.coinCurve, score, it);
					this.ShowBadRocket(this.badRocketCurve, score, it);
					this.ShowGoodRocket(this.goodRocketCurve, score, it);
					this.ShowFish(this.fishCurve, score, it);
                    this.ShowMoustacheCoin(this.moustacheCoinCurve, score, it);
                    this.ShowDraco(this.dracoCurve, score, it);
					this.InitEnemyBird(this.birdCurve, score, it);
					this.InitEnemyOwl(this.owlCurve, score, it);

                    // Set only after spawning, so if the right-edge test fails, the next frame
                    // tries again.
                    used = true;
				}
			}
		}
	}

	/// <summary>
	/// Draws a uniform value in [0, 1] and shows when the curve value is larger, so a curve value
	/// of 0.3 shows about 30% of the time.
	/// </summary>
	public bool MustShow(AnimationCurve curve, int actualScore) {
		float percentageToShow = curve.Evaluate(actualScore / this.animationCurveDistance);

		float random = UnityEngine.Random.Range(0f, 1f);

		return percentageToShow > random;
	}

	/// <summary>
	/// karmaCoin keeps only the coin from the latest pass, and each new spawn overwrites it.
	/// </summary>
	public void ShowCoin(AnimationCurve curve, int actualScore, int iteration) {
		if(this.MustShow(curve, actualScore)) {
			this.karmaCoin = CoinGeneratorManager.Instance.InstantiateCoin(transform);
            this.karmaCoin.ItsInUse = true;
            this.karmaCoin.gameObject.SetActive(true);
		}
	}

	// Bad
	public void ShowBadRocket(AnimationCurve curve, int actualScore, int iteration) {
		if(transform.position.y > MIN_Y_TO_SHOW_ROCKET) {
			if(this.MustShow(curve, actualScore)) {
                for (int i = iteration; i > 0; i--) {
                    // Each copy draws a new vector, with x from 5 to 10 and y from −2 to 2.
                    Karma rocket = GameObjectGeneratorManager.Instance.InstantiateGameObject(GameObjectGeneratorManager.PATH_KARMA_ROCKET, this.transform, new Vector3(UnityEngine.Random.Range(5f, 10f), UnityEngine.Random.Range(-2f, 2f), 0));
                    rocket.ItsInUse = true;
                    rocket.gameObject.SetActive(true);
                }
			}
		}
	}

	// Good
	public void ShowGoodRocket(AnimationCurve curve, int actualScore, int iteration) {
		if(this.MustShow(curve, actualScore)) {
			for(int i = iteration; i > 0; i--) {
				// Unlike the other spawns, this call passes no transform and no vector.
				Karma rocket = GameObjectGeneratorManager.Instance.InstantiateGameObject(GameObjectGeneratorManager.PATH_FRIEND_ROCKET);
                rocket.ItsInUse = true;
                rocket.gameObject.SetActive(true);
			}
		}
	}

	public void ShowFish(AnimationCurve curve, int actualScore, int iteration) {
		// The height test runs first, so seeds at or above MAX_Y_TO_SHOW_FISH draw no random
		// value.
		if(transform.position.y < MAX_Y_TO_SHOW_FISH && this.MustShow(curve, actualScore)) {
            for (int i = iteration; i > 0; i--) {
                Karma fish = GameObjectGeneratorManager.Instance.InstantiateGameObject(GameObjectGeneratorManager.PATH_FISH, this.transform, new Vector3(UnityEngine.Random.Range(5f, 10f), UnityEngine.Random.Range(-2f, 2f), 0));
                fish.ItsInUse = true;
                fish.gameObject.SetActive(true);
            }
		}
	}

    public void ShowMoustacheCoin(AnimationCurve curve, int actualScore, int iteration) {
        if (this.MustShow(curve, actualScore)) {
            // Spawns one copy regardless of iteration, passing x from 1 to 2 and y from 4 to 10.
            Karma moustacheCoin = GameObjectGeneratorManager.Instance.InstantiateGameObject(GameObjectGeneratorManager.PATH_MOUSTACHE, this.transform, new Vector3(UnityEngine.Random.Range(1f, 2f), UnityEngine.Random.Range(4f, 10f), 0));
            moustacheCoin.ItsInUse = true;
            moustacheCoin.gameObject.SetActive(true);
        }
    }

    public void ShowDraco(AnimationCurve curve, int actualScore, int iteration) {
        if (this.MustShow(curve, actualScore)) {
            Karma dragon = GameObjectGeneratorManager.Instance.InstantiateGameObject(GameObjectGeneratorManager.PATH_DRACO, this.transform, new Vector3(UnityEngine.Random.Range(1f, 5f), UnityEngine.Random.Range(1f, 6f), 0));
            dragon.ItsInUse = true;
            dragon.gameObject.SetActive(true);
        }
    }

	public void InitEnemyBird(AnimationCurve curve, int actualScore, int iteration) {
		if(this.MustShow(curve, actualScore)) {
            for (int i = iteration; i > 0; i--) {
                Karma bird = GameObjectGeneratorManager.Instance.InstantiateGameObject(GameObjectGeneratorManager.PATH_BIRD, this.transform, new Vector3(UnityEngine.Random.Range(5f, 10f), UnityEngine.Random.Range(-2f, 2f), 0));
                bird.ItsInUse = true;
                bird.gameObject.SetActive(true);
            }
		}
	}

	public void InitEnemyOwl(AnimationCurve curve, int actualScore, int iteration) {
		if(this.MustShow(curve, actualScore)) {
			for(int i = iteration; i > 0; i--) {
				Karma owl = GameObjectGeneratorManager.Instance.InstantiateGameObject(GameObjectGeneratorManager.PATH_OWL, this.transform, new Vector3(UnityEngine.Random.Range(5f, 10f), UnityEngine.Random.Range(-2f, 2f), 0));
                owl.ItsInUse = true;
                owl.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Clears used so a later pass can spawn again. It needs a parent, because transform.parent is
	/// used without a check.
	/// </summary>
	public void DisableUse() {
		used = false;

		Karma parentKarma = transform.parent.GetComponent<Karma>();
		if(parentKarma != null) {
			parentKarma.ItsInUse = false;
		}
	}
}
