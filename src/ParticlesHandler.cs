/*
 * Scene singleton that starts effects on request. Particle effects are switched on by activating
 * their GameObjects, the money and gold animations start through StarsAnimation, and the
 * level-completion particle can also be switched off. Instance is set in Start, so code that reads
 * it earlier sees null.
 */
using UnityEngine;

public class ParticlesHandler : MonoBehaviour {

    public static ParticlesHandler Instance
    {
        get;
        private set;
    }
    public GameObject _itemInBagParticles;
    public GameObject _bagInTrollyParticles;
    public GameObject _PosTrialParticles;

    public StarsAnimation _collectMoneyAnimation;
    public StarsAnimation _collectGoldAnimation;

    public GameObject _levelCompletionParticle;


	// Use this for initialization
	void Start () {

        Instance = this;
	
	}
	
    public void PlayItemInBagParticles()
    {
        // SetActive(true) on an object that is already active changes nothing, so a repeat call
        // has no visible effect until something turns the object off.
        _itemInBagParticles.SetActive(true);
    }

    public void PlayPosTrialParticles()
    {

        // The item-in-bag sound is played together with this effect.
        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.ItemInBag_SFX);

        _PosTrialParticles.SetActive(true);
    }
    public void PlayBagInTrollyParticles()
    {
        _bagInTrollyParticles.SetActive(true);
    }


    public void playCashAnimation()
    {
        _collectMoneyAnimation.StartAnimation();
    }
    public void playGoldAnimation()
    {
        _collectGoldAnimation.StartAnimation();
    }

    public void PlayLevelCompletionParticle()
    {
        _levelCompletionParticle.SetActive(true);
    }
    public void StopLevelCompletionParticle()
    {
        _levelCompletionParticle.SetActive(false);
    }

}
