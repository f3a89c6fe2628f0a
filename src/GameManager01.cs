/*
 * Runs the first stage in the child's room: the smartphone is hidden at setup, and the opening
 * text attaches sound and window actions to fixed line indices. The player then taps through mail,
 * the download page, the install gauge and the completion page to the app page. OnApp starts the
 * stage clear. IsActive and IsUICollid on TextWindow are switched to pause or resume text input
 * around each screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager01 : BaseGameManager
{
    #region Serialize

    [SerializeField] GameObject smartphone;
    [SerializeField] GameObject     mailup;
    [SerializeField] GameObject     appdlpage;
    [SerializeField] GameObject     dlgauge;
    [SerializeField] GameObject     dlcompletpage;
    [SerializeField] GameObject     apppage;

    #endregion

    protected override IEnumerator Init()
    {
        // The smartphone starts hidden; Event1 shows it during a fade.
        if (smartphone.activeSelf)
        {
            smartphone.SetActive(false);
        }

        Singleton<StageGroup>.Instance.SetLocation("自宅");

        Singleton<StageGroup>.Instance.ActiveStage("子供部屋");
        yield return null;
    }

    protected override IEnumerator IFade()
    {
        yield return StartCoroutine(base.IFade());
    }

    /// <summary> 選択肢特典 </summary>
    public void OPTweenAlpha(TweenAlpha op)
    {
        op.enabled = true;
        op.Play();
    }

    public void EventStrat()
    {
        // The indices 2, 3, 6 and 9 require at least ten lines under this tag; null data is passed
        // to TextSend unchanged.
        var cueline = GetStageText.GetText("ステージ開始イベント");
        if (cueline != null)
        {
            cueline[2].ClickEvent = IMailSound;
            cueline[3].ClickEvent = Event1;
            cueline[6].ClickEvent = Event2;
            cueline[9].ClickEvent = Event3;
        }

        StartCoroutine(Singleton<TextWindow>.Instance.TextSend(cueline));
    }

    private IEnumerator IMailSound()
    {
        AudioController.Play("通知");
        yield return null;
    }

    /// <summary> メールウィンドウが開く </summary>
    private IEnumerator Event1()
    {
        // Turns the text window off during the fade and the 0.5 s after it, so text does not
        // advance while the phone appears.
        Singleton<TextWindow>.Instance.IsActive = false;
        yield return StartCoroutine(GetFade.TransFade(0.5f, () => { smartphone.SetActive(true); }));
        yield return new WaitForSeconds(0.5f);
        Singleton<TextWindow>.Instance.IsActive = true;
    }

    private IEnumerator Event2()
    {
        // Stops text input so the player must use the phone; OnURL turns it back on.
        Singleton<TextWindow>.Instance.IsUICollid = false;
        Singleton<TextWindow>.Instance.IsActive = false;
        yield return null;
    }

    private IEnumerator Event3()
    {
        Singleton<TextWindow>.Instance.IsUICollid = false;
        Singleton<TextWindow>.Instance.IsActive = false;
        yield return null;
    }

    public void OnURL()
    {
        AudioController.Play("タップ");
        Singleton<TextWindow>.Instance.IsUICollid = true;
        mailup.SetActive(false);
        appdlpage.SetActive(true);
        Singleton<TextWindow>.Instance.IsActive = true;
    }

    /// <summary>
    /// Input stays inactive while the gauge runs; DLCompleted is the next step.
    /// </summary>
    public void OnAppInstall()
    {
        AudioController.Play("タップ");
        Singleton<TextWindow>.Instance.IsUICollid = true;
        appdlpage.SetActive(false);
        dlgauge.SetActive(true);
    }

    public void DLCompleted()
    {
        // After 0.5 s it swaps the gauge for the completion page and turns off UI collision again.
        CoroutineCommon.CallWaitForSeconds(0.5F, () =>
          {
              AudioController.Play("ゲット");
              Singleton<TextWindow>.Instance.IsUICollid = false;
              dlgauge.SetActive(false);
              dlcompletpage.SetActive(true);
          });
    }

    public void OnCloseDLPage()
    {
        AudioController.Play("タップ");
        dlcompletpage.SetActive(false);
        apppage.SetActive(true);

        // Text input resumes 0.5 s after the app page appears.
        CoroutineCommon.CallWaitForSeconds(0.5F, () =>
          {
              Singleton<TextWindow>.Instance.IsUICollid = true;
              Singleton<TextWindow>.Instance.IsActive = true;
          });
    }

    /// <summary>
    /// Passing null to EventStart ends the stage.
    /// </summary>
    public void OnApp()
    {
        Singleton<StageClear>.Instance.EventStart(null);
    }
}
