/*
 * Shop row for one weapon: it reads the weapon's saved level from the PlayerPrefs key "Wpn" plus
 * itemNumber, and takes cost, name, damage and sprites from masterWpnList. updateItemCosts runs at
 * Start and sets _newItemCost, which checkButtonSprite and purchaseItem compare with the player's
 * gold, so it must run before either of them. purchaseItem raises the level by one, up to 5, takes
 * the gold, and stores the new attack damage and sword. It then asks masterWpnList to refresh the
 * player's look, weapon availability and prices.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class WeaponUpgrades : MonoBehaviour
{

    public double _itemCost, _newItemCost, _itemDMG;
    public int _itemLV;
    public int bkgLv;
    public string _itemName;
    public int itemNumber;
    public TextMeshProUGUI itemCost, itemLv, itemDMG, itemNameText;
    public Image GreyScreen, SwordBkgSprite, SwordSprite;

    public Sprite upgradeSprite, cantUpgradeSprite, nullSprite;
    public Image buttonSprite;

    public MasterWeaponList masterWpnList;
    public MainMenu cameraObj;

    private void Start()
    {
        cameraObj = Camera.main.GetComponent<MainMenu>();
        updateItemCosts();
    }

    public void updateItemCosts()
    {
        if(itemNumber < MainMenu.LVCAP + 3) // If the weapon is one in the list -> not a special weapon
        {
            _itemLV = PlayerPrefs.GetInt("Wpn" + itemNumber);
            _itemCost = masterWpnList.getWpnCost(itemNumber);
            _itemName = masterWpnList.getWpnName(itemNumber);
            _itemDMG = masterWpnList.getWpnDmg(itemNumber);
            itemNameText.text = _itemName;
            // The price grows by one base cost per level, so a base cost of 100 at level 2 gives
            // 100 + 2 * 100 = 300 before any discount.
            _newItemCost = _itemCost + (_itemLV * _itemCost);
            SwordBkgSprite.sprite = masterWpnList.getSwordBkg(itemNumber);
            bkgLv = masterWpnList.getSwordBkgNum(itemNumber);
            SwordSprite.sprite = masterWpnList.getSwordIcon(itemNumber);
            // Level 5 is the cap, and only levels below it show a price and an upgrade button.
            if (_itemLV < 5)
            {
                if (Camera.main.GetComponent<MainMenu>().reduceWeaponCost)
                {
                    // The multiplier is the weapon cost reduction minus the prestige reduction, so
                    // 0.8 - 0.1 = 0.7 turns 300 into 210.
                    _newItemCost *= Camera.main.GetComponent<MainMenu>().weaponCostReduction - Camera.main.GetComponent<MainMenu>().BarginBinReductionPrestige;
                    itemCost.text = LargeNumConverter.setDmg(_newItemCost);
                }
                else
                {
                    _newItemCost *= 1.0f - Camera.main.GetComponent<MainMenu>().BarginBinReductionPrestige;
                    itemCost.text = LargeNumConverter.setDmg(_newItemCost);
                }
                // Affordability is judged against the discounted price.
                checkButtonSprite();
                // Each level adds a fifth of the base damage, so base 50 at level 2 shows 50 + 2 *
                // 10 = 70.
                itemDMG.text = LargeNumConverter.setDmg(_itemDMG + (_itemLV * (_itemDMG / 5))) + " DMG";
            }
            else
            {
                // At max level no price is shown and the button sprite becomes nullSprite, while
                // the damage is still displayed.
                itemCost.text = string.Empty;
                itemDMG.text = LargeNumConverter.setDmg(_itemDMG + (_itemLV * (_itemDMG / 5))) + " DMG";
                buttonSprite.sprite = nullSprite;
            }
            itemLv.text = "Item LV: " + _itemLV;
        }
        else // if it's one of the special weapons just deactivate the windows object
        {
            // Rows whose itemNumber is at or above LVCAP + 3 are hidden rather than filled in.
            gameObject.SetActive(false);
        }
    } // END UPDATE ITEM COSTS ------------------------------------------------------

    public void checkButtonSprite()
    {
        // Update the button sprite with proper formatting if the player can afford to upgrade the weapon
        ControlPlayer1Character player = masterWpnList.playerObj.GetComponent<ControlPlayer1Character>();
        if (player.playerGold >= _newItemCost)
        {
            buttonSprite.sprite = upgradeSprite;
        }
        else
        {
            buttonSprite.sprite = cantUpgradeSprite;
        }
    }

    public void setSwordSpriteCharacterMain()
    {
        // save the new sword you are equipping
        PlayerPrefs.SetInt("Sword", masterWpnList.getCharSword(itemNumber));   // Save the new equipped sword
    }

    public void purchaseItem()
    {
        ControlPlayer1Character player = masterWpnList.playerObj.GetComponent<ControlPlayer1Character>();
        // This check only shows the message; the purchase condition below fails for the same
        // reason.
        if (player.playerGold < _newItemCost)
        {
            Camera.main.GetComponent<MainMenu>().showErrorMsg("Not Enough Gold!");
        }
        // The level is read again from PlayerPrefs instead of _itemLV, so the level cap holds even
        // if the row is stale.
        if (player.playerGold >= _newItemCost && PlayerPrefs.GetInt("Wpn" + itemNumber) < 5)
        {
            Camera.main.GetComponent<MainMenu>().persistantSoundManager.GetComponent<SoundManager>().UpgradeWeapon();
            masterWpnList.unlockWeaponAnim(gameObject.GetComponentInChildren<Button>().transform, SwordSprite.sprite, SwordSprite.gameObject.transform);
            // _itemLV is not changed in this method, which is why the cap check below uses _itemLV
            // + 1.
            PlayerPrefs.SetInt("Wpn" + itemNumber, _itemLV + 1);
            if((_itemLV + 1) >= 5)
            {
                masterWpnList.unlockedWpnArray[itemNumber] = 2; // set to 2 to notify the player that the item was fully upgraded
            }
            masterWpnList.writeWpnArray();
            player.playerGold -= _newItemCost;
            // The damage uses the newly saved level, is stored as a string, and is parsed back
            // into the player on the next lines.
            PlayerPrefs.SetString("playerAtkDmg", (_itemDMG + (PlayerPrefs.GetInt("Wpn" + itemNumber) * (_itemDMG / 5))).ToString());
            setSwordSpriteCharacterMain();
            player.playerAtkDmg = double.Parse(PlayerPrefs.GetString("playerAtkDmg"));
            masterWpnList.setCharacterIconBkg(bkgLv);
            masterWpnList.clothePlayerButton.putOnClothes();
            masterWpnList.clothePlayerButton.refreshAnimatedPlayerClothes();
            masterWpnList.updateWeaponAvailability();
            masterWpnList.updatePrices();
        }

        // The tutorial step runs whether or not the purchase succeeded.
        if(cameraObj.TutorialObject.wpnMenuTap)
        {
            cameraObj.TutorialObject.pointAtWindowClose();
        }
    }
}
