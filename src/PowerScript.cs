/*
 * Controls one shop upgrade row, picked by PowerType, with plus and minus buttons. Plus spends the
 * upgrade's price from the PlayerPrefs coin total held through ShopController, raises that
 * ShopController level by one and lights the matching PowerImg slot. Minus refunds the full price,
 * lowers the level and dims the slot. Both buttons warn instead of acting at the bounds, and both
 * refresh the coin label afterwards. The level stored on ShopController is what PlayNow later
 * hands to the game.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PowerScript : MonoBehaviour
{
    public PowerTypes PowerType;
    public List<Image> PowerImg;
    public Button ButtonSub;
    public Button ButtonAdd;
    public Sprite OnImg;
    public Sprite OffImg;
    private void Start()
    {
        ButtonSub.onClick.AddListener(ButtonSubClicked);
        ButtonAdd.onClick.AddListener(ButtonAddClicked);
    }

    private void ButtonAddClicked()
    {
        SoundController.Ins.PlaySoundEffect(SoundEffect.ButtonClick);
        switch (PowerType)
        {
            case PowerTypes.BombSize:
                // Levels cap at 5, so PowerImg needs five slots.
                if (ShopController.Instance.BombSize < 5)
                {
                    // A purchase needs at least the price in coins; an exact match leaves 0.
                    if (ShopController.Instance.BombSizePrice <= ShopController.Instance.GetTotalCoin())
                    {
                        // A negative amount turns the shared add call into a spend.
                        ShopController.Instance.AddToTotalCoin(-ShopController.Instance.BombSizePrice);
                        // The slot is lit before the increment: BombSize 2 lights PowerImg[2] and
                        // becomes 3, so slot k marks level k+1.
                        PowerImg[ShopController.Instance.BombSize].sprite = OnImg;
                        ShopController.Instance.BombSize += 1;
                    }
                    else
                        WarningScript.Instance.Show("Not enough coin!");
                }
                else
                    WarningScript.Instance.Show("Max value!");
                break;
            case PowerTypes.NumBom:
                if (ShopController.Instance.NumBomb < 5)
                {
                    if (ShopController.Instance.NumBombPrice <= ShopController.Instance.GetTotalCoin())
                    {
                        ShopController.Instance.AddToTotalCoin(-ShopController.Instance.NumBombPrice);
                        PowerImg[ShopController.Instance.NumBomb].sprite = OnImg;
                        ShopController.Instance.NumBomb += 1;
                    }
                    else
                        WarningScript.Instance.Show("Not enough coin!");
                }
                else
                    WarningScript.Instance.Show("Max value!");
                break;
            case PowerTypes.Time:
                if (ShopController.Instance.Time < 5)
                {
                    if (ShopController.Instance.TimePrice <= ShopController.Instance.GetTotalCoin())
                    {
                        ShopController.Instance.AddToTotalCoin(-ShopController.Instance.TimePrice);
                        PowerImg[ShopController.Instance.Time].sprite = OnImg;
                        ShopController.Instance.Time += 1;
                    }
                    else
                        WarningScript.Instance.Show("Not enough coin!");
                }
                else
                    WarningScript.Instance.Show("Max value!");
                break;
            case PowerTypes.Speed:
                if (ShopController.Instance.Speed < 5)
                {
                    if (ShopController.Instance.SpeedPrice <= ShopController.Instance.GetTotalCoin())
                    {
                        ShopController.Instance.AddToTotalCoin(-ShopController.Instance.SpeedPrice);
                        PowerImg[ShopController.Instance.Speed].sprite = OnImg;
                        ShopController.Instance.Speed += 1;
                    }
                    else
                        WarningScript.Instance.Show("Not enough coin!");
                }
                else
                    WarningScript.Instance.Show("Max value!");
                break;
        }
        // Runs even when the purchase was refused or the PowerType has no case, so the label
        // always shows the stored total.
        ShopController.Instance.UpdateTotalCoin();
    }

    /// <summary>
    /// Refunds the same price that was charged, so adding and then removing nets zero coins.
    /// </summary>
    private void ButtonSubClicked()
    {
        SoundController.Ins.PlaySoundEffect(SoundEffect.ButtonClick);
        switch (PowerType)
        {
            case PowerTypes.BombSize:
                // BombSize and NumBomb floor at 1, while Time and Speed floor at 0.
                if (ShopController.Instance.BombSize > 1)
                {
                    ShopController.Instance.AddToTotalCoin(ShopController.Instance.BombSizePrice);
                    ShopController.Instance.BombSize -= 1;
                    // The decrement comes first so the same slot the add lit is dimmed: BombSize 3
                    // becomes 2 and PowerImg[2] turns off.
                    PowerImg[ShopController.Instance.BombSize].sprite = OffImg;
                }
                else
                    WarningScript.Instance.Show("Min value!");
                break;
            case PowerTypes.NumBom:
                if (ShopController.Instance.NumBomb > 1)
                {
                    ShopController.Instance.AddToTotalCoin(ShopController.Instance.NumBombPrice);
                    ShopController.Instance.NumBomb -= 1;
                    PowerImg[ShopController.Instance.NumBomb].sprite = OffImg;
                }
                else
                    WarningScript.Instance.Show("Min value!");
                break;
            case PowerTypes.Time:
                if (ShopController.Instance.Time > 0)
                {
                    ShopController.Instance.AddToTotalCoin(ShopController.Instance.TimePrice);
                    ShopController.Instance.Time -= 1;
                    PowerImg[ShopController.Instance.Time].sprite = OffImg;
                }
                else
                    WarningScript.Instance.Show("Min value!");
                break;
            case PowerTypes.Speed:
                if (ShopController.Instance.Speed > 0)
                {
                    ShopController.Instance.AddToTotalCoin(ShopController.Instance.SpeedPrice);
                    ShopController.Instance.Speed -= 1;
                    PowerImg[ShopController.Instance.Speed].sprite = OffImg;
                }
                else
                    WarningScript.Instance.Show("Min value!");
                break;
            default:
                break;
        }
        ShopController.Instance.UpdateTotalCoin();
    }


}
