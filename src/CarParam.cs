/*
 * Shows one upgradeable stat of the selected car as filled segments, its current value and the
 * price of the next upgrade. Refresh reads the selected car id from CarsManager each time, so it
 * follows whatever CarCell.Selected stored. The up button and the debug buttons change the stat
 * through CarsManager and then redraw.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarParam : MonoBehaviour
{
    public ParamCarType type;
    public Text textTitle;
    public Text textValue;
    public Image[] imagesSegment;
    public TextLeftRightIcons textPrice;
    public Button buttonUp;

    public CarInfo info;

    private Color activeColorSegment;
    public Color passiveColorSegment;

    private void Start()
    {
        activeColorSegment = OthersManager.instance.colorGreen;

        // Invoke finds the method by its name string, so Refresh must keep this name.
        Invoke("Refresh", 0.1f);
    }

    public void Refresh()
    {
        Debug.Log("CarParam Refresh");

        info = CarsManager.instance.GetCarInfo(CarsManager.instance.selectedCarId);

        ParamCarInfo boostInfo = CarsManager.instance.GetCarParamInfoFromType(info, type);
        if (boostInfo == null)
        {
            Debug.LogError("carParamInfo = null");
            return;
        }

        // SEGMENTS

        int index = 0;
        foreach (var item in imagesSegment)
        {
            // With countUpgrades 2 and five segments, segments 0 and 1 are active and 2 to 4 are
            // passive.
            if (index < boostInfo.countUpgrades)
            {
                item.color = activeColorSegment;
            }
            else
            {
                item.color = passiveColorSegment;
            }

            index++;
        }

        // INTERACTABLE BUTTON UP

        int newIndex = boostInfo.countUpgrades;

        // The next price is read at countUpgrades + 1, so with four prices and countUpgrades 3 the
        // stat counts as maxed.
        if (newIndex + 1 >= boostInfo.prices.Length) // MAX
        {
            textPrice.SetValue("MAX", true, true);

            buttonUp.interactable = false;
        }
        else
        {
            int price = boostInfo.prices[newIndex + 1];

            // The button is enabled only when the player's coins cover the next price.
            bool isBuy = (OthersManager.instance.info.coins >= price);
            textPrice.SetValue("" + price, false, isBuy);

            if (isBuy)
            {
                buttonUp.interactable = true;
            }
            else
            {
                buttonUp.interactable = false;
            }
        }

        // TEXT VALUE

        int val = boostInfo.values[newIndex];
        textValue.text = "" + val;
    }

    public void ClickUp()
    {
        CarsManager.instance.UpgradeParam(info, this.type);

        Refresh();
    }

    public void ClickDebugPlus()
    {
        CarsManager.instance.DebugChangeParam(info, this.type, 1);

        Refresh();
    }

    public void ClickDebugMinus()
    {
        CarsManager.instance.DebugChangeParam(info, this.type, -1);

        Refresh();
    }
}
