/*
 * Turns flags set by other scripts into the player car's visual effects each frame. Awake stores
 * the single instance in the static self and finds "Player/carE". Start, which runs after Awake,
 * caches the named child objects under it and their ParticleSystem components, so every one of
 * those children must exist or Start throws. Each Update runs the effect methods in a fixed order.
 * They read this class's spark flags (written by Controller), the static light flags and Player's
 * static power-up flags, and map them onto emission switches or SetActive calls. Both
 * InvincibleEffects and jaisudai write fire1.
 */
using UnityEngine;

public class CarEffects : MonoBehaviour
{
    /// <summary>
    /// Written in Awake. Controller sets the spark flags through this reference every frame.
    /// </summary>
    public static CarEffects self;

    GameObject sparksLeft;
    GameObject sparksRight;
    GameObject invincible1;
    GameObject invincible4;
    GameObject magnetInner;
    GameObject magnetOuter;
    GameObject fend;
    GameObject endlightL;
    GameObject endlightR;
    GameObject endlightL_L;
    GameObject endlightL_R;
    GameObject endlightR_L;
    GameObject endlightR_R;

    /// <summary>
    /// Written each frame by Controller.SetStateOfCollideSidesOfCar1 and read in
    /// CollideSidesEffects.
    /// </summary>
    public bool isSparksLeft;
    public bool isSparksRight;

    /// <summary>
    /// Set by Controller.KeyCodeControl. EndLightEffects tests isLeftLights first, so if both flags
    /// are true the left pattern is shown.
    /// </summary>
    public static bool isLeftLights;//指示灯
    public static bool isRightLights;

    ParticleSystem sl;
    ParticleSystem sr;
    ParticleSystem in1;
    ParticleSystem in4;
    ParticleSystem magnetI;
    ParticleSystem magnetO;
    ParticleSystem kl;
    ParticleSystem kr;
    ParticleSystem kll;
    ParticleSystem klr;
    ParticleSystem krl;
    ParticleSystem krr;
    GameObject fire1;
    GameObject fire2;
    GameObject _carE;
    bool ISTEST = true;

	// Use this for initialization
    void Awake() {
        self = this;
        // If this path is not found, _carE is null and every lookup in Start fails.
        _carE = GameObject.Find("Player/carE");
	}
    void Start()
    {
        fire1 = _carE.transform.FindChild("fire1").gameObject;
        fire2 = _carE.transform.FindChild("fire2").gameObject;

        sparksLeft = _carE.transform.FindChild("sparksLeft").gameObject;
        sl = sparksLeft.GetComponent<ParticleSystem>();
        sparksRight = _carE.transform.FindChild("sparksRight").gameObject;
        sr = sparksRight.GetComponent<ParticleSystem>();

        invincible1 = _carE.transform.FindChild("invincible1").gameObject;
        in1 = invincible1.GetComponent<ParticleSystem>();
        invincible4 = _carE.transform.FindChild("invincible4").gameObject;
        in4 = invincible4.GetComponent<ParticleSystem>();
        magnetInner = _carE.transform.FindChild("magnetInner").gameObject;
        magnetI = magnetInner.GetComponent<ParticleSystem>();
        magnetOuter = _carE.transform.FindChild("magnetOuter").gameObject;
        magnetO = magnetOuter.GetComponent<ParticleSystem>();
        fend = _carE.transform.FindChild("fend").gameObject;
        endlightL = _carE.transform.FindChild("endlightL").gameObject;
        kl = endlightL.GetComponent<ParticleSystem>();
        endlightR = _carE.transform.FindChild("endlightR").gameObject;
        kr = endlightR.GetComponent<ParticleSystem>();

        endlightL_L = _carE.transform.FindChild("endlightL_L").gameObject;
        kll = endlightL_L.GetComponent<ParticleSystem>();
        endlightL_R = _carE.transform.FindChild("endlightL_R").gameObject;
        klr = endlightL_R.GetComponent<ParticleSystem>();
        endlightR_L = _carE.transform.FindChild("endlightR_L").gameObject;
        krl = endlightR_L.GetComponent<ParticleSystem>();
        endlightR_R = _carE.transform.FindChild("endlightR_R").gameObject;
        krr = endlightR_R.GetComponent<ParticleSystem>();

        // Only the magnet systems are forced off at start; the other emitters keep whatever
        // emission state the scene gives them.
        magnetI.enableEmission = false;
        magnetO.enableEmission = false;
    }
	
	// Update is called once per frame
	void Update () {
        // jaisudai runs after InvincibleEffects, so its decision on fire1 is the one that stands
        // at the end of the frame.
        CollideSidesEffects();
        InvincibleEffects();
        MegnetEffects();
        FendBarEffects();
        EndLightEffects();
        jaisudai();
	}

    /// <summary>
    /// Writes emission only when it differs from the wanted state, so each side toggles on the edge
    /// of its flag.
    /// </summary>
    void CollideSidesEffects()
    {
        if (isSparksLeft)
        {
            if (!sl.enableEmission)
            {
                sl.enableEmission = true;
            }
        }
        else
        {
            if (sl.enableEmission)
            {
                sl.enableEmission = false;
            }
        }
        if (isSparksRight)
        {
            if (!sr.enableEmission)
            {
                sr.enableEmission = true;
            }
        }
        else
        {
            if (sr.enableEmission)
            {
                sr.enableEmission = false;
            }
        }
    }

    /// <summary>
    /// While Player.powerup_jiasudai is set, fire1 is active. Otherwise fire1 is hidden, except
    /// while an invincibility effect shows, when it is left as InvincibleEffects set it.
    /// </summary>
    void jaisudai()
    {
        if (Player.powerup_jiasudai)
        {
            fire1.SetActive (true);
        }
        else
        {
            // Deliberately leaves fire1 untouched here so the invincibility flame is not switched
            // off by this method.
            if (Player.powerupInvincibleShow || Player.powerupJinsuzhishenShow)
            {
                
            }
            else
            {
                fire1.SetActive (false);
            }
        }
    }

    void InvincibleEffects()
    {
        // Either of the two Player flags drives both emitters. fire1 is switched only on the frame
        // an emitter actually changes, not every frame.
        if (Player.powerupInvincibleShow || Player.powerupJinsuzhishenShow)
        {
            if (!in1.enableEmission)
            {
                in1.enableEmission = true;
                fire1.SetActive (true);
            }
            if (!in4.enableEmission)
            {
                in4.enableEmission = true;
                fire1.SetActive (true);
            }
        }
        else
        {
            if (in1.enableEmission)
            {
                in1.enableEmission = false;
                fire1.SetActive (false);
            }
            if (in4.enableEmission)
            {
                in4.enableEmission = false;
                fire1.SetActive (false);
            }
        }
    }
    /// <summary>
    /// Both magnet emitters follow Player.powerup_megnet together, each written only when it
    /// differs.
    /// </summary>
    void MegnetEffects()
    {
        if (Player.powerup_megnet)
        {
            if (!magnetI.enableEmission)
            {
                magnetI.enableEmission = true;
            }
            if (!magnetO.enableEmission)
            {
                magnetO.enableEmission = true;
            }
        }
        else
        {
            if (magnetI.enableEmission)
            {
                magnetI.enableEmission = false;
            }
            if (magnetO.enableEmission)
            {
                magnetO.enableEmission = false;
            }
        }
    }
    /// <summary>
    /// Unlike the particle toggles, this calls SetActive every frame whether or not the state
    /// changed.
    /// </summary>
    void FendBarEffects()
    {
        if (Player.powerup_fend)
        {
            fend.SetActive(true);
        }
        else
        {
            fend.SetActive(false);
        }
    }

    /// <summary>
    /// All six tail-light emitters are written every frame. Left lights turn on klr and krr
    /// (endlightL_R, endlightR_R). Right lights turn on kll and krl (endlightL_L, endlightR_L).
    /// With neither flag set, only kl and kr stay on.
    /// </summary>
    void EndLightEffects()
    {
        if (isLeftLights)
        {
            kl.enableEmission = false;
            kr.enableEmission = false;
            kll.enableEmission = false;
            krl.enableEmission = false;
            klr.enableEmission = true;
            krr.enableEmission = true;
        }
        else if (isRightLights)
        {
            kl.enableEmission = false;
            kr.enableEmission = false;
            kll.enableEmission = true;
            krl.enableEmission = true;
            klr.enableEmission = false;
            krr.enableEmission = false;
        }
        else
        {
            kl.enableEmission = true;
            kr.enableEmission = true;
            kll.enableEmission = false;
            krl.enableEmission = false;
            klr.enableEmission = false;
            krr.enableEmission = false;
        }
    }

}
