/*
 * Plays the ending scene as one chain of coroutines and tween callbacks. Init decides from saved
 * affinity flags and the static TalkFlags whether the best ending applies, and hides the matching
 * icons in CHiRP. From there each step starts the next: IEventStart, the menu tween, ApppStart,
 * IAppliStart, IApppScreenFinish, then SNSFinish, which branches to the normal or the best ending.
 * The ending logo enables the coll tap target. OnShiruAppp then shows Shiru's closing lines and
 * returns to the title, in the best ending possibly after a review request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// エンディング
/// </summary>
public class Ending : MonoBehaviour
{
    #region Serialize

    [SerializeField] CommonED common;
    [SerializeField] Normal normal;
    [SerializeField] Best best;
    /// <summary>
    /// Tap target whose 2D collider is enabled when an ending logo finishes and disabled in
    /// OnShiruAppp, so the closing tap starts the Shiru sequence once.
    /// </summary>
    [SerializeField] GameObject coll;
    [SerializeField] GameObject shiru;
    [SerializeField] GameObject reviewobj;

    [Serializable]
    public struct CommonED
    {
        public Home home;
        public Menu menu;
        public CHiRP chirp;
        public SNS sns;
    }

    [Serializable]
    public struct Home
    {
        public GameObject obj;
        public GameObject mituru;
        public GameObject mitiru;
    }

    [Serializable]
    public struct Menu
    {
        public GameObject obj;
        public TweenScale chirp;
    }

    [Serializable]
    public struct CHiRP
    {
        public GameObject obj;
        public Transform approval;
        public TweenScale shintyaku;
        public TweenAlpha apppscreen;
        public TweenPosition view;
        public TweenPosition talk;
        public UILabel friendlabel;
    }

    [Serializable]
    public struct SNS
    {
        public GameObject obj;
        public TweenScale view;
    }

    [Serializable]
    public struct Normal
    {
        public GameObject obj;
        public TweenAlpha photo;
        public TweenPosition narration;
        public TweenAlpha endlogo;
    }

    [Serializable]
    public struct Best
    {
        public GameObject obj;
        public UI2DSprite bg;
        public TweenAlpha photo;
        public TweenPosition narration;
        public List<UI2DSprite> shares;
        public UI2DSprite japanmap;
        public List<Sprite> japan_sprite;
        public UI2DSprite worldmap;
        public List<Sprite> world_sprite;
        public TweenAlpha endlogo;
    }

    #endregion

    /// <summary> キャラと会話した旨が記載された辞書 </summary>
    public static Dictionary<string, bool> TalkFlags = new Dictionary<string, bool>();
    /// <summary>
    /// Set in Init before any other step reads it; SNSFinish, OnShiruAppp and the start log all
    /// branch on it.
    /// </summary>
    bool bestflag;

    TextWindow GetTextWindow;
    TextData GetCommonText;
    FadeManager GetFade;

    /// <summary>
    /// The order must match the name-sorted children of common.chirp.approval, because Init hides
    /// list[i] for characters[i]. Each name also builds the "の親密度" PlayerPrefs key and the "に話しかける"
    /// TalkFlags key.
    /// </summary>
    private string[] characters = new string[6] { "まこと", "伊江梨", "おばさん", "なおくんママ", "清呂", "彩花" };

    void Start()
    {
        FadeManager.SetActive(true, 1f);
        GetTextWindow = Singleton<TextWindow>.Instance;
        GetCommonText = GameDataExtension.Data.CommonText;
        GetFade = Singleton<FadeManager>.Instance;

        //親密度を取得
        //親密度解放フラグが立っていれば、CHiRPにキャラ描画させない
        Init();

        // Must come after Init because bestflag is set there; it logs 2 for the best ending and 1
        // for the normal one.
        ActTransmission.PostData cPost = new ActTransmission.PostData("ending", bestflag ? 2 : 1);
        StartCoroutine(ActTransmission.DataTransmission.LogToServer(false, cPost));

        //Startのイベントを開始
        StartCoroutine(IEventStart());
    }

    void Init()
    {
        //親密度解放フラグが立っている配信者をCHiRP上から非表示に
        int maxmu = 0;

        //表示されているCHiRPのちまたーくんが、辞書の順番と同じに合わないといけないので、ソート処理を施す
        List<GameObject> list = new List<GameObject>();
        // Sorting by name lines the icons up with the characters array; approval needs at least as
        // many children as there are characters for list[i] below.
        foreach (var c in common.chirp.approval.Cast<Transform>().OrderBy(t => t.name))
        {
            list.Add(c.gameObject);
        }

        //親密度に応じて人数を計上＆非表示を実行
        for (int i = 0; i < characters.Length; i++)
        {
            string mu = PublicMethod.StringBuild(characters[i], "の親密度");
            // Only a stored value of exactly 1 counts as unlocked; a missing key reads as 0.
            bool unlocked = PlayerPrefs.GetInt(mu, 0) == 1;

            string talkmu = PublicMethod.StringBuild(characters[i], "に話しかける");

            //会話が1回以上行なわれており、親密度が10になっている場合のみ
            if (TalkFlags.ContainsKey(talkmu) && TalkFlags[talkmu] && unlocked)
            {
                maxmu++;
                list[i].SetActive(false);
            }
        }

        //モブ6人なので、全員仲良くになっていたらベストエンド
        bestflag = maxmu == characters.Length;

        // The label shows maxmu plus one: with three characters counted it reads ともだち（ 4 ）.
        common.chirp.friendlabel.text = PublicMethod.StringBuild("ともだち（ ", maxmu + 1, " ）");

        // The static dictionary is emptied once read, so flags recorded before this ending are not
        // counted again.
        TalkFlags.Clear();

        //終わって、アニメーションが行われた際に、close閉じるボタンが押せるようにする
        EventDelegate finish = new EventDelegate(() =>
        {
            common.menu.chirp.enabled = true;
            common.menu.chirp.PlayReverse();
            common.menu.chirp.SetOnFinished(ApppStart);
        });
        common.menu.chirp.SetOnFinished(finish);
    }

    /// <summary> Startのイベント開始 </summary>
    private IEnumerator IEventStart()
    {
        //ステージ開始イベント
        yield return StartCoroutine(GetCommonTextSend("ステージ開始イベント"));

        // Fades in after the first text block; each later text block closes its window before the
        // next visual step.
        yield return StartCoroutine(GetFade.Brightly());

        //白フィルター消滅
        yield return StartCoroutine(GetCommonTextSend("白フィルター消滅"));
        GetTextWindow.OnTextWindowObjClose();

        common.home.mituru.SetActive(false);

        //みつるが起きる
        yield return StartCoroutine(GetCommonTextSend("みつる起きる"));
        //文字表示窓が表示されていたら、表示窓を閉じる
        GetTextWindow.OnTextWindowObjClose();

        //暗転
        //みつる→みつるに
        yield return StartCoroutine(GetFade.TransFade(3f, () => { common.home.mitiru.SetActive(false); }, Color.black, 1f));

        //暗転明け
        yield return StartCoroutine(GetCommonTextSend("暗転明け"));
        GetTextWindow.OnTextWindowObjClose();

        //ホーム画面
        yield return StartCoroutine(GetFade.TransFade(0.5f, () => { common.menu.obj.SetActive(true); }));

        yield return StartCoroutine(GetCommonTextSend("ホーム画面"));
        //文字表示窓が表示されていたら、表示窓を閉じる
        GetTextWindow.OnTextWindowObjClose();

        //0.25秒待って
        yield return new WaitForSeconds(0.25f);

        //CHiRPを開く処理に
        common.menu.chirp.enabled = true;
        // This forward play triggers the delegate registered in Init, which continues the chain.
        common.menu.chirp.Play();
    }

    /// <summary>
    /// Shows the CHiRP screen and slides its view in; only when that tween ends does IAppliStart
    /// begin.
    /// </summary>
    private void ApppStart()
    {
        common.chirp.obj.gameObject.SetActive(true);

        EventDelegate finish = new EventDelegate(() =>
        {
            StartCoroutine(IAppliStart());
        });
        common.chirp.view.SetOnFinished(finish);
        common.chirp.view.enabled = true;
        common.chirp.view.Play();
    }

    /// <summary>
    /// Timeline after the view arrives: 3 s wait, text, 0.5 s, notification sound and badge, 0.5 s,
    /// text, 0.25 s, then the talk tween. Its finish starts IApppScreenFinish.
    /// </summary>
    private IEnumerator IAppliStart()
    {
        //3秒待って
        yield return new WaitForSeconds(3f);

        //CHiRP未起動
        yield return StartCoroutine(GetCommonTextSend("アプリ内画面"));
        GetTextWindow.OnTextWindowObjClose();

        //0.5秒後に通知マーク表示
        yield return new WaitForSeconds(0.5f);

        AudioController.Play("通知");
        common.chirp.shintyaku.gameObject.SetActive(true);

        //0.5秒後にCHiRP起動処理開始
        yield return new WaitForSeconds(0.5f);

        yield return StartCoroutine(GetCommonTextSend("通知"));
        GetTextWindow.OnTextWindowObjClose();

        //0.25秒待って
        yield return new WaitForSeconds(0.25f);

        EventDelegate finish = new EventDelegate(() =>
        {
            StartCoroutine(IApppScreenFinish());
        });
        common.chirp.talk.SetOnFinished(finish);
        common.chirp.talk.enabled = true;
        common.chirp.talk.Play();
    }

    /// <summary>
    /// After the message text, a 3-second black transition activates the SNS screen; its tween
    /// finish calls SNSFinish.
    /// </summary>
    private IEnumerator IApppScreenFinish()
    {
        //0.25秒待って
        yield return new WaitForSeconds(0.25f);
        //CHiRP起動
        yield return StartCoroutine(GetCommonTextSend("メッセージ開く"));
        //0.25秒待って
        yield return new WaitForSeconds(0.25f);

        GetTextWindow.OnTextWindowObjClose();

        //納得ですCHiRP閉じ→SNS画面表示
        yield return StartCoroutine(GetFade.TransFade(3f, () => { common.sns.obj.SetActive(true); }, Color.black, 0f));

        common.sns.view.SetOnFinished(SNSFinish);
        common.sns.view.enabled = true;
        common.sns.view.Play();
    }

    private void SNSFinish()
    {
        // Branches on the bestflag value set in Init.
        if (!bestflag) { StartCoroutine(INormalEDStart()); }
        else { StartCoroutine(IBestEDStart()); }
    }

    /// <summary>
    /// After the fade, narration, photo and logo run strictly one after another. Each tween's
    /// finish delegate starts the next, and music fades out over 0.5 s as the logo begins. The
    /// logo's finish makes coll tappable.
    /// </summary>
    private IEnumerator INormalEDStart()
    {
        yield return new WaitForSeconds(3.5f);


        //ノーマルEDの描画＆音楽再生
        yield return StartCoroutine(GetFade.TransFade(3f, () => { normal.obj.SetActive(true); }, Color.white, 0.5f));

        AudioController.PlayMusic("タイトル");

        EventDelegate narration = new EventDelegate(() =>
        {
            EventDelegate photo = new EventDelegate(() =>
            {
                EventDelegate endlogo = new EventDelegate(() =>
                {
                    coll.collider2D.enabled = true;
                });
                AudioController.StopMusic(0.5f);
                AudioController.Play("クリア");
                normal.endlogo.SetOnFinished(endlogo);
                normal.endlogo.enabled = true;
                normal.endlogo.Play();
            });
            normal.photo.SetOnFinished(photo);
            normal.photo.enabled = true;
            normal.photo.Play();
        });
        normal.narration.SetOnFinished(narration);
        normal.narration.enabled = true;
        normal.narration.Play();
    }

    /// <summary>
    /// Same narration, photo and logo chain as the normal ending, preceded by a sequence of Japan
    /// and world maps.
    /// </summary>
    private IEnumerator IBestEDStart()
    {
        yield return new WaitForSeconds(3.5f);

        //ベストEDの描画＆音楽再生
        yield return StartCoroutine(GetFade.TransFade(3f, () => { best.obj.SetActive(true); }, Color.white, 0));

        #region 世界と日本

        // Channel values are divided by 255 to reach Unity's 0–1 range; entry i tints the
        // background and world map for world sprite i, from white to deeper blues.
        Color[] color = new Color[]
        {
            Color.white,
            new Color(184,226,255,255)/255,
            new Color(116,198,255,255)/255,
            new Color(1,153,255,255)/255
        };

        //日本を表示
        best.japanmap.gameObject.SetActive(true);
        // Example with three Japan sprites: i=0 shows the map only, i=1 enables shares[0], i=2
        // enables shares[1], each shown for 1.5 s.
        for (int i = 0; i < best.japan_sprite.Count; i++)
        {
            best.japanmap.sprite2D = best.japan_sprite[i];
            if (i >= 1)
            {
                //シェア実況時の画像
                best.shares[i - 1].enabled = true;
            }

            yield return new WaitForSeconds(1.5f);
        }

        // The last share is enabled after the loop because the loop only reaches shares[i - 1].
        best.shares[best.shares.Count - 1].enabled = true;

        yield return new WaitForSeconds(1.5f);

        //世界版に遷移
        best.japanmap.gameObject.SetActive(false);
        best.worldmap.gameObject.SetActive(true);

        // Each world frame lasts 0.8 s and changes sprite and tint together.
        for (int i = 0; i < best.world_sprite.Count; i++)
        {
            best.worldmap.sprite2D = best.world_sprite[i];
            best.bg.color = color[i];
            best.worldmap.color = color[i];

            yield return new WaitForSeconds(0.8f);
        }

        #endregion

        best.worldmap.gameObject.SetActive(false);
        yield return new WaitForSeconds(2f);

        AudioController.PlayMusic("タイトル");

        EventDelegate narration = new EventDelegate(() =>
        {
            EventDelegate photo = new EventDelegate(() =>
            {
                EventDelegate endlogo = new EventDelegate(() =>
                {
                    coll.collider2D.enabled = true;
                });

                AudioController.StopMusic(0.5f);
                AudioController.Play("クリア");
                best.endlogo.SetOnFinished(endlogo);
                best.endlogo.enabled = true;
                best.endlogo.Play();
            });
            best.photo.SetOnFinished(photo);
            best.photo.enabled = true;
            best.photo.Play();
        });
        best.narration.SetOnFinished(narration);
        best.narration.enabled = true;
        best.narration.Play();

    }

    /// <summary>
    /// Disabling the collider first keeps a second tap from starting another Shiru coroutine.
    /// </summary>
    public void OnShiruAppp()
    {
        coll.collider2D.enabled = false;

        if (!bestflag) { StartCoroutine(INormalShiru()); }
        else
        {
            StartCoroutine(IBestEShiru());
        }
    }

    /// <summary>
    /// Fades Shiru in during a 1-second transition, shows the normal-ending lines, then darkens
    /// into the Title scene.
    /// </summary>
    private IEnumerator INormalShiru()
    {
        //画面フェード後、シル登場処理
        yield return StartCoroutine(GetFade.TransFade(1f, () => { shiru.SetActive(true); }));
        yield return StartCoroutine(GetCommonTextSend("ノーマルエンド"));

        //文字表示窓が表示されていたら、表示窓を閉じる
        GetTextWindow.OnTextWindowObjClose();

        yield return StartCoroutine(GetFade.Darkly("Title"));
    }

    /// <summary>
    /// Same opening as INormalShiru, but the end depends on the stored review answer.
    /// </summary>
    private IEnumerator IBestEShiru()
    {
        //画面フェード後、シル登場処理
        yield return StartCoroutine(GetFade.TransFade(1f, () => { shiru.SetActive(true); }));
        yield return StartCoroutine(GetCommonTextSend("ベストエンド"));

        //文字表示窓が表示されていたら、表示窓を閉じる
        GetTextWindow.OnTextWindowObjClose();

        // The review request is shown only until the player accepts it once; ReviewOK stores the
        // flag permanently. Without it the ending goes back to the title as the normal one does.
        if (PlayerPrefs.GetInt("レビューOK", 0) != 1)
        {
            //レビューへのご協力願い
            reviewobj.SetActive(true);
            reviewobj.GetComponent<TweenScale>().Play();
        }
        else
        {
            yield return StartCoroutine(GetFade.Darkly("Title"));
        }
    }

    /// <summary> ベストエンド時のレビュー評価の結果 </summary>
    public void ReviewFinish(GameObject ok, GameObject no)
    {
        ok.collider2D.enabled = true;
        no.collider2D.enabled = true;
    }

    /// <summary> OKだったら </summary>
    public void ReviewOK()
    {
        PlayerPrefs.SetInt("レビューOK", 1);
        reviewobj.SetActive(false);

        // Logged value 3 marks an accepted review, distinct from the 1 and 2 sent at scene start.
        ActTransmission.PostData cPost = new ActTransmission.PostData("ending", 3);
        StartCoroutine(ActTransmission.DataTransmission.LogToServer(false, cPost));

        // The review page opens from the callback passed to Darkly, using the address stored under
        // the "reviewurl" key.
        StartCoroutine(GetFade.Darkly("Title", 1f, () =>
        {
            Application.OpenURL(PlayerPrefs.GetString("reviewurl"));
        }));
    }

    /// <summary>
    /// Declining stores nothing, so the request appears again on the next best ending.
    /// </summary>
    public void ReviewNO()
    {
        reviewobj.SetActive(false);
        StartCoroutine(GetFade.Darkly("Title"));
    }

    //以下汎用
    #region Common

    /// <summary> リストで処理する </summary>
    /// <param name="data"> 会話データのリスト </param>
    protected IEnumerator GetCommonTextSend(List<TextData.Data.Content.Line> data, float sendtime = 0.05F
                                            , Func<IEnumerator> lineend = null)
    {
        // Returns EDTextSend's enumerator directly; nothing runs until the caller starts it as a
        // coroutine.
        return GetTextWindow.EDTextSend(data, sendtime, lineend);
    }

    /// <summary> 文字列指定して発言させる </summary>
    /// <param name="texttag"> 最初の会話から順に取得して会話させる </param>
    protected IEnumerator GetCommonTextSend(string texttag, float sendtime = 0.05F
                                            , Func<IEnumerator> lineend = null)
    {
        // Looks up the lines for the tag within the ending section of the common text data.
        List<TextData.Data.Content.Line> data = GetCommonText.GetText((int)TextData.Data.ORDER.エンディング, texttag);

        return GetCommonTextSend(data, sendtime, lineend);
    }
    #endregion
}
