/*
 * Shows one car in the shop list: a fresh copy of the car prefab is placed in the cell, and an
 * overlay is chosen for a car that is coming soon, locked or open. Selecting the cell stores the
 * car id in CarsManager and tells the SelectCar view and every CarParam to redraw from it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarCell : MonoBehaviour
{
    public Text textName;
    public GameObject containerForCar;

    public GameObject imageLocked, imageQuestion;

    private CarInfo info;
    private RectTransform rt;
    Vector3 scaleContainer;

    private void Start()
    {
        rt = GetComponent<RectTransform>();
        // The original scale is captured once, so RefreshScaleCar never compounds: a factor of 1.5
        // on (1,1,1) always gives (1.5,1.5,1.5).
        scaleContainer = containerForCar.transform.localScale;
    }

    public void SetData(CarInfo value)
    {
        info = value;

        textName.text = info.id;

        RefreshView();
    }

    /// <summary>
    /// Each call instantiates another car under the container.
    /// </summary>
    public void RefreshView()
    {
        CarWithLine car = null;
        if (info.prefab)
        {
            car = Instantiate<CarWithLine>(info.prefab, containerForCar.transform);
            car.HideLine();
            car.RefreshForShop();
            car.transform.localPosition = Vector3.zero;
        }

        // Coming soon wins over open: the car is hidden behind the question mark. A closed car
        // stays visible under the lock.
        if (info.isComingSoon)
        {
            imageQuestion.SetActive(true);
            imageLocked.SetActive(false);

            if (car)
            {
                car.gameObject.SetActive(false);
            }
        }
        else if (info.isOpen)
        {
            imageQuestion.SetActive(false);
            imageLocked.SetActive(false);

            if (car)
            {
                car.gameObject.SetActive(true);
            }
        }
        else
        {
            imageQuestion.SetActive(false);
            imageLocked.SetActive(true);

            if (car)
            {
                car.gameObject.SetActive(true);
            }
        }
    }

    public Vector2 GetScrollPosition()
    {
        return rt.anchoredPosition;
    }

    public void RefreshScaleCar(float scale)
    {
        containerForCar.transform.localScale = scaleContainer * scale;
    }

    public void Selected()
    {
        CarsManager.instance.selectedCarId = info.id;

        SelectCar sc = FindObjectOfType<SelectCar>();

        if (sc)
        {
            sc.RefreshView(info.isComingSoon, info.isOpen, info.price);
        }

        CarParam[] pps = FindObjectsOfType<CarParam>();
        foreach (var item in pps)
        {
            item.Refresh();
        }
    }
}
