/*
 * Runs the second stage in the child's room. IFade shows Shiru, fades in and plays the opening,
 * then ShiruClose hides Shiru and shows banners when an AdManager exists. It also explains the
 * menu icon with the hint arrow and restores the bottom toolbar. Tapping the dog or cat plays
 * their lines, and a click event on a given line adds the animal as a fellow. The cat's event
 * closes the upper screen and clears the stage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 2つ目のシーン
/// </summary>
public class GameManager02 : BaseGameManager
{
    GameObject dogobj;
    GameObject catobj;
    protected override IEnumerator Init()
    {
        Singleton<StageGroup>.Instance.SetLocation("自宅");

        Singleton<StageGroup>.Instance.ActiveStage("子供部屋");

        // The dog comes from the stage objects and the cat from the upper screen; both are kept
        // for the OnFellowGet calls.
        dogobj = StageGroup.GetStageObject("Dog");
        catobj = UpScreenGroup.GetUpObject("Cat");
        UpScreenGroup.GetUpObject("Apple").GetComponent<UI2DSprite>().enabled = true;
        yield return null;
    }

    protected override IEnumerator IFade()
    {
        // Shiru appears before the base fade so it is visible when the scene brightens.
        GetUI.GetMenu.ShiruAppearance();
        yield return StartCoroutine(base.IFade());

        StartCoroutine(this.EventStrat());
    }

    /// <summary>
    /// Empty override, so the base class's SetText logic does not run for this stage.
    /// </summary>
    protected override void SetText()
    {
    }

    #region ステージ開始イベント

    private IEnumerator EventStrat()
    {
        this.GetTextWindow.IsUICollid = true;
        this.GetTextWindow.IsObjCollid = true;
        List<TextData.Data.Content.Line> data = this.GetStageText.GetText("ステージ開始イベント");
        yield return StartCoroutine(this.GetTextWindow.TextSend(data, isNextSkip: true));

        this.GetTextWindow.IsUICollid = true;
        this.GetTextWindow.IsObjCollid = true;
        yield return StartCoroutine(this.ShiruClose());
    }

    private IEnumerator ShiruClose()
    {
        this.GetTextWindow.IsUICollid = true;
        this.GetTextWindow.IsObjCollid = true;
        // Inside the fade, Shiru is hidden, the text window is deactivated and the toolbar is
        // hidden.
        yield return StartCoroutine(this.GetFade.TransFade(0.5f, () =>
        {
            this.GetUI.GetMenu.ShiruDisappearance();
            this.GetTextWindow.IsActive = false;
            this.GetUI.GetToolBar.IsToolBarInActive();
            this.GetTextWindow.IsUICollid = true;
            this.GetTextWindow.IsObjCollid = true;
        }));

        this.GetTextWindow.IsUICollid = true;
        this.GetTextWindow.IsObjCollid = true;

        // Banners are requested only when an AdManager instance exists.
        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.BannerShow("上段バナー");
            Singleton<AdManager>.Instance.BannerShow("下段バナー");
        }

        yield return new WaitForSeconds(0.25f);

        yield return StartCoroutine(this.GetUI.GetHintArrow.SetPoint());
        this.GetTextWindow.IsUICollid = true;
        this.GetTextWindow.IsObjCollid = true;

        var data = this.GetStageText.GetText("メニューアイコン説明");

        if (data != null)
        {
            data[0].ClickEvent = this.GetUI.GetHintArrow.IHintArrowInActive;
            data[3].ClickEvent = this.GetUI.GetHintArrow.SetPoint;
            data[4].ClickEvent = GetUI.GetHintArrow.IHintArrowInActive;
        }

        this.GetTextWindow.IsObjCollid = true;
        this.GetTextWindow.IsUICollid = true;

        yield return StartCoroutine(this.GetTextWindow.TextSend(data));
        this.GetUI.GetToolBar.IsToolBarActive(ToolBar.Type.Bottom);

        // Only object collision is switched off at the end; UI collision stays on.
        this.GetTextWindow.IsObjCollid = false;
    }

    #endregion

    #region チロのイベント

    public void OnDog()
    {
        AudioController.Play("タップ");

        // Recorded in Session before the event runs, so it is set even if the dialogue is not
        // finished.
        Session.SetBoolean("ベランダSt2フラグ", true);

        base.StartCoroutine(this.IDogEvent());
    }

    private IEnumerator IDogEvent()
    {
        this.GetTextWindow.IsObjCollid = true;
        this.GetTextWindow.IsUICollid = true;
        this.GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
        var data = this.GetStageText.GetText("チロをタップ");

        if (data != null)
        {
            // The dog is added as a fellow when the last line of its dialogue is clicked.
            data[data.Count - 1].ClickEvent = this.IAddDog;
        }

        yield return StartCoroutine(this.GetTextWindow.TextSend(data, isNextSkip: true));

        this.GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
        yield return new WaitForSeconds(0.1f);
        yield return StartCoroutine(this.GetUI.GetHintArrow.SetPoint());
        data = this.GetStageText.GetText("仲間アイコン説明");

        if (data != null)
        {
            data[0].ClickEvent = this.GetUI.GetHintArrow.IHintArrowInActive;
        }

        yield return StartCoroutine(this.GetTextWindow.TextSend(data, isNextSkip: true));
        this.GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);

        yield return new WaitForSeconds(0.1f);
        data = this.GetStageText.GetText("仲間アイコン説明終了後");
        yield return StartCoroutine(this.GetTextWindow.TextSend(data));

        this.GetUI.GetToolBar.IsToolBarActive(ToolBar.Type.Bottom);
    }

    private IEnumerator IAddDog()
    {
        Singleton<ItemManager>.Instance.OnFellowGet(this.dogobj);

        yield return null;
    }

    #endregion

    #region チレットのイベント

    public void OnCat()
    {
        AudioController.Play("タップ");
        // Stops the running "UpVeranda" text coroutine in the textsend dictionary so its lines do
        // not overlap the cat's dialogue.
        StopCoroutine(textsend["UpVeranda"]);
        base.StartCoroutine(this.ICatEvent());
    }

    private IEnumerator ICatEvent()
    {
        this.GetTextWindow.IsObjCollid = true;
        this.GetTextWindow.IsUICollid = true;
        this.GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
        var data = this.GetStageText.GetText("チレットをタップ");

        if (data != null)
        {
            // The cat is added as a fellow on the second line, so the tag needs at least two
            // lines.
            data[1].ClickEvent = this.IAddCat;
        }

        yield return StartCoroutine(this.GetTextWindow.TextSend(data, isNextSkip: true));
        // Closes the upper screen, then passes null to EventStart to end the stage.
        Singleton<UpScreenGroup>.Instance.OnUpScreenClose();
        Singleton<StageClear>.Instance.EventStart(null);
    }

    private IEnumerator IAddCat()
    {
        Singleton<ItemManager>.Instance.OnFellowGet(this.catobj);

        yield return null;
    }

    #endregion
}
