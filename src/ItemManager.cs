/*
 * Owns the inventory slots and companion slots and routes item pickup, use and selection among
 * them. Awake collects the slots from two parent transforms. The OnItemGet variants fill the first
 * empty slot, and the ItemUsed variants act on every slot whose item name matches. ItemActiveCheck
 * and ItemInit track the single selected slot in previtem, driven tap by tap from ItemBox.OnItem.
 * Companion slots get their icon from a picked-up object's sprite, or, in later scenes, from Init.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ItemManager : Singleton<ItemManager>
{

    [SerializeField]
    Transform itembox_obj;
    [SerializeField]
    Transform fellowbox_obj;

    List<ItemBox> itembox_list = new List<ItemBox>();
    List<FellowBox> fellowbox_list = new List<FellowBox>();

    public enum ItemUpScreen
    {
        ON,
        OFF,
    }

    [SerializeField]
    ItemUpScreen item_upscreen;

    public ItemUpScreen ItemUp
    {
        get { return item_upscreen; }
    }

    void Awake()
    {
        // Only direct children are taken, sorted by name with the default string order, so "Box10"
        // comes before "Box2"; empty slots are filled in this order.
        foreach (Transform t in itembox_obj.Cast<Transform>().OrderBy(t => t.name))
        {
            ItemBox itembox = t.GetComponent<ItemBox>();

            if (itembox != null)
            {
                itembox_list.Add(itembox);
            }
        }

        foreach (Transform t in fellowbox_obj.Cast<Transform>().OrderBy(t => t.name))
        {
            FellowBox fellowbox = t.GetComponent<FellowBox>();

            if (fellowbox != null)
            {
                fellowbox_list.Add(fellowbox);
            }
        }
    }

    public void Init()
    {
        // Applies only when NowSceneID is above 1; every fellow slot whose Name is not "Dog" gets
        // the second icon.
        if (SceneManager.NowSceneID > 1)
        {
            for (int i = 0; i < fellowbox_list.Count; i++)
            {
                string spritename = (fellowbox_list[i].Name == "Dog") ? "アイコン(チロ)" : "アイコン(チレット)";
                fellowbox_list[i].SetFellow(spritename);
                fellowbox_list[i].ColliderOn();
            }
        }
    }

    public void OnItemGet(GameObject obj,GameObject upobj)
    {
        for (int i = 0; i < itembox_list.Count; i++)
        {
            // Fills only the first empty slot; when every slot holds an item, or obj is null,
            // nothing is stored.
            if (!itembox_list[i].IsItem && obj != null)
            {
                itembox_list[i].SetItem(obj,upobj);
                break;
            }
        }
    }

    public void OnItemGetToString(GameObject obj,string upobjname)
    {
        for (int i = 0; i < itembox_list.Count; i++)
        {
            if (!itembox_list[i].IsItem && obj != null)
            {
                GameObject upobj = UpScreenGroup.GetUpScreenObj(upobjname);
                itembox_list[i].SetItem(obj, upobj);
                break;
            }
        }
    }

    public void OnItemGetTwoString(string itemname,string upobjname)
    {
        for (int i = 0; i < itembox_list.Count; i++)
        {
            if (!itembox_list[i].IsItem)
            {
                GameObject upobj = UpScreenGroup.GetUpScreenObj(upobjname);
                itembox_list[i].SetItem(itemname,upobj);
                break;
            }
        }
    }

    public void OnItemGetTwoStringToSound(string itemname,string upobjname,bool getsound = false)
    {
        for (int i = 0; i < itembox_list.Count; i++)
        {
            if (!itembox_list[i].IsItem)
            {
                GameObject upobj = UpScreenGroup.GetUpScreenObj(upobjname);
                itembox_list[i].SetItem(itemname, upobj,getsound);
                break;
            }
        }
    }

    public void ItemUsed(params string[] itemname)
    {
        for (int i = 0; i < itembox_list.Count; i++)
        {
            for (int j = 0; j < itemname.Length; j++)
            {
                // No break: every slot matching any of the names is emptied, so two slots holding
                // the same item are both cleared.
                if (itembox_list[i].ItemName == itemname[j])
                {
                    itembox_list[i].ItemUsed();
                }
            }
        }
    }

    public void ItemUsedToFrame(params string[] itemname)
    {
        for(int i = 0;i < itembox_list.Count;i++)
        {
            for(int j = 0;j < itemname.Length;j++)
            {
                if(itembox_list[i].ItemName == itemname[j])
                {
                    itembox_list[i].ItemUsedToFrame();
                }
            }
        }
    }

    public void Synthesis(params string[] itemname)
    {
        ItemUsed(itemname);
    }

    public void OnFellowGet(GameObject obj)
    {
        obj.SetActive(false);

        tk2dSprite tk = obj.GetComponent<tk2dSprite>();
        SpriteRenderer sr = obj.GetComponent<SpriteRenderer>();
        UI2DSprite u2 = obj.GetComponent<UI2DSprite>();
        string spriete_name = string.Empty;

        if (tk != null)
        {
            spriete_name = tk.GetCurrentSpriteDef().name;
        }
        else if (sr != null)
        {
            spriete_name = sr.sprite.name;
        }
        else if (u2 != null)
        {
            spriete_name = u2.sprite2D.name;
        }

        if(!string.IsNullOrEmpty(spriete_name))
        {
            // Turns the object's sprite name into the icon name and gives it to the first fellow
            // slot whose Name equals the object's name; without a sprite name, only the hiding
            // above happens.
            spriete_name = spriete_name.Replace("オブジェ", "アイコン");

            for (int i = 0; i < fellowbox_list.Count; i++)
            {
                if (fellowbox_list[i].Name == obj.name)
                {
                    fellowbox_list[i].SetFellow(spriete_name);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// The currently selected slot, or null; set by ItemActiveCheck and cleared by ItemInit.
    /// </summary>
    ItemBox previtem;

    /// <summary>
    /// Keeps one selected slot. Tapping a different slot resets the old one,
    /// and clears every slot's highlight and Session flag. The caller re-highlights the new slot
    /// after this returns.
    /// </summary>
    public void ItemActiveCheck(ItemBox nowitem)
    {
        // Example: tapping slot A first stores A and returns. Tapping B next finds A in the list,
        // resets it, stores B and clears all frames; B's OnItem then shows B's frame for its count
        // of 1.
        if (previtem == null)
        {
            previtem = nowitem;
        }

        if (previtem == nowitem)
        {
            return;
        }

        for (int i = 0; i < itembox_list.Count; i++)
        {
            if (previtem != null && previtem == itembox_list[i] && 
                previtem != nowitem && nowitem.TapCount >= 1)
            {
                previtem.Init();
                // After the swap previtem equals nowitem, so the condition fails for the remaining
                // slots and only one reset happens.
                previtem = nowitem;
            }
            Session.SetBoolean(itembox_list[i].ItemName, false);
            itembox_list[i].IsActiveFrame = false;
        }
    }

    public void ItemInit(ItemBox nowitem)
    {
        // Does nothing for a slot that is not the stored selection.
        if (nowitem == previtem)
        {
            previtem.Init();
            previtem = null; 
        }
    }

    public void FellowInit(string fellowname)
    {
        for(int i = 0;i < fellowbox_list.Count;i++)
        {
            if(fellowbox_list[i].Name == fellowname && fellowbox_list[i].IsFellowActive)
            {
                fellowbox_list[i].IsFellowActive = false;
                break;
            }
        }
    }

    public void ItemCountInit()
    {
        for(int i = 0;i < itembox_list.Count;i++)
        {
            // A count of 2 or more is only reached in ON mode, where it means the slot got to the
            // up-screen step.
            if(itembox_list[i].TapCount >= 2)
            {
                itembox_list[i].Init();
            }
        }
    }
}
