/*
 * A PlaneBlank variant whose plane is bought through an in-app purchase instead of coins. It shows
 * the store price, ignores the all-planes unlock and starts a purchase on click when online. When
 * the purchase event for GOLD_PLANE arrives, it moves to the owned state the same way a coin
 * purchase does.
 */
using System;
using UnityEngine;

public class PlaneInAppBlank : PlaneBlank 
{
    protected override void Awake()
    {
        base.Awake();
        // Runs after base Awake, so the button shows the store price text instead of the config
        // value.
        m_price = InAppsManager.Instance.GetPrice(InAppsManager.GOLD_PLANE);
    }

    /// <summary>
    /// Left empty, so the BuyAllPlanes flag does not unlock this plane.
    /// </summary>
    protected override void CheckUnlockedAllPlanes()
    {
    }

    void OnEnable()
    {
        InAppsManager.Instance.OnPurchased += OnTransactionComplete;
    }

    void OnDisable()
    {
        InAppsManager.Instance.OnPurchased -= OnTransactionComplete;
    }

    protected override void ClickOnButton()
    {
        if(scaled && buttonPressed) 
        {
            Debug.Log("Try buy");

            int state = PlayerPrefs.GetInt(planeName, -1);

            if(state == -1) 
            {
                // Without a connection the click does nothing.
                if(HelperClass.CheckInternetConnection())
                {
                    InAppsManager.Instance.purchase(InAppsManager.GOLD_PLANE);
                }
            } 
            else if(state == 0) 
            {
                Debug.Log("Equip " + planeName);

                PlaneContainer container = transform.parent.GetComponent<PlaneContainer>();
                container.ResetState();

                StartCoroutine("ChangeState", 1);
            }
        }
    }

    void OnTransactionComplete (string result) 
    {
        if(result.Equals(InAppsManager.GOLD_PLANE))
        {
            HelperClass.BoughtPlane = planeName;

            menu.CreateCongratulation();

            StartCoroutine("ChangeState", 0);
        }
    }
}
