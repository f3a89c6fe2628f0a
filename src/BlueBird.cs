/*
 * Places a bird on a stage background and, after a stored delay, randomly plays a left- or
 * right-facing animation with a sparkle effect. Init must run first, since Update does nothing
 * until it has. Init picks the stage (60 percent of the time the current one, otherwise a random
 * one), hides the bird and restarts the timer. Update waits out the delay, then rolls the
 * appearance rate each frame until an animation starts. CompletedDestroy re-runs Init and clears
 * the animating flag, so the cycle repeats.
 */
using UnityEngine;

public class BlueBird : MonoBehaviour
{
    [SerializeField]
    Animator anima;
    [SerializeField]
    ParticleSystem kirakira;

    GameObject _cachegameobj;

    public GameObject CacheGameObject
    {
        get
        {
            if(_cachegameobj == null)
            {
                _cachegameobj = gameObject;
            }
            return _cachegameobj;
        }
    }

    public int NowStageID { get; private set; }

    string animakey;
    StageGroup stage;
    float time;
    /// <summary>
    /// Negative until the first Init, which uses that to read the stored delay and rate only once;
    /// the PlayerPrefs defaults are 10 seconds and 100.
    /// </summary>
    float update = -1f;
    //出現の確率
    int rate = 0;

    bool isinit = false;
    bool isanima = false;

    public void Init()
    {
        if(stage == null)
        {
            stage = Singleton<StageGroup>.Instance;
        }

        int stageid = 0;
        // Integer Random.Range excludes the upper bound, giving 0 to 99, so values below 60 make a
        // 60 percent chance.
        if(Random.Range(0,100) < 60)
        {
            stageid = stage.NowStageID();
        }
        else
        {
            stageid = Random.Range(0,stage.GroupList.Count);
        }

        NowStageID = stageid;

        Transform t = transform;
        t.parent = stage.GroupList[stageid].BackGround;
        t.localPosition = Vector3.right * 5f + Vector3.back * 2f;
        // Resetting rotation here undoes the 180 degree flip left by a previous left-facing run.
        t.rotation = Quaternion.identity;
        t.localScale = Vector3.one;

        time = Time.timeSinceLevelLoad;

        if (update < 0f)
        {
            update = PlayerPrefs.GetFloat("birdupdate", 10f);
            rate = PlayerPrefs.GetInt("birdrate", 100);
        }

        CacheGameObject.renderer.enabled = false;
        kirakira.gameObject.SetActive(false);
        isinit = true;
    }

    void AnimationStart ()
    {
        if(CacheGameObject.activeInHierarchy)
        {
            AudioController.Play("鳥");
        }

        animakey = (Random.Range(0,100) < 50) ? "右方向アニメーション" : "左方向アニメーション";
        if (animakey == "左方向アニメーション")
        {
            CacheGameObject.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
        }
        CacheGameObject.renderer.enabled = true;
        anima.Play(animakey);
        kirakira.gameObject.SetActive(true);
    }

    #region Unity関数
    void Update ()
    {
        if (!isinit)
        {
            return;
        }

        // While idle, the particle object is switched off only after its current play has
        // finished, so the sparkle is not cut short.
        if(!isanima)
        {
            if (kirakira.gameObject.activeSelf && !kirakira.isPlaying)
            {
                kirakira.gameObject.SetActive(false);
            }
        }

        float now = Time.timeSinceLevelLoad;

        if (now - time >= update)
        {
            // With the default rate of 100 the roll always succeeds once the delay has passed;
            // isanima blocks a second start until CompletedDestroy.
            if (Random.Range(0,100) < rate && !isanima)
            {
                isanima = true;
                AnimationStart();
            }
        }
    }
    #endregion

    public void CompletedDestroy()
    {
        Init();
        time = Time.timeSinceLevelLoad;
        isanima = false;
        anima.Play("待機");
    }
}
