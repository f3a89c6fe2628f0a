/*
 * One inventory slot in the UI: it shows an item sprite and a highlight frame, and remembers the
 * up-screen object that belongs to its item. Taps go through OnItem, which counts them and,
 * depending on ItemManager's ItemUp mode, highlights the slot, opens its up-screen or resets it.
 * ItemManager.ItemActiveCheck runs first on each tap and clears every slot's highlight. SetItem
 * fills the slot, ItemUsed empties it, and Init resets the tap count, the highlight and the
 * Session flag named after the item.
 */
using UnityEngine;

public class ItemBox : BaseObject
{
    bool _item;
    public bool IsItem { get { return _item; } private set { _item = value; } }

    [SerializeField]
    UISprite item;
    public string ItemName { get { return item != null ? item.spriteName : string.Empty; } }

    [SerializeField]
    UISprite active_frame;
    public bool IsActiveFrame
    {
        get { return active_frame.cachedGameObject.activeSelf; }
        set { active_frame.SetActive(value); }
    }

    public GameObject UpObj { get; private set; }
    public string UpScreenName { get { return UpObj != null ? UpObj.name : string.Empty; } }

    public int TapCount { get; private set; }

    Color initcolor;

    ItemManager itemmanager;
    UpScreenGroup upscreen;

    protected override void Awake()
    {
        base.Awake();
    }

    void Start()
    {
        itemmanager = Singleton<ItemManager>.Instance;
        upscreen = Singleton<UpScreenGroup>.Instance;
    }

    public void Init()
    {
        TapCount = 0;
        IsActiveFrame = false;
        Session.SetBoolean(ItemName,false);
    }

    public void OnItem()
    {
        if (item == null || !IsItem)
        {
            return;
        }

        // The count is raised before ItemActiveCheck, which swaps the selection only for a count
        // of at least 1.
        TapCount++;

        if(Singleton<ItemManager>.Instance != null)
        {
            Singleton<ItemManager>.Instance.ItemActiveCheck(this);
        }

        // In ON mode taps cycle: 1 highlights, 2 opens the up-screen and 3 resets. In OFF mode
        // they toggle the highlight, returning to 0 on the second tap.
        if (itemmanager.ItemUp == ItemManager.ItemUpScreen.ON)
        {
            if (TapCount == 1)
            {
                AudioController.Play("タップ");
                IsActiveFrame = true;
            }
            else if (TapCount == 2)
            {
                AudioController.Play("タップ");
                IsActiveFrame = false;
                upscreen.OnUpScreen(UpObj);
                Singleton<BaseGameManager>.Instance.ItemUpScreen(this);
            }
            else if (TapCount == 3)
            {
                if(Singleton<ItemManager>.Instance != null)
                {
                    Singleton<ItemManager>.Instance.ItemInit(this);
                }
                
                TapCount = 0;

                if (upscreen.NowUpScreenName == UpScreenName)
                {
                    upscreen.OnUpScreenClose();
                    Singleton<TextWindow>.Instance.OnTextWindowClose();
                }
            }
        }
        else
        {
            if (TapCount == 1)
            {
                IsActiveFrame = true;
            }
            else if (TapCount == 2)
            {
                TapCount = 0;
                IsActiveFrame = false;
            }
        }
        // Reported on every tap that passes the first check, even one where the count was just
        // reset to 0.
        Singleton<BaseGameManager>.Instance.OnItem(this);
    }

    public void SetItem(GameObject obj,GameObject upobj)
    {
        obj.SetActive(false);

        tk2dSprite tk = obj.GetComponent<tk2dSprite>();
        SpriteRenderer sr = obj.GetComponent<SpriteRenderer>();
        UI2DSprite u2 = obj.GetComponent<UI2DSprite>();
        string objname = string.Empty;

        if(tk != null)
        {
            objname = tk.GetCurrentSpriteDef().name;
        }
        else if(sr != null)
        {
            objname = sr.sprite.name;
        }
        else if(u2 != null)
        {
            objname = u2.sprite2D.name;
        }

        // The sprite name with "オブジェ" replaced by "アイテム" is the atlas name SetItem looks up; with
        // none of the three components, the name stays empty.
        objname = objname.Replace("オブジェ", "アイテム");

        SetItem(objname, upobj);
    }

    public void SetItem(string itemname,GameObject upobj,bool getsound = true)
    {
        if (getsound)
        {
            AudioController.Play("ゲット");
        }

        // The sound plays and UpObj is set before the name check, so both happen even when the
        // sprite is not found and IsItem stays as it was.
        UpObj = upobj;

        if (!string.IsNullOrEmpty(itemname) && item.atlas.GetSprite(itemname) != null)
        {
            item.spriteName = itemname;
            IsItem = true;
        }
    }

    public void ItemUsed()
    {
        if (item == null)
        {
            return;
        }

        Init();
        UpObj = null;
        IsItem = false;
        item.spriteName = "枠(基本)";
    }

    public void ItemUsedToFrame()
    {
        if(item == null)
        {
            return;
        }

        // Unlike ItemUsed, this keeps the item, its sprite and UpObj; only the tap count,
        // highlight and Session flag are reset.
        Init();
    }
}
