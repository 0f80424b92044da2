using UnityEngine;

/// <summary>
/// Class to show particles of coins at a given position using a single shared instance.
/// </summary>
public class ParticlesCoinsManager
{
    public const string PARTICLE_PATH = "Particles/";
    public const string PARTICLE_BUBBLE_FISH = "Particles/BubbleFishParticle";
    public const string PARTICLE_COIN_PATH = "Particles/ParticlesCoins";

    private static ParticlesCoinsManager instance;

    private Karma gameObjectParticleCoin;

    //Instance creation
    public static ParticlesCoinsManager Instance
    {
        get
        {
            // Created on first access; later calls return the same object.
            if (instance == null)
            {
                instance = new ParticlesCoinsManager();
            }

            return instance;
        }
    }

    /// <summary>
    /// Method to show particles of coins instanciating in a position received as parameter.
    /// </summary>
    /// <param name="particleCoinPosition">Gameobject position to be instanced.</param>
    /// <param name="particlePath">Path of the particle coins to be instanced.</param>
    public void ShowParticleCoin(Transform particleCoinPosition, string particlePath)
    {
        gameObjectParticleCoin = GameObjectGeneratorManager.Instance.InstantiateGameObject(
            particlePath, particleCoinPosition, Vector3.zero);
        // When instantiation returns null, nothing is shown and no error is raised.
        if (gameObjectParticleCoin != null)
        {
            gameObjectParticleCoin.ItsInUse = false;
            // Stopping before playing restarts the effect from its first frame, so an object that
            // was already playing shows a fresh burst.
            gameObjectParticleCoin.GetComponent<ParticleSystem>().Stop();
            gameObjectParticleCoin.GetComponent<ParticleSystem>().Play();
        }
    }
}
