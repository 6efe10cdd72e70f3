/*
 * Counts the animals stored in a backpack of limited size and shows each change on a UI panel that
 * fades in and out. AddToBackpack checks the slots are not full. It then records the skin, raises
 * the count, updates the capacity text, destroys the animal after 1.5 seconds and puts the weapon
 * in its add-to-backpack state. When the backpack is full it only shows the panel. ShowChangesTo
 * starts ShowBackpack and moves the progress bar toward items/slots, switching between the pick-up
 * and bag-full messages. Awake stores the component in the static instance for other code to
 * reach.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BackpackEvent : UnityEvent { };

public class BHBagControll : MonoBehaviour
{
    public static BackpackEvent showBackpack = new BackpackEvent();
    public static BHBagControll instance;

    [Serializable]
    public class Interface
    {
        public CanvasGroup backpack;
        public Image progress;
        public Image message;
        public float alphaSpeed;
        public float progressSpeed;
    }
    public float slots;
    public float items;
    public float doneItem;
    public Text capacityText;
    
    public GameObject PickUpMassage;
    public GameObject BagDoneMassage;
    public Interface backpackInterface;
    bool pickup;
    void Awake()
    {
        instance = this;
    }

    public void AddToBackpack(BHAnimalsLogic animal)
    {
        if(items < slots)
        {
            StatisticEvents.SetSkins(animal);
            items++;
            capacityText.text = items + " / " + slots;
            // Stops earlier fade and progress coroutines so they do not fight the new ones over
            // the same alpha and fill values.
            StopAllCoroutines();
            StartCoroutine(ShowChangesTo());


            
            Destroy(animal.gameObject, 1.5f);
            // Points the camera animation at the animal's Useable child before the weapon state
            // changes.
            CameraAnimation.pickUpPoint = animal.GetComponentInChildren<Useable>().transform;
            BHWeaponEventAggregator.SwichState(BHWeaponEventAggregator.State.addToBackpack);
        }
        else
        {
            StartCoroutine(ShowBackpack());
        }
    }
    /// <summary>
    /// Fades the panel in, holds for two seconds, puts the weapon state back to normal, waits two
    /// more seconds and fades out. alphaSpeed is alpha per second.
    /// </summary>
    IEnumerator ShowBackpack()
    {
        while (backpackInterface.backpack.alpha < 1)
        {
            yield return null;
            backpackInterface.backpack.alpha = Mathf.MoveTowards(backpackInterface.backpack.alpha, 1, backpackInterface.alphaSpeed * Time.deltaTime);
        }
        yield return new WaitForSeconds(2);
        if(pickup)
        PickUpEvents.BackDoorEvent.Invoke(false);
        BHWeaponEventAggregator.SwichState(BHWeaponEventAggregator.State.normal);
        yield return new WaitForSeconds(2);
        while (backpackInterface.backpack.alpha > 0)
        {
            yield return null;
            backpackInterface.backpack.alpha = Mathf.MoveTowards(backpackInterface.backpack.alpha, 0, backpackInterface.alphaSpeed * Time.deltaTime);
        }
    }
    IEnumerator ShowChangesTo()
    {
        StartCoroutine(ShowBackpack());
        yield return new WaitForSeconds(0.5f);
        // MoveTowards lands exactly on its target, so the loop ends. With 3 items in 10 slots it
        // stops at 0.3. At 10 of 10 the fill reaches 1 and the bag-full message shows.
        while(backpackInterface.progress.fillAmount != items/slots)
        {
            yield return null;
            backpackInterface.progress.fillAmount = Mathf.MoveTowards(backpackInterface.progress.fillAmount, items / slots, backpackInterface.progressSpeed * Time.deltaTime);
            bool done = backpackInterface.progress.fillAmount >= 1;
            PickUpMassage.SetActive(!done);
            BagDoneMassage.SetActive(done);
        }

    }
}
